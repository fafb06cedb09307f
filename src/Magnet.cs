/*
 * Power-up that calls magnetize on any Coin whose Item-tagged collider enters its trigger, and
 * plays its particle system from reset until finish.
 */
using UnityEngine;

public class Magnet : PowerUp {
	public ParticleSystem particleSystem;
	
	public override void init() {
		base.init();
		type = Type.MAGNET;
	}
	
	public void OnTriggerEnter(Collider collider) {
		if(collider.tag == "Item") {
			Coin coin = collider.GetComponent<Coin>();
			if(coin != null) {
				coin.magnetize();
			}
		}
	}
	
	public override void finish() {
		base.finish();
		particleSystem.Stop();
	}
	
	public override void reset() {
		base.reset();
		particleSystem.Play();
	}
}
