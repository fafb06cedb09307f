/*
 * Transition from the chest back to play. execute updates the game once and then finishes, and
 * fixedExecute keeps physics running meanwhile.
 */
using UnityEngine;

public class FSMTransitionExitChest : FSMTransition
{
	
	public FSMTransitionExitChest (FSMState destination) : base(destination) {}
	
	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
		GameController.Instance.update ();
		finish ();
	}

	public override void fixedExecute()
	{
		GameController.Instance.fixedUpdate ();
	}
}
