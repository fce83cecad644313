/*
 * Static helpers for grid path finding: converting between integer tile coordinates, float mesh
 * coordinates and jagged int arrays, measuring tile distances, listing the tiles a straight line
 * crosses, and intersecting two lines. The path converters treat a sentinel entry (a nulled struct
 * or a null row) as the end of a path and copy that terminator into the output. Raytrace returns
 * cells in the order the line visits them, and RaytraceAlt shifts its input by half a tile first.
 */
using UnityEngine;

public static class PathFinderMath
{
	//This method returns the offset values depending on what target angle we use relative to current tile
	public static Float2 ProvideOffsetFromTileCenterToCornerAccordingToAngle(float angle){
		// Angles are in degrees, split into 90-degree bands; anything outside 0 to 360, negatives
		// included, falls to the last branch, so -10 gives (-0.5, -0.5).
		if(angle >= 0 && angle < 90){//First quarter
			return new Float2(0.5f, -0.5f);
		}else if(angle >= 90 && angle < 180){//Second quarter
			return new Float2(0.5f, 0.5f);
		}else if(angle >= 180 && angle < 270){//Third quarter
			return new Float2(-0.5f, 0.5f);
		}else{//Fourth quarter
			return new Float2(-0.5f, -0.5f);
		}
	}//---------------------------------------------------------------------------
	
	/// <summary>
	/// Places both tiles on the x-z plane at height 0, so the Unity distance is plain 2D Euclidean
	/// distance; tiles (0,0) and (3,4) give 5.
	/// </summary>
	public static float GetDistanceBetweenGivenTiles(Int2 tile1, Int2 tile2){
		Vector3 posTile1 = new Vector3(tile1.x, 0f, tile1.y);
		Vector3 posTile2 = new Vector3(tile2.x, 0f, tile2.y);
		return Vector3.Distance(posTile1, posTile2);
	}//---------------------------------------------------------------------------
	
	/// <summary>
	/// Same as the Int2 overload but keeps fractional mesh coordinates.
	/// </summary>
	public static float GetDistanceBetweenGivenTiles(Float2 tile1, Float2 tile2){
		Vector3 posTile1 = new Vector3(tile1.x, 0f, tile1.y);
		Vector3 posTile2 = new Vector3(tile2.x, 0f, tile2.y);
		return Vector3.Distance(posTile1, posTile2);
	}//---------------------------------------------------------------------------
	
	//Following function returns Int2 coordination according to given Float2 coordination
	public static Int2 ComputeTileIntCoordsFromMeshCoords(Float2 tileMeshCoords){
		// Each component is converted on its own through getRoundedInt.
		return new Int2(tileMeshCoords.x.getRoundedInt(), tileMeshCoords.y.getRoundedInt());
	}//---------------------------------------------------------------------------

	public static void DebugTilesResults(Float2[] tiles, Float2 beginPosition, Float2 targetPosition, Color lineColor, Color tileColor, float height, float duration = 5f){
	}//---------------------------------------------------------------------------
	
	public static void DebugTile(Float2 floatTile, float height, Color color, float duration, bool depthTest){
	}//---------------------------------------------------------------------------

	public static float GetGameObjectFeetYPosition(GameObject gameObj){
		// Treats the object's pivot as its centre and subtracts half the shared default object
		// size to reach the height of its base.
		return gameObj.transform.position.y - GamePlay.DEFAULT_HALF_OBJECTS_SIZE;
	}//end of GetGameObjectFeetYPosition()

	public static void DebugSideVectors(Vector3 posCentral, Vector3 posLeft, Vector3 posRight, float height, Color color, float duration, bool depthTest){
	}

