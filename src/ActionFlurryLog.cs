/*
 * An Action that carries an event name string set in the Inspector.
 */
using UnityEngine;

public class ActionFlurryLog : Action
{
	public string eventName = "<eventName>";
	
	public ActionFlurryLog ()
	{
	}
	
		
	public override void perform ()
	{
	}
}
