/*
 * Timeline action that sends a message to the assigned target, or otherwise to the object found by
 * name.
 */
using UnityEngine;

public class ActionSendMessage : Action {

	public GameObject target;
	public string goName;
	GameObject go;
	public string methodName="<method_name>";

	public override void perform()
	{
		if(target == null)
		{ 
			go = GameObject.Find (goName);
		}
		else
		{
			go = target;
		}

		// Unity's default options log an error when no component has the method.
		go.SendMessage(methodName);
	}
}
