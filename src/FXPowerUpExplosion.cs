/*
 * Tints the glow particle system's start colour in Start according to the power-up type. MAGNET,
 * SPEED and FILLER are matched, and any other type keeps the glow's own colour.
 */
using UnityEngine;

public class FXPowerUpExplosion : MonoBehaviour {
	public enum Type
	{
		MAGNET = 0,
		FILLER,
		SPEED,
		SUPER_COIN,
		DOUBLE_COINS,
		COUNT
	}

	public PowerUp.Type powerUpType;
	public ParticleSystem glow;

	public Color colorMagnet;
	public Color colorSpeed;
	public Color colorCoins;
	// Use this for initialization
	void Start () 
	{
		switch(powerUpType)
		{
		case PowerUp.Type.MAGNET:
			glow.startColor = colorMagnet;
			break;
		case PowerUp.Type.SPEED:
			glow.startColor = colorSpeed;
			break;
		// FILLER uses the coin colour.
		case PowerUp.Type.FILLER:
			glow.startColor = colorCoins;
			break;
		}
	}

	/// <summary>
	/// Only affects the colour if it is called before Start runs.
	/// </summary>
	public void setPowerUpType(PowerUp.Type type)
	{
		powerUpType = type;
	}
}
