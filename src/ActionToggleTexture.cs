/*
 * Flips the target's texture: tex1 becomes tex2, and any other texture, including none, becomes
 * tex1.
 */
using UnityEngine;

public class ActionToggleTexture : Action
{
	public ActionToggleTexture ()
	{
	}
	
	public UITexture target;
	public Texture tex1;
	public Texture tex2;

	
	public override void perform ()
	{
		if(target.mainTexture == tex1)
			target.mainTexture = tex2;
		else
			target.mainTexture = tex1;
	}
}
