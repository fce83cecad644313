using UnityEngine;

public static class MathTools
{
	/// <summary>
	/// Mathf.RoundToInt sends .5 to the even neighbour, e.g. 2.5 gives 2 and 3.5 gives 4.
	/// </summary>
	public static int getRoundedInt(this float floatValue)
	{
		return Mathf.RoundToInt(floatValue);
	}

	public static float getRoundedFloat(this float floatValue)
	{
		return Mathf.Round(floatValue);
	}

	/// <summary>
	/// Check if the given range contains the given int.
	/// </summary>
	/// <param name="mainValue">Value to check.</param>
	/// <param name="rangeMinValue">Lower range value.</param>
	/// <param name="rangeMaxValue">Upper range value.</param>
	/// <returns>True if int is in given range.</returns>
	public static bool isInRange(int mainValue, int rangeMinValue, int rangeMaxValue)
	{
		int lMin;
		int lMax;

		// The bounds may come in either order and both are inclusive, e.g. isInRange(3, 5, 1) is
		// true.
		if(rangeMinValue == rangeMaxValue)
		{
			lMin = lMax = rangeMinValue;
		}
		else if(rangeMinValue > rangeMaxValue)
		{
			lMin = rangeMaxValue;
			lMax = rangeMinValue;
		}
		else
		{
			lMin = rangeMinValue;
			lMax = rangeMaxValue;
		}

		if(mainValue >= lMin && mainValue <= lMax)
		{
			return true;
		}
		return false;
	}
}
