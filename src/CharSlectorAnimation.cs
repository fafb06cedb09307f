/*
 * Plays a one-way animation sequence: the idle clip, then after idleDuration seconds a transition
 * clip, then once that clip stops the action pose, which holds until init restarts the cycle.
 */
using UnityEngine;

public class CharSlectorAnimation : MonoBehaviour {

	public enum State{
		IDLE,
		TRANSITIONING,
		POSING
	}
	
	public State state;
	
	public float idleDuration = 2;
	public float transitionDuration = 2;
	public float posingDuration = 2;
	
	float timer = 0;
	
	// Use this for initialization
	void Start () {
		init();
	}
	
	public void init(){
		onIdle();
		
		resetTimer();
	}
	
	// Update is called once per frame
	void Update () {
		switch(state){
		case State.IDLE:
			idleBehaviour();
			break;
		case State.TRANSITIONING:
			transitioningBehaviour();
			break;
		case State.POSING:
			posingBehaviour();
			break;
		}
	}
	
	void idleBehaviour(){
		// timer holds the start time, so with timer 5 and idleDuration 2 this fires once Time.time
		// reaches 7.
		if(timer <= Time.time - idleDuration){
			onTransition();
		}
	}
	
	void transitioningBehaviour(){
		// Checks the legacy animation component, so posing starts once the transition clip has
		// finished.
		if(!animation.isPlaying){
			onPosing();
		}
	}
	
	void posingBehaviour(){
	}
	
	void onIdle(){
		animation.Play("select_idle_stand");
		resetTimer();
		state = State.IDLE;
	}
	
	void onTransition(){
		animation.Play("select_idle_transition");
		resetTimer();
		state = State.TRANSITIONING;
	}
	
	void onPosing(){
		animation.Play("select_idle_actionpose");
		resetTimer();
		state = State.POSING;
	}
	
	void resetTimer(){
		timer = Time.time;
	}
}
