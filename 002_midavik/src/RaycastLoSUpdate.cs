/*
 * Checks a robot's sight of the player on each Update and reports the result through
 * turnOnOffPlayerInView on the line-of-sight object's bullet maker. Construction caches the robot
 * control, interactive object and player collider. One frame later it looks up auto-rotating gun
 * components, whose presence marks the robot as static. Update skips inactive robots, non-static
 * robots without a path-finding behaviour, and robots whose tile y differs from the player's.
 * Otherwise the player counts as seen when adjacent, or when he is inside the view arc or
 * reachable by the gun and a flat raycast first hits his collider.
 */
using FAssert;
using UnityEngine;

public class DefaultLoSUpdateStartegy
{
}

public class RaycastLoSUpdate : ILoSUpdateStrategy
{
    /// <summary>
    /// Layer mask for the sight raycast; robots with an auto-rotating gun OR one extra bit into it.
    /// </summary>
    private const int LAYER_MASK = -279553;
    private RobotLineOfSightObject _losObject;
    private MBInteractiveObject mbInteractive;
    /// <summary>
    /// Holds the index of the last direction transform, not the count.
    /// </summary>
    private int _losDirectionTransformsLength;
    private CapsuleCollider playerCollider;
    private Robot01GunRootAutoRotate _guiAutoRotate;
    private Robot01SpringGunRootAutoRotate _guiAutoRotateSpring;
    private RobotControl _robotControl;
    /// <summary>
    /// True once either gun component is found; such robots skip the path-finding behaviour check
    /// in Update.
    /// </summary>
    private bool _isStaticRobot;
    private GridControl _gridControl;

    public RaycastLoSUpdate(RobotLineOfSightObject losObject)
    {
        RegisterLineOfSightObject(
            losObject);
        _gridControl = GridControl.getInstance();
        // Gun components are looked up one frame later; until then _isStaticRobot is false.
        FTimer.createNextFrameTimer(initGuns);
    }

    private void initGuns()
    {
        var rootTransform = _losObject.transform.root;
        if (rootTransform != null)
        {
            _guiAutoRotate = rootTransform.gameObject.GetComponentInChildren<Robot01GunRootAutoRotate>();
            _guiAutoRotateSpring = rootTransform.gameObject.GetComponentInChildren<Robot01SpringGunRootAutoRotate>();
        }
        _isStaticRobot = _guiAutoRotate != null
                         || _guiAutoRotateSpring != null;
    }

    /// <summary>
    /// The line-of-sight object must sit directly under an object carrying RobotControl and
    /// MBInteractiveObject.
    /// </summary>
    public void RegisterLineOfSightObject(RobotLineOfSightObject losObject)
    {
        _losObject = losObject;
        _robotControl = losObject.transform.parent.gameObject.GetComponent<RobotControl>();
        _losDirectionTransformsLength = losObject._losDirectionTransforms.Length - 1;
        mbInteractive = losObject.gameObject.transform.parent.GetComponent<MBInteractiveObject>();
        playerCollider = losObject._player.GetComponent<CapsuleCollider>();
    }


    public void Update()
    {
        if (!_robotControl.gameObject.activeSelf)
            return;

        if (!_isStaticRobot && _losObject
            ._irobotControl
            .getPathFindingBehaviour() == null)
            return;

        Int3 pos = mbInteractive.interactiveObject.getCachedTakenFirstField();

        // When y differs from the player's, a previously seen player is reported lost once, and
        // the turn ends.
        if (pos.y != _gridControl.getRegisteredTileByPlayer().y)
        {
            Debug.Log(_gridControl.getRegisteredTileByPlayer().y + " : " + pos.y);
            if (_losObject._playerSeenInThisTurn)
            {
                _losObject._playerSeenInThisTurn = false;
                _losObject._robotBulletMaker.turnOnOffPlayerInView(false);
            }
            return;
        }


        int x = MathTools.getRoundedInt(_losObject._myRootTransform.position.x);
        int z = MathTools.getRoundedInt(_losObject._myRootTransform.position.z);


        bool canRotate = false;


        //if computing LOS to near distance, robot should only rotate at player
        bool isNearPlayer = System.Math.Abs(MathTools.getRoundedInt(_losObject._player.position.z) - z) <= 1
                            && System.Math.Abs(MathTools.getRoundedInt(_losObject._player.position.x) - x) <= 1;
        // Within one tile on both axes counts as seen, with no raycast.
        if (isNearPlayer)
        {
            _losObject._playerSeenInThisTurn = true;
        }
        else
        {
            // Without gun components, the arc spans the directions opposite the first and last
            // direction transforms, mirrored through the root. When A > B the arc wraps past 0, so
            // the player must be at or above A or at or below B. For example, A=300 and B=60
            // accept 350 and 30 but not 90.
            if (_guiAutoRotate == null
                && _guiAutoRotateSpring == null)
            {
                Vector3 vec3 = _losObject._myRootTransform.position + (_losObject._myRootTransform.position -
                                                                       _losObject._losDirectionTransforms[0].position);
                Vector3 vec4 = _losObject._myRootTransform.position +
                               (_losObject._myRootTransform.position -
                                _losObject._losDirectionTransforms[_losDirectionTransformsLength].position);


                float angleOfPlayer =
                    FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(_losObject._myRootTransform.position,
                        _losObject._player.position
                        , true);
                float newPointA =
                    FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(_losObject._myRootTransform.position, vec3
                        , true);
                float newPointB =
                    FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(_losObject._myRootTransform.position, vec4
                        , true);

                if (newPointA > newPointB)
                {
                    canRotate = (newPointA <= angleOfPlayer || angleOfPlayer <= newPointB);
                }
                else
                {
                    canRotate = newPointA <= angleOfPlayer && angleOfPlayer <= newPointB;
                }
            }
            else if (_guiAutoRotate != null)
            {
                canRotate = _guiAutoRotate.canRotateToTarget(_losObject._player.position);
            }
            else
            {
                // A spring gun alone always counts as able to rotate.
                canRotate = true;
            }

            if (!canRotate)
                _losObject._playerSeenInThisTurn = false;
            else
            {
                RaycastHit hit;
                Vector3 posB = _losObject._myRootTransform.position;
                // The ray starts at the root's x and z, at a height rising 5 units per level above
                // a base offset. Zeroing the direction's y keeps the ray horizontal.
                posB.y = LevelGridControl.CURRENT_LEVEL_ADD_Y + 0.18f + mbInteractive.getLevel()*5f;
                Vector3 posA = _losObject._player.position - posB;
                posA.y = 0;
                int mask = LAYER_MASK;
                if (_guiAutoRotate != null
                    || _guiAutoRotateSpring != null)
                {
                    mask |= 16384;
                }
                // Seen only if the first hit within _myLoSDistance is the player's collider; if
                // nothing is hit, the earlier value stays.
                if (Physics.Raycast(posB, posA, out hit, _losObject._myLoSDistance, mask))
                {
                    _losObject._playerSeenInThisTurn = hit.collider == playerCollider;
                }
            }
        }

        if (!_losObject._playerSeenInThisTurn)
        {
            _losObject._robotBulletMaker.turnOnOffPlayerInView(false);
        }
        else
        {
            // While the player is seen, the health bar is shown permanently and sight is reported
            // on every call, not only on change.
            _robotControl.showHealthBarPermanently(true);
            _losObject._robotBulletMaker.turnOnOffPlayerInView(true);
        }
    }
}
