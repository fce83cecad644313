/// <summary>
/// The player's abilities, by their index in BulletMaker's ability list (the dodge is added first).
/// </summary>
public enum Abilities
{
	DODGE = 0,
}
