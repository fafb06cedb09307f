/*
 * An Action that starts fadeObject's fade with the set direction, duration and peak alpha.
 */
using UnityEngine;

public class ActionStartFade : Action
{
	public FadeObject fadeObject;
	public bool isFadeIn= false;
	public float fadeTime; 
	public float maxFade;
	public ActionStartFade ()
	{
	}

	public override void perform ()
	{
		fadeObject.start(isFadeIn,fadeTime, maxFade);
	}
}
