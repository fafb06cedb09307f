/*
 * Tutorial pause state that keeps the game updating every frame and also steps the tutorial
 * controller. Entering and leaving it do nothing.
 */
using UnityEngine;

public class FSMStateTutoPause : FSMState
{
	public FSMStateTutoPause (FiniteStateMachine finiteStateMachine) : base(finiteStateMachine) {}
	
	public override void execute()
	{
		GameController.Instance.update ();
		GameController.Instance.tutoController.update();
	}

	public override void fixedExecute()
	{
		GameController.Instance.fixedUpdate ();
	}
	
	public override void enter()
	{
	}
	
	public override void exit(FSMTransition transition){}
}
