/*
 * Transition into playing that finishes from enter itself, so execute, which is empty, has nothing
 * left to do.
 */
using UnityEngine;

public class FSMTransitionStartPlaying : FSMTransition 
{

	public FSMTransitionStartPlaying (FSMState destination) : base(destination) {}


	public override void enter()
	{
		finish ();
	}

	public override void exit()
	{}

	public override void execute()
	{}
}
