/// <summary>
/// Group ids (MainSwitchController) and clip indices used by the player's animation states.
/// </summary>
public partial class PlayerAnimState
{
	protected const int CURRENT_ANIM_RUN = MainSwitchController.RUN;
	protected const int CURRENT_ANIM_IDLE = MainSwitchController.IDLE;
	protected const int CURRENT_ANIM_SHOOT = MainSwitchController.SHOOT_BEAM;
	protected const int CURRENT_ANIM_PUT_MINE = MainSwitchController.DROP_MINE;
	protected const int CURRENT_ANIM_SHOCKED = MainSwitchController.GET_HIT;
	/// <summary>Index of the loop clip in the put-mine group (start, loop, end).</summary>
	protected const int CURRENT_ANIM_PUT_MINE_1 = 1;
	/// <summary>Index of the end clip in the put-mine group (start, loop, end).</summary>
	protected const int CURRENT_ANIM_PUT_MINE_2 = 2;
}
