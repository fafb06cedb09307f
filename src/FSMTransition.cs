/*
 * Base for moves between states. A transition stores only its destination state, and it reaches
 * the machine and game element through that state, so destination must be set before either
 * property is read. Subclasses do their work in the hooks, then call finish, which makes the
 * machine enter the destination.
 */
using UnityEngine;

public abstract class FSMTransition
{	
	
	public FiniteStateMachine finiteStateMachine
	{
		get
		{
			return destination.finiteStateMachine;
		}
	}
	
	
	public GameElement gameElement
	{
	  get
	  {
		return finiteStateMachine.gameElement;
	  }
	}
	
	public FSMState	destination;
	
	public FSMTransition(FSMState destination)
	{
		this.destination = destination;
	}
	
	protected void finish()
	{
		finiteStateMachine.enterState(destination);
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
	
	public virtual void exit()
	{
	}
	
	public virtual void onControllerLoaded()
	{
	}
}
