/*
 * Main gameplay state. enter chooses its setup from the previous state, and execute and
 * fixedExecute drive the game controller every frame.
 */
using UnityEngine;

public class FSMStatePlaying : FSMState
{
	public FSMStatePlaying (FiniteStateMachine finiteStateMachine) : base(finiteStateMachine) {}

	public override void enter()
	{
		Debug.Log (this.previousState.GetType().Name);
		// Coming from the main menu or the character selector resets the game and clears the
		// selector flag. Coming from session end resets the game for a replay, and coming from
		// pause only plays the resume timeline. Other sources, such as the chest, skip both the
		// reset and the timeline.
		if (this.previousState.GetType().Name == "FSMStateMainMenu" || ApplicationController.Instance.isOnCharacterSelector)
		{
			GameController.Instance.reset();
			ApplicationController.Instance.timelineController.play ("GameplayStartTimeline");
			ApplicationController.Instance.isOnCharacterSelector = false;
		}
		else if (this.previousState.GetType().Name == "FSMStateSessionEnd")
		{
			GameController.Instance.reset();
			ApplicationController.Instance.timelineController.play ("PlayAgainTimeline");
		}
		else if(this.previousState.GetType().Name == "FSMStatePause")
		{
			ApplicationController.Instance.timelineController.play ("ResumeTimeline");
		}

		// The tutorial GUI is re-activated on every entry until the tutorial is complete, which
		// undoes the pause state's disable.
		if(!GameController.Instance.tutoController.isTutoCompleted)
		{
			GameController.Instance.guiControllers.tutorialGUIController.activate();
		}

		// Runs on every path and resumes the character and ball after the session end state's
		// onPause.
		GameController.Instance.onResume ();
	}

	public override void execute()
	{
		GameController.Instance.update ();
	}

	public override void fixedExecute()
	{
		GameController.Instance.fixedUpdate ();
	}
	
	public override void exit(FSMTransition transition){}
}
