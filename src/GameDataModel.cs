/*
 * The saved game data. A new model holds the defaults DataWebplayerController.load falls back on;
 * the first character is always unlocked.
 */
using UnityEngine;

[System.Serializable]
public class GameDataModel
{
	
	public bool isTutoCompleted = false;
	public bool isScrollTutoCompleted = false;
	public bool mute = false;
	public bool vibration = true;
	
	public int maxScore = 0;
	public int maxCoins = 0;
	public int maxMeters = 0;
	public int maxRunes = 0;
	public int maxSpeed = 0;
	public int maxFiller = 0;
	public int maxSuperCoin = 0;
	public int maxMagnet = 0;
	public int coinsEarned = 0;
	
	public bool kietUnlocked = false;
	public bool cloeUnlocked = false;
	public bool fenzyUnlocked = true;
	public bool zakUnlocked = true;
}
