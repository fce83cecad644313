	namespace AnimationOrTween
{
	/// <summary>
	/// Which direction shall the tween play?
	/// </summary>

	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }

	/// <summary>
	/// Whether the game object will be disabled when the tween finishes playing in reverse mode.
	/// </summary>

	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }

	/// <summary>
	/// Whether the game object will be enabled when the tween starts playing.
	/// </summary>

	public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1, }
}
