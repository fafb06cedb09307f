/*
 * One sound of AudioFXController, played through this object's audio source.
 */
using UnityEngine;

public class AudioFX : MonoBehaviour
{
	
	public void play(float delay, float pitch)
	{
		audio.pitch = pitch;
		audio.PlayDelayed(delay);
	}
	
	public void stop()
	{
		audio.Stop();
	}
}
