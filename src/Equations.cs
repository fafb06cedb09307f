using UnityEngine;

/// <summary>
/// Easing equations in (time, begin, change, duration) form: t = 0 gives b, t = d gives b + c.
/// Times past d are not clamped, so the curves carry on past their end.
/// </summary>
public static class Equations
{
	const float BACK_OVERSHOOT = 1.70158f;

	public static float ChangeFloat(float t, float b, float c, float d, Ease ease)
	{
		if (d == 0f) return b + c;	// no duration: already at the end (and no 0/0)
		float x = t / d;
		if (ease == Ease.Linear) return c * x + b;

		// After Linear the Ease values come in fours per curve (Quad, Cubic, ..., Bounce),
		// each four ordered In, Out, InOut, OutIn.
		int curve = ((int)ease - 1) / 4;
		int mode = ((int)ease - 1) % 4;
		float f;
		switch (mode)
		{
			case 0:
				f = easeIn(curve, x, false);
				break;
			case 1:
				f = 1f - easeIn(curve, 1f - x, false);
				break;
			case 2:
				f = x < 0.5f ? easeIn(curve, 2f * x, true) / 2f : 1f - easeIn(curve, 2f - 2f * x, true) / 2f;
				break;
			default:
				f = x < 0.5f ? (1f - easeIn(curve, 1f - 2f * x, false)) / 2f : 0.5f + easeIn(curve, 2f * x - 1f, false) / 2f;
				break;
		}
		return c * f + b;
	}

	public static Vector3 ChangeVector(float t, Vector3 b, Vector3 c, float d, Ease ease)
	{
		b.x = ChangeFloat(t, b.x, c.x, d, ease);
		b.y = ChangeFloat(t, b.y, c.y, d, ease);
		b.z = ChangeFloat(t, b.z, c.z, d, ease);
		return b;
	}

	// The "In" form of a curve as progress over x = t / d (0 at x = 0, 1 at x = 1); Out, InOut and
	// OutIn are built from it. inOut selects the classic InOut tuning for Back and Elastic.
	static float easeIn(int curve, float x, bool inOut)
	{
		switch (curve)
		{
			case 0: return x * x;
			case 1: return x * x * x;
			case 2: return x * x * x * x;
			case 3: return x * x * x * x * x;
			case 4: return 1f - Mathf.Cos(x * Mathf.PI / 2f);
			case 5: return x == 0f ? 0f : Mathf.Pow(2f, 10f * (x - 1f));
			case 6:
			{
				float r = 1f - x * x;
				return 1f - (r > 0f ? Mathf.Sqrt(r) : 0f);	// r < 0 only past the end; avoids NaN
			}
			case 7:
			{
				if (x == 0f || x == 1f) return x;
				float p = inOut ? 0.45f : 0.3f;		// period, as a fraction of the duration
				return -Mathf.Pow(2f, 10f * (x - 1f)) * Mathf.Sin((x - 1f - p / 4f) * 2f * Mathf.PI / p);
			}
			case 8:
			{
				float s = inOut ? BACK_OVERSHOOT * 1.525f : BACK_OVERSHOOT;
				return x * x * (x + s * (x - 1f));
			}
			default: return 1f - bounceOut(1f - x);
		}
	}

	static float bounceOut(float x)
	{
		float u = 2.75f * x;
		if (u < 1f) return u * u;
		if (u < 2f) { u -= 1.5f; return u * u + 0.75f; }
		if (u < 2.5f) { u -= 2.25f; return u * u + 0.9375f; }
		u -= 2.625f;
		return u * u + 0.984375f;
	}
}
