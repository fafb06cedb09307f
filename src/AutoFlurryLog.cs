/*
 * A MonoBehaviour that holds an event name string set in the Inspector.
 */
using UnityEngine;

public class AutoFlurryLog : MonoBehaviour 
{
	public string eventName = "<eventName>";

	// Use this for initialization
	void Start () 
	{
	}
	
	
}
