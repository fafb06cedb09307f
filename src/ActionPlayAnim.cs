/*
 * An Action that plays the clip named animationName on the target's Animation component.
 */
using UnityEngine;

public class ActionPlayAnim : Action
{
	public ActionPlayAnim ()
	{
	}
	
	public GameObject target;
	public string animationName;
	
	public override void perform ()
	{
		target.animation.Play(animationName);
	}
}