	//This function overrides given meshedPathToTarget with values from tiledPathToTarget
	public static void OverrideMeshedPathToTargetWithValuesFromTiledPathToTarget(ref Float2[] meshedPathToTarget, Int2[] tiledPathToTarget){
		// Copies entries in order until the first int2Nulled; that index gets float2Nulled as a
		// terminator and later output slots keep their old values. The output must be at least as
		// long as the copied part plus the terminator, and with no sentinel no terminator is
		// written.
		for(int i = 0; i < tiledPathToTarget.Length; i++){
			if(tiledPathToTarget[i] == Int2.int2Nulled){
				meshedPathToTarget[i] = Float2.float2Nulled;
				break;
			}else{
				meshedPathToTarget[i] = new Float2(tiledPathToTarget[i].x, tiledPathToTarget[i].y);
			}
		}
	}//end of OverrideMeshedPathToTargetWithValuesFromTiledPathToTarget(ref Float2[] meshedPathToTarget, Int2[] tiledPathToTarget)..

	/// <summary>
	/// A null row ends the path the same way; every other row is read as x at index 0 and y at
	/// index 1.
	/// </summary>
	public static void ConvertInt2DArrTiledPathToTargetToFloat2StructArray(ref Float2[] outMeshedPathToTarget, int[][] inTiledPathToTarget){
		for(int i = 0; i < inTiledPathToTarget.Length; i++){
			if(inTiledPathToTarget[i] == null){
				outMeshedPathToTarget[i] = Float2.float2Nulled;
				break;
			}else{
				outMeshedPathToTarget[i] = new Float2(inTiledPathToTarget[i][0], inTiledPathToTarget[i][1]);
			}
		}
	}//end of ConvertInt2DArrTiledPathToTargetToFloat2StructArray()..
	
	/// <summary>
	/// Same rules as the Float2 version, but the terminator written is int2Nulled.
	/// </summary>
	public static void ConvertInt2DArrTiledPathToTargetToInt2StructArray(ref Int2[] outTiledPathToTarget, int[][] inTiledPathToTarget){
		for(int i = 0; i < inTiledPathToTarget.Length; i++){
			if(inTiledPathToTarget[i] == null){
				outTiledPathToTarget[i] = Int2.int2Nulled;
				break;
			}else{
				outTiledPathToTarget[i] = new Int2(inTiledPathToTarget[i][0], inTiledPathToTarget[i][1]);
			}
		}
	}//end of ConvertInt2DArrTiledPathToTargetToInt2StructArray()..

	//binary search when the array is assumed sorted
	public static int BinarySearch(int[] array, int value){
		int low = 0;
		// On an empty array high starts at -1, the loop never runs and -1 is returned.
		int high = array.Length-1;
		int mid = 0;
		
		while(low <= high){
			// Adding half the gap to low keeps the index from overflowing the way (low+high)/2
			// can. With duplicates, whichever matching index is reached first is returned, not
			// necessarily the lowest.
			mid = low + (high-low)/2;
			if (value == array[mid]) {
				return mid;
			}else if(value<array[mid]){
				high = mid-1;
			}else{
				low = mid+1;
			}
		}
		return -1;
	}

	//The actual Raytrace algorithm..
	public static Float2[] RaytraceAlt(float x0, float y0, float x1, float y1){
		float ammount = 0.5f;
		// Raytrace floors its start point, so adding 0.5 first makes each endpoint land in its
		// nearest tile, treating integer coordinates as tile centres: 1.7 becomes 2.2 and starts
		// in tile 2.
		return Raytrace(x0+ammount, y0+ammount, x1+ammount, y1+ammount);
	}//end of RaytraceAlt()..
		
