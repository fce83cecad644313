/// <summary>
/// What took the health (GameElement.DecreaseHealthObject.skillType). The statistics count enemy
/// deaths per value (StatisticStructursForJSON.increaseEnemiesDeath, 12 slots), so every value must
/// stay below 12; EnemyBase.ENEMY_DEATH_REASON reads the same slots.
/// </summary>
public enum DecreaseHealthType
{
	NONE,
	CRYSTAL,
	FIRE,
	WIND,
	WATER,
	EARTH,
	DRAIN,
	THRUST,
	THROW,
	SPECIAL_CASE,
	GAS_BOTTLE_THROW,
}
