/*
 * Turns this object every frame so that it faces the main camera. Update aims it at a point one
 * unit from its own position along the camera's backward direction, or forward when reverseFace is
 * set. This keeps the object parallel to the view plane.
 */
using UnityEngine;
 
public class CameraFacingBillboard : MonoBehaviour
{	
    private Camera referenceCamera;
	
    public bool reverseFace = false;
	

    public enum Axis {up, down, left, right, forward, back};
	
	public Axis axis = Axis.up;
 
    public Vector3 GetAxis(Axis refAxis)
    {
        switch (refAxis)
        {
            case Axis.down:
                return Vector3.down;
            case Axis.forward:
                return Vector3.forward;
            case Axis.back:
                return Vector3.back;
            case Axis.left:
                return Vector3.left;
            case Axis.right:
                return Vector3.right;
        }

        //default is Vector3.up
        return Vector3.up;
    }
	
 
    private void Awake ()
    {
        // Set the reference camera
        if ( !referenceCamera ) referenceCamera = Camera.main;
    }
	
	
    private void Update()
    {
        // With a facing-camera background, both axis need to be inverted.
        // That way, the sprite faces the camera, as opposed to faces away from it.
        
        Vector3 targetPos = transform.position + referenceCamera.transform.rotation * (reverseFace ? Vector3.forward : Vector3.back);
		// The chosen axis is rotated into world space by the camera's rotation, so the object's up
		// direction follows the camera's roll.
		Vector3 targetOrientation = referenceCamera.transform.rotation * GetAxis(axis);
		
		
		transform.LookAt(targetPos,  targetOrientation);
    }
}
