/*
 * Transition into the winning state. execute finishes on its first call, and enter and exit are
 * empty.
 */
using UnityEngine;

public class FSMTransitionStartWin : FSMTransition 
{
	
	public FSMTransitionStartWin (FSMState destination) : base(destination) {}
	
	
	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		finish ();
	}
}
