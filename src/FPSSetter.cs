/*
 * Requests 60 frames per second from Unity once, when the object starts.
 */
using UnityEngine;

public class FPSSetter : MonoBehaviour 
{
	public const int DEFAULT_IPHONE_FPS = 60;
	
	void Start()
	{
		Application.targetFrameRate = DEFAULT_IPHONE_FPS;
	}
}
