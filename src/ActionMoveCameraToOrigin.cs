/*
 * Timeline action that puts the main camera back at a fixed offset inside its parent.
 */
using UnityEngine;

public class ActionMoveCameraToOrigin : Action {

	public GameObject mainCameraParent;
	public GameObject mainCamera;

	// Use this for initialization
	void Start () {
		mainCameraParent = GameObject.Find("MainCameraParent");
		mainCamera = GameObject.Find("Main Camera");
	}
	
	public override void perform()
	{
		if(mainCamera == null)
		{
			// Repeats the name lookups when perform runs before Start.
			Start();
		}

		// Local position, so the offset is relative to the camera's parent.
		mainCamera.transform.localPosition = new Vector3(0,8.5f,-9f);
	}
}
