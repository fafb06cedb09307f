/*
 * Intro state whose only work is starting the intro timeline on entry. Its per-frame and physics
 * hooks are empty, so the game is not updated meanwhile.
 */
using UnityEngine;

public class FSMStateIntro : FSMState
{
	public FSMStateIntro (FiniteStateMachine finiteStateMachine) : base(finiteStateMachine) {}

	public override void execute(){}

	public override void fixedExecute(){}

	public override void enter()
	{
		ApplicationController.Instance.timelineController.play ("IntroTimeline");
	}
	
	public override void exit(FSMTransition transition){}
}
