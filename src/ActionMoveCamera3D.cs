/*
 * Timeline action whose perform only makes sure the "UI Root (3D)" object reference is resolved.
 */
using UnityEngine;

public class ActionMoveCamera3D : Action {

	public GameObject camera3D;
	public string animationName;

	// Use this for initialization
	void Start () {
		camera3D = GameObject.Find("UI Root (3D)");
	}

	public override void perform()
	{
		if(camera3D == null)
		{
			// Looks the object up again when perform runs before Start.
			Start();
		}
	}
}
