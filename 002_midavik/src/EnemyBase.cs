/// <summary>
/// Reasons an enemy was disabled, as the slots of the enemy death statistics: each reason is the
/// DecreaseHealthType that StatisticStructursForJSON.increaseEnemiesDeath counts.
/// </summary>
public static class EnemyBase
{
	public enum ENEMY_DEATH_REASON
	{
		BY_CRYSTAL_RELEASE = DecreaseHealthType.CRYSTAL,
		BY_FIRE_RELEASED = DecreaseHealthType.FIRE,
		BY_AIR_CANNON = DecreaseHealthType.WIND,
		BY_WATER_RELEASED = DecreaseHealthType.WATER,
		BY_EARTH_RELEASED = DecreaseHealthType.EARTH,
		BY_DRAINED = DecreaseHealthType.DRAIN,
		BY_POWER_RELEASE = DecreaseHealthType.THRUST,
		BY_THROWING = DecreaseHealthType.THROW,
		BY_PUSH_BARREL = DecreaseHealthType.SPECIAL_CASE,
	}
}
