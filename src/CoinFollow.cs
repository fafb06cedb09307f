using UnityEngine;

public class CoinFollow : MonoBehaviour 
{
	public GameObject target;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		this.transform.Translate(Vector3.up);
	}
}
