/*
 * Transition into the intro state. execute finishes immediately, and the other hooks are empty.
 */
using UnityEngine;

public class FSMTransitionEnterIntro : FSMTransition 
{
	
	public FSMTransitionEnterIntro (FSMState destination) : base(destination) {}


	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		finish ();
	}
}
