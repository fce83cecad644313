using UnityEngine;
using midavik;

/// <summary>
/// One item slot of the armory (and the loot replicator): the item it shows, where it sits, and
/// the widgets the screens fill in.
/// </summary>
public class ItemElement : MonoBehaviour
{
	public enum ItemLocation
	{
		SHOP,
		INVENTORY,
		LEFT,
		RIGHT
	}

	public Item item;
	public ItemLocation position;

	public UISprite background;
	public UISprite frame;
	public UISprite icon;
	public UISprite isnew;
	public UISprite left_icon;
	public UISprite right_icon;
	public UILabel item_name;
	public UILabel crystals;
	public UILabel stars;
	public UILabel left_label;
	public UILabel right_label;
	public UILabel amount;

	/// <summary>
	/// When false, the slot ignores presses (a slot only shown, as in the loot replicator).
	/// </summary>
	public bool allowOnPressEvents = true;

	/// <summary>
	/// Shows the count of copies owned; a single copy shows no number.
	/// </summary>
	public void setAmount(int count)
	{
		amount.text = count > 1 ? count.ToString() : string.Empty;
		amount.gameObject.SetActive(count > 1);
	}

	/// <summary>
	/// Frames the slot in the colour of the item's rarity ("common", "uncommon", "rare"); an item
	/// with no rarity has no frame.
	/// </summary>
	public void setFrame(string type)
	{
		if (frame == null)
		{
			return;
		}
		frame.gameObject.SetActive(!string.IsNullOrEmpty(type));
		if (!string.IsNullOrEmpty(type))
		{
			frame.spriteName = "Shop-Frame-" + type;
		}
	}

	void OnPress(bool pressed)
	{
		if (!allowOnPressEvents)
		{
			return;
		}
		ItemDragDrop dragDrop = GetComponent<ItemDragDrop>();
		if (dragDrop != null && dragDrop.enabled)
		{
			dragDrop.OnItemPress(pressed);
		}
	}
}
