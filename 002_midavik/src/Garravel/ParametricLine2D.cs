using UnityEngine;

namespace Garravel
{
	/// <summary>
	/// A line in the plane as origin + t * direction; the segment of an edge runs for t in 0..1.
	/// </summary>
	public class ParametricLine2D
	{
		public Vector2 origin;
		public Vector2 direction;

		public ParametricLine2D(Vector2 pFrom, Vector2 pTo)
		{
			origin = pFrom;
			direction = pTo - pFrom;
		}

		public Vector2 GetPoint(float pT)
		{
			return origin + direction * pT;
		}

		/// <summary>
		/// Positive when pPoint lies left of the direction, negative when right, zero on the line.
		/// </summary>
		public float SideOf(Vector2 pPoint)
		{
			Vector2 lToPoint = pPoint - origin;
			return direction.x * lToPoint.y - direction.y * lToPoint.x;
		}

		/// <summary>
		/// The point of the segment (t in 0..1) closest to pPoint.
		/// </summary>
		public Vector2 ClosestPointOnSegment(Vector2 pPoint)
		{
			float lLengthSqr = direction.sqrMagnitude;
			if (lLengthSqr <= 0f)
				return origin;

			float lT = Vector2.Dot(pPoint - origin, direction) / lLengthSqr;
			return GetPoint(Mathf.Clamp01(lT));
		}
	}
}
