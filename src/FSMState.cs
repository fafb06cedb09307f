/*
 * Base for the states of a FiniteStateMachine. Each state keeps its owning machine and reaches the
 * game element through it. It offers empty hooks for per-frame, fixed-step, enter and exit work,
 * and exit receives the transition leaving the state.
 */
using UnityEngine;

public abstract class FSMState
{

	public FiniteStateMachine					finiteStateMachine;
	public FSMState								previousState;
	
	public GameElement gameElement
	{
	  get
	  {
		return finiteStateMachine.gameElement;
	  }
	}

	public FSMState(FiniteStateMachine finiteStateMachine)
	{
		this.finiteStateMachine = finiteStateMachine;		
	}
	
	
	
	public virtual void execute()
	{
	}
	
	public virtual void fixedExecute()
	{
		
	}
	
	public virtual void enter()
	{
		
	}

	public virtual void exit(FSMTransition transition)
	{
		
	}
}
