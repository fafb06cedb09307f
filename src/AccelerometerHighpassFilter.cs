/*
 * Smooths accelerometer samples by blending each new reading into currentAccel with weight alpha,
 * as an exponential moving average.
 */
using UnityEngine;

public class AccelerometerHighpassFilter : AccelerometerFilter
{
	public AccelerometerHighpassFilter(float rate, float freq, bool isAdaptative) : base (rate, freq, isAdaptative) { }

	public override void addAcceleration(Vector3 accel)
	{
		float alpha = filterConstant;
		
		if (isAdaptative)
		{
			float d = Mathf.Clamp (Mathf.Abs(currentAccel.magnitude - accel.magnitude) / kAccelerometerMinStep, 0.0f, 1.0f);
			// In adaptive mode, alpha slides from a third of filterConstant for tiny changes up to
			// the full filterConstant once the magnitude jumps by kAccelerometerMinStep.
			alpha = (1.0f - d) * filterConstant / 3.0f + d * filterConstant;
		}
		
		currentAccel = accel * alpha + currentAccel * (1.0f - alpha);
	}


}
