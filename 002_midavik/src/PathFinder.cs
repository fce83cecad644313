/*
 * Moves one game object over a tile grid toward a target in mesh space. It tries a straight
 * corridor first and falls back to the ground level's A* search when that corridor is blocked.
 * MoveToPosition adjusts the target and fills the temporary tiled and meshed path arrays, through
 * GetClearPathToTarget or A*. StartMoving then copies those arrays into the final ones, reserves
 * the start tile and creates an update timer. On each timer callback, OnUpdateMovement moves the
 * object along the current segment, shifts grid reservations through RegisterProperTile, advances
 * to the next waypoint, and re-enters MoveToPosition when a tile ahead is taken. Every path array
 * ends at its first nulled entry, and the outcome of each attempt is left in FDebugMoveStateLog.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PathFinder : IPathFinder
{
    /// <summary>
    /// Event names passed to dispatchEvent. The move-complete event is also sent when a move is cut
    /// short and immediately re-planned, so listeners can see it twice for one logical move.
    /// </summary>
    public static string PF_MOVE_COMPLETE_EVENT = "MOVE_COMPLETE_EVENT";
    public static string PF_MOVE_START_EVENT = "MOVE_START_EVENT";
    public static string PF_MOVE_STEP_EVENT = "PF_MOVE_STEP_EVENT";
	public static string PF_PAUSE_EVENT = "PF_PAUSE_EVENT";
	public static string PF_RESUME_EVENT = "PF_RESUME_EVENT";
	public static string PF_STOP_EVENT = "PF_STOP_EVENT";
	public static string PF_CHANGE_TILE_EVENT = "PF_CHANGE_TILE_EVENT";
	public static string PF_MOVE_TYPE_EVENT = "PF_MOVE_TYPE_EVENT";

	private const float DEBUG_VISUAL_TILES_DURATION = 3f;
    /// <summary>
    /// Distance in world units by which LookForLastAccessiblePositionToCurrentTargetPoint steps
    /// back from the target on each sample.
    /// </summary>
    private const float RAY_CHECK_STEP = 0.2f;
    /// <summary>
    /// Length of the two side offsets and of the front probe used in GetClearPathToTarget.
    /// LookForLastAccessiblePositionToCurrentTargetPoint uses this value plus 0.05.
    /// </summary>
    private const float SIDE_VEC_FACTOR = 0.5f;
    /// <summary>
    /// Slot count of all four path arrays. A path ends at its first nulled entry, not at the array
    /// end.
    /// </summary>
    private const int MAX_PATH_TO_TARGET_TILES_COUNT = 128;
    private const float REPEAT_ASTAR_RATE = 0.17f; //approx 1 frame if time == 6 frames per second
    /// <summary>
    /// The move-step event carries the current position plus twice the step vector, a point beyond
    /// the next waypoint.
    /// </summary>
    private const float MULTIPLY_LOOK_AT_VEC = 2f;
    /// <summary>
    /// A step whose computed duration is at or below this is treated as already finished, which
    /// also avoids dividing by a zero duration.
    /// </summary>
    private const float MIN_MOVE_TIME_DURATION = 0.000000001f;
    /// <summary>
    /// Returned by getCurrentClock. Nothing shown here changes it, so it stays 0.
    /// </summary>
    private int internalClock = 0;

    /// <summary>
    /// Reason the last move call or update ended. It is written to FDebugMoveStateLog, and some
    /// values are also sent as the moveType data of the move-type event.
    /// </summary>
    public enum MoveStateLog
    {
        IDLE,
        MOVE_SUCCEED_CLEAR_PATH,
        MOVE_SUCCEED_ASTAR,
        MOVE_FAILED_CLEAR_PATH_AT_LAST_STEP,
        MOVE_FAILED_CLEAR_PATH_AT_SOME_MIDDLE_STEP,
        MOVE_FAILED_PATH_ENTRIES_COUNT_IS_TOO_LOW,
        MOVE_FAILED_SIDE_VEC_COLLISION,
        MOVE_FAILED_FRONT_VEC_COLLISION,
        MOVE_FAILED_ASTAR_RETURNED_NULL,
        MOVE_FAILED_ASTAR_NOT_ALLOWED_TO_USE,
        MOVE_FAILED_ASTAR_RATE_NOT_READY,
        MOVE_FAILED_TARGET_POSITION_EXCCEED_OUT_OF_MAP,
        MOVE_FAILED_DUE_TO_NEXT_MOVEMENT_DISABLED,
        MOVE_PAUSED,
        MOVE_COMPLETE,
        MOVE_COMPLETE_AFTER_MIN_MOVE_TIME_DURATION,
        MOVE_COMPLETE_BEFORE_LAST_OMITTED_TILE,
        MOVE_STARTED_AGAIN_AFTER_NEXT_TILE_NOT_ACCESSIBLE,
        MOVE_AVAILABLE_AT_SOME_STEP_ON_CUTTING_PATH,
        MOVE_AVAILABLE_AT_BEGIN_ON_CUTTING_PATH,
        MOVE_UNAVAILABLE_ON_CUTTING_PATH,
        MOVE_FAILED_GAMEOBJECT_POS_IS_THE_SAME_AS_TARGET
    }

    /// <summary>
    /// Result of a side or front probe. OMITED means the blocked tile is the target tile while the
    /// last node is being omitted, and it stops the scan instead of failing it.
    /// </summary>
    private enum SideVecState
    {
        VALID = 0,
        INVALID = 1,
        OMITED = 2
    }

    /// <summary>
    /// Set by SetMinimalPathLength. Any target closer than this is pushed out along the same
    /// direction to this distance. The default 0 never extends a target.
    /// </summary>
    private float _minPathLength;
    
    /// <summary>
    /// Event objects are reused across dispatches, and their data is erased before each new payload
    /// is added.
    /// </summary>
    private CustomEvent _cachedMoveStepEvent;
    private CustomEvent _cachedChangeTileEvent;
	private CustomEvent _cachedMoveTypeEvent;

    private GameObject _gameObject;
    private int _objectID;
    private GroundLevel _groundLevel;
    private FTimer _updateMovementTimer;
    /// <summary>
    /// Seconds per world unit of travel. A step lasts distance × this value, for example 1.5 units
    /// × 0.32 = 0.48 s.
    /// </summary>
    private float _moveSpeedDuration = 0.32f;

    /// <summary>
    /// Planning writes only the temporary arrays, and StartMoving copies them into the final arrays
    /// the updater reads. A failed planning attempt therefore leaves the final arrays as they were.
    /// </summary>
    private Int2[] _cachedTiledPathToTarget;
    private Float2[] _cachedMeshedPathToTarget;
    private Int2[] _finalCachedTiledPathToTarget;
    private Float2[] _finalCachedMeshedPathToTarget;
    private bool _isMeshedMovement;
    /// <summary>
    /// Index in the final arrays of the waypoint the current segment starts from. The segment runs
    /// to index + 1.
    /// </summary>
    private int _currentTileIndex;

    // Caches input data.
    private Float2 _cachedTargetPosition;
    /// <summary>
    /// Arguments of the last MoveToPosition call that got past the clear-path block check, kept so
    /// OnUpdateMovement can re-plan with the same options.
    /// </summary>
    private bool _cachedUseAStar;
    private float _cachedAStarRate;
    private bool _cachedOmitLastNode;
    private bool _cachedIsReservatingTiles;

    private List<GameObject> _cachedTreatAsWalkables;

    // Caches movement stuff.
    private float _moveTime;
    /// <summary>
    /// Seconds spent in the current step, the position at the start of the step, and the offset
    /// from that position to the next waypoint. Together they define the interpolation in
    /// OnUpdateMovement.
    /// </summary>
    private float _cachedMovingTimeInCurrentStep;
    private Vector3 _cachedLastPosition;
    private Vector3 _moveVec;

    /// <summary>
    /// Only written by SetDebugMode here.
    /// </summary>
    private bool _isDebug = true;

	/// <summary>
	/// Target after pull-back or extension. A re-plan after a failed reservation aims here, while
	/// the look-ahead re-plan uses _cachedTargetPosition, which receives the same value.
	/// </summary>
	private Float2 _finalMeshedPosition;

	/// <summary>
	/// Checked at the start of every update and set even when no timer exists, so a move started
	/// while paused does not advance until ResumeMovement.
	/// </summary>
	private bool _isPaused;

    private bool _isInMove;
    public bool isInMove
    {
        get
        {
            return this._isInMove;
        }
        set
        {
            if (this._isInMove != value)
            {
                this._isInMove = value;
            }
        }
    }

    /// <summary>
    /// Time of the last A* search, compared against aStarRate. Each completed step moves it back by
    /// that rate, so long walks free up A* sooner.
    /// </summary>
    private float _lastAStarRunTime = Time.time;
    
    /// <summary>
    /// Checked in StartMoving after planning. When false, every move fails with
    /// MOVE_FAILED_DUE_TO_NEXT_MOVEMENT_DISABLED.
    /// </summary>
    public bool enableNextMovement = true;

    /// <summary>
    /// When set, a move that would need A* is refused. blockClearPath refuses a move whose straight
    /// corridor is free.
    /// </summary>
    public bool blockAStar;
    public bool blockClearPath;
    
    /// <summary>
    /// Set when the target was pulled back along the straight line, and used to pick the moveType
    /// sent after a successful start.
    /// </summary>
    private bool _isPathCut;

    public PathFinder.MoveStateLog FDebugMoveStateLog;
    override public void SetDebugMode(bool pDebug)
    {
        _isDebug = pDebug;
    }

    /// <summary>
    /// Creates the reusable events and fills every path array with the terminator, so each path
    /// starts empty.
    /// </summary>
    public PathFinder(GameObject gameObject, int objectID, GroundLevel groundLevel)
    {
		this._gameObject = gameObject;
        this._objectID = objectID;
        this._groundLevel = groundLevel;

		_cachedMoveStepEvent = new CustomEvent(PF_MOVE_STEP_EVENT);
		_cachedChangeTileEvent = new CustomEvent(PF_CHANGE_TILE_EVENT);
		_cachedMoveTypeEvent = new CustomEvent(PF_MOVE_TYPE_EVENT);

        this.InitCachedPathArrays();
    }

    /// <summary>
    /// Every slot starts as the nulled value, so a scan for the first nulled entry finds index 0
    /// before any planning.
    /// </summary>
    private void InitCachedPathArrays()
    {
        Int2 _default = Int2.int2Nulled;
        Float2 _defaultMeshed = Float2.float2Nulled;

        this._cachedTiledPathToTarget = new Int2[MAX_PATH_TO_TARGET_TILES_COUNT];
        this._cachedMeshedPathToTarget = new Float2[MAX_PATH_TO_TARGET_TILES_COUNT];
        this._finalCachedTiledPathToTarget = new Int2[MAX_PATH_TO_TARGET_TILES_COUNT];
        this._finalCachedMeshedPathToTarget = new Float2[MAX_PATH_TO_TARGET_TILES_COUNT];
        for (int i = 0; i < MAX_PATH_TO_TARGET_TILES_COUNT; i++)
        {
            this._cachedTiledPathToTarget[i] = _default;
            this._cachedMeshedPathToTarget[i] = _defaultMeshed;
            this._finalCachedTiledPathToTarget[i] = _default;
            this._finalCachedMeshedPathToTarget[i] = _defaultMeshed;
        }
    }

    public void ChangeGroundLevel(GroundLevel groundLevel)
    {
		this._groundLevel = groundLevel;
    }

    /// <summary>
    /// A tile is free when its level-grid value is 0. For object ID 9 an occupied tile can still
    /// pass if the trigger-control check finds one, but that check as shown always returns false,
    /// so occupied tiles are refused for every object.
    /// </summary>
    private bool IsTileAccessible(Int2 tileIntCoords)
    {
        FAssert.Assert.isTrue(tileIntCoords.x >= 0 && tileIntCoords.y >= 0); //should never happen
        if (tileIntCoords.x < 0 || tileIntCoords.y < 0)
        {
            return false;
        }

        bool isTriggerControlObject = false;
        if (this._objectID == 9)
        {
            isTriggerControlObject = true;
        }
        
        bool tileDontHaveAnyObjectInLevelGrid = (_groundLevel.getLevelGridValueAtPosition(tileIntCoords.x, tileIntCoords.y) == 0);

        if (!tileDontHaveAnyObjectInLevelGrid)
        {
            if (!isTriggerControlObject)
            {
                return false;
            }
            
            GameObject targetTriggerControl;
            if (CheckIfTileContainsAvailableTriggerControl(tileIntCoords, out targetTriggerControl))
            {
                if (targetTriggerControl == null || targetTriggerControl == this._gameObject)
                {
                    return true;
                }
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// True when the interactive object registered on the tile is this object's own. This lets a
    /// mover treat tiles it reserved itself as free. It needs an MBInteractiveObject component on
    /// gameObject.
    /// </summary>
    private bool IsTileReservatedByGameObject(Int2 tileIntCoords, GameObject gameObject)
    {
        FAssert.Assert.isTrue(tileIntCoords.x >= 0 && tileIntCoords.y >= 0); //should never happen

        if (this._groundLevel.getInteractiveObject(tileIntCoords.x, tileIntCoords.y) == gameObject.GetComponent<MBInteractiveObject>().interactiveObject)
        {
            return true;
        }

        return false;
    }
    
    override public int getCurrentClock()
    {
        return this.internalClock;
    }

    /// <summary>
    /// Returns true when movement starts. On failure it returns false, usually with the reason in
    /// FDebugMoveStateLog. It picks the straight corridor when that corridor is free and otherwise
    /// A*, rate-limited by aStarRate seconds. The chosen arrays go through StartMoving, and the
    /// move-type and move-start events are then dispatched.
    /// </summary>
    override public bool MoveToPosition(Float2 tileMeshCoords, bool useAStar = true, float aStarRate = 0, bool omitLastNode = false, bool isReservatingTiles = true, List<GameObject> lTreatAsWalkable = null)
    {
        _isPathCut = false;
		_hasAstarUsageLimitBeenExceeded = false;

        // Exact float comparison on x and z, so any nonzero difference continues into planning.
        if (_gameObject.transform.position.x == tileMeshCoords.x && _gameObject.transform.position.z == tileMeshCoords.y)
        {
            this.FDebugMoveStateLog = MoveStateLog.MOVE_FAILED_GAMEOBJECT_POS_IS_THE_SAME_AS_TARGET;
            return false;
        }

        // Used as the A* goal. When the last node is not omitted, it is replaced below by the tile
        // of the pulled-back target.
        Int2 targetTile = PathFinderMath.ComputeTileIntCoordsFromMeshCoords(tileMeshCoords);

        if (!omitLastNode)
        {
            // Pulls the target back along the straight line to the farthest sampled point whose
            // tile is usable. A nulled result means no sample passed.
            tileMeshCoords = LookForLastAccessiblePositionToCurrentTargetPoint(tileMeshCoords);

            if (tileMeshCoords == Float2.float2Nulled)
            {
                this.FDebugMoveStateLog = MoveStateLog.MOVE_UNAVAILABLE_ON_CUTTING_PATH;
                return false;
            }

            targetTile.Set(MathTools.getRoundedInt(tileMeshCoords.x), MathTools.getRoundedInt(tileMeshCoords.y));
        }

        Vector2 goPos = new Vector2(this._gameObject.transform.position.x, this._gameObject.transform.position.z);
        Vector2 targetPos = new Vector2(tileMeshCoords.x, tileMeshCoords.y);
        Vector2 targetDirection = targetPos - goPos;
        float pathLength = Vector2.Distance(targetPos, goPos);

        // Example: minimum 2 and a target 0.5 away in direction (1,0) give a direction scaled to
        // (2,0), so the target becomes 2 units out. The bounds check below still uses targetPos
        // from before this extension.
        if(pathLength < _minPathLength)
        {
            targetDirection = targetDirection.normalized * _minPathLength;
            tileMeshCoords = new Float2(this._gameObject.transform.position.x + targetDirection.x, this._gameObject.transform.position.z + targetDirection.y);
        }

        // Targets on or below zero on either axis are refused, and FDebugMoveStateLog is not
        // updated.
        if (targetPos.x <= 0 || targetPos.y <= 0)
        {
            return false;
        }

		this._finalMeshedPosition = tileMeshCoords;

        this._cachedTargetPosition = tileMeshCoords; //cache for later use in some cases
        
        Vector2 directRayToTarget;
        // Fills the temporary arrays with a straight-line path. On failure they hold only a
        // partial prefix, which the A* branch overwrites.
        bool clearPathAccessible = this.GetClearPathToTarget(tileMeshCoords, ref this._cachedTiledPathToTarget, ref this._cachedMeshedPathToTarget, out directRayToTarget, omitLastNode, lTreatAsWalkable);

        if (clearPathAccessible && blockClearPath)
        {
            this.FDebugMoveStateLog = MoveStateLog.MOVE_FAILED_DUE_TO_NEXT_MOVEMENT_DISABLED;
            return false;
        }

        // Cached only past the blockClearPath check, so a refusal there keeps the previous options
        // for later re-plans.
        this._cachedUseAStar = useAStar;
        this._cachedAStarRate = aStarRate;
        this._cachedOmitLastNode = omitLastNode;
        this._cachedIsReservatingTiles = isReservatingTiles;
        this._cachedTreatAsWalkables = lTreatAsWalkable;

        if (!clearPathAccessible)
        {
            if (!useAStar)
            {
                this.FDebugMoveStateLog = MoveStateLog.MOVE_FAILED_ASTAR_NOT_ALLOWED_TO_USE;
                return false;
            } 

            if (blockAStar)
            {
                this.FDebugMoveStateLog = MoveStateLog.MOVE_FAILED_DUE_TO_NEXT_MOVEMENT_DISABLED;
                return false;
            }

            // Example: rate 0.5, last run at 10.0, now 10.3 gives 0.3 < 0.5, so the move fails and
            // the flag read by hasAstarUsageLimitBeenExceeded is set.
            if (Time.time - _lastAStarRunTime < aStarRate)
            {
				this._hasAstarUsageLimitBeenExceeded = true;
                this.FDebugMoveStateLog = MoveStateLog.MOVE_FAILED_ASTAR_RATE_NOT_READY;
                return false;
            }
            
            this._lastAStarRunTime = Time.time;

            // The start tile is the rounded current position, not the first tile the straight scan
            // produced.
            Int2 goTileInt = new Int2(MathTools.getRoundedInt(this._gameObject.transform.position.x), MathTools.getRoundedInt(this._gameObject.transform.position.z));

            int[] start = new int[2] { goTileInt.x, goTileInt.y };
            int[] target = new int[2] { targetTile.x, targetTile.y };

            // Returns one {x, y} pair per path tile, or null when no path exists. This call needs
            // an MBInteractiveObject component on the game object.
            int[][] path = this._groundLevel.getAStar().search(start, target, omitLastNode, _objectID, this._gameObject.GetComponent<MBInteractiveObject>().interactiveObject, lTreatAsWalkable);
            if (path == null)
            {
                this.FDebugMoveStateLog = MoveStateLog.MOVE_FAILED_ASTAR_RETURNED_NULL;
                return false;
            }
            
            PathFinderMath.ConvertInt2DArrTiledPathToTargetToFloat2StructArray(ref this._cachedMeshedPathToTarget, path);

            // Writes the terminator right after the last converted entry, so stale entries from an
            // earlier, longer path are cut off.
            this.ResetCachedTempPathToTargetArrayAtIndex(path.Length);

            //setting first, round point of mesh coords to exactly position of gameObject, important!
            this._cachedMeshedPathToTarget[0].x = this._gameObject.transform.position.x;
            this._cachedMeshedPathToTarget[0].y = this._gameObject.transform.position.z;

            this.FDebugMoveStateLog = MoveStateLog.MOVE_SUCCEED_ASTAR;
        }

        // On failure StartMoving has already set the reason, and isInMove and the events are left
        // untouched.
        if (!this.StartMoving(this._cachedTiledPathToTarget, this._cachedMeshedPathToTarget))
        {
            return false;
        }

        this.isInMove = true;

		this._cachedMoveTypeEvent.eraseData();

		Dictionary<string, object> cachedMoveTypeEventDict = new Dictionary<string, object>();

		// A free corridor without pull-back reports MOVE_SUCCEED_CLEAR_PATH. Any pull-back reports
		// MOVE_AVAILABLE_AT_BEGIN_ON_CUTTING_PATH, and an A* route reports MOVE_SUCCEED_ASTAR.
		if (clearPathAccessible && !this._isPathCut)
		{
			cachedMoveTypeEventDict.Add("moveType", MoveStateLog.MOVE_SUCCEED_CLEAR_PATH);
		}
		else
		{
			cachedMoveTypeEventDict.Add("moveType", this._isPathCut ? MoveStateLog.MOVE_AVAILABLE_AT_BEGIN_ON_CUTTING_PATH : MoveStateLog.MOVE_SUCCEED_ASTAR );
		}

		// The first waypoint after the start position. It exists because StartMoving refuses paths
		// with fewer than two entries.
		cachedMoveTypeEventDict.Add("movePoint", this._finalCachedMeshedPathToTarget[1]);

		this._cachedMoveTypeEvent.addData(cachedMoveTypeEventDict);
		this.dispatchEvent(this._cachedMoveTypeEvent);
		
        this.dispatchEvent(PF_MOVE_START_EVENT);
        return true;
    }

    /// <summary>
    /// Samples the straight line from the target back toward the object every RAY_CHECK_STEP units,
    /// and returns the first sample where both its own tile and a tile slightly further along pass.
    /// Example: target 1.0 away, the sample at 1.0 blocked and the sample at 0.8 free gives a point
    /// 0.8 along, with _isPathCut set. It returns the nulled value when nothing passes.
    /// </summary>
    private Float2 LookForLastAccessiblePositionToCurrentTargetPoint(Float2 tileMeshCoords)
    {
        Vector3 goPos = this._gameObject.transform.position;
        // The target gets the object's own height, so the distance and samples are horizontal
        // only.
        Vector3 targetToGo = new Vector3(tileMeshCoords.x, goPos.y, tileMeshCoords.y) - goPos;    //point with object's height component
        float distToTarget = Vector3.Distance(Vector3.zero, targetToGo);
        Vector3 rayPos;
        Int2 rayTileInt = Int2.int2Nulled;
        Int2 sidedRayTileInt = Int2.int2Nulled;

        // Despite its name this vector points along targetToGo, with length 0.55, so the second
        // tile check looks just ahead of each sample.
        Vector3 perpendicular = targetToGo.normalized * (SIDE_VEC_FACTOR+0.05f);

        for (float rayLength = distToTarget; rayLength >= 0; rayLength -= RAY_CHECK_STEP)
        {
            rayPos = this._gameObject.transform.position + (rayLength / distToTarget) * targetToGo;
            rayTileInt.Set(MathTools.getRoundedInt(rayPos.x), MathTools.getRoundedInt(rayPos.z));
            sidedRayTileInt.Set(MathTools.getRoundedInt(rayPos.x + perpendicular.x), MathTools.getRoundedInt(rayPos.z + perpendicular.z));

            if (IsTileAccessible(rayTileInt) || IsTileReservatedByGameObject(rayTileInt,this._gameObject))
            {
                if (IsTileAccessible(sidedRayTileInt) || IsTileReservatedByGameObject(rayTileInt, this._gameObject))
                {
                    tileMeshCoords.Set(rayPos.x, rayPos.z);
                    if (rayLength < distToTarget)
                    {
                        this.FDebugMoveStateLog = MoveStateLog.MOVE_AVAILABLE_AT_SOME_STEP_ON_CUTTING_PATH;
                        this._isPathCut = true;
                    }
                    else
                    {
                        this.FDebugMoveStateLog = MoveStateLog.MOVE_AVAILABLE_AT_BEGIN_ON_CUTTING_PATH;
                    }
                    return tileMeshCoords;
                }
            }
        }
        
        return Float2.float2Nulled;
    }
    
    /// <summary>
    /// Only an active move is stopped. Without a timer nothing is dispatched.
    /// </summary>
    override public void StopMovement()
    {
        if (_updateMovementTimer)
        {
            FTimer.destroyTimer(ref this._updateMovementTimer);
			this._updateMovementTimer = null;

			dispatchEvent(PF_STOP_EVENT);
        }
    }

	/// <summary>
	/// The pause flag is set in every case, but the timer pause and the event only happen while a
	/// move runs.
	/// </summary>
	override public void PauseMovement()
	{
		this._isPaused = true;

		if (_updateMovementTimer)
		{
			_updateMovementTimer.pause();

			dispatchEvent(PF_PAUSE_EVENT);
		}
	}

	/// <summary>
	/// Clears the flag so OnUpdateMovement continues from the elapsed step time kept before the
	/// pause.
	/// </summary>
	override public void ResumeMovement()
	{
		this._isPaused = false;

		if (_updateMovementTimer)
		{
			_updateMovementTimer.resume();

			dispatchEvent(PF_RESUME_EVENT);
		}
	}

    /// <summary>
    /// Sums straight segment lengths of the temporary path from entry 0 until the next entry is
    /// nulled. Example: (0,0), (3,0), (3,4) gives 3 + 4 = 7. A path with a single entry gives 0,
    /// and -1 means Clean has released the arrays.
    /// </summary>
    override public float GetDistanceToCurrentTarget()
    {
        float distance = -1f;
        if (this._cachedMeshedPathToTarget != null)
        {
            distance = 0f;
            Float2 prev, next;
            for (int i = 0; i < this._cachedMeshedPathToTarget.Length; i++)
            {
                prev = this._cachedMeshedPathToTarget[i];
                int nextIndex = i + 1;
                if (this._cachedMeshedPathToTarget[nextIndex] != Float2.float2Nulled)
                {
                    next = this._cachedMeshedPathToTarget[nextIndex];
                }
                else
                {
                    return distance;
                }

                distance += PathFinderMath.GetDistanceBetweenGivenTiles(prev, next);
            }
        }

        return distance;
    }

    /// <summary>
    /// Needs at least two entries. It copies the path into the final arrays, sets up the first
    /// segment, reserves the start tile (or marks it as a ghost when not reserving) and ensures a
    /// timer exists.
    /// </summary>
    private bool StartMoving(Int2[] tiledPathToTarget, Float2[] meshedPathToTarget)
    {
        this._currentTileIndex = 0;

        if (meshedPathToTarget[this._currentTileIndex + 1] == Float2.float2Nulled)
        {
            this.FDebugMoveStateLog = MoveStateLog.MOVE_FAILED_PATH_ENTRIES_COUNT_IS_TOO_LOW;
            return false;
        }

        if (!this.enableNextMovement)
        {
            this.FDebugMoveStateLog = MoveStateLog.MOVE_FAILED_DUE_TO_NEXT_MOVEMENT_DISABLED;
            return false;
        }

        this.AssignFinalCachedArrays(tiledPathToTarget, meshedPathToTarget);

        AssignNewMovingVars(this._currentTileIndex, this._currentTileIndex + 1, _finalCachedMeshedPathToTarget);

        Int2 goTileInt = new Int2(MathTools.getRoundedInt(this._gameObject.transform.position.x), MathTools.getRoundedInt(this._gameObject.transform.position.z));

        if (this._cachedIsReservatingTiles)
        {
            GameObject targetTriggerControlGameObject;

            // The trigger-control check returns false as shown, so when reserving, registerTile is
            // always called for the start tile.
            if (!(_objectID == 9 && CheckIfTileContainsAvailableTriggerControl(goTileInt, out targetTriggerControlGameObject)))
            {
                this.registerTile(goTileInt);
            }
        }
        else
        {
            // Without reservation the object is only recorded as a ghost on its start tile, and
            // RegisterProperTile is never used during the move.
            this._groundLevel.fillInteractiveGhostObject(goTileInt.x, goTileInt.y, this._gameObject);
        }

        if (this._updateMovementTimer == null)
        {
            //only when this is first call on time start check onUpdateMovement method
            this._updateMovementTimer = FTimer.createUpdateTimer(new FTimer.ActionOnTimer(OnUpdateMovement));
        }

        return true;
    }
    
    /// <summary>
    /// Copies entries up to the first nulled meshed entry and writes that terminator too, so the
    /// final path ends at the same index as the source.
    /// </summary>
    private void AssignFinalCachedArrays(Int2[] cachedTiledPathToTarget, Float2[] cachedMeshedPathToTarget)
    {
        Int2 _default = Int2.int2Nulled;
        Float2 _defaultMeshed = Float2.float2Nulled;

        for (int i = 0; i < MAX_PATH_TO_TARGET_TILES_COUNT; i++)
        {
            if (cachedMeshedPathToTarget[i] == Float2.float2Nulled)
            {
                this._finalCachedTiledPathToTarget[i] = _default;
                this._finalCachedMeshedPathToTarget[i] = _defaultMeshed;
                break;
            }
            else
            {
                this._finalCachedTiledPathToTarget[i] = cachedTiledPathToTarget[i];
                this._finalCachedMeshedPathToTarget[i] = cachedMeshedPathToTarget[i];
            }
        }
    }

    /// <summary>
    /// Sets up one segment. Its duration comes from the distance between the two waypoints, while
    /// the move vector runs from the current position to the target waypoint. Example: from (3,4)
    /// to (4,4) at 0.32 s per unit gives 0.32 s, and the step event point is (5,4). It always
    /// returns true.
    /// </summary>
    private bool AssignNewMovingVars(int fromTileIndex, int toTileIndex, Float2[] meshedPathToTarget)
    {
        float distance = PathFinderMath.GetDistanceBetweenGivenTiles(meshedPathToTarget[fromTileIndex], meshedPathToTarget[toTileIndex]);
        Vector3 moveVec = new Vector3(meshedPathToTarget[toTileIndex].x - this._gameObject.transform.position.x, 0, meshedPathToTarget[toTileIndex].y - this._gameObject.transform.position.z);
        this._cachedMovingTimeInCurrentStep = 0;
        this._cachedLastPosition = this._gameObject.transform.position;
        this._moveVec = moveVec;
        this._moveTime = distance * this._moveSpeedDuration;

        this._cachedMoveStepEvent.eraseData();
        this._cachedMoveStepEvent.addData((this._gameObject.transform.position + this._moveVec * MULTIPLY_LOOK_AT_VEC));
        this.dispatchEvent(this._cachedMoveStepEvent);

        return true;
    }

    /// <summary>
    /// Stores the new seconds-per-unit value and, if a next waypoint exists, restarts the current
    /// segment from the current position. Example: 0.6 units left at 0.5 gives 0.3 s for the rest
    /// of the segment.
    /// </summary>
    override public void OverrideGameObjectSpeed(float newSpeed)
    {
        this._moveSpeedDuration = newSpeed;
        int nextTileIndex = this._currentTileIndex + 1;
        if (this._finalCachedMeshedPathToTarget == null || this._finalCachedMeshedPathToTarget.Length <= nextTileIndex || this._finalCachedMeshedPathToTarget[nextTileIndex] == Float2.float2Nulled)
        {
            return;
        }

        this._cachedMovingTimeInCurrentStep = 0;
        this._cachedLastPosition = this._gameObject.transform.position;
        float distance = PathFinderMath.GetDistanceBetweenGivenTiles(new Float2(this._cachedLastPosition.x, this._cachedLastPosition.z), this._finalCachedMeshedPathToTarget[nextTileIndex]);
        this._moveVec = new Vector3(this._finalCachedMeshedPathToTarget[nextTileIndex].x - this._cachedLastPosition.x, 0, this._finalCachedMeshedPathToTarget[nextTileIndex].y - this._cachedLastPosition.z);
        this._moveTime = distance * this._moveSpeedDuration;
    }


    /// <summary>
    /// Runs once per timer callback. It moves the object toward the next waypoint, keeps tile
    /// reservations in step, and at each waypoint either continues, finishes, or re-plans through
    /// MoveToPosition while keeping the running timer.
    /// </summary>
    private void OnUpdateMovement()
    {
		if (this._isPaused)
		{
			this.FDebugMoveStateLog = MoveStateLog.MOVE_PAUSED;
			return;
		}

        // A zero-length step ends the move at once and clears entry 0 of the final path, so the
        // final path reads as empty.
        if (this._moveTime <= MIN_MOVE_TIME_DURATION)
        {
            this.isInMove = false;
			FTimer.destroyTimer(ref this._updateMovementTimer);
			this._updateMovementTimer = null;
            dispatchEvent(PF_MOVE_COMPLETE_EVENT);

            this.ResetCachedFinalPathToTargetArrayAtIndex(0);
            this.FDebugMoveStateLog = MoveStateLog.MOVE_COMPLETE_AFTER_MIN_MOVE_TIME_DURATION;
            this.FDebugMoveStateLog = MoveStateLog.IDLE;
            return;
        }

        // The fraction can pass 1 on the last frame of a step. Example: duration 0.32 and elapsed
        // 0.35 give about 1.09, so the object slightly overshoots. The next segment starts from
        // that actual position.
        this._cachedMovingTimeInCurrentStep += Time.deltaTime;
        float relation = this._cachedMovingTimeInCurrentStep / this._moveTime;
        Vector3 curMove = relation * this._moveVec;
        Vector3 newPosition = this._cachedLastPosition + curMove;

        if (this._cachedIsReservatingTiles)
        {
            // Refusal means the tile about to be entered is taken by someone else. The object is
            // not moved this frame.
            if (!RegisterProperTile(this._gameObject.transform.position, newPosition))
            {
                this.isInMove = false;
                dispatchEvent(PF_MOVE_COMPLETE_EVENT);
                this.ResetCachedFinalPathToTargetArrayAtIndex(0);
                // When the blocked tile is the final tile and the last node is omitted, the object
                // is already next to the goal, so the move just ends and the timer is destroyed.
                if (this._cachedOmitLastNode)
                {
                    Int2 cached = new Int2(Mathf.RoundToInt(newPosition.x), Mathf.RoundToInt(newPosition.z));

                    Int2 finalized = new Int2(Mathf.RoundToInt(this._finalMeshedPosition.x), Mathf.RoundToInt(this._finalMeshedPosition.y));

                    if (cached == finalized)
                    {
                        this.FDebugMoveStateLog = MoveStateLog.MOVE_COMPLETE_BEFORE_LAST_OMITTED_TILE;
                        FTimer.destroyTimer(ref this._updateMovementTimer);
                        this._updateMovementTimer = null;
                        return;
                    }
                }

                this.FDebugMoveStateLog = MoveStateLog.MOVE_STARTED_AGAIN_AFTER_NEXT_TILE_NOT_ACCESSIBLE;

                // Re-plans with the cached options. The timer is not destroyed here, so
                // StartMoving reuses it.
                this.MoveToPosition(this._finalMeshedPosition, this._cachedUseAStar, this._cachedAStarRate, this._cachedOmitLastNode, this._cachedIsReservatingTiles, this._cachedTreatAsWalkables);

                return;
            }
        }

        // Only x and z are interpolated, and the height stays as it is.
        newPosition.y = this._gameObject.transform.position.y;
        this._gameObject.transform.position = newPosition;
        
        if (this._cachedMovingTimeInCurrentStep >= this._moveTime)
        {
            this._currentTileIndex++;
            // Example: rate 0.17 and three finished steps move the last run time back 0.51 s, so
            // A* becomes available sooner.
            this._lastAStarRunTime -= this._cachedAStarRate;
            int nextTileIndex = this._currentTileIndex + 1;

            //checking wether next tile is not occupied
            Float2 nextMesh = _finalCachedMeshedPathToTarget.Length > nextTileIndex ? this._finalCachedMeshedPathToTarget[nextTileIndex] : Float2.float2Nulled;
            Int2 nextInt2 = Int2.int2Nulled;

            if (nextMesh != Float2.float2Nulled)
            {
                nextInt2 = new Int2(MathTools.getRoundedInt(nextMesh.x), MathTools.getRoundedInt(nextMesh.y));
            }

            if (nextInt2 != Int2.int2Nulled && !IsTileAccessible(nextInt2) && !IsTileReservatedByGameObject(nextInt2, this._gameObject))
            {
                this.isInMove = false;
                dispatchEvent(PF_MOVE_COMPLETE_EVENT);
                this.ResetCachedFinalPathToTargetArrayAtIndex(0);
                this.FDebugMoveStateLog = MoveStateLog.MOVE_STARTED_AGAIN_AFTER_NEXT_TILE_NOT_ACCESSIBLE;

                // Re-plans toward the same target with the same options, while the running timer
                // is kept.
                this.MoveToPosition(this._cachedTargetPosition, this._cachedUseAStar, this._cachedAStarRate, this._cachedOmitLastNode, this._cachedIsReservatingTiles, this._cachedTreatAsWalkables);

                return;
            }

            // A nulled next entry means the waypoint just reached is the last one. The object
            // snaps to the exact endpoint to remove any overshoot before the timer is destroyed.
            if (this._finalCachedMeshedPathToTarget[nextTileIndex] == Float2.float2Nulled)
            {
                this.isInMove = false;
                newPosition = this._cachedLastPosition + this._moveVec;
                
                newPosition.y = this._gameObject.transform.position.y;
                this._gameObject.transform.position = newPosition;
                this.FDebugMoveStateLog = MoveStateLog.MOVE_COMPLETE;

                this.ResetCachedFinalPathToTargetArrayAtIndex(0);
                FTimer.destroyTimer(ref this._updateMovementTimer);
				this._updateMovementTimer = null;
                dispatchEvent(PF_MOVE_COMPLETE_EVENT);
                this.FDebugMoveStateLog = MoveStateLog.IDLE;

                return;
            }
            else
            {
                AssignNewMovingVars(this._currentTileIndex, nextTileIndex, _finalCachedMeshedPathToTarget);
            }
        }
    }

    /// <summary>
    /// As shown, this always reports no trigger control and outputs null, so callers always take
    /// their non-trigger-control path.
    /// </summary>
    private bool CheckIfTileContainsAvailableTriggerControl(Int2 tile, out GameObject outGameObjectOnTriggerControll)
    {
        outGameObjectOnTriggerControll = null;
        
        return false;
    }

    /// <summary>
    /// Called only while reserving tiles. Returns false when the move from prevPos to nextPos
    /// crosses into a rounded tile that is neither free nor this object's own. On a crossing it
    /// moves the reservation and dispatches the change-tile event with the new tile. Within the
    /// same tile it does nothing and returns true.
    /// </summary>
    private bool RegisterProperTile(Vector3 prevPos, Vector3 nextPos)
    {
        FAssert.Assert.isTrue(this._cachedIsReservatingTiles);

        bool isChangingTile = false;
        bool isTriggerControlObject = false;
        
        Int2 prevIntPos = new Int2(MathTools.getRoundedInt(prevPos.x), MathTools.getRoundedInt(prevPos.z));

        Int2 nextIntPos = new Int2(MathTools.getRoundedInt(nextPos.x), MathTools.getRoundedInt(nextPos.z));
        
        if (prevIntPos != nextIntPos)
        {
            if (!IsTileAccessible(nextIntPos))
            {
                if (!IsTileReservatedByGameObject(nextIntPos, this._gameObject))
                {
                    return false;
                }
            }
            
            GameObject targetTriggerControlGameObject;

            if (CheckIfTileContainsAvailableTriggerControl(nextIntPos, out targetTriggerControlGameObject))
            {
                isTriggerControlObject = true;
            }
            
            isChangingTile = true;
        }

        // The old registration and any ghost entry are removed before the new tile is claimed, so
        // the object is never recorded on two tiles.
        if (isChangingTile)
        {
            IInteractiveObject interactiveObject = this._gameObject.GetComponent<MBInteractiveObject>().interactiveObject;
            interactiveObject.unRegister();
            interactiveObject.unRegisterGhostObject();

            if (!isTriggerControlObject)
            {
                this.registerTile(nextIntPos);
            }
            else
            {
                this._groundLevel.fillInteractiveGhostObject(nextIntPos.x, nextIntPos.y, this._gameObject);
            }

            this._cachedChangeTileEvent.eraseData();
            this._cachedChangeTileEvent.addData(nextIntPos);
            this.dispatchEvent(this._cachedChangeTileEvent);

        }

        return true;
    }
    
    /// <summary>
    /// Claims a tile in the level grid with this object's ID and records the object there. If
    /// another game object is already recorded on the tile, the tile is left as it is.
    /// </summary>
    private void registerTile(Int2 nextTileIntCoords)
    {
        GameObject targetGO = this._groundLevel.getGameObject(nextTileIntCoords.x, nextTileIntCoords.y);
        if (targetGO != null && targetGO != this._gameObject)
        {
            //probably replace one object with another (like pickable key and a closed gate)
            return;
        }

        this._groundLevel.fillLevelGrid(nextTileIntCoords.x, nextTileIntCoords.y, this._objectID);
        this._groundLevel.fillInteractiveObject(nextTileIntCoords.x, nextTileIntCoords.y, this._gameObject);
    }

    /// <summary>
    /// Traces three parallel rays from the object to the target: a center ray and two offset
    /// sideways by SIDE_VEC_FACTOR. It records center tiles without consecutive duplicates, with a
    /// mesh point for each. Any blocked tile on a side ray fails the path. Unless the last node is
    /// omitted, it then appends the target. It needs at least two entries and writes the terminator
    /// after the last one.
    /// </summary>
    private bool GetClearPathToTarget(Float2 targetCoords, ref Int2[] tiledPathToTarget, ref Float2[] meshedPathToTarget, out Vector2 directRayToTarget, bool omitLastNode = false, List<GameObject> lTreatAsWalkable = null)
    {
        Vector2 goPos = new Vector2(this._gameObject.transform.position.x, this._gameObject.transform.position.z);
        Vector2 targetPos = new Vector2(targetCoords.x, targetCoords.y);
        directRayToTarget = targetPos - goPos;

        float length = Vector2.Distance(targetPos, goPos);

        Int2 tileGo = new Int2(MathTools.getRoundedInt(goPos.x), MathTools.getRoundedInt(goPos.y));
        Int2 tileTarget = new Int2(MathTools.getRoundedInt(targetPos.x), MathTools.getRoundedInt(targetPos.y));
        Int2 currentTile = Int2.int2Nulled;
        Int2 sidedTile = Int2.int2Nulled;

        this.ResetCachedTempPathToTargetArrayAtIndex(0);
        
        Int2 lastAddedTile = Int2.int2Nulled;
        int lastAddTarget = 0;

        // The two cross products give opposite horizontal perpendiculars to the ray, and each side
        // ray is shifted by 0.5 along one of them.
        Vector3 rayVec = new Vector3(directRayToTarget.x, 0f, directRayToTarget.y).normalized;
        Vector3 perpendicularOneVec = Vector3.Cross(rayVec, Vector3.up).normalized;
        Vector3 perpendicularTwoVec = Vector3.Cross(Vector3.up, rayVec).normalized;

        Vector2 sideVecOne = new Vector2(perpendicularOneVec.x, perpendicularOneVec.z) * SIDE_VEC_FACTOR;
        Vector2 sideVecTwo = new Vector2(perpendicularTwoVec.x, perpendicularTwoVec.z) * SIDE_VEC_FACTOR;

        Vector2 frontVec = directRayToTarget.normalized * SIDE_VEC_FACTOR;

        SideVecState sideVecState;
        bool isOnStart = false;
        bool isOnEnd = false;
        bool isOnTreateableAsWalkable = false;
        bool isCheckingTreatableAsWalkable = false;

        if (lTreatAsWalkable != null)
        {
            isCheckingTreatableAsWalkable = true;
        }

        // The ray's heading picks an offset from a tile center toward a corner, and the line
        // through that offset defines where each tile's mesh waypoint lies on the straight path.
        float rayAngle = FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(new Vector3(goPos.x, 0, goPos.y), new Vector3(targetPos.x, 0, targetPos.y), true);
        Float2 tileFromTileCenterToCornerXY = PathFinderMath.ProvideOffsetFromTileCenterToCornerAccordingToAngle(rayAngle);

        Vector2 frontTargetPos;

        //Performing raytrace calculation three times. First one is ray at middle of target, second one at offset, and third one at offset too
        Float2[] rayTraceCurrent = PathFinderMath.Raytrace((goPos.x + 0.5f), (goPos.y + 0.5f), (targetPos.x + 0.5f), (targetPos.y + 0.5f));
        Float2[] rayTraceSideVecOne = PathFinderMath.Raytrace((goPos.x + 0.5f + sideVecOne.x), (goPos.y + 0.5f) + sideVecOne.y, (targetPos.x + 0.5f) + sideVecOne.x, (targetPos.y + 0.5f) + sideVecOne.y);
        Float2[] rayTraceSideVecTwo = PathFinderMath.Raytrace((goPos.x + 0.5f + sideVecTwo.x), (goPos.y + 0.5f) + sideVecTwo.y, (targetPos.x + 0.5f) + sideVecTwo.x, (targetPos.y + 0.5f) + sideVecTwo.y);
        // Walks all three traces by a shared index. count drops once for each trace that is
        // already exhausted, and the loop ends when all three are exhausted or on a break.
        for (int i = 0; ; i++)
        {
            int count = 3;
            if (i < rayTraceCurrent.Length)
            {
                currentTile.Set(MathTools.getRoundedInt(rayTraceCurrent[i].x), MathTools.getRoundedInt(rayTraceCurrent[i].y));
                isOnStart = (tileGo == currentTile);
                isOnEnd = (tileTarget == currentTile);

                if (isCheckingTreatableAsWalkable)
                {
                    isOnTreateableAsWalkable = this.IsTileTreateadWalkable(currentTile, lTreatAsWalkable);
                }

                bool isTileAccessible = this.IsTileAccessible(currentTile);

                // When omitting the last node, the scan stops before the target tile is added.
                if (omitLastNode && isOnEnd)
                {
                    break;
                }
                else if (!isOnStart && !isTileAccessible)
                {
                    // A blocked middle tile fails the path unless it counts as walkable for this
                    // call. In that case the scan stops there and the path is kept up to the
                    // previous tile.
                    if (!isOnTreateableAsWalkable)
                    {
                        this.FDebugMoveStateLog = MoveStateLog.MOVE_FAILED_CLEAR_PATH_AT_SOME_MIDDLE_STEP;
                        return false;
                    }

                    break;
                }
                else
                {
                    // Consecutive samples in the same tile collapse into one entry. Only a new
                    // tile advances lastAddTarget and moves the terminator.
                    if (this.AddTileIfNotAddedToArray(ref tiledPathToTarget, lastAddTarget, lastAddedTile, currentTile))
                    {
                        lastAddedTile = currentTile;

                        if (i == 0)
                        {
                            // The first waypoint is the exact current position, so the first
                            // segment starts without a jump.
                            meshedPathToTarget[lastAddTarget] = new Float2(this._gameObject.transform.position.x, this._gameObject.transform.position.z);
                        }
                        else
                        {
                            // The waypoint is where the line through the tile center, in the
                            // corner-offset direction, crosses the start-to-target line. It is
                            // clamped to the target when that crossing lies beyond the target.
                            FLinearFunc perpendicularLinear = new FLinearFunc(new Vector2((float)currentTile.x, (float)currentTile.y), new Vector2((float)currentTile.x + tileFromTileCenterToCornerXY.x, (float)currentTile.y + tileFromTileCenterToCornerXY.y));
                            FLinearFunc longLinearToTarget = new FLinearFunc(goPos, targetPos);
                            Vector2 crossPoint = perpendicularLinear.getCrossPoint(longLinearToTarget);

                            if (Vector2.Distance(goPos, crossPoint) > length)
                            {
                                crossPoint = goPos + directRayToTarget;
                            }

                            meshedPathToTarget[lastAddTarget] = new Float2(crossPoint.x, crossPoint.y);
                        }

                        lastAddTarget++;
                        this.ResetCachedTempPathToTargetArrayAtIndex(lastAddTarget);
                    }
                }
            }
            else
            {
                count--;
            }

            if (i < rayTraceSideVecOne.Length)
            {
                // This truncated tile is used only for the start-tile test. Accessibility is
                // judged from the raw trace point.
                sidedTile.Set((int)rayTraceSideVecOne[i].x, (int)rayTraceSideVecOne[i].y);
                isOnStart = (sidedTile == tileGo);

                sideVecState = this.ValidateAccessibilityOfSideTile(new Vector2(rayTraceSideVecOne[i].x, rayTraceSideVecOne[i].y), isOnStart, omitLastNode, tileTarget);

                if (sideVecState == SideVecState.OMITED)
                {
                    break;
                }
                else if (sideVecState == SideVecState.INVALID)
                {
                    this.FDebugMoveStateLog = MoveStateLog.MOVE_FAILED_SIDE_VEC_COLLISION;
                    return false;
                }
            }
            else
            {
                count--;
            }

            if (i < rayTraceSideVecTwo.Length)
            {
                sidedTile.Set((int)rayTraceSideVecTwo[i].x, (int)rayTraceSideVecTwo[i].y);
                isOnStart = (sidedTile == tileGo);

                sideVecState = this.ValidateAccessibilityOfSideTile(new Vector2(rayTraceSideVecTwo[i].x, rayTraceSideVecTwo[i].y), isOnStart, omitLastNode, tileTarget);

                if (sideVecState == SideVecState.OMITED)
                {
                    break;
                }
                else if (sideVecState == SideVecState.INVALID)
                {
                    this.FDebugMoveStateLog = MoveStateLog.MOVE_FAILED_SIDE_VEC_COLLISION;
                    return false;
                }
            }
            else
            {
                count--;
            }

            if (count == 0) break;
        }

        if (!omitLastNode)
        {
            //adding last tile as last, checking validity in two ways
            frontTargetPos = goPos + directRayToTarget;
            currentTile.Set(MathTools.getRoundedInt(frontTargetPos.x), MathTools.getRoundedInt(frontTargetPos.y));
            if (!IsTileAccessible(currentTile))
            {
                if (!IsTileReservatedByGameObject(currentTile, this._gameObject))
                {
                    this.FDebugMoveStateLog = MoveStateLog.MOVE_FAILED_CLEAR_PATH_AT_LAST_STEP;
                    return false;
                }
            }
            
            // Probes half a tile beyond the target in the travel direction, so a target right
            // against a blocked tile is refused.
            sideVecState = this.ValidateAccessibilityOfSideTile(frontTargetPos, frontVec, false, omitLastNode, tileTarget);

            if (sideVecState == SideVecState.INVALID)
            {
                this.FDebugMoveStateLog = MoveStateLog.MOVE_FAILED_FRONT_VEC_COLLISION;
                return false;
            }

            // forceAdd writes the target tile even when it equals the last added tile, so the
            // final meshed point always has a tiled partner.
            this.AddTileIfNotAddedToArray(ref tiledPathToTarget, lastAddTarget, lastAddedTile, currentTile, true);

            meshedPathToTarget[lastAddTarget] = new Float2(frontTargetPos.x, frontTargetPos.y);
            lastAddTarget++;
        }

        // At least the start and one further point are required, otherwise there is no segment to
        // move along.
        if (lastAddTarget < 2)
        {
            this.FDebugMoveStateLog = MoveStateLog.MOVE_FAILED_PATH_ENTRIES_COUNT_IS_TOO_LOW;
            return false;
        }

        this.ResetCachedTempPathToTargetArrayAtIndex(lastAddTarget);

        return true;
    }

    /// <summary>
    /// True when no interactive object is recorded on the tile, or when that object's game object
    /// is in the list.
    /// </summary>
    private bool IsTileTreateadWalkable(Int2 tile, List<GameObject> lTreatAsWalkable)
    {
        IInteractiveObject interactiveObject = this._groundLevel.getInteractiveObject(tile.x, tile.y);
        if (interactiveObject == null || lTreatAsWalkable.Contains(this._groundLevel.getInteractiveObject(tile.x, tile.y).getGameObject()))
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Writes the tile unless it equals the previous one, or always when forceAdd is set. The
    /// caller advances the index only on true.
    /// </summary>
    private bool AddTileIfNotAddedToArray(ref Int2[] arr, int atIndex, Int2 lastAddedTile, Int2 tileToAdd, bool forceAdd = false)
    {
        if (lastAddedTile != tileToAdd || forceAdd)
        {
            arr[atIndex] = tileToAdd;
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// A side point passes when its tile is free, is the object's own reservation, or lies on the
    /// start tile. A blocked target tile yields OMITED only when the last node is omitted. Any
    /// other blocked tile is INVALID.
    /// </summary>
    private SideVecState ValidateAccessibilityOfSideTile(Vector2 sidePoint, bool isCurrentTileFirst, bool omitLastNode, Int2 tileAtTheEnd)
    {
        Int2 sideTile = PathFinderMath.ComputeTileIntCoordsFromMeshCoords(new Float2(sidePoint.x, sidePoint.y));

        if (!IsTileAccessible(sideTile) && !isCurrentTileFirst && !IsTileReservatedByGameObject(sideTile, this._gameObject))
        {
            if (!omitLastNode)
            {
                return SideVecState.INVALID;
            }
            else
            {
                if (sideTile == tileAtTheEnd)
                {
                    return SideVecState.OMITED;
                }

                return SideVecState.INVALID;
            }
        }

        return SideVecState.VALID;
    }

    /// <summary>
    /// Same rules as the overload above, applied to originPos shifted by sideVec.
    /// </summary>
    private SideVecState ValidateAccessibilityOfSideTile(Vector2 originPos, Vector2 sideVec, bool isCurrentTileFirst, bool omitLastNode, Int2 tileAtTheEnd)
    {
        Int2 sideTile = PathFinderMath.ComputeTileIntCoordsFromMeshCoords(new Float2(originPos.x + sideVec.x, originPos.y + sideVec.y));

        if (!IsTileAccessible(sideTile) && !isCurrentTileFirst && !IsTileReservatedByGameObject(sideTile, this._gameObject))
        {
            if (!omitLastNode)
            {
                return SideVecState.INVALID;
            }
            else
            {
                if (sideTile == tileAtTheEnd)
                {
                    return SideVecState.OMITED;
                }

                return SideVecState.INVALID;
            }
        }

        return SideVecState.VALID;
    }

    /// <summary>
    /// Destroys any running timer and drops references. Afterwards GetDistanceToCurrentTarget
    /// returns -1.
    /// </summary>
    override public void Clean()
    {
		if (this._updateMovementTimer)
		{
			FTimer.destroyTimer (ref this._updateMovementTimer);
			this._updateMovementTimer = null;
		}

        this._gameObject = null;
        this._cachedMoveStepEvent = null;
        this._cachedChangeTileEvent = null;
        this._groundLevel = null;
        this._updateMovementTimer = null;
        this._cachedTiledPathToTarget = null;
        this._cachedMeshedPathToTarget = null;
        this._finalCachedTiledPathToTarget = null;
        this._finalCachedMeshedPathToTarget = null;
        this._cachedTreatAsWalkables = null;
    }

    /// <summary>
    /// Applied on the next MoveToPosition call, which extends any shorter target to this distance.
    /// </summary>
    override public void SetMinimalPathLength(float pathLength)
    {
        _minPathLength = pathLength;
    }

    /// <summary>
    /// Writes the nulled value at the index, marking the end of the temporary path there.
    /// </summary>
    private void ResetCachedTempPathToTargetArrayAtIndex(int index)
    {
        this._cachedTiledPathToTarget[index].x = Int2.int2NullValue;
        this._cachedTiledPathToTarget[index].y = Int2.int2NullValue;
        this._cachedMeshedPathToTarget[index].x = Float2.float2NullValue;
        this._cachedMeshedPathToTarget[index].y = Float2.float2NullValue;
    }

    /// <summary>
    /// Same as above for the final arrays. Index 0 empties the whole final path.
    /// </summary>
    private void ResetCachedFinalPathToTargetArrayAtIndex(int index)
    {
        this._finalCachedTiledPathToTarget[index].x = Int2.int2NullValue;
        this._finalCachedTiledPathToTarget[index].y = Int2.int2NullValue;
        this._finalCachedMeshedPathToTarget[index].x = Float2.float2NullValue;
        this._finalCachedMeshedPathToTarget[index].y = Float2.float2NullValue;
    }

	/// <summary>
	/// Cleared at the start of every MoveToPosition call, and set only when A* was refused because
	/// aStarRate had not yet elapsed.
	/// </summary>
	private bool _hasAstarUsageLimitBeenExceeded;

	override public bool hasAstarUsageLimitBeenExceeded()
	{
		return this._hasAstarUsageLimitBeenExceeded;
	}
}
