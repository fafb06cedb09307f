/*
 * Shakes this object's position for a set time, then puts its position and rotation back. Each
 * public shake overload picks a power and a duration, either the midpoint of the MIN and MAX
 * ranges or a lerp by a 0-1 strength. It then starts the private overload, which snapshots the
 * pose. Update counts the time down each frame and applies random offsets until the time drops
 * below zero.
 */
using UnityEngine;

public class Shake : GameElement {

	public enum ShakeType{LOCATION, ROTATION};
	
	public const ShakeType LOCATION_TYPE = ShakeType.LOCATION;
	public const ShakeType ROTATION_TYPE = ShakeType.ROTATION;
	
	public float MIN_POWER = 0.1f;
	public float MAX_POWER = 1f;
	
	public float MIN_TIME = 0.1f;
	public float MAX_TIME = 1f;
	
	public Vector3 AXIS = new Vector3(1f, 1f, 1f);

	private ShakeType type;
	private float power;
	private float time;
	private Vector3 axis;
	private Vector3 originalPos;
	
	private bool isShaking;
	private float currentShakeTime;
	
	private CameraController cameraController;
	private Quaternion originalRot;

	public void Start(){
		cameraController = GetComponent<CameraController>();
	}

	private void Update(){
		if(isShaking){
			currentShakeTime -= Time.deltaTime;
			if(currentShakeTime < 0){
				restore();
			}else{
				switch(type){
				case ShakeType.ROTATION:
					rotateShake();
					break;
				case ShakeType.LOCATION:
					locationShake();
					break;
				}
			}
		}
	}

	private void restore(){
		transform.position = originalPos;
		transform.localRotation = originalRot;
		isShaking = false;
	}

	private void shake(float p, Vector3 a, float t){
		originalPos = transform.position;
		originalRot = transform.localRotation;
		
		power = p;
		axis = a;
		isShaking = true;
		time = t;
		currentShakeTime = t;
	}

	public void shake(){
		// With the default values, both come out as 0.55.
		float p = (MIN_POWER + MAX_POWER) / 2;
		float t = (MIN_TIME + MAX_TIME) / 2;
		
		shake(p, AXIS, t);
	}
	
	public void shake(float power){
		// Mathf.Lerp clamps its factor to 0..1, so power 0.5 gives a power of 0.55 and 0.55
		// seconds, and a power of 2 acts as 1.
		float p = Mathf.Lerp(MIN_POWER, MAX_POWER, power);
		float t = Mathf.Lerp(MIN_TIME, MAX_TIME, power);
		
		shake(p, AXIS, t);
	}
	
	public void shake(Vector3 a){
		float p = (MIN_POWER + MAX_POWER) / 2;
		float t = (MIN_TIME + MAX_TIME) / 2;
		
		shake(p, a, t);
	}
	
	public void shake(float power, Vector3 a){
		float p = Mathf.Lerp(MIN_POWER, MAX_POWER, power);
		float t = Mathf.Lerp(MIN_TIME, MAX_TIME, power);
		
		shake(p, a, t);
	}

	private void rotateShake(){
	}

	private void locationShake(){
		float current = currentShakeTime / time;
		// Offsets shrink as time runs out: at half the time with power 0.55, current is 0.5 times
		// 0.61, about 0.31.
		current *= current + 0.2f * power;
		
		float rX = Random.Range(power, -power);
		float rY = Random.Range(power, -power);
		float rZ = Random.Range(power, -power);
		
		Vector3 deltaPos = new Vector3(rX * axis.x * current, rY * axis.y * current, rZ * axis.z * current);
		
		// Offsets add up frame after frame; restore returns the object to the snapshot.
		transform.position += deltaPos;
	}
}
