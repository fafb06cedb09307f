/// <summary>
/// A transition that completes on its first execute, entering its destination state at once.
/// </summary>
public class FSMTransitionStart : FSMTransition
{
	

	public FSMTransitionStart (FSMState destination) : base(destination)
		{
		}

		public override void execute()
		{
			finish();
		}
}
