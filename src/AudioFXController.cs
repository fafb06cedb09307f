/*
 * Plays, stops and mutes the game's sound effects by name. Awake builds a lookup from each child
 * AudioFX's GameObject name, and init then applies the saved mute setting. Muting sets the global
 * AudioListener volume to 0 and also raises the mute flag. While that flag is set, play returns
 * null without playing anything, and it also returns null for an unknown name.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioFXController : Controller 
{
	Dictionary<string, AudioFX> dictionary = new Dictionary<string, AudioFX>();
	public bool mute = false;
	
	// Use this for initialization
	private void Awake () 
	{		
		AudioFX[] audioFXs = GetComponentsInChildren<AudioFX>();
		
		foreach(AudioFX audio in audioFXs)
		{
			// Keys are GameObject names, so two children with the same name make Add throw.
			dictionary.Add(audio.gameObject.name, audio);
		}
	}
	
	
	public override void init ()
	{
		if(GameDataController.Instance.data.mute == true)
			muteSound();
		else
			unMuteSound();
	}
	
	public AudioFX play(string afxKey)
	{
		return play(afxKey, 0, 1);
	}
	
	public AudioFX play(string afxKey, float delay)
	{
		return play(afxKey, delay, 1);
	}
	
	public AudioFX play(string afxKey, float delay, float pitch)
	{
		if(mute == true)
			return null;
		
		if(!dictionary.ContainsKey(afxKey))
			return null;
		
		AudioFX afx = dictionary[afxKey];
		afx.play(delay, pitch);
		return afx;
	}
	
	public void stopAllSounds()
	{
		AudioFX[] audioFXs = GetComponentsInChildren<AudioFX>();
		foreach(AudioFX audio in audioFXs)
			audio.stop();
	}
	
	/// <summary>
	/// Looks the key up directly, so an unknown name throws KeyNotFoundException instead of
	/// returning quietly as play does.
	/// </summary>
	public void stop(string afxKey)
	{
		AudioFX afx = dictionary[afxKey];
		afx.stop();
		
		Debug.Log("Stopping" + afxKey);
	}
	
	public void onToggleSound()
	{
		Debug.Log(AudioListener.volume);
		if(AudioListener.volume == 1)
			muteSound();
		else
			unMuteSound();

	}
	
	public void muteSound()
	{
		AudioListener.volume = 0;
		mute = true;
	}
	
	public void unMuteSound()
	{
		AudioListener.volume = 1f;
		mute = false;
	}
	
}
