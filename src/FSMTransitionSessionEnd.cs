/*
 * Transition into the session end state. execute finishes on its first call, and enter and exit
 * are empty.
 */
using UnityEngine;

public class FSMTransitionSessionEnd : FSMTransition 
{
	
	public FSMTransitionSessionEnd (FSMState destination) : base(destination) {}
	
	
	public override void enter()
	{
	}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		finish ();
	}
}
