public static partial class GameGlobalVariables {

	/// <summary>
	/// Names of the control types by what a tap does: with one button the player runs to the
	/// tapped position.
	/// </summary>
	public static class MouseControlTypes {
		public const PlayerControlType MOVE_TO_MOUSE_POSITION = PlayerControlType.ONE_BUTTON;
	}
}
