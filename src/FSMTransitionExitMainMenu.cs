/*
 * Transition from the main menu to playing. All three of its hooks, including execute, have empty
 * bodies.
 */
using UnityEngine;

public class FSMTransitionExitMainMenu : FSMTransition 
{
	
	public FSMTransitionExitMainMenu (FSMState destination) : base(destination) {}
	
	
	public override void enter()
	{}
	
	public override void exit()
	{}
	
	public override void execute()
	{
	}
}
