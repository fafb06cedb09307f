/*
 * Contract for a screen effect that closes, then opens, and reports each step finishing.
 */
using UnityEngine;

public abstract class GUITransitionCloseOpen : GUITransition 
{
	
	public abstract void close();
	public abstract void open();
	
	public abstract void onCloseFinished();
	public abstract void onOpenFinished();
}
