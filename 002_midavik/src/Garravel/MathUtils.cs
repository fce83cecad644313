using System.Collections.Generic;
using UnityEngine;

namespace Garravel
{
	public class MathUtils
	{
		/// <summary>
		/// Used when the device does not report its screen density.
		/// </summary>
		public const float DEFAULT_DPI = 160f;

		public static float InchesToScreenPixels(float pInches)
		{
			float lDpi = Screen.dpi > 0f ? Screen.dpi : DEFAULT_DPI;
			return pInches * lDpi;
		}

		/// <summary>
		/// Each coordinate rounded to the nearest multiple of pStep.
		/// </summary>
		public static Vector3 RoundTo(Vector3 pVector, float pStep)
		{
			return new Vector3(Mathf.Round(pVector.x / pStep) * pStep,
			                   Mathf.Round(pVector.y / pStep) * pStep,
			                   Mathf.Round(pVector.z / pStep) * pStep);
		}

		/// <summary>
		/// The edges of the convex hull of the points, counter-clockwise (monotone chain); fewer
		/// than three distinct points give no hull.
		/// </summary>
		public static ParametricLine2D[] GetConvexHull2D(Vector2[] pPoints)
		{
			List<Vector2> lSorted = new List<Vector2>(pPoints);
			lSorted.Sort((a, b) => a.x != b.x ? a.x.CompareTo(b.x) : a.y.CompareTo(b.y));

			List<Vector2> lHull = new List<Vector2>();
			for (int i = 0; i < lSorted.Count; i++)
			{
				while (lHull.Count >= 2 && cross(lHull[lHull.Count - 2], lHull[lHull.Count - 1], lSorted[i]) <= 0f)
					lHull.RemoveAt(lHull.Count - 1);
				lHull.Add(lSorted[i]);
			}
			int lLowerCount = lHull.Count + 1;
			for (int i = lSorted.Count - 2; i >= 0; i--)
			{
				while (lHull.Count >= lLowerCount && cross(lHull[lHull.Count - 2], lHull[lHull.Count - 1], lSorted[i]) <= 0f)
					lHull.RemoveAt(lHull.Count - 1);
				lHull.Add(lSorted[i]);
			}
			// The last point closes the chain and repeats the first.
			lHull.RemoveAt(lHull.Count - 1);

			if (lHull.Count < 3)
				return new ParametricLine2D[0];

			ParametricLine2D[] lEdges = new ParametricLine2D[lHull.Count];
			for (int i = 0; i < lHull.Count; i++)
				lEdges[i] = new ParametricLine2D(lHull[i], lHull[(i + 1) % lHull.Count]);

			return lEdges;
		}

		/// <summary>
		/// pPoint itself when it lies inside the hull (or there is no hull), otherwise the closest
		/// point on the hull's edges.
		/// </summary>
		public static Vector2 ClipToConvexHull2D(Vector2 pPoint, ParametricLine2D[] pHull)
		{
			if (pHull == null || pHull.Length == 0)
				return pPoint;

			bool lInside = true;
			foreach (ParametricLine2D lEdge in pHull)
			{
				if (lEdge.SideOf(pPoint) < 0f)
				{
					lInside = false;
					break;
				}
			}
			if (lInside)
				return pPoint;

			Vector2 lClosest = pHull[0].ClosestPointOnSegment(pPoint);
			float lClosestDistance = (lClosest - pPoint).sqrMagnitude;
			for (int i = 1; i < pHull.Length; i++)
			{
				Vector2 lCandidate = pHull[i].ClosestPointOnSegment(pPoint);
				float lDistance = (lCandidate - pPoint).sqrMagnitude;
				if (lDistance < lClosestDistance)
				{
					lClosest = lCandidate;
					lClosestDistance = lDistance;
				}
			}

			return lClosest;
		}

		private static float cross(Vector2 pO, Vector2 pA, Vector2 pB)
		{
			return (pA.x - pO.x) * (pB.y - pO.y) - (pA.y - pO.y) * (pB.x - pO.x);
		}
	}
}
