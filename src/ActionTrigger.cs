/*
 * Collects every Action on this object and its children at Awake, then runs each one in array
 * order whenever performActions is called.
 */
using UnityEngine;

public class ActionTrigger : MonoBehaviour
{
	public Action[] actions;
	public ActionTrigger ()
	{
	}
	
	public void Awake()
	{
		link();	
	}
	
	public void link()
	{
		actions = GetComponentsInChildren<Action>();	
	}
	
	public void performActions()
	{
		for(int a=0; a<actions.Length; a++)
		{
			actions[a].perform();	
		}
	}
	
	
	
}
