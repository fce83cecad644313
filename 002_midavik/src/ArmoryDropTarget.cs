using System;
using UnityEngine;

/// <summary>
/// An area of the armory that takes dropped items (the equip slot, the sell slot): each item
/// dropped on it is passed to onDropped.
/// </summary>
public class ArmoryDropTarget : MonoBehaviour
{
	public event Action<GameObject> onDropped;

	public void Drop(GameObject item)
	{
		if (onDropped != null)
		{
			onDropped(item);
		}
	}
}
