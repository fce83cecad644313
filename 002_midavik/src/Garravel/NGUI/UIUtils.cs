using UnityEngine;

namespace Garravel.NGUI
{
	/// <summary>
	/// Helpers over a whole tree of NGUI widgets.
	/// </summary>
	public static class UIUtils
	{
		/// <summary>
		/// Sets the alpha of every widget in the object and its children.
		/// </summary>
		public static void SetUIAlpha(GameObject go, float alpha)
		{
			foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>(true))
			{
				widget.alpha = alpha;
			}
		}

		/// <summary>
		/// The box around the widgets of the object and its children (active ones only, unless
		/// includeInactive), in the space of relativeTo. Each widget spans width x height around
		/// its position.
		/// </summary>
		public static Bounds CalculateUIBoundingBox(GameObject go, Transform relativeTo, bool includeInactive = false)
		{
			UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(includeInactive);
			if (widgets.Length == 0)
			{
				return new Bounds(relativeTo.InverseTransformPoint(go.transform.position), Vector3.zero);
			}

			Bounds bounds = new Bounds();
			bool first = true;
			foreach (UIWidget widget in widgets)
			{
				Transform t = widget.transform;
				Vector3 half = new Vector3(widget.width * 0.5f, widget.height * 0.5f, 0f);
				Vector3 min = relativeTo.InverseTransformPoint(t.TransformPoint(-half));
				Vector3 max = relativeTo.InverseTransformPoint(t.TransformPoint(half));
				if (first)
				{
					bounds = new Bounds(min, Vector3.zero);
					first = false;
				}
				else
				{
					bounds.Encapsulate(min);
				}
				bounds.Encapsulate(max);
			}
			return bounds;
		}
	}
}
