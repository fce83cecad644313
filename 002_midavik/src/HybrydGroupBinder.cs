/*
 * Keeps a patrol group in formation around its leader robot on a tile grid. After setGroup and
 * setLeader, the leader calls checkAndIncrementPosition. For every other member, that call turns
 * the member's initial offset from the leader by the leader's current facing to get a target
 * point, then orders the member there through canGoOnProperPatrolPos. When the target tile is
 * taken, a free tile is searched in a 45-degree sector derived from the leader's facing. Members
 * that cannot move, or are already close, are collected and set to IDLE together with the leader
 * whenever the formation counts as broken.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



public class HybrydGroupBinder {
    /// <summary>
    /// Degrees to radians, pi / 180, so angles can be fed to Mathf.Cos and Mathf.Sin.
    /// </summary>
    private const float DEGREE_TO_RADIANS_RATIO = 0.0174532925f;

    /// <summary>
    /// Indices of the eight 45-degree sectors used by findEmptyTileInDirection and
    /// determineAbsoluteRotation: sector 0 steps towards +y on the grid, 2 towards +x, 4 towards -y
    /// and 6 towards -x.
    /// </summary>
    private const int DEGREE_0 = 0;    
    private const int DEGREE_45 = 1;
    private const int DEGREE_90 = 2;
    private const int DEGREE_135 = 3;
    private const int DEGREE_180 = 4;
    private const int DEGREE_225 = 5;
    private const int DEGREE_270 = 6;
    private const int DEGREE_315 = 7;

    public int groupId;

    /// <summary>
    /// Grid position the robot started at; its x and y are used as planar coordinates when
    /// measuring formation offsets between members.
    /// </summary>
    public Int3 initPos;	
    /// <summary>
    /// The whole patrol, including this robot; the leader skips its own entry by reference.
    /// </summary>
    public List<IRobotControl> _myGroup;
    /// <summary>
    /// Cached GameObjects of _myGroup. It starts empty and is rebuilt only in
    /// canGoOnProperPatrolPos when its count differs from _myGroup's, so removeAgroFromMyPatrol
    /// clears nothing before that first rebuild.
    /// </summary>
    List<GameObject> _myGroupGameObjects;

    /// <summary>
    /// Quarter-turn index set by setLeader or setInitPatrolDir. getFixedPatrolPosition adds (7 -
    /// value) * 90 degrees, so raising it by 1 turns the formation back by 90 degrees.
    /// </summary>
    int _initPatrolDirection;

    bool _isLeader;
    bool _isInPatrol;

    /// <summary>
    /// When true, the offset check returns true so the leader keeps moving; a broken formation
    /// still sets the queued members and the leader to IDLE.
    /// </summary>
    public bool dontStopLeaderEvenIfHisGroupDontKeepProperOffsets;

    Transform _myTransform;
    IInternalBulletMaker _internalBulletMaker;
    MBInteractiveObject _mbInteractiveObject;

    GroundLevel _groundLevel;

    /// <summary>
    /// Needs pInternalBulletMaker.iRobotControl to be set already, because the transform, the
    /// MBInteractiveObject and the ground level of its grid level are all read from it once here.
    /// </summary>
    public HybrydGroupBinder(IInternalBulletMaker pInternalBulletMaker) {        
        _myGroupGameObjects = new List<GameObject>();
        _internalBulletMaker = pInternalBulletMaker;
        _myTransform = _internalBulletMaker.iRobotControl.transform;
        _mbInteractiveObject = _myTransform.gameObject.GetComponent<MBInteractiveObject>();
        _groundLevel = LevelGridControl.getInstance().getGroundLevel(_mbInteractiveObject.getLevel());
    }

    /// <summary>
    /// Clears the alarm, player-in-view and patrol-alarm flags on each cached member that still
    /// exists and has an IRobotControl; destroyed entries are skipped.
    /// </summary>
    public void removeAgroFromMyPatrol() {
        IRobotControl _robotControl = null;
        for (int i = 0; i < _myGroupGameObjects.Count; i++) {
            if (_myGroupGameObjects [i] == null) 
                continue;

            _robotControl = _myGroupGameObjects [i].GetComponent<IRobotControl>();
            if (_robotControl == null)
                continue;

            _robotControl.iAmAlarmed = false;
            _robotControl.playerInView = false;
            _robotControl.patrolAlarmed = false;
        }
    }

    public bool isLeader() {
        return _isLeader;
    }

    public int getDefaultDir() {
        return _initPatrolDirection;
    }

    public void setMovementsInGroup() {
        _isInPatrol = true;
    }

    public bool isInPatrol() {
        return _isInPatrol;
    }

    public void setInitPatrolDir(int pInitDir) {
        _initPatrolDirection = pInitDir;
    }

    public void setGroup(List<IRobotControl> pGroup) {
        _myGroup = pGroup;
    }

    public void setLeader() {
        // Turns the default rotation by two quarter turns, adds the robot's rotation difference
        // and wraps the sum to 0..3 for non-negative values. For example, default 3 and difference
        // 2 give (3 + 2) % 4 = 1, then (1 + 2) % 4 = 3.
        _initPatrolDirection = ( _mbInteractiveObject.interactiveObject.getDefaultRotation() + 2)%4;
        _initPatrolDirection += _internalBulletMaker.iRobotControl.getDefaultDifferenceInRotation();
        _initPatrolDirection = _initPatrolDirection%4;
        _isLeader = true;
    }

	//WAZNA FUNKCJA !!! 
    public bool checkAndIncrementPosition() {
        // Only the leader checks the formation; other members get false.
        if (!_isLeader)
            return false;
        
		//we check if patrol is keeping proper offsets  
        return checkIfPatrolIsKeepingProperOffsets();
    }

    public bool checkIfPatrolIsKeepingProperOffsets() {
        if (!_isLeader)
            return false;

        // The movement direction is the leader's forward vector projected onto the XZ plane, with
        // world z stored in Float2.y.
        Float2 _nextFrontPosInMovement;
        Vector3 _frontPos = _myTransform.position + _myTransform.forward.normalized;
        _nextFrontPosInMovement.x = _frontPos.x;
        _nextFrontPosInMovement.y = _frontPos.z;
        Float2 _movementDirection = _nextFrontPosInMovement - new Float2(_myTransform.position.x, _myTransform.position.z);
        
        bool _isPatrolInProperPositions = true;
        List<IRobotControl> _listHybridWhichShouldBeStoped = new List<IRobotControl>();
        Float2 _properPosition;

        IRobotControl _myRobotControl = _internalBulletMaker.iRobotControl;
        float _distance = 0.0f;
        for (int i = 0; i < _myGroup.Count; i++) {            
            if (_myGroup[i] == _myRobotControl)
                continue;

            // A missing member or transform aborts with false before anyone is set to IDLE.
            if (_myGroup[i] == null || _myGroup[i].transform == null) {				
                return false;
            }
            // Members that canGoOnProperPatrolPos has just sent to a fallback tile are left alone
            // for the 0.5 s stamped into lastAlternativeTarget.
            if (_myGroup [i].lastAlternativeTarget > Time.time)
                continue;

            _properPosition = getFixedPatrolPosition(_myGroup[i], _movementDirection);
            // Distance is measured on the XZ plane only, ignoring height.
            _distance = Vector3.Distance(new Vector3(_properPosition.x, 0, _properPosition.y), new Vector3(_myGroup[i].transform.position.x, 0, _myGroup[i].transform.position.z));

            // Within 0.5 units a member counts as in place and is queued to stop. Beyond that it
            // is sent on, and only an accepted order with more than 1.0 units left marks the
            // formation as broken. For example, a member 0.8 units off is sent on but never breaks
            // the formation.
            if (_distance > 0.5f) {
                if (canGoOnProperPatrolPos(_myGroup[i], _properPosition, _listHybridWhichShouldBeStoped, _movementDirection)) {
					if (_distance > 1.0f)
                    	_isPatrolInProperPositions = false;
                }
            } else
                _listHybridWhichShouldBeStoped.Add(_myGroup[i]);
        }

        // A broken formation halts the queued members and the leader itself.
        if (!_isPatrolInProperPositions) {
            for( int i = 0; i < _listHybridWhichShouldBeStoped.Count; i++) 
                _listHybridWhichShouldBeStoped[i].gameObject.GetComponent<IRobotAnimationControl>().robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
            
            _internalBulletMaker.iRobotControl.gameObject.GetComponent<IRobotAnimationControl>().robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
        }

        if (dontStopLeaderEvenIfHisGroupDontKeepProperOffsets)
            return true;
        return _isPatrolInProperPositions;
    }

    /// <summary>
    /// Turns the member's initial bearing from the leader into the leader's current frame. The
    /// angle is (facing + 360 - bearing) % 360, plus (7 - _initPatrolDirection) * 90, wrapped and
    /// converted to radians. The point lies at the initial leader-to-member distance from the
    /// leader. For example, facing 90, bearing 0, direction 1 and distance 2 give (90 + 540) % 360
    /// = 270 degrees, an XZ offset of (0, -2).
    /// </summary>
    Float2 getFixedPatrolPosition(IRobotControl pMemberOfPatrol, Float2 pMovementDir) {
        HybrydGroupBinder _hybridGroupBinder = pMemberOfPatrol.getPathFindingBehaviour().getHybridGroupBinder();
        Int3 otherHybridPos = _hybridGroupBinder.initPos;
        float _rotationOfus = FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(new Vector3(initPos.x, 0, initPos.y), new Vector3(otherHybridPos.x, 0, otherHybridPos.y), true);
        
        float _patrolDirAngle = FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(_myTransform, true);
        _patrolDirAngle += 360 - _rotationOfus;
        _patrolDirAngle %= 360;
        _patrolDirAngle = (_patrolDirAngle + (7 - _initPatrolDirection) * 90)%360;
        _patrolDirAngle *= DEGREE_TO_RADIANS_RATIO;
        
        Float2 _pos = new Float2();
        float _dist = getDistanceBetweenInitialPositions(pMemberOfPatrol, _internalBulletMaker.iRobotControl);
        _pos.x = _myTransform.position.x + _dist * Mathf.Cos(_patrolDirAngle);
        _pos.y = _myTransform.position.z + _dist * Mathf.Sin(_patrolDirAngle);
        
        return _pos;
    }

    /// <summary>
    /// Planar distance between the two robots' starting grid positions, read through each robot's
    /// HybrydGroupBinder; it is the radius a member keeps from the leader.
    /// </summary>
    float getDistanceBetweenInitialPositions(IRobotControl pA, IRobotControl pB) {
        Int3 _posA = pA.getPathFindingBehaviour().getHybridGroupBinder().initPos;
        Int3 _posB = pB.getPathFindingBehaviour().getHybridGroupBinder().initPos;
        return Vector3.Distance(new Vector3(_posA.x, 0, _posA.y), new Vector3(_posB.x, 0, _posB.y));		
    }

    /// <summary>
    /// Searches up to group size minus one tiles out from pPos, using its x and z, in sector pDir.
    /// A default Int2 signals that no free tile was found; a group of one gives a range of 0 and
    /// always gets the default.
    /// </summary>
    Int2 getEmptyFieldAlongRoadInRange(int pDir, Int3 pPos, IInteractiveObject pInteractiveObject) {

        int _dir = pDir;

        int[] _returns = findEmptyTileInDirection(_dir, pPos.x, pPos.z, _mbInteractiveObject.getLevel(), _myGroup.Count - 1, pInteractiveObject);
        if (_returns == null)
            return new Int2();

        return new Int2(_returns[0], _returns[1]);
    }

    /// <summary>
    /// A tile counts as free when nothing stands on it or its only occupant is pB, the robot being
    /// placed, so a robot's own tile never blocks it.
    /// </summary>
    bool checkIfTileIsEmpty(IInteractiveObject pA, IInteractiveObject pB) {
        return (pA == null || pA == pB);
    }

    /// <summary>
    /// For each distance i from 1 to pRange, tries three tiles near the point i steps out in sector
    /// pDir90x. It returns the first free one as {x, y}, so nearer tiles win, and null when none is
    /// free. For example, sector 2 from (5, 5) first checks (6, 4), (6, 5) and (6, 6). A pRange
    /// below 1 returns null at once.
    /// </summary>
    int[] findEmptyTileInDirection(int pDir90x, int x, int y, int pYlevel, int pRange = 1, IInteractiveObject pInteractiveObject = null)
    {
        // Wraps the sector to 0..7; a negative value stays negative under C# %, matches no branch
        // and yields null.
        pDir90x = pDir90x % 8;//360/45;
        GroundLevel gLevel = LevelGridControl.getInstance().getGroundLevel(pYlevel);
        
        for (int i = 1; i <= pRange; i++)
        {
            if (pDir90x == DEGREE_0)
            {
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x, y + i), pInteractiveObject))
                    return new int[2] { x, y + i };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x - 1, y + i), pInteractiveObject))
                    return new int[2] { x - 1, y + i };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x + 1, y + i), pInteractiveObject))
                    return new int[2] { x + 1, y + i };
            }
            else if (pDir90x == DEGREE_45)
            {
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x + i - 1, y + i), pInteractiveObject))
                    return new int[2] { x + i - 1, y + i };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x + i			, y + i), pInteractiveObject))
                    return new int[2] { x + i, y + i };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x + i			, y + i - 1), pInteractiveObject))
                    return new int[2] { x + i, y + i - 1 };
            }
            else if (pDir90x == DEGREE_90) {
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x + i, y - 1), pInteractiveObject))
                    return new int[2] { x + i, y - 1 };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x + i, y), pInteractiveObject))
                    return new int[2] { x + i, y };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x + i, y + 1), pInteractiveObject))
                    return new int[2] { x + i, y + 1 };
            }
            else if (pDir90x == DEGREE_135) {
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x + i, y + 1 - i), pInteractiveObject))
                    return new int[2] { x + i, y + 1 - i };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x + i, y - i), pInteractiveObject))
                    return new int[2] { x + i, y - i };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x + i - 1, y - 1 - i), pInteractiveObject))
                    return new int[2] { x + i - 1, y - 1 - i };
            }
            else if (pDir90x == DEGREE_180) {
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x - 1, y - i), pInteractiveObject))
                    return new int[2] { x - 1, y - i };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x, y - i), pInteractiveObject))
                    return new int[2] { x, y - i };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x + 1, y - i), pInteractiveObject))
                    return new int[2] { x + 1, y - i };
            }
            else if (pDir90x == DEGREE_225) {
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x - i + 1, y - i), pInteractiveObject))
                    return new int[2] { x - i + 1, y - i };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x - i, y - i), pInteractiveObject))
                    return new int[2] { x - i, y - i };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x - i, y + 1 - i), pInteractiveObject))
                    return new int[2] { x - i, y + 1 - i };
            }
            else if (pDir90x == DEGREE_270) {
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x - i, y - 1), pInteractiveObject))
                    return new int[2] { x - i, y - 1 };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x - i, y), pInteractiveObject))
                    return new int[2] { x - i, y };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x - i, y + 1), pInteractiveObject))
                    return new int[2] { x - i, y + 1 };
            } 
            else if (pDir90x == DEGREE_315) {
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x - i, y + i - 1), pInteractiveObject))
                    return new int[2] { x - i, y + i - 1 };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x - i + 1, y + i), pInteractiveObject))
                    return new int[2] { x - i + 1, y + i };
                if (checkIfTileIsEmpty(gLevel.getInteractiveObject(x - i, y + i), pInteractiveObject))
                    return new int[2] { x - i, y + i };
            }
        }
        return null;
    }

    /// <summary>
    /// Maps the signs of an offset to a sector index. With x &lt; 0, y above, at or below zero
    /// gives 315, 270 or 225. With x == 0, y &lt; 0 gives 180 and anything else gives 0, including
    /// (0, 0). With x &gt; 0 the result is 45, 90 or 135. For example, (1, -1) returns DEGREE_135,
    /// index 3.
    /// </summary>
    int determineAbsoluteRotation(Int2 pRelativeOffset) {
        if (pRelativeOffset.x < 0) {
            if (pRelativeOffset.y > 0)
                return DEGREE_315;
            else if (pRelativeOffset.y == 0)
                return DEGREE_270;
            return DEGREE_225;
        } else if (pRelativeOffset.x == 0) {
            if (pRelativeOffset.y < 0)
                return DEGREE_180;
            else if (pRelativeOffset.y == 0)
                return DEGREE_0;
            return DEGREE_0;
        }

        if (pRelativeOffset.y > 0)
            return DEGREE_45;
        else if (pRelativeOffset.y == 0)
            return DEGREE_90;
        return DEGREE_135;
    }

    //==============================| NEW IDEA |=======================================
    bool canGoOnProperPatrolPos(IRobotControl pRobotControl, Float2 pDestination, List<IRobotControl> pListOfHybridsWhichShouldBeStopped, Float2 pDir) {
        // A member whose movement is blocked gets no order but is reported as moving, so the
        // leader may count it as out of place.
        if(pRobotControl._blockMoveForSeconds)
            return true;

        IRobotAnimationControl _robotAnimationControl = pRobotControl.gameObject.GetComponent<IRobotAnimationControl>();
                
		// Refreshes the cached GameObject list whenever the patrol size differs from it. Members
		// whose GameObject is gone are left out, so such a list stays shorter and is rebuilt on
		// each call.
		if(_myGroupGameObjects.Count != _myGroup.Count) {
            _myGroupGameObjects = createListOfGameObjectsFromPatrol();
        }

        
        Int2 posDest = new Int2();
        // The destination is snapped to the nearest tile only to test occupancy; the direct walk
        // order still uses the unrounded point.
        posDest.x = Mathf.RoundToInt(pDestination.x);
        posDest.y = Mathf.RoundToInt(pDestination.y);

        IInteractiveObject _interactiveObjectAtMyFuturePos = _groundLevel.getInteractiveObject(posDest.x, posDest.y);
        bool _canMove = false;
        // Only an empty tile, or one holding this member, is tried directly; otherwise _canMove
        // stays false and the fallback below runs.
        if (_interactiveObjectAtMyFuturePos == null || _interactiveObjectAtMyFuturePos.getGameObject() == pRobotControl.gameObject) {
            _canMove = _robotAnimationControl.runToVector3Position(pDestination, false, null);
        }

        // If the path finder reports more than 10 units to its current target, the member is set
        // to IDLE and false is returned.
        if (_canMove && _robotAnimationControl.getPathFinder().GetDistanceToCurrentTarget() > 10.0f) {
            _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
            return false;
        }

        if (!_canMove) {
            // Converts the leader's facing to a sector: (360 - angle + 280) % 360, integer-divided
            // by 45. For example, a facing of 90 gives (270 + 280) % 360 = 190, and 190 / 45 = 4,
            // which is DEGREE_180.
            int rotationOfUs = (int)FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(_myTransform, true);
                        
            rotationOfUs = 360 - rotationOfUs;
            rotationOfUs = (rotationOfUs + 280) % 360;
            rotationOfUs /= 45;
            // The search starts from the leader's current tile, not the member's.
            Int3 _currentPosOfMe = _internalBulletMaker.iRobotControl.getCurrentPosition();
            Int2 posForHybrid = getEmptyFieldAlongRoadInRange(rotationOfUs, _currentPosOfMe, pRobotControl.gameObject.GetComponent<MBInteractiveObject>().interactiveObject);
            if (posForHybrid.x != 0 && posForHybrid.y != 0) {
                pDestination = new Float2(posForHybrid.x, posForHybrid.y);

                // The fallback order passes the cached group GameObjects to runToVector3Position,
                // while the direct order passes null.
                _canMove = _robotAnimationControl.runToVector3Position(pDestination, false, _myGroupGameObjects);

                if (!_canMove) {
                    pListOfHybridsWhichShouldBeStopped.Add(pRobotControl);
                    return false;
                }

                // Stamps half a second so the offset check skips this member while it walks to the
                // fallback tile; the result is still false.
                pRobotControl.lastAlternativeTarget = Time.time + 0.5f;
                _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.WALKING;


                return false;
            } else
                pListOfHybridsWhichShouldBeStopped.Add(pRobotControl);

            return false;
        } else {
            if (_canMove) {
				_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.WALKING;
            }

        }

        // Compares the flat destination with the member's full 3D position, so its height also
        // counts towards the 1.5 threshold.
        bool distance = Vector3.Distance(new Vector3(pDestination.x, 0, pDestination.y), pRobotControl.transform.position) > 1.5f;
        return _canMove && distance;
    }

    /// <summary>
    /// Returns degrees in [0, 360) built from the leader's facing and the bearing between initial
    /// positions. (facing + bearing) % 360 is mirrored as 360 minus it, then _initPatrolDirection *
    /// 90 is added and wrapped. For example, facing 30, bearing 60 and direction 1 give 360 - 90 =
    /// 270, then (270 + 90) % 360 = 0.
    /// </summary>
    float getRealRotation(HybrydGroupBinder pHybridGroupBinder) {
        Int3 otherHybridPos = pHybridGroupBinder.initPos;
        float _rotationOfus = FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(new Vector3(initPos.x, 0, initPos.y), new Vector3(otherHybridPos.x, 0, otherHybridPos.y), true);

        float _patrolDirAngle = FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(_myTransform, true);
        _patrolDirAngle += _rotationOfus;
        _patrolDirAngle %= 360;
        _patrolDirAngle = 360 - _patrolDirAngle;
		_patrolDirAngle = (_patrolDirAngle + _initPatrolDirection * 90)%360;

        return _patrolDirAngle;        
    }

    /// <summary>
    /// Collects the GameObjects of members that still exist, in group order.
    /// </summary>
    List<GameObject> createListOfGameObjectsFromPatrol() {
        List<GameObject> _listToFill = new List<GameObject>();

        for (int i = 0; i < _myGroup.Count; i++) {
            if (_myGroup[i].gameObject != null)
                _listToFill.Add(_myGroup[i].gameObject);
        }

        return _listToFill;
    }
}//end class
