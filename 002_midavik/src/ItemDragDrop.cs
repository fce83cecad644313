using UnityEngine;

/// <summary>
/// Drags an armory item: the first drag movement while pressed starts the drag (of a copy when
/// cloneOnDrag, so the slot keeps its item), later movements move it, and the release hands it to
/// the drop target under the pointer (an ArmoryDropTarget), then tells the armory where it was
/// released. A press released without movement is a tap and drags nothing.
/// </summary>
public class ItemDragDrop : MonoBehaviour
{
	public bool cloneOnDrag = true;

	private bool _pressed;
	private GameObject _dragged;

	/// <summary>
	/// Called by the item's slot on press (true) and release (false).
	/// </summary>
	public void OnItemPress(bool pressed)
	{
		_pressed = pressed;
		if (pressed || _dragged == null)
		{
			return;
		}

		ArmoryScreenController armory = findArmory();
		GameObject surface = UICamera.hoveredObject;
		GameObject dropped = _dragged;
		_dragged = null;

		// The armory hears of the release before the drop, whose handlers may rebuild the grid that
		// holds this slot.
		if (armory != null)
		{
			armory.onDragRelease(this, surface);
		}
		ArmoryDropTarget target = surface != null ? surface.GetComponent<ArmoryDropTarget>() : null;
		if (target != null)
		{
			target.Drop(dropped);
		}
		else if (dropped != gameObject)
		{
			NGUITools.Destroy(dropped);
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (!_pressed || !enabled)
		{
			return;
		}

		if (_dragged == null)
		{
			ArmoryScreenController armory = findArmory();
			if (armory == null)
			{
				return;
			}
			_dragged = cloneOnDrag ? NGUITools.AddChild(transform.parent.gameObject, gameObject) : gameObject;
			// The copy does not carry the item (it is not serialized), so it is handed on.
			_dragged.GetComponent<ItemElement>().item = GetComponent<ItemElement>().item;
			_dragged.transform.localPosition = transform.localPosition;
			armory.onDragStart(this);
		}
		_dragged.transform.localPosition += new Vector3(delta.x, delta.y, 0f);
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
}
