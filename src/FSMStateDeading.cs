/*
 * Placeholder state between starting and ending death. Its enter, execute and exit hooks all do
 * nothing.
 */
using UnityEngine;

public class FSMStateDeading : FSMState
{
	public FSMStateDeading (FiniteStateMachine finiteStateMachine) : base(finiteStateMachine) {}
	
	public override void execute(){}
	
	public override void enter(){}
	
	public override void exit(FSMTransition transition){}
}
