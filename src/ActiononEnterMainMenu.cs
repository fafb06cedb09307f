/*
 * Timeline action that tells the application controller to enter the main menu.
 */
using UnityEngine;

public class ActiononEnterMainMenu : Action {
	
	public override void perform () {
		ApplicationController.Instance.onEnterMainMenu();
	}
}
