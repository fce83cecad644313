// Stand-in for NGUI 3.x (Tasharen Entertainment): NGUIMath, the spring interpolation that
// SpringPosition uses. Written from its callers; not the NGUI source.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>
	/// Share of the remaining distance a spring of this strength covers in deltaTime seconds,
	/// stepped per millisecond so the result does not depend on the frame rate.
	/// </summary>
	static public float SpringLerp (float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		float step = 0.001f * strength;
		float cumulative = 0f;
		for (int i = 0; i < ms; ++i) cumulative = Mathf.Lerp(cumulative, 1f, step);
		return cumulative;
	}

	static public Vector3 SpringLerp (Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
	}
}
