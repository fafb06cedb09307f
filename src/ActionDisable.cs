/*
 * An Action that deactivates its target object together with all of its children.
 */
using UnityEngine;

public class ActionDisable : Action
{
	public GameObject target;
	
	public ActionDisable ()
	{
	}

	public override void perform ()
	{
		target.SetActiveRecursively(false);
	}
}
