/*
 * An Action whose perform runs no code when ActionTrigger calls it.
 */
using UnityEngine;

public class ActionSimple : Action
{
	public ActionSimple ()
	{
	}
	
	public override void perform ()
	{
	}
}
