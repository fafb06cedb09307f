/*
 * Transition that replays into the playing state. execute finishes on its first call, and enter
 * and exit are empty.
 */
using UnityEngine;

public class FSMTransitionPlayAgain : FSMTransition 
{
	
	public FSMTransitionPlayAgain (FSMState destination) : base(destination) {}
	
	
	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		finish ();
	}
}
