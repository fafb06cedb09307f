/*
 * Runs one state or one transition at a time for a game element. It starts in an idle state.
 * doTransition leaves the current state and runs the transition until the transition calls
 * finish, which enters its destination through enterState.
 */
using UnityEngine;

public class FiniteStateMachine
{
	
	public GameElement gameElement;
	
	private FSMState currentState;
	private FSMTransition currentTransition;
	
	public FiniteStateMachine(GameElement gameElement)
	{
		this.gameElement = gameElement;
		currentState = new FSMStateIdle(this);
	}
	
	public void doTransition(FSMTransition transition)
	{
		currentState.exit(transition);
		// The transition is current before its enter, as some enters finish at once.
		currentTransition = transition;
		transition.enter();
	}
	
	public void enterState(FSMState state)
	{
		// The transition is cleared before the state's enter, as an enter may start the next one.
		if(currentTransition != null)
		{
			currentTransition.exit();
			currentTransition = null;
		}
		
		state.previousState = currentState;
		currentState = state;
		state.enter();
	}
	
	public void execute()
	{
		if(currentTransition != null)
		{
			currentTransition.execute();
		}
		else
		{
			currentState.execute();
		}
	}
	
	public void fixedExecute()
	{
		if(currentTransition != null)
		{
			currentTransition.fixedExecute();
		}
		else
		{
			currentState.fixedExecute();
		}
	}
}
