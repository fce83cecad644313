/*
 * Decides whether the spring robot's gun root may turn toward a world position. Start fixes a view
 * arc, widened by 45 degrees on each side, plus two lines of edge tiles running out to the
 * shooting distance. canRotateToTarget then allows a target if the robot is attacking or turning
 * instantly, or if the target is in the 3x3 tiles around the gun, inside the arc, or on an edge
 * line.
 */
using UnityEngine;
using System.Collections.Generic;

public class Robot01SpringGunRootAutoRotate : MonoBehaviour
{
    private Robot01SpringAnimationControl _robot01SpringAnimationControl;
    private Vector3 _lookRightVector3;
    private Vector3 _lookLeftVector3;
    private int _lookFromCheckAngle;
    private int _lookToCheckAngle;
    /// <summary>
    /// Tile x and z of the gun, rounded once in Start; later moves of the gun do not update them.
    /// </summary>
    private int[] myCoordinates;

    private List<int[]> _edgeArea;

    private Vector3 lParentPivot;
    private Vector3 lRightPoint;
    private Vector3 lLeftPoint;

    private float _maxDistance = 7.0f;

    // Use this for initialization
    void Start()
    {
        RobotLineOfSightObject lRobotLineOfSightObject = transform.root.gameObject.GetComponentInChildren<RobotLineOfSightObject>();
        // When no line-of-sight object exists, robot ID 0 is used to look up the tuning arrays.
        FAssert.Assert.isNotNull(lRobotLineOfSightObject);

        int lRobotId = 0;
        if (lRobotLineOfSightObject)
        {
            lRobotId = lRobotLineOfSightObject.myID;
        }

        myCoordinates = new int[2] { MathTools.getRoundedInt(transform.position.x), MathTools.getRoundedInt(transform.position.z) };

        _robot01SpringAnimationControl = transform.root.gameObject.GetComponent<Robot01SpringAnimationControl>();
        // Points one unit behind and one unit to the side, so these two directions lie on the rear
        // diagonals.
        _lookRightVector3 = transform.position - transform.forward + transform.right;
        _lookLeftVector3 = transform.position - transform.forward - transform.right;
        _lookToCheckAngle = (int)FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(transform.position, _lookRightVector3, true);
        _lookFromCheckAngle = (int)FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(transform.position, _lookLeftVector3, true);
        // The arc is widened by 45 degrees on each side and wrapped back into 0 to 360. Example:
        // from 10 becomes 325, to 330 becomes 15.
        _lookFromCheckAngle -= 45;
        if (_lookFromCheckAngle < 0) { _lookFromCheckAngle += 360; }
        _lookToCheckAngle += 45;
        if (_lookToCheckAngle > 360) { _lookToCheckAngle -= 360; }

        _maxDistance = GamePlay.Enemy.ROBOT01_SPRING_START_SHOOTING_DISTANCE[ GamePlay.Enemy.getMyIDInArray( lRobotId)];

        lParentPivot = transform.root.position;
        lRightPoint = _lookRightVector3;
        lLeftPoint = _lookLeftVector3;

        // Each edge point is pushed further out sideways by the per-robot width and then rescaled
        // from the root pivot to exactly the shooting distance.
        lRightPoint += (transform.right * (float)GamePlay.Enemy.RobotLoS.ROBOT01_SPRING_WIDTH_TILE_DISTANCE[ GamePlay.Enemy.getMyIDInArray( lRobotId)]);
        lLeftPoint -= (transform.right * (float)GamePlay.Enemy.RobotLoS.ROBOT01_SPRING_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(lRobotId)]);

        lRightPoint = lParentPivot + (lRightPoint - lParentPivot).normalized * _maxDistance;
        lLeftPoint = lParentPivot + (lLeftPoint - lParentPivot).normalized * _maxDistance;

        _edgeArea = new List<int[]>(JerrysLine.getJerrysLine(
            MathTools.getRoundedInt(lParentPivot.x), MathTools.getRoundedInt(lParentPivot.z),
            MathTools.getRoundedInt(lRightPoint.x), MathTools.getRoundedInt(lRightPoint.z),
            0.5f, 100));

