using UnityEngine;

public class Mathfx
{
	/// Eases in and out between start and end as value goes from 0 to 1.
	public static float Hermite(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, value * value * (3.0f - 2.0f * value));
	}
}
