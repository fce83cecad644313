using System.Collections.Generic;
using UnityEngine;
using midavik;

/// <summary>
/// Dresses the player's avatar: each item's model (Item.model3d) is a child of the avatar, shown
/// while the item is worn; the other item models of the same category are hidden.
/// </summary>
public class AvatarMeshSelector : MonoBehaviour
{
	/// <summary>
	/// Shows the models of the worn items; a category with no item worn keeps what it shows.
	/// </summary>
	public void UpdateView(List<Item> wornItems)
	{
		List<Item> all = (SQLite.Instance.Items as Items).getAll();
		foreach (Item worn in wornItems)
		{
			foreach (Item other in all)
			{
				if (other.category == worn.category && other.model3d != worn.model3d)
				{
					setModelActive(other.model3d, false);
				}
			}
			setModelActive(worn.model3d, true);
		}
	}

	private void setModelActive(string model, bool active)
	{
		if (string.IsNullOrEmpty(model))
		{
			return;
		}
		Transform child = transform.Find(model);
		if (child != null)
		{
			child.gameObject.SetActive(active);
		}
	}
}
