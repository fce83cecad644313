// Stand-in for NGUI 3.x (Tasharen Entertainment): UIImageButton, which shows one sprite of its
// target for each state (normal, hovered, pressed, disabled). Written from the game's calls; not
// the NGUI source.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	/// <summary>Takes clicks while its collider, if it has one, is enabled.</summary>
	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null && col.enabled != value)
			{
				col.enabled = value;
				UpdateImage();
			}
		}
	}

	void OnEnable ()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
		UpdateImage();
	}

	void UpdateImage ()
	{
		if (target == null) return;
		if (isEnabled) SetSprite(UICamera.hoveredObject == gameObject ? hoverSprite : normalSprite);
		else SetSprite(disabledSprite);
	}

	void OnHover (bool isOver)
	{
		if (isEnabled && target != null) SetSprite(isOver ? hoverSprite : normalSprite);
	}

	void OnPress (bool pressed)
	{
		if (pressed) SetSprite(pressedSprite);
		else UpdateImage();
	}

	/// <summary>A state with no sprite named keeps the sprite shown.</summary>
	void SetSprite (string sprite)
	{
		if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
	}
}
