/*
 * Transition from the tutorial pause back to playing. execute finishes immediately, and the other
 * hooks are empty.
 */
using UnityEngine;

public class FSMTransitionExitTutoPause : FSMTransition 
{
	
	public FSMTransitionExitTutoPause (FSMState destination) : base(destination) {}
	
	
	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		finish ();
	}
}
