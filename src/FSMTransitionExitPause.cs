/*
 * Transition from pause back to playing. execute finishes on its first call, and enter and exit
 * are empty.
 */
using UnityEngine;

public class FSMTransitionExitPause : FSMTransition 
{
	
	public FSMTransitionExitPause (FSMState destination) : base(destination) {}
	
	
	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		finish ();
	}
}
