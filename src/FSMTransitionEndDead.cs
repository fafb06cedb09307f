/*
 * Transition into the game-over state. enter and exit are empty, and execute finishes on its first
 * run.
 */
using UnityEngine;

public class FSMTransitionEndDead : FSMTransition 
{
	
	public FSMTransitionEndDead (FSMState destination) : base(destination) {}
	
	
	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		finish ();
	}
}
