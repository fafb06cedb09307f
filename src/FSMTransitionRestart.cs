/*
 * Restart transition. Its execute resets the game and plays the restart timeline, then finishes in
 * the same call.
 */
using UnityEngine;

public class FSMTransitionRestart : FSMTransition 
{
	
	public FSMTransitionRestart (FSMState destination) : base(destination) {}
	
	
	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		GameController.Instance.reset();
		ApplicationController.Instance.timelineController.play ("RestartTimeline");

		finish ();
	}
}
