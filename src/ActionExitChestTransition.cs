/*
 * Timeline action that forwards to the application controller's exit-chest handler.
 */
using UnityEngine;

public class ActionExitChestTransition : Action {

	public override void perform () {
		ApplicationController.Instance.onExitChest();
	}
}
