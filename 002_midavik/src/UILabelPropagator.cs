using UnityEngine;

/// <summary>
/// Carries one text to every UILabel under it (a label drawn twice, e.g. with a shadow copy):
/// setting text writes all of them, reading gives the first one's.
/// </summary>
public class UILabelPropagator : MonoBehaviour
{
	public string text
	{
		get
		{
			UILabel label = GetComponentInChildren<UILabel>();
			return label != null ? label.text : null;
		}
		set
		{
			foreach (UILabel label in GetComponentsInChildren<UILabel>(true))
			{
				label.text = value;
			}
		}
	}
}
