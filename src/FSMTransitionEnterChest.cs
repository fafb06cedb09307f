/*
 * Transition into the chest state. execute updates the game once and then finishes, and
 * fixedExecute keeps game physics running while the transition is active.
 */
using UnityEngine;

public class FSMTransitionEnterChest : FSMTransition
{
	public FSMTransitionEnterChest (FSMState destination) : base(destination) {}
	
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
