/*
 * Pause state. On entry it fills the pause GUI with the current in-game values, plays the pause
 * timeline and disables the tutorial GUI. Its execute is empty, so the game does not update while
 * paused.
 */
using UnityEngine;

public class FSMStatePause : FSMState
{
	public FSMStatePause (FiniteStateMachine finiteStateMachine) : base(finiteStateMachine) {}
	
	public override void execute(){}
	
	public override void enter()
	{
		GameController.Instance.guiControllers.pauseGUIController.setIngameValues ();

		ApplicationController.Instance.timelineController.play ("PauseTimeline");
		GameController.Instance.guiControllers.tutorialGUIController.disable();
	}
	
	public override void exit(FSMTransition transition){}
}
