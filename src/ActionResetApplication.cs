/*
 * Timeline action that asks the game controller singleton to reset the game.
 */
using UnityEngine;

public class ActionResetApplication : Action {
	
	public override void perform()
	{
		GameController.Instance.reset();
	}
}
