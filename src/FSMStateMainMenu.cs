/*
 * Main menu state. It picks an entry timeline from the class name of the state it came from, then
 * always opens the main menu GUI.
 */
using UnityEngine;

public class FSMStateMainMenu : FSMState
{
	public FSMStateMainMenu (FiniteStateMachine finiteStateMachine) : base(finiteStateMachine) {}
	
	public override void execute(){}

	public override void enter()
	{
		// Matching compares type-name strings, so renaming a state class stops its timeline from
		// playing, and any other previous state plays no timeline at all. previousState must be
		// non-null here, or GetType throws.
		if (this.previousState.GetType().Name == "FSMStateIntro")
		{
			ApplicationController.Instance.timelineController.play ("MainMenuTimeline");
		}
		else if (this.previousState.GetType().Name == "FSMStateOptions")
		{
			ApplicationController.Instance.timelineController.play ("OptionsToMainMenuTimeline");
		}
		else if (this.previousState.GetType().Name == "FSMStateSessionEnd")
		{
			ApplicationController.Instance.timelineController.play ("SessionEndToMainMenuTimeline");
		}
		else if(this.previousState.GetType().Name == "FSMStatePause")
		{
			ApplicationController.Instance.timelineController.play ("PauseToMainMenuTimeline");
		}

		GameController.Instance.guiControllers.mainMenuGUIController.onEnter ();
	}
	
	public override void exit(FSMTransition transition){}
}
