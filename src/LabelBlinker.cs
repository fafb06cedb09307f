using UnityEngine;

/// <summary>
/// Makes an NGUI label blink while playing. onPlay starts in FADING_DOWN, and each phase eases for
/// transitionDuration before flipping to the other direction. onStop freezes the alpha where it is.
/// </summary>
public class LabelBlinker : MonoBehaviour {
	
	public UILabel label;

	public State state;

	public float transitionDuration = 0.2f;

	public float fadeAmount = 0.8f;

	public Ease easeType;
	
	private float startNumber;
	private float change;
	private float changingNumber;
	private float currentTime;
	public enum State{IDLE, FADING_UP,FADING_DOWN};

	void Awake()
	{
		label = GetComponent<UILabel>();

	}

	void Update () 
	{
		switch(state)
		{
			case State.IDLE : 
				idleBehaviour();
				break;
			case State.FADING_UP :
				executingBehaviour();
				break;
			case State.FADING_DOWN:
				executingBehaviour();
				break;
		}
	}
	
	private void idleBehaviour()
	{
	}
	
	private void executingBehaviour()
	{
		currentTime+= Time.deltaTime;
		// On the frame a phase ends, the state flips but alpha is not updated.
		if(currentTime  > transitionDuration)
		{
			changeFade();
		}else
		{
			doTransition();
		}
	}
	
	private void doTransition()
	{
		changingNumber = Equations.ChangeFloat(currentTime, startNumber, change, transitionDuration, easeType);
		if(state == State.FADING_UP)
		{
			// Fading up adds the eased value to 1 - fadeAmount, while fading down subtracts it from 1.
			label.alpha = 1-fadeAmount+changingNumber;
		}
		else if(state == State.FADING_DOWN)
		{
			label.alpha = 1 - changingNumber;
		}
	}
	
	private void changeFade ()
	{
		currentTime = 0;
		if(state == State.FADING_UP)
		{
			state = State.FADING_DOWN;
		}
		else if(state == State.FADING_DOWN)
		{
			state = State.FADING_UP;
		}
	}

	public void onPlay()
	{
		currentTime = 0;
		startNumber = 0;
		// The eased change spans fadeAmount, so alpha moves between about 1 and 1 minus
		// fadeAmount.
		change = fadeAmount;
		state = State.FADING_DOWN;
	}
	public void onStop()
	{
		state = State.IDLE;
	}
}
