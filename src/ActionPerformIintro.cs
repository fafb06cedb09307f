/*
 * Timeline action that starts the character controller's intro through the game controller
 * singleton.
 */
using UnityEngine;

public class ActionPerformIintro : Action {

	// Use this for initialization
	void Start () {
	}

	public override void perform()
	{
		GameController.Instance.charController.performIntro();
	}
}
