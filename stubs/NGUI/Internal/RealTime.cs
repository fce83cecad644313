// Stand-in for NGUI 3.x (Tasharen Entertainment): RealTime, time that ignores Time.timeScale.
// Written from the tweens' needs; not the NGUI source.
using UnityEngine;

/// <summary>Unscaled time and delta, for tweens and springs with ignoreTimeScale.</summary>
public static class RealTime
{
	static public float time { get { return Time.unscaledTime; } }
	static public float deltaTime { get { return Time.unscaledDeltaTime; } }
}
