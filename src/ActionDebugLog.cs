/*
 * An Action that writes its msg text to the Unity console when performed.
 */
using UnityEngine;

public class ActionDebugLog : Action
{
public string msg = "msg";
	public ActionDebugLog ()
	{
	}

	public override void perform ()
	{
		Debug.Log(msg);
	}
}
