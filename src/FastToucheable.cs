/*
 * Runs this object's Actions when a click or a new touch hits its collider. Update casts a ray
 * from the main camera through each press that began this frame; a click counts only while no
 * finger touches, since a touch is reported as a click too. It tests only this object's
 * collider, within RAY_CAST_DISTANCE units.
 */
using UnityEngine;

public abstract class FastToucheable : ActionTrigger
{
	
    public const float RAY_CAST_DISTANCE = 100.0f;
    
    protected FastToucheable()
        {
        }
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0) && Input.touchCount == 0)
		{
			rayCastFromScreenPosition(Input.mousePosition);					
		}

		for(int i=0; i<Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			
			if(t.phase == TouchPhase.Began)
			{
				rayCastFromScreenPosition(t.position);
			}
		}
		


	}
	
	private void rayCastFromScreenPosition(Vector3 pos)
	{
		Ray r = Camera.main.ScreenPointToRay(pos);
		RaycastHit hit = new RaycastHit();
		
		if(collider.Raycast(r,out hit, RAY_CAST_DISTANCE))
		{
			onTouch();
		}
	}
	
	public void onTouch()
	{
		performActions();
	}
}
