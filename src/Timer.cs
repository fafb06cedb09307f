/*
 * A one-shot timer component: after duration seconds from its Start it raises its event once and
 * removes itself.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	public float duration;
	float time;

	public event TimerCallback timerCallbackEvent;

	// Use this for initialization
	public void setup (float duration, TimerCallback callbackEvent) {
		this.duration = duration;
		// The callback must be non-null here, since its Invoke is bound immediately.
		timerCallbackEvent += new TimerCallback(callbackEvent.Invoke);
	}

	void Start()
	{
		time = Time.time;
	}
	// Update is called once per frame
	void Update () {
		// Time is measured from Start, e.g. start 2.0 and duration 1.0 fire on the first frame at
		// or after 3.0.
		if(time <= Time.time - duration)
		{
			onEnd();
		}
	}

	void onEnd()
	{
		if(timerCallbackEvent != null)
		{
			timerCallbackEvent();
		}
		// Destroys only this component, so the event can never fire twice.
		Destroy(this);
	}
}
