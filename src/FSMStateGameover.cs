/*
 * Game-over state reached through the end-dead transition. All of its hooks are empty.
 */
using UnityEngine;

public class FSMStateGameover : FSMState
{
	public FSMStateGameover (FiniteStateMachine finiteStateMachine) : base(finiteStateMachine) {}
	
	public override void execute(){}
	
	public override void enter(){}
	
	public override void exit(FSMTransition transition){}
}
