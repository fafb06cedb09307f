/*
 * Transition into the dying state. execute finishes on its first call, and enter and exit are
 * empty.
 */
using UnityEngine;

public class FSMTransitionStartDead : FSMTransition 
{
	
	public FSMTransitionStartDead (FSMState destination) : base(destination) {}
	
	
	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		finish ();
	}
}
