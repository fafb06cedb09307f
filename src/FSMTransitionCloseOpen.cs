/*
 * Runs a close-then-open screen effect. enter calls close. onCloseFinished calls open.
 * onOpenFinished calls finish, which enters the destination state. The effect must therefore
 * report each step back in that order.
 */
using UnityEngine;

public abstract class FSMTransitionCloseOpen : FSMTransitionWithGUI
{
	
	protected GUITransitionCloseOpen guiTransitionCloseOpen;
	
	public FSMTransitionCloseOpen ( FSMState destination, GUITransitionCloseOpen guiTransition ) 
		: base(destination, guiTransition) 
	{
		guiTransitionCloseOpen = guiTransition;	
	}

	public override void enter ()
	{
		guiTransitionCloseOpen.close();	
	}
	
	public virtual void onCloseFinished()
	{
		guiTransitionCloseOpen.open();
	}
	
	public virtual void onOpenFinished()
	{
		finish();	
	}
}
