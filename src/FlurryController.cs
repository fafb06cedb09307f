/*
 * A MonoBehaviour that holds an API key string set in the Inspector.
 */
using UnityEngine;

public class FlurryController : MonoBehaviour 
{
	public string apiKey = "<api_key>";
	// Use this for initialization
	void Start () 
	{
	}
	
}
