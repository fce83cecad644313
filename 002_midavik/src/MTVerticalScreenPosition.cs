/// <summary>
/// Vertical screen position; NONE, the first member, is the default value.
/// </summary>
public enum MTVerticalScreenPosition
{
	NONE,
	UP,
	DOWN,
	CENTER
}