	/// <summary>
	/// Steps from cell to cell along the segment, each time crossing whichever grid line, x or y,
	/// the parametric position t reaches first; on a tie it steps in x.
	/// </summary>
	public static Float2[] Raytrace(float x0, float y0, float x1, float y1){
		float dx = Mathf.Abs(x1 - x0);
		float dy = Mathf.Abs(y1 - y0);
		
		int x = (int)Mathf.Floor(x0);
		int y = (int)Mathf.Floor(y0);
		
		// A zero delta makes this infinity, so the matching t_next value stays infinite and that
		// axis is never stepped.
		float dt_dx = 1.0f / dx;
		float dt_dy = 1.0f / dy;
		
		// n counts cells: the start cell plus one per whole x line and one per whole y line
		// crossed, so the array is sized exactly.
		int n = 1;
		
		int x_inc = 0;
		int y_inc = 0;
		float t_next_vertical = 0f;
		float t_next_horizontal = 0f;
		
		if (dx == 0) {
			x_inc = 0;
			t_next_horizontal = dt_dx;
		}else if (x1 > x0) {
			x_inc = 1;
			n += (int)Mathf.Floor(x1) - x;
			// t of the first x crossing is the distance to the next integer scaled by dt_dx; from
			// x0 = 0.5 with dx = 2 that is 0.5 * 0.5 = 0.25.
			t_next_horizontal = (Mathf.Floor(x0) + 1 - x0) * dt_dx;
		}else {
			x_inc = -1;
			n += x - (int)Mathf.Floor(x1);
			t_next_horizontal = (x0 - Mathf.Floor(x0)) * dt_dx;
		}
		
		if (dy == 0) {
			y_inc = 0;
			t_next_vertical = dt_dy;
		}else if (y1 > y0) {
			y_inc = 1;
			n += (int)Mathf.Floor(y1) - y;
			t_next_vertical = (Mathf.Floor(y0) + 1 - y0) * dt_dy;
		}else {
			y_inc = -1;
			n += y - (int)Mathf.Floor(y1);
			t_next_vertical = (y0 - Mathf.Floor(y0)) * dt_dy;
		}
		
		Float2[] grid = new Float2[n];
		int grid_tile_counter = 0;
		// Example: from (0.5,0.5) to (2.5,1.5), n = 4, t_next_horizontal starts at 0.25 and
		// t_next_vertical at 0.5, giving cells (0,0), (1,0), (1,1), (2,1).
		for (; n > 0; n--) {
			grid[grid_tile_counter].Set(x, y);
			grid_tile_counter++;
			
			if (t_next_vertical < t_next_horizontal) {
				y += y_inc;
				t_next_vertical += dt_dy;
			}else {
				x += x_inc;
				t_next_horizontal += dt_dx;
			}
		}//FOR..n
		return grid;
	}//end of Raytrace()..
	
	
	/// <summary>
	/// Solves the two infinite lines in A x + B y = C form with Cramer's rule, so the point may lie
	/// outside both segments. Parallel or coincident lines make the determinant zero and throw;
	/// otherwise the point is written to interPoint and true is returned.
	/// </summary>
	public static bool getIntersectionPoint(Vector2 pVecPointStart1, Vector2 pVecPointEnd1, Vector2 pVecPointStart2, Vector2 pVecPointEnd2, ref Vector2 interPoint) {
		float tCoefficient_A1 = pVecPointEnd1.y - pVecPointStart1.y;
		float tCoefficient_B1 = pVecPointStart1.x - pVecPointEnd1.x;
		float tCoefficient_C1 = tCoefficient_A1 * pVecPointStart1.x + tCoefficient_B1 * pVecPointStart1.y;
		
		float tCoefficient_A2 = pVecPointEnd2.y - pVecPointStart2.y;
		float tCoefficient_B2 = pVecPointStart2.x - pVecPointEnd2.x;
		float tCoefficient_C2 = tCoefficient_A2 * pVecPointStart2.x + tCoefficient_B2 * pVecPointStart2.y;
		
		float determinant = tCoefficient_A1 * tCoefficient_B2 - tCoefficient_A2 * tCoefficient_B1;
		
		if (determinant == 0f){
			throw new System.Exception("Lines are parallel");
		}
		
		interPoint.x = (tCoefficient_B2 * tCoefficient_C1 - tCoefficient_B1 * tCoefficient_C2) / determinant;
		interPoint.y = (tCoefficient_A1 * tCoefficient_C2 - tCoefficient_A2 * tCoefficient_C1) / determinant;
		
		return true;
	}//end of getIntersectionPoint()..
}
