/*
 * Sets the target texture from the saved mute flag rather than flipping it: tex2 while data.mute
 * is true, tex1 otherwise.
 */
using UnityEngine;

public class ActionToggleAudioTexture : Action
{
	public UITexture target;
	public Texture tex1;
	public Texture tex2;
	
	public ActionToggleAudioTexture ()
	{
	}
	
	public override void perform ()
	{
		if(GameDataController.Instance.data.mute)
			target.mainTexture = tex2;
		else
			target.mainTexture = tex1;
	}
}
