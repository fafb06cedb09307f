/*
 * Base MonoBehaviour for on-screen transition effects; init stores the transition it serves.
 */
using UnityEngine;

public abstract class GUITransition : MonoBehaviour 
{
	protected FSMTransitionWithGUI transition;
	
	public virtual void init(FSMTransitionWithGUI transition)
	{
		this.transition = transition;
	}
}
