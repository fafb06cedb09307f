/*
 * Counts the coins in a streak and clears the count when no coin arrives within endComboTime
 * seconds.
 */
using UnityEngine;

public class ComboController : Controller {

	public int comboCounter;

	public int minCombo = 5;
	
	public float endComboTime = 3;
	private float comboEndTime;
	
	public override void init(){
		
	}
	
	public override void update(){
		if(comboCounter == 0){
			return;
		}
		
		if(comboEndTime < Time.timeSinceLevelLoad){
			onFail();
		}
	}
	
	public override void reset(){
		comboCounter = 0;
	}
	
	public void onFail(){
		comboCounter = 0;
	}
	
	public void addCoins(int amount){
		comboCounter += amount;
		// Each call extends the window: a coin at 10 s with endComboTime 3 keeps the combo alive
		// until 13 s.
		comboEndTime = Time.timeSinceLevelLoad + endComboTime;
	}
}
