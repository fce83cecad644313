// Stand-in for NGUI 3.x (Tasharen Entertainment): UIButton, which runs its onClick delegates when
// the UI camera sends it a click. No colours are tweened. Written from the game's calls; not the
// NGUI source.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	/// <summary>The button whose onClick delegates are running, else null.</summary>
	static public UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>
	/// Whether the button takes clicks: it is enabled and its collider, if it has one, is enabled.
	/// Setting it switches the collider.
	/// </summary>
	public virtual bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
		}
	}

	protected virtual void OnClick ()
	{
		if (current == null && isEnabled)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
		}
	}
}
