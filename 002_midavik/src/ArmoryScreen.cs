using UnityEngine;
using Garravel.NGUI;

/// <summary>
/// The widgets of the armory view, set in the view, for ArmoryScreenController.
/// </summary>
public class ArmoryScreen : MonoBehaviour
{
	public UIButton[] navigation;

	public UIGrid shop;
	public UIScrollView shop_pannel;
	public UIGrid inventory;
	public UIScrollView inventory_pannel;
	public GameObject overlay;

	public GameObject shopDrop;
	public GameObject sellDrop;
	public ItemElement leftItem;
	public ItemElement rightItem;
	public UILabel equippedItemName;

	public UIButton actionBtn;
	public UIButtonMultiState actionBtnState;
	public UILabel actionBtnLabel;
	public UISprite actionBtnCrystal;
	public UILabel actionBtnCrystalLabel;
	public UIButton xActionBtn;

	public UIButton sellBtn;
	public UILabel sellBtnCrystalLabel;
	public UILabel sellNoOfItems;
	public UIButton xSellBtn;

	public UIButton crystalsBtn;
	public UILabel crystals;
	public UISprite crystalsBG;
	public UILabel stars;
	public UISprite starsBG;
	public UISprite the_lock;

	public FlashEffectAnimation buyEffect;
	public FlashEffectAnimation sellEffect;
	public FlashEffectAnimation crystalEffect;

	/// <summary>
	/// The sprites of the player's attributes, each named after its attribute ("health", ...).
	/// </summary>
	public UISprite[] attributes;

	public UISprite getAttribute(string attribute)
	{
		foreach (UISprite sprite in attributes)
		{
			if (sprite.name == attribute)
			{
				return sprite;
			}
		}
		return null;
	}
}
