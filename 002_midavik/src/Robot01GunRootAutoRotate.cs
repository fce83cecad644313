/*
 * Sets up and drives the idle scanning of a robot's gun root. Start works out, from this
 * transform, a forward-right look target, two rear-diagonal look points, an angle window widened
 * by 45 degrees on each side, and the tiles along two lines from the root to points at view range.
 * Update runs only while no menu is open and the robot is neither attacking nor alarmed. It counts
 * a timer down, swaps between the left and right look points when the timer runs out, and eases
 * the animation control's shared look target toward the current side. The timer starts at zero, so
 * the first eligible frame swaps at once. Because _isLookingRight starts true, that first swap
 * turns the gun to the left.
 */
using System.Collections.Generic;
using FAssert;
using UnityEngine;

public class Robot01GunRootAutoRotate : MonoBehaviour
{
	private float _countTimeToSwitchRotationSide;

	private Robot01AnimationControl _robot01AnimationControl;

	private RobotControl _robotControl;

	private bool _isLookingRight = true;

	private Robot01BulletMaker _robot01BulletMaker;

	private Vector3 _targetToLookAtWhenSearching;

	private Vector3 _lookRightVector3;

	private Vector3 _lookLeftVector3;

	private int _lookFromCheckAngle;

	private int _lookToCheckAngle;

	private float _maxDistance = 7f;

	private int[] myCoordinates;

	private List<int[]> _edgeArea;

	private Vector3 lParentPivot;

	private Vector3 lRightPoint;

	private Vector3 lLeftPoint;

