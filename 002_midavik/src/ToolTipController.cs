/*
 * Shows a localized tooltip while a press is held over registered UI objects. Awake makes this
 * object NGUI's generic event handler so presses reach onPress, which arms or disarms hover
 * tracking. Update then fills and places the tooltip for the matching trigger and shows it through
 * a delayed coroutine. Releasing hides it and cancels pending shows.
 */
using System;
using System.Collections;
using UnityEngine;

public class ToolTipController : MonoBehaviour
{
	
	public ToolTipElm[] triggers;

	public Action<bool, GameObject> onTriggerTooltip;

	public GameObject tooltip;

	public UILabel title;

	public UILabel content;

	private bool _active;

	private GameObject _lastObj;

	private void Awake()
	{
		UICamera.genericEventHandler = this.gameObject;
		UIEventListener.Get(UICamera.genericEventHandler).onPress += new UIEventListener.BoolDelegate(this.onPress);
		this._active = false;
	}

	private void onPress(GameObject go, bool state)
	{
		this._active = state;
		if (!state)
		{
			this.tooltip.SetActive(false);
			this._lastObj = null;
			base.StopAllCoroutines();
		}
	}

	public void Update()
	{
		// Acts only when the hovered object changes, so text and position are set once per new
		// object.
		if (this._active && UICamera.hoveredObject != this._lastObj)
		{
			this._lastObj = UICamera.hoveredObject;
			ToolTipElm toolTipElm = Array.Find<ToolTipElm>(this.triggers, (ToolTipElm x) => x.target == this._lastObj);
			if (toolTipElm != null)
			{
				// The localized string must hold title and content separated by ';'; fewer than
				// two parts makes array[1] throw.
				string[] array = Localization.Get(toolTipElm.locale).Split(new string[]
				{
					";"
				}, StringSplitOptions.None);
				this.title.text = array[0].ToUpper();
				this.content.text = array[1].ToUpper();
				if (toolTipElm.reparent)
				{
					this.tooltip.transform.parent = toolTipElm.target.transform;
				}
				// Example: a width of 2448 gives (1224 - 1024) / 2 = 100, pushing x outward by 100
				// on its own side; a width of 2048 gives 0, so the stored position is used.
				int num = (Facade.NGUIScreenWidth / 2 - 1024) / 2;
				if (num != 0 && toolTipElm.reposition)
				{
					this.tooltip.transform.localPosition = new Vector3((toolTipElm.position.x <= 0f) ? (toolTipElm.position.x - (float)num) : (toolTipElm.position.x + (float)num), toolTipElm.position.y, toolTipElm.position.z);
				}
				else
				{
					this.tooltip.transform.localPosition = toolTipElm.position;
				}
				// Buttons wait half a second before the tooltip appears; other targets show it at
				// once.
				float wait = (toolTipElm.target.GetComponent<UIButton>() == null) ? 0f : 0.5f;
				base.StartCoroutine(this.showDelayed(wait));
			}
			else
			{
				// Hovering an unregistered object hides the tooltip and cancels any pending show.
				base.StopAllCoroutines();
				this.tooltip.SetActive(false);
			}
		}
	}

	private IEnumerator showDelayed(float wait)
	{
		yield return new WaitForSeconds(wait);
		this.tooltip.SetActive(true);
		yield break;
	}

	public void Clean()
	{
		// A new delegate on the same method removes the one added in Awake, because delegate
		// equality compares target and method.
		UIEventListener.Get(UICamera.genericEventHandler).onPress -= new UIEventListener.BoolDelegate(this.onPress);
		UICamera.genericEventHandler = null;
		this.onTriggerTooltip = null;
	}

	[ContextMenu("Copy TTP to last elment")]
	public void CopyTooltipPosition()
	{
		if (tooltip != null && this.triggers.Length > 0)
		{
			// Stores the tooltip's current rounded position into the last trigger.
			this.triggers[this.triggers.Length - 1].position = NGUITools.Round(this.tooltip.transform.localPosition);
		}
	}
}

[Serializable]
public class ToolTipElm
{
	public Vector3 position;

	public GameObject target;

	public string locale;

	public bool reparent;

	public bool reposition;
}
