/*
 * Persists the GameDataModel in PlayerPrefs, one key per field, with booleans stored as 0 or 1.
 * load fills the in-memory model from those keys using a default for each key. save writes every
 * field back and flushes, and reset swaps in a fresh model and saves it over what was stored.
 * Awake creates the model, so data is non-null before any other call.
 */
using System.Xml.Serialization;
using UnityEngine;

public class DataWebplayerController : MonoBehaviour 
{
	
		public GameDataModel data;
	
		public bool isInitialized 
		{
			get 
			{
				return  data !=null ? true : false;
			}
		}
	
		void Awake() 
		{
			data = new GameDataModel();
			if (!isInitialized) 
			{
				load();
			}
		}
	
		public void load() 
		{
			Debug.Log ("Loading Data");
			data.isTutoCompleted = convertIntToBool(PlayerPrefs.GetInt("isTutoCompleted", 0));
			data.mute 			 = convertIntToBool(PlayerPrefs.GetInt("mute", 0));
			// Vibration defaults to on (1) when no key exists, unlike the other flags.
			data.vibration 		 = convertIntToBool(PlayerPrefs.GetInt("vibration", 1));

			data.maxScore		 = PlayerPrefs.GetInt("maxScore", 0);
			data.maxCoins		 = PlayerPrefs.GetInt("maxCoins", 0);
			data.maxMeters		 = PlayerPrefs.GetInt("maxMeters", 0);
			data.maxRunes		 = PlayerPrefs.GetInt("maxRunes", 0);
			data.maxSpeed		 = PlayerPrefs.GetInt("maxSpeed", 0);
			data.maxFiller		 = PlayerPrefs.GetInt("maxFiller", 0);
			data.maxSuperCoin 	 = PlayerPrefs.GetInt("maxSuperCoin", 0);
			data.maxMagnet		 = PlayerPrefs.GetInt("maxMagnet", 0);
			data.coinsEarned	 = PlayerPrefs.GetInt("coinsEarned", 0);

			data.kietUnlocked    = convertIntToBool(PlayerPrefs.GetInt("kietUnlocked", 0));
			data.cloeUnlocked	 = convertIntToBool(PlayerPrefs.GetInt("cloeUnlocked", 0));
			// fenzyUnlocked defaults to 1, so that character counts as unlocked when nothing is
			// stored, while kiet and cloe start locked.
			data.fenzyUnlocked	 = convertIntToBool(PlayerPrefs.GetInt("fenzyUnlocked", 1));
		}
	
		public void save() 
		{
			PlayerPrefs.SetInt("isTutoCompleted", convertBoolToInt(data.isTutoCompleted));
			PlayerPrefs.SetInt("mute", convertBoolToInt(data.mute));
			PlayerPrefs.SetInt("vibration", convertBoolToInt(data.vibration));
			
			PlayerPrefs.SetInt("maxScore", data.maxScore);
			PlayerPrefs.SetInt("maxCoins", data.maxCoins);
			PlayerPrefs.SetInt("maxMeters", data.maxMeters);

			PlayerPrefs.SetInt("maxRunes", data.maxRunes);
			PlayerPrefs.SetInt("maxSpeed", data.maxSpeed);
			PlayerPrefs.SetInt("maxFiller", data.maxFiller);
			PlayerPrefs.SetInt("maxSuperCoin", data.maxSuperCoin);
			PlayerPrefs.SetInt("maxMagnet", data.maxMagnet);
			PlayerPrefs.SetInt("coinsEarned", data.coinsEarned);

			PlayerPrefs.SetInt("kietUnlocked", convertBoolToInt(data.kietUnlocked));
			PlayerPrefs.SetInt("cloeUnlocked", convertBoolToInt(data.cloeUnlocked));
			PlayerPrefs.SetInt("fenzyUnlocked", convertBoolToInt(data.fenzyUnlocked));

			// Writes the keys to persistent storage now rather than waiting for application quit.
			PlayerPrefs.Save();
		}
	
		public void reset() 
		{
			// Replaces the whole model with GameDataModel defaults, which then overwrite every
			// saved key, including unlocks and tutorial state.
			data = new GameDataModel();
			save();
		}
	
		private bool convertIntToBool(int number) 
		{
			// Only exactly 1 maps to true; 0, 2 or any negative value all read as false.
			if(number == 1) 
			{
				return true;
			}
			return false;
		}
		
		private int convertBoolToInt(bool boolean) 
		{
			if(boolean) 
			{
				return 1;
			}
			return 0;
		}
	}
