/// <summary>
/// Wind settings from the server (GlobalSettingsParser).
/// </summary>
public class WindDefaultImpactProjectileBehaviour
{
	/// <summary>Speed of objects pushed by the wind.</summary>
	public static float WIND_SPEED = 8f;
	/// <summary>Units a second the wind projectile flies.</summary>
	public static float WIND_PROJECTILE_SPEED = 10f;
	/// <summary>Seconds a lifted object stays in the air.</summary>
	public static float LEVITATION_TIME = 1f;
}
