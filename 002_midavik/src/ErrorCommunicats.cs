/// <summary>
/// Ids of the error signs ErrorInfo3DTextControl shows over the level.
/// </summary>
public static class ErrorCommunicats
{
	public const int NO_OBJECT_ON_REFLECTION_PATH = 0;
	public const int TARGET_IS_TO_FAR = 1;
	public const int ACTION_OUTSIDE_LEVEL_BORDERES = 2;
	public const int BAD_ANGLE = 3;
	public const int BRIDGE_IS_ACTIVATED = 4;
	public const int COLORS_ARE_MATCHED_IMPROPERLY = 5;
	public const int DOORS_ACTIVATED = 6;
	public const int GOD_MODE_FOR_SECONDS_IS_ON = 7;
	public const int LIFT_IS_ACTIVATED = 8;
}
