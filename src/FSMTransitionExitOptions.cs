/*
 * Transition from options back to the main menu. execute finishes on its first call, and the other
 * hooks are empty.
 */
using UnityEngine;

public class FSMTransitionExitOptions : FSMTransition 
{
	
	public FSMTransitionExitOptions (FSMState destination) : base(destination) {}
	
	
	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		finish ();
	}
}
