/// <summary>
/// Animation group ids of the player. They are the groups of MainSwitchController (getRandomAnim,
/// getSpecificAnim pick a clip of the group) and the values of PlayerAnimState.currentAnimState.
/// </summary>
public static partial class AnimationInfo
{
	public static partial class Player
	{
		public const int RUN_FORWARD_ANIMATION = MainSwitchController.RUN;
		public const int IDLE_ANIMATION = MainSwitchController.IDLE;
		public const int SHOOT_BEAM_ANIMATION = MainSwitchController.SHOOT_BEAM;
		public const int DIES_ANIMATION = MainSwitchController.DIES;
		public const int DROP_MINE_ANIMATION = MainSwitchController.DROP_MINE;
		public const int VICTORY_ANIMATION = MainSwitchController.VICTORY;
		public const int HIT_BY_FIREBALL_ANIMATION = MainSwitchController.GET_HIT;
		public const int CHANGE_WEAPON_ANIMATION = MainSwitchController.CHANGE_WEAPON;
		public const int HIT_BY_BEAM_ANIMATION = MainSwitchController.GET_HIT_MELEE;
		public const int SHOOT_FIREBALL_ANIMATION = MainSwitchController.SHOOT_PROJECTILE;
		public const int IDLE_TURN_RIGHT_ANIMATION = MainSwitchController.LOOK_RIGHT;
		public const int IDLE_TURN_LEFT_ANIMATION = MainSwitchController.LOOK_LEFT;
		public const int IDLE_ROLL_RIGHT_ANIMATION = MainSwitchController.STEP_RIGHT;
		public const int IDLE_ROLL_LEFT_ANIMATION = MainSwitchController.STEP_LEFT;
		public const int THROW_OBJECT_OFF_ANIMATION = MainSwitchController.THROW_OBJECT_OFF;
		public const int CAUGHT_IN_WEB_ANIMATION = MainSwitchController.BEING_CAUGHT_IN_WEB;

		/// <summary>
		/// States other scripts ask the player to be in (PlayerAnimationControl.playAnimation).
		/// </summary>
		public static class AnimationState
		{
			public const int IDLE_STATE = IDLE_ANIMATION;
			public const int PLAYER_DYING = DIES_ANIMATION;
		}
	}
}
