/// <summary>
/// Slots of the device statistics (StatisticStructursForJSON.devicesStatistic), in the order the
/// list is filled: null, crystal, fire, wind, water, earth, drain, thrust, wind_throw.
/// </summary>
public static class DevicesStatistic
{
	public enum devices
	{
		NONE,
		FLASK_OF_FAITH,
		TORCH,
		BOOM,
		WATER_CAN,
		EARTH,
		DRAIN,
		THRUST,
		WIND_THROW,
	}
}
