// Stand-in for NGUI 3.x (Tasharen Entertainment): UIAnchor, which places its object at a side
// of the screen plus a relative and a pixel offset, through the UI camera. Written from the
// game's calls; not the NGUI source.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	/// <summary>The camera that draws the UI; when unset, the nearest camera above, else the main one.</summary>
	public Camera uiCamera = null;
	public Side side = Side.Center;
	public bool runOnlyOnce = true;

	/// <summary>Offset as a share of the screen's width and height.</summary>
	public Vector2 relativeOffset = Vector2.zero;

	/// <summary>Offset in pixels.</summary>
	public Vector2 pixelOffset = Vector2.zero;

	void Start ()
	{
		if (uiCamera == null) uiCamera = NGUITools.FindInParents<Camera>(gameObject);
		if (uiCamera == null) uiCamera = Camera.main;
		Update();
	}

	void Update ()
	{
		Rect rect = (uiCamera != null) ? uiCamera.pixelRect : new Rect(0f, 0f, Screen.width, Screen.height);
		Vector3 v = new Vector3((rect.xMin + rect.xMax) * 0.5f, (rect.yMin + rect.yMax) * 0.5f, 0f);

		if (side == Side.Right || side == Side.TopRight || side == Side.BottomRight) v.x = rect.xMax;
		else if (side == Side.Left || side == Side.TopLeft || side == Side.BottomLeft) v.x = rect.xMin;

		if (side == Side.Top || side == Side.TopRight || side == Side.TopLeft) v.y = rect.yMax;
		else if (side == Side.Bottom || side == Side.BottomRight || side == Side.BottomLeft) v.y = rect.yMin;

		v.x += pixelOffset.x + relativeOffset.x * rect.width;
		v.y += pixelOffset.y + relativeOffset.y * rect.height;

		Transform t = transform;
		if (uiCamera != null)
		{
			if (uiCamera.orthographic)
			{
				v.x = Mathf.Round(v.x);
				v.y = Mathf.Round(v.y);
			}
			v.z = uiCamera.WorldToScreenPoint(t.position).z;
			v = uiCamera.ScreenToWorldPoint(v);
			if (t.position != v) t.position = v;
		}
		if (runOnlyOnce) enabled = false;
	}
}
