	/*
	 * Names nine screen anchor positions, row by row in a three-by-three grid.
	 */
	using UnityEngine;
	
	public enum ScreenPosition 
	{		
		UpperLeft,
		UpperMiddle,
		UpperRight,
		
		Left,
		Middle,
		Right,

		LowerLeft,
		LowerMiddle,
		LowerRight,
	}
