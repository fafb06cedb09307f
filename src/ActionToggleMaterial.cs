/*
 * Swaps the target's renderer material: if it is mat1 it becomes mat2, and any other material
 * becomes mat1.
 */
using UnityEngine;

public class ActionToggleMaterial : Action
{
	public ActionToggleMaterial ()
	{
	}
	
	public GameObject target;
	public Material mat1;
	public Material mat2;
	
	public override void perform ()
	{
		if(target.renderer.sharedMaterial == mat1)
			target.renderer.material = mat2;
		else
			target.renderer.material = mat1;
	}
}
