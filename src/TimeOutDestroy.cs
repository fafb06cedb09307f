/*
 * Counts down timeToDestroy from Start, then runs a subclass hook and destroys the object.
 */
using UnityEngine;

public class TimeOutDestroy : MonoBehaviour 
{
	public float timeToDestroy = 10.0f;
	private float currentTime;

	public void Start()
	{
		currentTime = timeToDestroy;
	}

	public void Update()
	{
		currentTime -= Time.deltaTime;
		if(currentTime < 0)
		{
			// The hook runs before Destroy, while the object still exists.
			doAfterDestroy();
			Destroy(gameObject);
		}
	}

	protected virtual void doAfterDestroy()
	{
	}
}
