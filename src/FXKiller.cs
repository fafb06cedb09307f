/*
 * Destroys its game object once the particle system it watches stops playing, checking every
 * physics step. It uses the object's own system if present, otherwise the first found in it or its
 * children. If none is found, the object is never destroyed.
 */
using UnityEngine;

public class FXKiller : MonoBehaviour {

	public ParticleSystem sys;
	// Use this for initialization
	void Start () 
	{
		if(particleSystem == null)
		{
			sys = transform.GetComponentInChildren<ParticleSystem>();
		}
		else
		{
			sys = particleSystem;
		}
	}
	
	void FixedUpdate () 
	{
		if(sys != null)
		{
			if(!sys.isPlaying)
			{
				Destroy(this.gameObject);
			}
		}
	}
}
