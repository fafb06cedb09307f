/*
 * An Action that starts playback of its target particle system when performed.
 */
using UnityEngine;

public class ActionPlayPartSys : Action
{
	public ParticleSystem target;
	
	
	public ActionPlayPartSys ()
	{
	}
	
	public override void perform ()
	{
		target.Play();
	}
}
