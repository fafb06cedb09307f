/*
 * Transition into the tutorial pause state. execute finishes at once, and enter and exit are
 * empty.
 */
using UnityEngine;

public class FSMTransitionEnterTutoPause : FSMTransition 
{
	
	public FSMTransitionEnterTutoPause (FSMState destination) : base(destination) {}
	
	
	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		finish ();
	}
}
