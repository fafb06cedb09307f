/*
 * Power-up lasting 5 seconds that doubles the run animation speed, spawns pooled particles and a
 * trail on the character, widens the camera view and turns on the level's hole tiles. During the
 * last second, the hole material's alpha follows the remaining time downward. finish undoes the
 * animation, effect and camera changes and removes this power-up from the character's list. After
 * a 2-second Timer, it turns the hole tiles off and returns its own object to the pool.
 */
using UnityEngine;

public class Speed : PowerUp {
	private ParticleSystem speedParticles;
	private GameObject speedTrail;
	public float currentTime;
	private Color c;

	private Timer timer;

	public override void init() {
		base.init();
		duration = 5f;
		type = Type.SPEED;
	}

	public override void finish() {
		GameController.Instance.charController.currentMesh.animation["run"].speed = 1;
		PoolController.Instance.pushElement(speedParticles.gameObject);
		PoolController.Instance.pushElement(speedTrail);
		GameController.Instance.cameraController.hasWideFOV = false;
		GameController.Instance.charController.powerUps.Remove(this);

		// Hole tiles stay on for two more seconds before cleanup.
		timer = gameObject.AddComponent<Timer>();
		timer.setup(2, onSpeedFinishes);
	}

	private void onSpeedFinishes() {
		GameController.Instance.level.setHoleTiles(false);
		PoolController.Instance.pushElement(gameObject);
	}

	public override void update() {
		base.update();
		currentTime -= Time.deltaTime;
		// currentTime counts down from duration, so alpha falls from 1 toward 0 over the final
		// second.
		if(currentTime < 1) {
			c = GameController.Instance.level.tileHoleMat.GetColor("_Color");
			c.a = currentTime;
			GameController.Instance.level.tileHoleMat.SetColor("_Color", c);
		}
	}

	public override void reset() {
		base.reset();
		currentTime = duration;
		GameController.Instance.level.tileHoleMat.SetColor("_Color", Color.white);
		// Multiplies rather than sets the speed; finish sets it back to 1.
		GameController.Instance.charController.currentMesh.animation["run"].speed *= 2;
		speedParticles = PoolController.Instance.getInstanceByName("PowerUps", "SpeedParticles").GetComponent<ParticleSystem>();
		Vector3 pos = GameController.Instance.charController.transform.position;
		// Particles are centred on x 0 at the character's height and depth, and FollowAxis is
		// pointed at the character.
		pos.x = 0;
		speedParticles.transform.position = pos;
		FollowAxis follower = speedParticles.GetComponent<FollowAxis>();
		follower.target = GameController.Instance.charController.gameObject;
		speedTrail = PoolController.Instance.getInstanceByName("PowerUps", "SpeedTrail", GameController.Instance.charController.transform);
		// The trail is parented to the character, one unit above its origin.
		speedTrail.transform.localPosition = Vector3.up;
		GameController.Instance.cameraController.hasWideFOV = true;
		GameController.Instance.level.setHoleTiles(true);
	}

	public override void incrementDuration() {
		base.incrementDuration();
		// Keeps the fade countdown in step with the extended expiry.
		currentTime += duration;
	}

	public override void onPause() {
		speedParticles.Pause();
	}

	public override void onResume() {
		speedParticles.Play();
	}
}
