using UnityEngine;

public class VisualFXElement : MonoBehaviour 
{
	public const float DEFAULT_TIMEOUT_DESTROY = 2.0f;	// in seconds
	
	public GameObject fx_prefab;
	
	public void play(Vector3 pos, Quaternion rot)
	{
		GameObject fxObj = Instantiate(fx_prefab, pos, rot) as GameObject;
		fxObj.transform.parent = transform;
		fxObj.transform.position = pos;			// have to reassinging again because instantiate has no position before added to its new parent.
		
		TimeOutDestroy timeOut = fxObj.GetComponent<TimeOutDestroy>();
		if(timeOut == null)
		{
			timeOut = fxObj.AddComponent<TimeOutDestroy>();
			timeOut.timeToDestroy = DEFAULT_TIMEOUT_DESTROY;
		}
	}
}
