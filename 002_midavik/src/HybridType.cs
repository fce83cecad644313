/// <summary>
/// Class of a hybrid (robot) shown on its health bar.
/// </summary>
public enum HybridType
{
	NONE,
	SCOUT,
	TROOPER,
	DESTROYER,
}
