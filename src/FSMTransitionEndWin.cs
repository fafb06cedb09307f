/*
 * Transition from winning back to play. execute calls finish right away, and enter and exit are
 * empty.
 */
using UnityEngine;

public class FSMTransitionEndWin : FSMTransition 
{
	
	public FSMTransitionEndWin (FSMState destination) : base(destination) {}
	
	
	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		finish ();
	}
}
