/*
 * An Action that asks the shared audio controller to play the sound keyed by audioName.
 */
using UnityEngine;

public class ActionPlayAudio : Action
{
	public ActionPlayAudio ()
	{
	}
	
	
	public string audioName;
	
	public override void perform ()
	{
		GameController.Instance.audioFXController.play(audioName);
	}
}
