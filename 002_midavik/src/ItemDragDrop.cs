using UnityEngine;

/// <summary>
/// Drags an armory item: a press starts the drag (of a copy when cloneOnDrag, so the slot keeps
/// its item), a drag moves it, and the release hands it to the drop target under the pointer
/// (an ArmoryDropTarget), then tells the armory where it was released.
/// </summary>
public class ItemDragDrop : MonoBehaviour
{
	public bool cloneOnDrag = true;

	private GameObject _dragged;

	/// <summary>
	/// Called by the item's slot on press (true) and release (false).
	/// </summary>
	public void OnItemPress(bool pressed)
	{
		ArmoryScreenController armory = findArmory();
		if (armory == null)
		{
			return;
		}

		if (pressed)
		{
			_dragged = cloneOnDrag ? NGUITools.AddChild(transform.parent.gameObject, gameObject) : gameObject;
			_dragged.transform.localPosition = transform.localPosition;
			armory.onDragStart(this);
		}
		else if (_dragged != null)
		{
			GameObject surface = UICamera.hoveredObject;
			GameObject dropped = _dragged;
			_dragged = null;

			ArmoryDropTarget target = surface != null ? surface.GetComponent<ArmoryDropTarget>() : null;
			if (target != null)
			{
				target.Drop(dropped);
			}
			else if (dropped != gameObject)
			{
				NGUITools.Destroy(dropped);
			}
			armory.onDragRelease(this, surface);
		}
	}

	private ArmoryScreenController findArmory()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			ArmoryScreenController armory = t.GetComponent<ArmoryScreenController>();
			if (armory != null)
			{
				return armory;
			}
		}
		return null;
	}

	void OnDrag(Vector2 delta)
	{
		if (_dragged != null)
		{
			_dragged.transform.localPosition += new Vector3(delta.x, delta.y, 0f);
		}
	}
}
