/*
 * Timeline action that tells the application controller the session has ended.
 */
using UnityEngine;

public class ActionSessionEnd : Action {
	
	public override void perform()
	{
		ApplicationController.Instance.onSessionEnd();
	}
}
