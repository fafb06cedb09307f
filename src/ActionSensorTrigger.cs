/*
 * An Action that tells the shared tutoController to run onTriggerTutoPhase when performed.
 */
using UnityEngine;

public class ActionSensorTrigger : Action
{
	public ActionSensorTrigger ()
	{
	}
	
	public override void perform ()
	{
		GameController.Instance.tutoController.onTriggerTutoPhase();
	}
}
