/*
 * Options state that only plays the options timeline on entry. Leaving it goes back to the main
 * menu.
 */
using UnityEngine;

public class FSMStateOptions : FSMState
{
	public FSMStateOptions (FiniteStateMachine finiteStateMachine) : base(finiteStateMachine) {}
	
	public override void execute(){}
	
	public override void enter()
	{
		ApplicationController.Instance.timelineController.play ("OptionsTimeline");
	}
	
	public override void exit(FSMTransition transition){}
}
