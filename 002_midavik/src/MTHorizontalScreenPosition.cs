/// <summary>
/// Horizontal screen position; NONE, the first member, is the default value.
/// </summary>
public enum MTHorizontalScreenPosition
{
	NONE,
	LEFT,
	RIGHT,
	CENTER
}
