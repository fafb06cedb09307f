using UnityEngine;

/// <summary>
/// A state machine state whose per-frame execute does nothing.
/// </summary>
public class FSMStateIdle : FSMState 
{
	
	public FSMStateIdle( FiniteStateMachine finiteStateMachine ) : base( finiteStateMachine )
		{
		
		}
	
	public override void execute()
	{
		
	}
}
