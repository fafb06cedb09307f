/*
 * Adds a one-second Timer to its own object at Start, whose callback writes a log line.
 */
using UnityEngine;

public class TempSceneController : MonoBehaviour {

	public Timer timer;

	public event TimerCallback timerCallbackEvent;
	// Use this for initialization
	void Start () {
		timer = gameObject.AddComponent<Timer>();
		timer.setup(1.0f,callBackHandler);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void callBackHandler()
	{
		Debug.Log("Eureka");
	}
}