	private void Start()
	{
		RobotLineOfSightObject componentInChildren = base.transform.root.gameObject.GetComponentInChildren<RobotLineOfSightObject>();
		Assert.isNotNull(componentInChildren);
		int myID = 0;
		if (componentInChildren)
		{
			myID = componentInChildren.myID;
		}
		myCoordinates = new int[2]
		{
			MathTools.getRoundedInt(base.transform.position.x),
			MathTools.getRoundedInt(base.transform.position.z)
		};
		_robot01AnimationControl = base.transform.root.gameObject.GetComponent<Robot01AnimationControl>();
		_robotControl = base.transform.root.gameObject.GetComponent<RobotControl>();
		// The search target sits one unit ahead of the gun and one unit to its right. The two look
		// points below sit one unit behind it, to the right and to the left.
		_targetToLookAtWhenSearching = base.transform.position + base.transform.forward + base.transform.right;
		_lookRightVector3 = base.transform.position - base.transform.forward + base.transform.right;
		_lookLeftVector3 = base.transform.position - base.transform.forward - base.transform.right;
		_robot01AnimationControl.targetToLookAtVector3 = _targetToLookAtWhenSearching;
		_lookToCheckAngle = (int)FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(base.transform.position, _lookRightVector3, true);
		_lookFromCheckAngle = (int)FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(base.transform.position, _lookLeftVector3, true);
		// Widen the window by 45 degrees on each side and wrap back into 0..360. For example, a
		// from-angle of 10 becomes -35 and then 325. A to-angle of exactly 360 is kept.
		_lookFromCheckAngle -= 45;
		if (_lookFromCheckAngle < 0) { _lookFromCheckAngle += 360; }
		_lookToCheckAngle += 45;
		if (_lookToCheckAngle > 360) { _lookToCheckAngle -= 360; }
		// The view range is the per-id tile distance plus one tile.
		_maxDistance = GamePlay.Enemy.RobotLoS.ROBOT01_VIEW_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(myID)] + 1f;
		lParentPivot = base.transform.root.position;
		lRightPoint = _lookRightVector3;
		lLeftPoint = _lookLeftVector3;
		lRightPoint += base.transform.right * (float)GamePlay.Enemy.RobotLoS.ROBOT01_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(myID)];
		lLeftPoint -= base.transform.right * (float)GamePlay.Enemy.RobotLoS.ROBOT01_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(myID)];
		// Rescale both edge points so they lie exactly _maxDistance from the root pivot, whatever
		// width offset was added.
		lRightPoint = lParentPivot + (lRightPoint - lParentPivot).normalized * _maxDistance;
		lLeftPoint = lParentPivot + (lLeftPoint - lParentPivot).normalized * _maxDistance;
		_edgeArea = new List<int[]>(JerrysLine.getJerrysLine(MathTools.getRoundedInt(lParentPivot.x), MathTools.getRoundedInt(lParentPivot.z), MathTools.getRoundedInt(lRightPoint.x), MathTools.getRoundedInt(lRightPoint.z), 0.5f, 100));
		_edgeArea.AddRange(JerrysLine.getJerrysLine(MathTools.getRoundedInt(lParentPivot.x), MathTools.getRoundedInt(lParentPivot.z), MathTools.getRoundedInt(lLeftPoint.x), MathTools.getRoundedInt(lLeftPoint.z), 0.5f, 100));
		// Drop the (-1, -1) entries. The num-- keeps the element that shifts into the removed slot
		// from being skipped.
		for (int num = 0; num < _edgeArea.Count; num++)
		{
			if (_edgeArea[num][0] == -1 && _edgeArea[num][1] == -1)
			{
				_edgeArea.RemoveAt(num--);
			}
		}
		_robot01BulletMaker = base.transform.root.gameObject.GetComponent<Robot01BulletMaker>();
	}

	private bool angleIsInRange(int pAngle)
	{
		pAngle %= 360;
		// The window wraps past zero. For example, with from 325 and to 45, num is 80 and the
		// lower bound is 360 + (45 - 80) = 325, so angles 325..359 and 0..45 pass.
		if (_lookToCheckAngle < _lookFromCheckAngle)
		{
			int num = _lookToCheckAngle + 360 - _lookFromCheckAngle;
			return _lookToCheckAngle >= pAngle || pAngle >= 360 + (_lookToCheckAngle - num);
		}
		return _lookFromCheckAngle <= pAngle && _lookToCheckAngle >= pAngle;
	}

	public bool canRotateToTarget(Vector3 pLookAtPosition)
	{
		return true;
	}

	private bool isInConstAreaOnLOSEdges(int[] pPos)
	{
		foreach (int[] edgeArea in _edgeArea)
		{
			if (edgeArea[0] == pPos[0] && edgeArea[1] == pPos[1])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Tests whether pPos lies in the 3x3 tile block around this gun. An own coordinate of zero or
	/// less is shifted up by one first, so (0, 5) centres the block on (1, 5) and accepts x 0..2
	/// and z 4..6.
	/// </summary>
	public bool isInConstMatrixOf9Fields(int[] pPos)
	{
		int num = ((myCoordinates[0] > 0) ? myCoordinates[0] : (myCoordinates[0] + 1));
		int num2 = ((myCoordinates[1] > 0) ? myCoordinates[1] : (myCoordinates[1] + 1));
		return num - 1 <= pPos[0] && num + 1 >= pPos[0] && num2 - 1 <= pPos[1] && num2 + 1 >= pPos[1];
	}

	private bool containInDoubleArray(int[] pPos, int[][] pDoubleArray)
	{
		foreach (int[] array in pDoubleArray)
		{
			if (pPos[0] == array[0] && pPos[1] == array[1])
			{
				return true;
			}
		}
		return false;
	}

	private void Update()
	{
		// While a menu is open the timer is frozen and the look target is left alone.
		if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
		{
			return;
		}
		if (_robot01AnimationControl.robotCurrentState != IRobotAnimationControl.RobotState.ATTACKING && !_robot01BulletMaker.isAlarmed())
		{
			_countTimeToSwitchRotationSide -= Time.deltaTime;
			if (_countTimeToSwitchRotationSide <= 0f)
			{
				_isLookingRight = !_isLookingRight;
				// The timer restarts from the per-id interval, which is looked up through the
				// robot's id.
				_countTimeToSwitchRotationSide = GamePlay.Enemy.ROBOT01_TIME_TO_CHANGE_VIEW_SIDE[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
				_targetToLookAtWhenSearching = ((!_isLookingRight) ? _lookLeftVector3 : _lookRightVector3);
				_robot01AnimationControl.playTheSearhcModeSound();
			}
			// Lerp moves a fraction of the remaining distance each frame, at a quarter of the
			// configured rotate speed, so the gun slows as it nears the target.
			_robot01AnimationControl.targetToLookAtVector3 = Vector3.Lerp(_robot01AnimationControl.targetToLookAtVector3, _targetToLookAtWhenSearching, AnimationInfo.Player.ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED * Time.deltaTime / 4f);
		}
	}
}
