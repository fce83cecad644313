	/// <summary>
/// Type of tween's action performed.
/// </summary>

public enum TweenType
{
	/// <summary>
	/// TweenPosition is 0 and therefore the default.
	/// </summary>
	TweenPosition,
	TweenRotation,
	TweenAlpha,
}
