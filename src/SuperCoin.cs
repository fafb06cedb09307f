/*
 * Power-up that throws numCoins pooled coins around a point 10 units ahead of the character, one
 * every delayTime seconds. Each coin is marked collected and added to the item controller. update
 * catches up on missed delays and calls finish once all the coins are out.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuperCoin : PowerUp {
	private float currentTime;
	private int currentCoin;

	public int numCoins = 10;
	public List<Coin> coins = new List<Coin>();
	private float delayTime = 0.05f;
	private float noise = 3;

	public override void init() {
		base.init();
		duration = 5f;
	}

	public override void update() {
		if(currentCoin >= numCoins) {
			finish();
		}
		
		if(currentTime + delayTime < Time.timeSinceLevelLoad) {
			int iter = (int)((Time.timeSinceLevelLoad - currentTime) / delayTime);
			// Also bounded by currentCoin, so a long frame never throws more than numCoins.
			for(int i = 0; i < iter && currentCoin < numCoins; i++) {
				throwCoin();
			}
			currentTime = Time.timeSinceLevelLoad;
		}
	}

	private void throwCoin() {
		Coin coin = PoolController.Instance.getInstanceByName("GamePlay", "Coin").GetComponent<Coin>();
		coin.transform.position = GameController.Instance.charController.transform.position + (Vector3.forward * 10);
		// Each axis gets up to noise units of random offset, so with noise 3 the coins land within
		// a 6-unit cube.
		coin.transform.position += new Vector3(Random.Range(-noise, noise), Random.Range(-noise, noise), Random.Range(-noise, noise));
		coin.collected();
		GameController.Instance.itemController.items.Add(coin);
		currentCoin++;
	}

	public override void reset() {
		coins.Clear();
		currentTime = Time.timeSinceLevelLoad;
		currentCoin = 0;
	}
}
