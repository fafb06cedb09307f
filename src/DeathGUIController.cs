/*
 * Placeholder GUI controller whose Start and Update do nothing.
 */
using UnityEngine;

public class DeathGUIController : GUIController 
{	
	void Start() 
	{		
	}

	
	void Update() 
	{
		
	}

}
