/*
 * A transition that also keeps the on-screen GUITransition effect given at construction.
 */
using UnityEngine;

public abstract class FSMTransitionWithGUI : FSMTransition
{
	
	public GUITransition                        guiTransition;
	
	public FSMTransitionWithGUI ( FSMState destination, GUITransition guiTransition ) : base(destination)
		{
			this.guiTransition = guiTransition;
		}
}
