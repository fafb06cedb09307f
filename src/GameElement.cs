/*
 * Base of the game's scripts. Unity's Start runs init; the other hooks are called by the owning
 * controllers and by PoolController (init once per new instance, then reset and onInstanced on
 * every take).
 */
using UnityEngine;

public class GameElement : MonoBehaviour
{
	
	public virtual void Start()
	{
		init();
	}
	
	public virtual void init()
	{
	}
	
	public virtual void reset()
	{
	}
	
	public virtual void update()
	{
	}
	
	public virtual void fixedUpdate()
	{
	}
	
	public virtual void onPause()
	{
	}
	
	public virtual void onResume()
	{
	}
	
	public virtual void cleanUp()
	{
	}
	
	public virtual void onInstanced()
	{
	}
}
