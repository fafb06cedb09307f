/*
 * An Action that asks the shared audio controller to stop the sound keyed by audioName.
 */
using UnityEngine;

public class ActionStopAudio : Action
{
	public ActionStopAudio ()
	{
	}	
	
	public string audioName;
	
	public override void perform ()
	{
		GameController.Instance.audioFXController.stop(audioName);
	}
}
