/*
 * Slides this object along a marker path. onStart puts it at restPosition, then Update eases it
 * toward showPosition over fadeInTime. It holds there for showingTime and then eases toward
 * exitPosition over fadeOutTime. At the end it snaps back to restPosition and goes IDLE.
 */
using UnityEngine;

public class FadeController : MonoBehaviour 
{
	const float GIZMO_SIZE = .5f;

	public enum State
	{
		IDLE,
		FADE_IN,
		SHOWING,
		FADE_OUT
	}
	
	public const float fadeInTime = .3f;
	public const float showingTime = .1f;
	public const float fadeOutTime = .3f;
		
	
	public State state;
	
	public GameObject restPosition;
	public GameObject showPosition;
	public GameObject exitPosition;
	
	private float currentTime;
	private Vector3 direction;
	
	public Ease inEaseType;
	public Ease outEaseType;
	public float easeFactor;
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(state)
		{
		case State.IDLE:
			idleBehavior();
			break;
		case State.FADE_IN:
			fadeInBehavior();
			break;
		case State.SHOWING:
			showingBehavior();
			break;
		case State.FADE_OUT:
			fadeOutBehavior();
			break;
		}
	}
	
	void idleBehavior()
	{
		
	}
	
	void fadeInBehavior()
	{
		currentTime+= Time.deltaTime;
		
		if(currentTime>fadeInTime)
		{
			onFadeInDone();
		}
		else
		{
			// The position is always the start marker plus a multiple of direction, so the object
			// stays on the rest-to-show line. When the stage ends, onFadeInDone snaps it exactly
			// onto showPosition whatever easeFactor is.
			float c = Equations.ChangeFloat(currentTime, 0,easeFactor, fadeInTime, inEaseType);
			transform.position = restPosition.transform.position + direction*c;
			
		}
	}
	
	void showingBehavior()
	{
		currentTime+= Time.deltaTime;
		if(currentTime> showingTime)
		{
			onShowDone();	
		}
	}
	
	void fadeOutBehavior()
	{
		currentTime+= Time.deltaTime;
		
		
		if(currentTime>fadeOutTime)
		{
			onFadeOutDone();
		}
		else
		{
			float c = Equations.ChangeFloat(currentTime, 0,easeFactor, fadeOutTime, outEaseType);
			transform.position = showPosition.transform.position + direction*c;
		}
		
		
	}
	
	public void onStart()
	{
		state = State.FADE_IN;
		currentTime = 0;
		transform.position = restPosition.transform.position;
		// direction is fixed here from the markers' current positions, while each fade-in step
		// adds it to restPosition's live position.
		direction = showPosition.transform.position - restPosition.transform.position;	
	}
	
	void onFadeInDone()
	{
		state = State.SHOWING;
		currentTime = 0;
		transform.position = showPosition.transform.position;
	}
	
	
	void onShowDone()
	{
		state = State.FADE_OUT;
		currentTime = 0;
		transform.position = showPosition.transform.position;
		// The show-to-exit vector is taken at this moment and is used for the whole fade-out.
		direction = exitPosition.transform.position  - showPosition.transform.position;
	}
	
	void onFadeOutDone()
	{
		state = State.IDLE;
		// Returns to restPosition rather than staying at exitPosition, so the object rests where
		// the next onStart places it.
		transform.position = restPosition.transform.position;
	}
	
	
	
	/// <summary>
	/// Draws editor markers, with the exit marker brightest and lines rest to show to exit. Each
	/// colour is the previous one times 0.6, alpha included, so green goes 1, 0.6, 0.36.
	/// </summary>
	void OnDrawGizmos()
	{
		Color c = Color.green;
		Gizmos.color = c;
		Gizmos.DrawCube(exitPosition.transform.position, new Vector3(GIZMO_SIZE, GIZMO_SIZE, 1));
		Gizmos.DrawLine(showPosition.transform.position, exitPosition.transform.position);
		
		c= c*.6f;
		Gizmos.color = c;
		Gizmos.DrawCube(showPosition.transform.position, new Vector3(GIZMO_SIZE, GIZMO_SIZE, 1));
		Gizmos.DrawLine(restPosition.transform.position, showPosition.transform.position);

		c= c*.6f;		
		Gizmos.color = c;
		Gizmos.DrawCube(restPosition.transform.position, new Vector3(GIZMO_SIZE, GIZMO_SIZE, 1));
	}
}
