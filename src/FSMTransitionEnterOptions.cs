/*
 * Transition into the options state. execute finishes on its first call, and enter and exit are
 * empty.
 */
using UnityEngine;

public class FSMTransitionEnterOptions : FSMTransition 
{
	
	public FSMTransitionEnterOptions (FSMState destination) : base(destination) {}
	
	
	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		finish ();
	}
}
