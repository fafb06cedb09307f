/*
 * Timeline action that writes a stored yBlendFactor into the CameraController on the object named
 * "Main Camera".
 */
using UnityEngine;

public class ActionChangeYBlendFactor : Action {

	public CameraController cameraController;

	public float yBlendFactor;

	void Start () {
        cameraController = GameObject.Find ("Main Camera").GetComponent< CameraController>();  
	}
	
	public override void perform()
	{
        if (cameraController == null)
        {
            // Repeats the lookup when perform runs before Start has resolved the controller.
            Start();
        }
        cameraController.yBlendFactor = yBlendFactor;
	}
}
