/*
 * A GameElement with an activeOnStart flag whose Start defers to the base.
 */
using UnityEngine;

public class Controller : GameElement 
{
	
	public bool activeOnStart = true;
		
	public override void Start ()
	{
		base.Start();
		
	}
	
}
