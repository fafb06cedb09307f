/*
 * Timeline action that plays another timeline by name through the application timeline controller.
 */
using UnityEngine;

public class ActionTimelime : Action {

	public string timeline;

	public override void perform()
	{
		// The stage transition timeline is skipped during a tutorial session.
		if(timeline == "StageTransitionTimeline" && GameController.Instance.tutoController.isTutoSession)
			return;
		
		ApplicationController.Instance.timelineController.play(timeline);
	}
}
