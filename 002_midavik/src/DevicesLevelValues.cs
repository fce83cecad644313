/// <summary>
/// Holds global tuning numbers: levels as ints starting at 0, single float settings, and four-entry
/// float arrays whose columns the comments label Level 1 to 4. No field is const or readonly, so
/// any code can change a value, or edit or replace an array, at runtime, and every later reader
/// sees the change. Each array has exactly four entries, indices 0 to 3, so an index of 4 or more
/// throws IndexOutOfRangeException.
/// </summary>
public static class DevicesLevelValues
{
    public static int EARTH_DEVICE_LEVEL = 0;
    public static int FIRE_DEVICE_LEVEL = 0;
    public static int WATER_DEVICE_LEVEL = 0;
    public static int WIND_DEVICE_LEVEL = 0;
    public static int SHIELD_LEVEL = 0;
    public static int PROTECTION_RANGED_LEVEL = 0;
    public static int PROTECTION_MELEE_LEVEL = 0;

    /// <summary>
    /// Four entries like the per-level arrays below: 50 in the first and 90 in the other three.
    /// </summary>
    public static float[] SHIELD_POWER = { 50.0f, 90.0f, 90.0f, 90.0f };
    public static float PROTECTION_POWER_RANGED = 0;
    public static float PROTECTION_POWER_MELEE = 0;
    public static float HEALING_CIRCLE_ADD_SPEED = 2;
    public static float HEALING_CIRCLE_USE_COST = 15;
    public static float HEALING_CIRCLE_USEAGE_SPEED = 4;
    /// <summary>
    /// Start and end radius are both 5, so they give the same size unless one is changed.
    /// </summary>
    public static float HEALING_CIRCLE_START_RADIUS = 5;
    public static float HEALING_CIRCLE_END_RADIUS = 5;

    // CRYSTAL
    public static float CRYSTAL_COOLDOWN = 0.2f;
    public static float CRYSTAL_DESTORY_POWER = 100;
    public static float CRYSTAL_DESTORY_SHIELD_POWER = 20;
    public static float CRYSTAL_PROJECTILE_SPEED_POWER = 100;


    // DRAIN
    public static float DRAIN_COOLDOWN = 0;

    public static float DRAIN_SLOW_POWER = 0.3f;
    public static float DRAIN_RANGE = 8;
    public static float DRAIN_MULTIPLIER = 0.3f;
    public static float DRAIN_EFFICIENCY = 10;
    public static float DRAIN_TICK = 0.25f;
    public static float DRAIN_SWIPE_CALIBRATION = 1.0f;
    public static float MOVE_SWIPE_CALIBRATION = 1.0f;

    public static int DRAIN_INTERRUPT = 0;

    // FIRE
    public static bool FIRE_SWITCH = true;

    //					Level 1, 2, 3, 4
    public static float[] FIRE_COOLDOWN = 
	{ 5 , 5  , 5, 5 };

    public static float[] FIRE_DESTORY_POWER =
	{ 200, 100, 100, 100 };

    public static float[] FIRE_DESTORY_SHIELD_POWER =
	{ 200, 200, 200, 200 };

    public static float[] FIRE_PROJECTILE_SPEED_POWER = 
	{ 1  , 65, 60, 65 };

    // WIND
    public static bool WIND_SWITCH = true;
    public static float WIND_COOLDOWN = 0.5f;
    public static float WIND_STOMP_DESTROY_POWER = 0f;

    //					  1, 2, 3, 4
    public static float[] WIND_STOMP_DESTROY_SHIELD_POWER =
	{ 10, 7, 5, 5 };

    public static float WIND_ADD_SHIELD_VULNERABLE_DAMAGE = 2;
    /// <summary>
    /// Wind timings are 0.28 up, 1.12 stun and 0.08 fall, so the stun lasts four times as long as
    /// the drag up.
    /// </summary>
    public static float WIND_DRAG_UP_DURATION = 0.28f;
    public static float WIND_DRAG_STUN_DURATION = 1.12f;
    public static float WIND_DRAG_AND_DROP_ANIM_DURATION = 0.2f;
    public static float WIND_FALL_DOWN_DURATION = 0.08f;
    public static float WIND_DRAG_AND_DROP_DURATION_FACTOR = 0.8f;

    // WATER
    public static bool WATER_SWITCH = true;

    //					Level 1,2,3,4
    public static float[] WATER_COOLDOWN =
	{ 0.5f, 0.5f, 0.5f, 0.5f};

    public static float[] WATER_DESTROY_POWER =
	{ 100, 100, 100, 100 };

    public static float[] WATER_DESTORY_SHIELD_POWER =
	{ 100, 7, 7, 7 };

    /// <summary>
    /// Only the first column is nonzero: 3 for level 1 and 0 for levels 2 to 4.
    /// </summary>
    public static float[] WATER_STUN_TIME =
    { 3, 0, 0, 0 };
    public static float[] WATER_PROJECTILE_SPEED_POWER =
	{ 80, 65, 60, 65 };



    // EARTH
    public static bool EARTH_SWITCH = true;

    //					Level 1,2,3,4
    public static float[] EARTH_COOLDOWN = 
	{ 2, 2, 2, 2 };

    public static float[] EARTH_DESTROY_POWER =
    { 100,100,100,100	};
     
    public static float[] EARTH_DESTORY_SHIELD_POWER =
	{ 50,  7,  7,  7 };

    /// <summary>
    /// In the first column the center value of 200 is twice EARTH_DESTROY_POWER's 100; in the other
    /// columns it is 10 against 100.
    /// </summary>
    public static float[] EARTH_DESTROY_POWER_CENTER =
    { 200, 10, 10, 10};

    public static float[] EARTH_DESTORY_SHIELD_POWER_CENTER =
	{ 200, 7, 7, 7 };
	
    public static float[] EARTH_STUN_TIME =
	{ 6, 6, 6, 6 };

    public static float EARTH_IMPACT_AREA = 1; // defined in tiles

    public static float EARTH_SNARE_TIME = 2;
    public static float EARTH_SNARE_POWER = 0.5f;
    public static float DRAIN_SLOW_ATTACK_SPEED = 0.5f;
    public static float EARTH_SNARE_ATTACK_SPEED = 0.8f;
}
