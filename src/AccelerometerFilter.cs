/*
 * Base of the accelerometer filters: holds the running value and a first-order filter constant
 * dt / (dt + RC) worked out from the sample rate and the cutoff frequency.
 */
using UnityEngine;

public abstract class AccelerometerFilter
{
	protected const float kAccelerometerMinStep = 0.02f;

	protected Vector3 currentAccel;
	protected Vector3 previousAccel;
	protected float filterConstant;
	protected bool isAdaptative;

	protected AccelerometerFilter(float rate, float freq, bool isAdaptative)
	{
		float dt = 1.0f / rate;
		float RC = 1.0f / freq;
		filterConstant = dt / (dt + RC);
		this.isAdaptative = isAdaptative;
	}

	public abstract void addAcceleration(Vector3 accel);

	public Vector3 acceleration
	{
		get { return currentAccel; }
	}
}
