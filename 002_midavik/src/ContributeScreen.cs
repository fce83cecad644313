/*
 * Holds the inspector references for the contribute screen; ContributeScreenController fetches
 * them with GetComponent and fills them in.
 */
using UnityEngine;
using static midavik.Config;
using static midavik.Achievements;
public class ContributeScreen : MonoBehaviour
{
    #region
    public UIButton back_btn;
    public UIButton fact_btn;
    public UIButton crystal_btn;
    public UIButton halloffame_btn;
    public UISprite crystal;
    public UISprite medal_image;
    /// <summary>
    /// The player arrays are read by index: 0 is the top global entry, 1 the current user and 2 the
    /// first friend.
    /// </summary>
    public UITexture[] player_image;
    public UILabel[] player_rank;
    public UILabel[] player_energy;
    public GameObject[] player_btn;
    public UILabel user_value;
    public UILabel world_value;
    public UILabel medal_value;
    public UILabel crystal_value;
    public UITexture world_overlay;
    public UITexture background;
	public GameObject aniCrystalFrom;
	public GameObject aniCrystalTo;
	public FlashEffectAnimation crystalEffect;
    public GameObject rightGroup;
    #endregion
}
