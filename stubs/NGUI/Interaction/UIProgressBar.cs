// Stand-in for NGUI 3.x (Tasharen Entertainment): UIProgressBar, a value from 0 to 1 that runs
// its onChange delegates when it changes. Written from the game's calls; not the NGUI source.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose onChange delegates are running, else null.</summary>
	static public UIProgressBar current;

	/// <summary>Steps the value snaps to; 0 or 1 for a smooth bar.</summary>
	public int numberOfSteps = 0;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;

	/// <summary>
	/// The value, from 0 to 1 (snapped to the steps). A change runs onChange while the bar is
	/// enabled and active.
	/// </summary>
	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float val = Mathf.Clamp01(value);
			if (mValue == val) return;
			float before = this.value;
			mValue = val;
			if (before != this.value && NGUITools.GetActive(this) && EventDelegate.IsValid(onChange))
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}

	/// <summary>For the start's printed tree: the value.</summary>
	public override string DescribeForHost ()
	{
		return "value " + value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
	}
}
