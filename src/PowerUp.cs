/*
 * Base for timed power-ups: reset records the start time, update calls finish once duration has
 * passed since then, and finish hands the power-up back to the character controller.
 */
using UnityEngine;

public class PowerUp : GameElement {
	public Type type;
	public float initTime;
	public float duration;

	public enum Type {
		MAGNET,
		FILLER,
		SPEED,
		COUNT,
		COIN,
		SUPERCOIN
	}

	public override void reset() {
		initTime = Time.timeSinceLevelLoad;
	}

	public override void update() {
		if(initTime + duration < Time.timeSinceLevelLoad) {
			finish();
		}
	}

	public virtual void finish() {
		GameController.Instance.charController.finishPowerUp(this);
	}

	public virtual void incrementDuration() {
		// Extends the expiry by one full duration. For example, a duration of 5 started at t=10
		// now ends at t=20.
		initTime += duration;
	}
}
