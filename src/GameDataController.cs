/*
 * Scene-wide access point for saved game data. Awake stores the instance in a static singleton,
 * and the read-only properties read fields from the model held by DataController on every access.
 * Every mutator updates the model and saves through DataController immediately. Session results
 * raise a stored record only when it is beaten and add the session's coins to the spendable total,
 * which purchases subtract from.
 */
using UnityEngine;

public class GameDataController : MonoBehaviour 
{
	private static GameDataController singleton;

	public DataController dataController;

	public static GameDataController Instance 
	{
		get 
		{
			return singleton;
		}
		set 
		{ 
			singleton = value;
		}
	}

	public bool IsTutoCompleted 
	{
		get 
		{
			return data.isTutoCompleted;
		}
	}

	public bool IsScrollTutoCompleted 
	{
		get 
		{
			return data.isScrollTutoCompleted;
		}
	}
	
	public int MaxScore 
	{
		get 
		{
			return data.maxScore;
		}
	}
	
	public int MaxCoins 
	{
		get 
		{
			return data.maxCoins;
		}
	}
	
	public int MaxMeters 
	{
		get 
		{
			return data.maxMeters;
		}
	}

	public bool Mute 
	{
		get 
		{
			return data.mute;
		}	
	}

	public bool Vibration 
	{
		get 
		{
			return data.vibration;
		}	
	}
	
	public int Coins 
	{
		get 
		{
			return data.coinsEarned;
		}	
	}

	/// <summary>
	/// Fetched on every access, so the model that reset replaces is picked up without re-wiring.
	/// </summary>
	public GameDataModel data 
	{
		get 
		{
			return dataController.getData();
		}
	}

	public void Awake() 
	{
		singleton = this; 
	}

	public void toggleSound() 
	{
		data.mute = !data.mute;
		save();
	}

	public void toggleVibration() 
	{
		data.vibration = !data.vibration;
		save();
	}

	/// <summary>
	/// Deducts the given amount from the spendable total and persists the result straight away.
	/// </summary>
	public void onBuy(int coins) {
		data.coinsEarned-= coins;
		save();
	}

	public void saveSessionStats(int score, int coins, int meters, int runes,
			int speed, int filler, int superCoin, int magnet) 
	{
		// Each record keeps the larger value: a stored 900 and a session 1200 give 1200, while a
		// session 700 leaves 900.
		data.maxScore = score>data.maxScore ? score :  data.maxScore;
		data.maxCoins = coins>data.maxCoins ? coins : data.maxCoins;
		data.maxMeters = meters>data.maxMeters ? meters : data.maxMeters;
		data.maxRunes = runes>data.maxRunes ? runes : data.maxRunes;
		data.maxSpeed = speed>data.maxSpeed ? speed : data.maxSpeed;
		data.maxSpeed = speed>data.maxSpeed ? speed : data.maxSpeed;
		data.maxFiller = filler>data.maxFiller ? filler : data.maxFiller;
		data.maxSuperCoin = superCoin>data.maxSuperCoin ? superCoin : data.maxSuperCoin;
		data.maxMagnet = magnet>data.maxMagnet ? magnet : data.maxMagnet;
		
		// Unlike the records, coins accumulate: a total of 300 plus 50 earned becomes 350.
		data.coinsEarned += coins;
		save();
	}

	public void tutoCompleted() 
	{
		data.isTutoCompleted = true;
		save();
	}

	public void scrollTutoCompleted() 
	{
		data.isScrollTutoCompleted = true;
		save();
	}
	
	#region UNLOCK_CHAR
	
	public void unlockKiet() 
	{
		data.kietUnlocked = true;
		save();
	}
	public void unlockCloe()
	{
		data.cloeUnlocked = true;
		save();
	}
	public void unlockFenzy()
	{
		data.fenzyUnlocked = true;
		save();
	}
	
	#endregion


	/// <summary>
	/// Flips the flag, so calling it twice restores the original state.
	/// </summary>
	public void toggleTuto() 
	{
		data.isTutoCompleted = !data.isTutoCompleted;
		save();
	}

	public void load() 
	{
		dataController.load();
	}

	public void save() 
	{
		dataController.save();
	}

	public void reset() 
	{
		dataController.reset();
	}
}