        _edgeArea.AddRange(new List<int[]>(JerrysLine.getJerrysLine(
            MathTools.getRoundedInt(lParentPivot.x), MathTools.getRoundedInt(lParentPivot.z),
            MathTools.getRoundedInt(lLeftPoint.x), MathTools.getRoundedInt(lLeftPoint.z),
            0.5f, 100))
            );

        // Entries of (-1, -1) are dropped; i-- keeps the loop from skipping the element that
        // shifts into the removed slot.
        for (int i = 0; i < _edgeArea.Count; i++)
        {
            if (_edgeArea[i][0] == -1 && _edgeArea[i][1] == -1)
            {
                _edgeArea.RemoveAt(i--);
            }
        }
    }


    /// <summary>
    /// Handles an arc that wraps past 0. Example: from 300, to 60 gives a plusVariable of 120 and a
    /// threshold of 360 + (60 - 120) = 300, so 330 and 40 pass but 100 fails. An input of 360 is
    /// taken as 0.
    /// </summary>
    bool angleIsInRange(int pAngle)
    {
        pAngle = pAngle % 360;
        if (_lookToCheckAngle < _lookFromCheckAngle)
        {
            int plusVariable = _lookToCheckAngle + 360 - _lookFromCheckAngle;
            if (_lookToCheckAngle >= pAngle || (pAngle >= 360 + (_lookToCheckAngle - plusVariable)))
            {
                return true;
            }
        }
        else
        {
            if (_lookFromCheckAngle <= pAngle && _lookToCheckAngle >= pAngle)
            {
                return true;
            }
        }
        return false;
    }

    public bool canRotateToTarget(Vector3 pLookAtPosition)
    {
        // While attacking or turning instantly, every target is allowed.
        if (_robot01SpringAnimationControl.instantlyLookAtPlayer || _robot01SpringAnimationControl.robotCurrentState == IRobotAnimationControl.RobotState.ATTACKING)
        {
            return true;
        }

        int[] pPos = new int[2] { MathTools.getRoundedInt(pLookAtPosition.x), MathTools.getRoundedInt(pLookAtPosition.z) };

        if (isInConstMatrixOf9Fields(pPos))
        {
            return true;
        }

        int angle = (int)FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(transform.position, pLookAtPosition, true);
        if (!angleIsInRange(angle))
        {
            // Outside the arc, a target is still allowed when its tile lies on one of the
            // precomputed edge lines.
            return isInConstAreaOnLOSEdges(pPos);
        }
        return true;
    }

    bool isInConstAreaOnLOSEdges(int[] pPos)
    {
        foreach (int[] coordinates in _edgeArea)
        {
            if (coordinates[0] == pPos[0] && coordinates[1] == pPos[1])
            {
                return true;
            }
        }
        return false;
    }

    public bool isInConstMatrixOf9Fields(int[] pPos)
    {
        // Coordinates of 0 or below are shifted up by one. Example: myCoordinates (0, 5) gives a
        // centre of (1, 5), which accepts x from 0 to 2 and y from 4 to 6.
        int _currentTileX = (myCoordinates[0] > 0) ? myCoordinates[0] : myCoordinates[0] + 1;
        int _currentTileY = (myCoordinates[1] > 0) ? myCoordinates[1] : myCoordinates[1] + 1;

        if (_currentTileX - 1 <= pPos[0] && _currentTileX + 1 >= pPos[0]
            && _currentTileY - 1 <= pPos[1] && _currentTileY + 1 >= pPos[1])
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same tile match as isInConstAreaOnLOSEdges, but over a jagged array.
    /// </summary>
    bool containInDoubleArray(int[] pPos, int[][] pDoubleArray)
    {
        foreach (int[] doublePos in pDoubleArray)
        {
            if (pPos[0] == doublePos[0] && pPos[1] == doublePos[1])
            {
                return true;
            }
        }
        return false;
    }
}
