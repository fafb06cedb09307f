/*
 * Holds the player's run counters and keeps the in-game display and combo tracking in step when
 * coins change. addCoins doubles the amount when the double-coin flag is set, clamps the total at
 * zero and passes the possibly doubled amount on. reset zeroes coins through addCoins, so the
 * display refreshes as well.
 */
using UnityEngine;

public class PlayerController : Controller {
	public int score;
	public int highestScore;
	public int coins;
	public int meters;
	public int runes;
	public int speed;
	public int filler;
	public int superCoin;
	public int magnet;

    public bool isDoubleCoins;

    public bool vibration = true;

	public override void update() {
        GameController.Instance.guiControllers.ingameGUIController.updateMeters(meters);
    }

    public void addCoins(int amount)
    {
        if (isDoubleCoins)
        {
            amount *= 2;
        }

        coins += amount;
        if (coins < 0)
        {
            coins = 0;
        }
        GameController.Instance.guiControllers.ingameGUIController.updateCoins(coins);

        GameController.Instance.comboController.addCoins(amount);
    }

    public void addRune()
    {
        runes++;
    }

	public override void reset() {
		addCoins (-coins);
		meters = 0;
		runes = 0;
		filler = 0;
		magnet = 0;
		speed = 0;
		superCoin = 0;
	}

	public void updateScore() {
		// Runes multiply coins: 100 meters, 20 coins and 2 runes give 100 + 20 * 3 = 160.
		score = meters + (coins * (runes + 1));
		updateHighestScore (score);
	}

	public void updateHighestScore(int score) {
		if (score >= highestScore) {
			highestScore = score;
		}
	}
}
