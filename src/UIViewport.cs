/*
 * Each late frame, fits this camera's viewport to the on-screen box between two world markers seen
 * by the source camera, and scales its orthographic size to that box's height.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	
	Camera mCam; 
	
	// Use this for initialization
	void Start ()
	{
		// Falls back to the main camera when no source camera is assigned.
		mCam = camera;
		
		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Normalized viewport from screen points, e.g. 1000x500 screen, tl (100,400), br
			// (600,100): x 0.1, y 0.2, w 0.5, h 0.6, so size is fullSize*0.6.
			var x = tl.x / Screen.width;
			var y = br.y / Screen.height;
			var w = (br.x - tl.x) / Screen.width;
			var h = (tl.y - br.y) / Screen.height;
			
			var rect = new Rect(x, y, w, h);
			var newSize = fullSize * rect.height;
			
			if (rect != mCam.rect)
			{
				mCam.rect = rect;
			}
			
			if (mCam.orthographicSize != newSize)
			{
				mCam.orthographicSize = newSize;
			}				
		}
	}
}
