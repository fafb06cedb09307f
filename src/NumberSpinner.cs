/*
 * Animates a UILabel from one number to another over transitionDuration seconds along an easing
 * curve, optionally with digit separators. onPlayNumberSpinner arms it and Update steps it each
 * frame while EXECUTING. Once time passes the duration, the exact end value is written and the
 * state returns to IDLE.
 */
using UnityEngine;

public class NumberSpinner : MonoBehaviour 
{
	private enum State 
	{
		IDLE,
		EXECUTING
	}

	[SerializeField]
	private State state;

	public Ease easeType;

	[SerializeField]
	private float startNumber;
	[SerializeField]
	private float change;
	[SerializeField]
	private float changingNumber;
	private float currentTime;
	public bool useNumberPuntuation;

	public UILabel label;

	public float transitionDuration = 0.5f;

	void Awake() 
	{
		label = GetComponent<UILabel>();
	}

	void Update() 
	{
		switch (state) 
		{
			case State.IDLE:
			idleBehaviour();
			break;
			case State.EXECUTING:
			executingBehaviour();
			break;
		}
	}
	
	private void idleBehaviour() 
	{
	}

	private void executingBehaviour() 
	{
		currentTime += Time.deltaTime;
		if(currentTime > transitionDuration) 
		{
			finishTransition();
			Debug.Log(changingNumber);
		}else 
		{
			doTransition();
		}
	}

	private void doTransition() 
	{
		// The eased value is truncated to an integer, so intermediate frames never show fractions.
		changingNumber = (int)Equations.ChangeFloat(currentTime, startNumber, change, transitionDuration, easeType);
		if(useNumberPuntuation) 
		{
			label.text = api.getNumberSeparation((int)changingNumber);
		}else 
		{
			label.text = changingNumber.ToString();
		}
	}

	private void finishTransition() 
	{
		state = State.IDLE;
		if(useNumberPuntuation) 
		{
			label.text = api.getNumberSeparation((int)startNumber+(int)change);
		}else 
		{
			label.text = (startNumber+change).ToString();
		}
		// Keeps the reached value as the new start; 500 with a change of -100 leaves 400.
		startNumber = startNumber + change;
	}

	public void onPlayNumberSpinner(int startNumber, int change) 
	{
		// A call during a running animation is dropped rather than restarting it.
		if(state == State.EXECUTING) {
			return;
		}
		currentTime = 0.0f;
		state = State.EXECUTING;
		Debug.Log("Start Number" + startNumber);
		Debug.Log("Change" + change);
		this.startNumber = startNumber;
		this.change = change;
	}

}
