// Stand-in for NGUI 3.x (Tasharen Entertainment): UIGrid, which lays its children out in cells.
// Written from the game's calls; not the NGUI source.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;

	/// <summary>Cells a line holds before the next line starts; 0 for one line.</summary>
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = false;

	/// <summary>In NGUI the children glide to their cells; here they are placed at once.</summary>
	public bool animateSmoothly = false;

	/// <summary>Set to true to lay the children out again on the next update.</summary>
	public bool repositionNow { set { if (value) enabled = true; } }

	void Start ()
	{
		Reposition();
		enabled = false;
	}

	void Update ()
	{
		Reposition();
		enabled = false;
	}

	/// <summary>
	/// Places the children cell by cell from the grid's origin: along x then down for a horizontal
	/// grid, down then along x for a vertical one. Each child keeps its z.
	/// </summary>
	public void Reposition ()
	{
		Transform myTrans = transform;
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) children.Add(t);
		}
		if (sorting == Sorting.Alphabetic) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		int x = 0;
		int y = 0;
		foreach (Transform t in children)
		{
			float depth = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
