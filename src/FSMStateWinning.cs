/*
 * A machine state whose constructor only hands the machine to the base class, while enter, execute
 * and exit do nothing.
 */
using UnityEngine;

public class FSMStateWinning : FSMState
{
	public FSMStateWinning (FiniteStateMachine finiteStateMachine) : base(finiteStateMachine) {}
	
	public override void execute(){}
	
	public override void enter(){}
	
	public override void exit(FSMTransition transition){}
}
