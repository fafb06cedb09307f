/*
 * Keeps only the change between successive accelerometer samples, decaying the running value by
 * alpha each call.
 */
using UnityEngine;

public class AccelerometerLowpassFilter : AccelerometerFilter
{

	public AccelerometerLowpassFilter(float rate, float freq, bool isAdaptative) : base (rate, freq, isAdaptative) { }

	public override void addAcceleration(Vector3 accel)
	{
		float alpha = filterConstant;
		
		if (isAdaptative)
		{
			float d = Mathf.Clamp (Mathf.Abs(currentAccel.magnitude - accel.magnitude) / kAccelerometerMinStep, 0.0f, 1.0f);
			// In adaptive mode, d=0 gives filterConstant and d=1 gives three times it, so larger
			// jumps decay less.
			alpha = d * filterConstant * 3.0f  + (1.0f - d) * filterConstant;
		}
		
		currentAccel = (currentAccel + accel - previousAccel) * alpha;
		// Stored so the next call can take the difference against this sample.
		previousAccel = accel;
	}
}
