/*
 * Fades this object's audio source. start sets the direction and duration and switches to RUNNING.
 * Each Update while running adds the frame time and sets the volume on a linear ramp between 0 and
 * maxFade, returning to IDLE once fadeTime has passed.
 */
using UnityEngine;

public class FadeAudio : MonoBehaviour 
{
	public enum State{
		IDLE,
		RUNNING
	}
	
	private bool isFadeIn = true;
	public State state;
	public float fadeTime;
	public float maxFade;
	private float currentTime;
	private float volume;

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(state)
		{
		case State.IDLE:
			idleBehaviour();
			break;
		case State.RUNNING:
			runningBehaviour();
			break;
		}
	}
	
	public void start(bool _isFadeIn,float time, float _maxFade)
	{
		
		isFadeIn = _isFadeIn;
		fadeTime = time;
		state = State.RUNNING;
		
		// maxFade only takes the passed value while it is still zero, so a value set in the
		// Inspector or by an earlier start is kept.
		if(maxFade == 0)
			maxFade = _maxFade;
		if(time == 0)
			fadeTime = float.Epsilon;
		currentTime = 0;
		
	}
	
	private void setIdle()
	{
		state = State.IDLE;
	}
	
	private void idleBehaviour()
	{
	}
	
	
	private void runningBehaviour()
	{
		currentTime+= Time.deltaTime;

		if(currentTime >= fadeTime)
		{
			currentTime = fadeTime;
			state = State.IDLE;	
		}
		
		if(isFadeIn)
		{
			volume = currentTime/fadeTime*maxFade;
		}
		else
		{
			volume = maxFade - currentTime/fadeTime*maxFade;
		}
		audio.volume = volume;
	}
	
}
