/// <summary>
/// The four screen sides that name a tween's direction.
/// </summary>
public enum MTTweenDirection
{
	top,
	bottom,
	left,
	right
}
