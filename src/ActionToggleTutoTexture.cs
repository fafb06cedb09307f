/*
 * Sets the target texture from tutorial progress rather than flipping it: tex1 once
 * IsTutoCompleted is true, tex2 before that.
 */
using UnityEngine;

public class ActionToggleTutoTexture : Action
{
	public UITexture target;
	public Texture tex1;
	public Texture tex2;
	
	public ActionToggleTutoTexture ()
	{
	}
	
	public override void perform ()
	{
		if(GameDataController.Instance.IsTutoCompleted)
			target.mainTexture = tex1;
		else
			target.mainTexture = tex2;
	}
}
