/*
 * An Action that destroys its target object at once, inside the perform call.
 */
using UnityEngine;

public class ActionDeleteObject : Action
{
	public ActionDeleteObject ()
	{
	}

	public GameObject target;
	
	public override void perform ()
	{
		Object.DestroyImmediate(target);
	}
}
