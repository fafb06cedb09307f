/*
 * Transition into the pause state. execute finishes on its first call, and enter and exit do
 * nothing.
 */
using UnityEngine;

public class FSMTransitionEnterPause : FSMTransition 
{
	
	public FSMTransitionEnterPause (FSMState destination) : base(destination) {}
	
	
	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		finish ();
	}
}
