/*
 * Keeps a per-level list of evacuation points and finds the one nearest to a given position.
 * Points are added through the static addEvacutationPoint, which rebuilds the instance's array.
 * The array always ends with an all-zero entry. getClossestEvacutionPoint reads that array and
 * skips the terminator.
 */
using UnityEngine;

public class EvacuationsPointControl : MonoBehaviour {
	
	/// <summary>
	/// Length of the array including the zero terminator, so one stored point gives 2.
	/// </summary>
	public static int NUMBER_OF_EVACUTION_POINTS;
	public static int MAXIMUM_EVACUTION_POINTS = 10;
	/// <summary>
	/// Each entry is {x, z, level}.
	/// </summary>
	[HideInInspector]
	public int[][] evacutionPointsArray;


	#region singleton
	
	private static EvacuationsPointControl _meInstance;

	public static EvacuationsPointControl getInstance() {
	/// <summary>Provides a singleton instance of this class</summary>
		if (_meInstance == null) { 
			_meInstance = Main.GetMainGameObject().GetComponent<EvacuationsPointControl>(); 
		}
		return _meInstance;
    }
    #endregion
		
	/// <summary>
	/// Drops the old terminator, appends the new point, then adds a fresh terminator. Example: on
	/// an empty list, adding (4, 7, 1) gives [{4,7,1}, {0,0,0}]. A second point then gives
	/// [{4,7,1}, {p2}, {0,0,0}].
	/// </summary>
	public static void addEvacutationPoint(int pXPos, int pZPos, int pLevel) {
		EvacuationsPointControl lEvacManager;
		lEvacManager = EvacuationsPointControl.getInstance();
		
		var lTempPointList = (lEvacManager.evacutionPointsArray == null) ? new System.Collections.Generic.List<int[]> () : new System.Collections.Generic.List<int[]>(lEvacManager.evacutionPointsArray);


		if (lTempPointList.Count != 0) lTempPointList.RemoveAt(lTempPointList.Count-1);
		int[] lTempPoints;
		lTempPoints = new int[3];
		lTempPoints = new int[3];
		lTempPoints[0] = pXPos;
		lTempPoints[1] = pZPos;
		lTempPoints[2] = pLevel;
		lTempPointList.Add(lTempPoints);

		// Add a zeroed entry at the end of the array so it will be taken as the end of the list
		lTempPointList.Add(new int[3]);
		
		lEvacManager.evacutionPointsArray = lTempPointList.ToArray();
		NUMBER_OF_EVACUTION_POINTS = lEvacManager.evacutionPointsArray.Length;
	}


	#region Methods

	/// <summary>
	/// Expects evacutionPointsArray to have been filled by addEvacutationPoint. The returned array
	/// is the stored entry itself.
	/// </summary>
	public int[] getClossestEvacutionPoint(Vector3 evacuatintObjectPosition, int lLevel) {
		float lTempDistance = 999999;
		int lChosenEvacutionPoint = -1;

		int lObjectLevel;
		lObjectLevel = lLevel;

		int i;

		for (i = 0; i < evacutionPointsArray.Length; i++) {
			// Skips null entries, points on other levels, and any point at x = 0 and z = 0, which
			// is how the terminator is passed over.
			if (
				(evacutionPointsArray[i] == null)
				||
				(evacutionPointsArray[i][2] != lObjectLevel) 
				||
				((evacutionPointsArray[i][0] == 0) && (evacutionPointsArray[i][1] == 0))
				) {
				continue;
			}

			// Uses this component's Y for the point, so the distance also includes the height
			// difference to the object.
			Vector3 lEvacutePos =  new Vector3(evacutionPointsArray[i][0], transform.position.y, evacutionPointsArray[i][1]);
			float lCurrentDistance = Vector3.Distance(lEvacutePos, evacuatintObjectPosition);

			if (lCurrentDistance < lTempDistance) {
				lChosenEvacutionPoint = i;
				lTempDistance = lCurrentDistance;
			}
		}

		if (lChosenEvacutionPoint == -1) {
			// With no match it returns a fresh two-element array of zeros, not a three-element
			// entry.
			return new int[2];
		}

		return evacutionPointsArray[lChosenEvacutionPoint];
	}

	#endregion
}
