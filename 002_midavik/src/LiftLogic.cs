using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lifiting logic for specific moving area. Levels, areas all are loaded from InteractiveLift class.
/// </summary>
public class LiftLogic
{
    public const string LIFT_STARTED = "eLiftStarted";

    /// <summary>
    /// NOT_INITIALIZED - stop is initializing, used only once on the begining
    /// ON_TOP - lifting was stopped at the top and it waits for lifting down (opening door too)
    /// ON_BOTTOM - lifting was stopped at the bottom and it waits for lifting up (opening door too)
    /// SOMEWHERE_BETWEEN_DIR_TOP - lifting platform is going up and can't be stopped
    /// SOMEWHERE_BETWEEN_DIR_BOTTOM - lifting platform is going down and can't be stopped
    /// </summary>
    private const int _PLAYER_IS_OUT_OF_LIFT_AREA = 0;
    private const int _PLAYER_IS_ON_BOTTOM_LIFT_AREA = 1;
    private const int _PLAYER_IS_ON_TOP_LIFT_AREA = 2;
    private const int _LS_NOT_INITIALIZED = 0;
    private const int _LS_ON_TOP = 1;
    private const int _LS_ON_BOTTOM = 2;
    private const int _LS_SOMEWHERE_BETWEEN_DIR_TOP = 3;
    private const int _LS_SOMEWHERE_BETWEEN_DIR_BOTTOM = 4;

    private const float _DELAY_BETWEEN_STAND_ON_PLATFORM_AND_LIFT = 2;

    /// <summary>
    /// Area which cannot be passable in normal way by levelgrid logic. This area fills levelGrid as unwalkable at the beginning.
    /// </summary>
    private Int3[] _unwakableArea;
    /// <summary>
    /// Area which is bottom position for lift
    /// </summary>
    private Int3[] _bottomLiftArea;
    /// <summary>
    /// Area which is top position for lift
    /// </summary>
    private Int3[] _topLiftArea;

    private UnityEngine.Animation _myAnimation;
    private InteractiveLift _interactiveLift;
    
    private Transform _liftBone;

    private string _animationName;
    //FTimer for enabling of lift by player
    private FTimer _liftTimer;

    //id of having floowbridge from map
    private int _myId;

    //rotation of visuals and problably their CW 90fold
    private int _rotation;

    //player state for enabling of lift by player
    private int _playerState;

    //timer, where platform for swinging on footbridge is set up
    private FTimer _swingingPositionTimer;

    //access to levelGridControll
    LevelGridControl _levelGridControl;

    private int __liftState;

    //Timer for updateing positions of objectOnLifts
    private FTimer _objLiftTimer;
    //list with transforms, which are actually on lift, so software needs to update their positions
    private List<Transform> _objectsOnLift;
    //optimalization for not updateing of all objects on lift
    private Vector3 _lastTrackBonePos;
    //handler which is used for swinging platform for some lifts (for example id 1079)
    private Transform _swingingPositionHandler;

    //coded info about activators to activate lift
    private string _encActivators;
    //is lift activated?
    private bool _isActivated;

    private Int3[] _initCellSlots;
    private Int3[] _initCellSlotActivators;


    //timer for avoiding of player seemless move down after lifting
    private float _initLiftTime;

    GridControl _gridControl;

    //for avoiding of enabling/disabling player by hand
    private bool _isPlayerInArea;

    private string _optionalUpAnim;
    private string _optionalIdleUpAnim;
    private string _optionalIdleDownAnim;
    private string _currentAnim;

    private ISoundControl _soundControl;

    public LiftLogic(int pId, int pType, int pRotation, GameObject pGameObject, UnityEngine.Animation pAnimation, Transform pBone, InteractiveLift pInteractiveLift, string pAnimationName, bool pDefaultState, string pEncActivators)
    {
        _currentAnim = string.Empty;
        _optionalUpAnim = string.Empty;
        _optionalIdleUpAnim = string.Empty;
        _optionalIdleDownAnim = string.Empty;

        _initLiftTime = 0;
        _rotation = pRotation;
        _myId = pId;
        _isActivated = false;
        _encActivators = pEncActivators;
        _playerState = _PLAYER_IS_OUT_OF_LIFT_AREA;
        _levelGridControl = LevelGridControl.getInstance();
        // The default state picks the initial stop: false means bottom, true means top. The setter
        // runs here while the old state is still not-initialized, so no sound plays.
        _liftState = pDefaultState == false ? _LS_ON_BOTTOM : _LS_ON_TOP;
        pAnimation.Rewind();
        pAnimation.Stop();
        _animationName = pAnimationName;
        _liftBone = pBone;
        _interactiveLift = pInteractiveLift;

        _myAnimation = pAnimation;
        // Both the component and the clip are set to play once so the lift stays still until
        // lift() sets a mode for the move.
        _myAnimation.wrapMode = WrapMode.Once;
        _myAnimation[_animationName].wrapMode = WrapMode.Once;

        Int3[][] wAreas = determineAreaForSpecificObject(pId);
        // All three areas are rotated once with the object's rotation; later code adds only the
        // taken-area offset and treats them as already rotated.
        _unwakableArea = BasicIntersection.rotateGrid(wAreas[0], pRotation);
        _bottomLiftArea = BasicIntersection.rotateGrid(wAreas[1], pRotation);
        _topLiftArea = BasicIntersection.rotateGrid(wAreas[2], pRotation);

        _gridControl = GridControl.getInstance();
        if (_myId == 1039 || _myId == 1040 || _myId == 1079 || _myId == 1078)
        {
            _soundControl = new BaseSoundControl(_interactiveLift.getGameObject(), SoundNames.ELEVATOR_01_SOUNDS_DICT, "Sounds/InteractiveObjects/", true);
        }
        else if (_myId == 943 || _myId == 944)
        {
            _soundControl = new BaseSoundControl(_interactiveLift.getGameObject(), SoundNames.ELEVATOR_02_SOUNDS_DICT, "Sounds/InteractiveObjects/", true);
        }

        if (_myId == 1079)
        {
            _swingingPositionHandler = findTransformToSwingingPositionHandler();
        }

        cleanUnecessaryColliders(pGameObject);
    }

    private int _liftState
    {
        get
        {
            return __liftState;
        }

        set
        {
            // Side effects run only on a real change; assigning the same state again does nothing
            // but the store below.
            if (__liftState != value)
            {
                if (value == _LS_SOMEWHERE_BETWEEN_DIR_TOP || value == _LS_SOMEWHERE_BETWEEN_DIR_BOTTOM)
                {
                    removeAllUnwantedObjectsFromElevator(value == _LS_SOMEWHERE_BETWEEN_DIR_TOP ? _bottomLiftArea : _topLiftArea);
                    _soundControl.playSound("DeviceMoveStart", -1, false, false, false, false, false);
                    _soundControl.playSound("DeviceMoveState", 0, true, false, false, false, false);
                    CustomEvent ev = new CustomEvent(LIFT_STARTED);
                    ev.addData(_objectsOnLift);
                    GameGlobalEventDispatcher.Instance.dispatchEvent(ev);
                }
                if (value == _LS_ON_BOTTOM || value == _LS_ON_TOP)
                {
                    // The first stop reached from the not-initialized state is silent, so placing
                    // the lift at load plays no arrival sound.
                    if (__liftState != _LS_NOT_INITIALIZED)
                    {
                        _soundControl.stopSound("DeviceMoveState");
                        _soundControl.playSound("DeviceMoveState", 1, false, false, false, false, false);
                    }
                }
            }
            // The value is stored after the side effects, so the checks above still compare
            // against the previous state.
            __liftState = value;
        }
    }

    private void removeAllUnwantedObjectsFromElevator(Int3[] pTileArea)
    {
        if (pTileArea == null || pTileArea.Length == 0)
            return;
        GroundLevel wGl = _levelGridControl.getGroundLevel(pTileArea[0].z);
        Int3 wTaken = _interactiveLift.getTakenArea();
    }


    private void cleanUnecessaryColliders(GameObject pGameObject)
    {
        if (_myId == 943)
        {
            Collider wLiftRail = pGameObject.transform.Find("wall_lift_1_interactive/lift_1_interactive/Bone010/Dummy001/Bone004").collider;
            if (wLiftRail != null)
            {
                UnityEngine.Object.Destroy(wLiftRail);
            }
        }
    }

    public void setSpecificAnim(InteractiveLift.LiftData pLiftData)
    {
        _optionalIdleDownAnim = pLiftData.downIdleName;
        _optionalIdleUpAnim = pLiftData.upIdleName;
        _optionalUpAnim = pLiftData.animNameUp;
    }

    /// <summary>
    /// Registring area of lifting for player to be able recognize where he can be. If comparison of areas wrong, everything is being fucked up.
    /// </summary>
    private void initLiftingAreas()
    {
        Int3 wTaken = _interactiveLift.getTakenArea();

        //controller ofmap
        GroundLevel wGl = null;

        //registering of bottom area
        if (_bottomLiftArea.Length > 0)
        {
            wGl = _levelGridControl.getGroundLevel(_bottomLiftArea[0].z + wTaken.z);
        }

        List<Int2> wBottomAreaList = new List<Int2>();
        for (int i = 0; i < _bottomLiftArea.Length; i++)
        {
            wBottomAreaList.Add(new Int2(_bottomLiftArea[i].x + wTaken.x, _bottomLiftArea[i].y + wTaken.y));
        }

        List<Int3> wInt3List = new List<Int3>();
        //you need to add area, which first element is on same poistion as wGl.addInteractiveObjectToTriggeringArea function with pGotOnMe argument
        if (_myId == 944)
        {
            wInt3List.Add(new Int3(-3, 2, 0));
            wInt3List.Add(new Int3(-3, 3, 0));
        }
        else if (_myId == 943 || _myId == 1039 || _myId == 1040 || _myId == 1079 || _myId == 1078)
        {
            wInt3List.Add(new Int3(-2, 3, 0));
            wInt3List.Add(new Int3(-1, 3, 0));
            wInt3List.Add(new Int3(0, 3, 0));
            wInt3List.Add(new Int3(1, 3, 0));
            wInt3List.Add(new Int3(2, 3, 0));
        }

        // Entry rows are given unrotated and relative to the lift, then rotated and shifted by the
        // taken area like the lift areas.
        Int3[] wRotatedArea = BasicIntersection.rotateGrid(wInt3List.ToArray(), _rotation);
        for (int i = 0; i < wRotatedArea.Length; i++)
        {
            wRotatedArea[i].x += wTaken.x;
            wRotatedArea[i].y += wTaken.y;
        }

        // Both the fixed entry row and the platform tiles are registered as triggering areas on
        // the bottom level, so entering either notifies the lift.
        wGl.addInteractiveObjectToTriggeringArea(_interactiveLift, wRotatedArea, 256);
        wGl.addInteractiveObjectToTriggeringArea(_interactiveLift, wBottomAreaList.ToArray(), 256);

        wBottomAreaList = new List<Int2>();
        //registering of top area
        if (_topLiftArea.Length > 0)
        {
            // The top areas use the level of their first tile; if the top area is empty, wGl stays
            // at the bottom level from above.
            wGl = _levelGridControl.getGroundLevel(_topLiftArea[0].z + wTaken.z);
        }
        for (int i = 0; i < _topLiftArea.Length; i++)
        {
            wBottomAreaList.Add(new Int2(_topLiftArea[i].x + wTaken.x, _topLiftArea[i].y + wTaken.y));
        }

        wInt3List = new List<Int3>();
        //you need to add area, which first element is on same poistion as wGl.addInteractiveObjectToTriggeringArea function with pGotOnMe argument
        if (_myId == 944)
        {
            wInt3List.Add(new Int3(-1, 0, 0));
            // Constructed with two values, unlike its neighbours; it is rotated with the same list
            // as the others.
            wInt3List.Add(new Int3(0, 0));
            wInt3List.Add(new Int3(1, 0, 0));
            wInt3List.Add(new Int3(2, 0, 0));
            wInt3List.Add(new Int3(3, 0, 0));
            wInt3List.Add(new Int3(3, 1, 0));
            wInt3List.Add(new Int3(3, 2, 0));
            wInt3List.Add(new Int3(3, 3, 0));
        }
        else if (_myId == 943 || _myId == 1039 || _myId == 1040 || _myId == 1079 || _myId == 1078)
        {
            wInt3List.Add(new Int3(-2, 3, 0));
            wInt3List.Add(new Int3(-1, 3, 0));
            wInt3List.Add(new Int3(0, 3, 0));
            wInt3List.Add(new Int3(1, 3, 0));
            wInt3List.Add(new Int3(2, 3, 0));
            wInt3List.Add(new Int3(-1, 0, 0));
            wInt3List.Add(new Int3(0, 0, 0));
            wInt3List.Add(new Int3(1, 0, 0));
        }
        wRotatedArea = BasicIntersection.rotateGrid(wInt3List.ToArray(), _rotation);
        for (int i = 0; i < wRotatedArea.Length; i++)
        {
            wRotatedArea[i].x += wTaken.x;
            wRotatedArea[i].y += wTaken.y;
        }
        wGl.addInteractiveObjectToTriggeringArea(_interactiveLift, wRotatedArea, 256);
        wGl.addInteractiveObjectToTriggeringArea(_interactiveLift, wBottomAreaList.ToArray(), 256);
    }

    public void initCellSlotData(Int3[] pCellSlots, Int3[] pCellSlotActivators)
    {
        _initCellSlots = pCellSlots;
        _initCellSlotActivators = pCellSlotActivators;
    }


    private bool playerIsInBottomArea(Int3 pPoint)
    {
        // Array.IndexOf compares whole Int3 values, so the z part of the relative player position
        // must match the area's z too.
        return Array.IndexOf<Int3>(_bottomLiftArea, pPoint) != -1;
    }

    private bool playerIsInTopArea(Int3 pPoint)
    {
        return Array.IndexOf<Int3>(_topLiftArea, pPoint) != -1;
    }

    /// <summary>
    /// Stars the lifting of platform. Always if does not want to lift and area is not created, it sets to this lifting areas
    /// </summary>
    /// <param name="pUp">If true, the lifting will go up, if false it will go down</param>
    /// <param name="pCheckIfPlayerIsInArea"> should lifting test, if player is in platform?</param>
    public void lift(bool pUp, bool pCheckIfPlayerIsInArea)
    {
        // Player-triggered lifting needs the activators to report the lift as activated; calls
        // with pCheckIfPlayerIsInArea false, such as the initial positioning from init, skip this
        // test.
        if (_isActivated == false && pCheckIfPlayerIsInArea == true)
            return;

        //disable calling over state, which are idle
        if (_liftState == _LS_SOMEWHERE_BETWEEN_DIR_BOTTOM || _liftState == _LS_SOMEWHERE_BETWEEN_DIR_TOP)
            return;
        //up
        if (pUp == true && _liftState == _LS_ON_TOP)
            return;
        //down
        else if (pUp == false && _liftState == _LS_ON_BOTTOM)
            return;

        //for enabling of activation of lift and disable placing bridgeins over during the time
        if (pCheckIfPlayerIsInArea == true && GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
            return;

        //get new fixed positions and create reset datas
        List<DataToRewrite> wData = getInteractiveObjectsFromArea(!pUp ? _topLiftArea : _bottomLiftArea, pUp ? _topLiftArea : _bottomLiftArea);

        //the objects on positions, where lift walks are disabled, because they are enemies, blocking area, for example...
        if (noOneFromForbidenIDsIsInLiftingArea(wData) == false)
            return;

        //lifting by player needs player standing on platform
        if (pCheckIfPlayerIsInArea == true && isPlayerOnLift(wData) == false)
            return;

        if (pCheckIfPlayerIsInArea == true)
            lockPlayerMovements(true);

        _isPlayerInArea = pCheckIfPlayerIsInArea;
        // Clearing must run before filling: if source and destination tiles overlap, filling first
        // would then be erased by the clear.
        clearFields(wData);
        fillFields(wData);
        fillLiftObjects(wData);

        //this gets state for disable setting of area in update method
        _liftState = pUp ? _LS_SOMEWHERE_BETWEEN_DIR_TOP : _LS_SOMEWHERE_BETWEEN_DIR_BOTTOM;
        _currentAnim = pUp ? _optionalUpAnim : _animationName;
        // Without a separate up animation one clip serves both directions: up plays forward from
        // time 0, down plays backward from the clip end with a negative speed.
        if (_optionalUpAnim == string.Empty)
        {
            //prepare animation
            _currentAnim = _animationName;
            if (pUp == true)
                _myAnimation[_animationName].time = 0;
            else
                _myAnimation[_animationName].time = _myAnimation[_animationName].length;
            //go up use animated object over platform
            _myAnimation[_animationName].speed = !pUp ? -Mathf.Abs(_myAnimation[_animationName].speed) : Mathf.Abs(_myAnimation[_animationName].speed);
        }
        else
        {
            _myAnimation[_currentAnim].time = 0;
        }
        //reset animation wrap mode
        _myAnimation.wrapMode = WrapMode.Default;
        //get position reference of platform as early, as possible
        _lastTrackBonePos = _liftBone.transform.position;
        startTrackWithDelay(null);
        // Animation starts after the tracking timer is created, so carried objects follow from the
        // first animated frame.
        _myAnimation.Play(_currentAnim);
        // Start time read by timerFunc for its 0.2 second grace period.
        _initLiftTime = Time.time;
    }

    private void printPosFDebug()
    {
        if (_objectsOnLift == null)
            return;
        string wOutPut = string.Empty;
        for (int i = 0; i < _objectsOnLift.Count; i++)
        {
            wOutPut += "(" + _objectsOnLift[i].name + ": " + _objectsOnLift[i].position + ", ";
        }
    }

    private void turnOnAllScriptsAndColliders(List<DataToRewrite> pObjects, bool pEnabled)
    {
        foreach (DataToRewrite wTo in pObjects)
        {
            if (wTo.interactiveObject != null)
                turnOnAllScriptsAndCollidersRecursive(wTo.interactiveObject, pEnabled);
        }
    }

    private void turnOnAllScriptsAndCollidersRecursive(GameObject pGameObject, bool pEnabled)
    {
        if (pGameObject.collider != null)
        {
            pGameObject.collider.enabled = pEnabled;
        }

        MonoBehaviour[] wComponents = pGameObject.GetComponentsInChildren<MonoBehaviour>();

        foreach (MonoBehaviour wObj in wComponents)
        {
            wObj.enabled = pEnabled;
        }
    }

    private bool isPlayerOnLift(List<DataToRewrite> pObjectsOnLift)
    {
        foreach (DataToRewrite wData in pObjectsOnLift)
        {
            if (wData.interactiveObject != null && wData.interactiveObject.name == "Player")
                return true;
        }
        return false;
    }

    /// <summary>
    /// wait with letting ovjects on lift, because of lifting initialization - otherwise lift does not start...
    /// </summary>
    /// <param name="e"></param>
    private void startTrackWithDelay(CustomEvent e)
    {
        // Both stops are filled with 27 during travel so neither can be entered while the platform
        // is between them.
        fillPlatformByUnwakables();
        _objLiftTimer = FTimer.createUpdateTimer(timerFunc);
    }

    private void updateObjectsOnliftPosition()
    {
        // When a swinging handler exists the objects are parented to it instead, so applying
        // offsets here as well would move them twice.
        if (_swingingPositionHandler != null) //this is not necessary, because this solution does not work positional offsets, but can used rotation
            return;
        for (int i = 0; i < _objectsOnLift.Count; i++)
        {
            _objectsOnLift[i].position += _liftBone.transform.position - _lastTrackBonePos;
        }
    }

    //for updating positions of moving objects and 
    private void timerFunc()
    {
        updateObjectsOnliftPosition();

        // The bone position is stored after moving the objects, so the next frame applies only the
        // new delta; e.g. bone at y 1.0 then 1.3 moves each carried object by 0.3.
        _lastTrackBonePos = _liftBone.transform.position;

        //about not collapsing moving
        if (Time.time - _initLiftTime < 0.2f)
            return;

        if (_liftState == _LS_SOMEWHERE_BETWEEN_DIR_TOP)
        {

            if (liftIsOnTheTop() == true)
            {
                // The carried list is replaced on arrival so later frames move nothing until the
                // next lift.
                _objectsOnLift = new List<Transform>();
                _liftState = _LS_ON_TOP;
                FTimer.destroyTimer(ref _objLiftTimer);
                // Walkable values are restored only after the state is set, because
                // fitWalkableArea reads the new state.
                fitWalkableArea();
                if (_isPlayerInArea == true)
                {
                    lockPlayerMovements(false);
                }

                if (_optionalIdleUpAnim == string.Empty)
                {
                    //fix animation, so thas is on the end
                    _myAnimation[_animationName].time = _myAnimation[_animationName].length;
                }
                else
                {
                    _myAnimation.wrapMode = WrapMode.Loop;
                    _myAnimation.CrossFade(_optionalIdleUpAnim);
                }

                return;
            }
        }
        else if (liftIsOnTheBottom() == true)
        {
            _objectsOnLift = new List<Transform>();
            _liftState = _LS_ON_BOTTOM;
            FTimer.destroyTimer(ref _objLiftTimer);

            if (_isPlayerInArea == true)
            {
                lockPlayerMovements(false);
            }
            fitWalkableArea();
            if (_optionalIdleDownAnim != string.Empty)
            {
                _myAnimation.wrapMode = WrapMode.Loop;
                _myAnimation.CrossFade(_optionalIdleDownAnim);
            }
            return;
        }
    }

    /// <summary>
    /// Fill _objectsOnLift field with transforms of objects standing on the platform
    /// </summary>
    /// <param name="pObjects"></param>
    private void fillLiftObjects(List<DataToRewrite> pObjects)
    {
        _objectsOnLift = new List<Transform>();
        for (int i = 0; i < pObjects.Count; i++)
        {
            if (pObjects[i].interactiveObject == null)
                continue;
            _objectsOnLift.Add(pObjects[i].interactiveObject.transform);
        }
        _lastTrackBonePos = _liftBone.position;
    }

    private Transform findTransformToSwingingPositionHandler()
    {
        return _liftBone.transform.Find("_footbridgePositionHandler");
    }




    //whole logic of lifts is situate just higher than floor and it is necessary to clea floor abou it

    private void clearFields(List<DataToRewrite> pFields)
    {
        DataToRewrite wData;
        GroundLevel wGl = null;
        for (int i = 0; i < pFields.Count; i++)
        {
            wData = pFields[i];
            wGl = _levelGridControl.getGroundLevel(wData.position.z);
            wGl.fillInteractiveObject(wData.position.x, wData.position.y, null);
            // The source tile is emptied in both the object layer and the grid value before the
            // destination is written.
            wGl.fillLevelGrid(wData.position.x, wData.position.y, 0);
        }
    }



    private void fillFields(List<DataToRewrite> pFields)
    {
        DataToRewrite wData;
        GroundLevel wGl = null;
        for (int i = 0; i < pFields.Count; i++)
        {
            wData = pFields[i];
            wGl = _levelGridControl.getGroundLevel(wData.fixedPosition.z);
            wGl.fillInteractiveObject(wData.fixedPosition.x, wData.fixedPosition.y, wData.interactiveObject);
            wGl.fillLevelGrid(wData.fixedPosition.x, wData.fixedPosition.y, wData.levelGridValue);
            if (wData.interactiveObject && wData.interactiveObject.name == "Player")
            {
                // Keeps the grid controller's player position and level in step with the player's
                // new tile.
                _gridControl.playerPosition[0] = wData.fixedPosition.x;
                _gridControl.playerPosition[1] = wData.fixedPosition.y;
                _gridControl.setGroundLevel(wData.fixedPosition.z);
            }
        }
    }

    private List<DataToRewrite> getInteractiveObjectsFromArea(Int3[] pArea, Int3[] pAreaFixed)
    {
        List<DataToRewrite> wData = new List<DataToRewrite>();
        Int3 wTaken = _interactiveLift.getTakenArea();
        Int3 wTmpPos;
        GroundLevel wGl = null;

        List<GameObject> wObjectsInArea = new List<GameObject>();
        GameObject wObj = null;

        for (int i = 0; i < pArea.Length; i++)
        {
            wTmpPos = pArea[i];

            //adjusting of position according map level
            wTmpPos = new Int3(wTmpPos.x + wTaken.x, wTmpPos.y + wTaken.y, wTmpPos.z + wTaken.z);

            wGl = _levelGridControl.getGroundLevel(pArea[i].z + wTaken.z);
            wObj = wGl.getGameObject(wTmpPos.x, wTmpPos.y);

            // One object can cover several tiles; only its first tile is recorded, so each object
            // is moved once and pairs with the destination tile at that same index i.
            if (wObjectsInArea.Contains(wObj))
                continue;

            wObjectsInArea.Add(wObj);

            // Destination is taken from pAreaFixed at the same index, so the source and
            // destination arrays must have equal length and matching order; the destination array
            // must be at least as long as the source.
            wData.Add(new DataToRewrite(wGl.getLevelGridValueAtPosition(wTmpPos.x, wTmpPos.y), wObj, wTmpPos, new Int3(wTaken.x + pAreaFixed[i].x, wTaken.y + pAreaFixed[i].y, wTaken.z + pAreaFixed[i].z)));
        }

        return wData;
    }

    //this is for loading objects swinging on the footbridge. Just bindes object to destination bone and let them control his placing
    public void onObjectImpactingArea(Int2 pPos, IInteractiveObject pIO, bool pIsLeaving)
    {
        if (_swingingPositionHandler == null)
            return;
        GameObject wGo = pIO.getGameObject();
        Int3[] wArea;

        if (_liftState == _LS_ON_TOP)
            wArea = _topLiftArea;
        else if (_liftState == _LS_ON_BOTTOM)
            wArea = _bottomLiftArea;
        else
            return;

        Int3 wTaken = _interactiveLift.getTakenArea();
        Int3 wCurrPos;

        bool wInArea = false;

        foreach (Int3 wPos in wArea)
        {
            // Positions are compared in x and y only; any tile outside the current stop counts as
            // leaving and detaches the object.
            wCurrPos = wTaken + wPos;
            if (wCurrPos.x == pPos.x && wCurrPos.y == pPos.y)
            {
                wInArea = true;
                break;
            }
        }

        if (wInArea == false)
            pIsLeaving = true;

        if (pIsLeaving == true)
        {
            // Leaving unparents the object, so it no longer follows the swinging handler.
            wGo.transform.parent = null;
            return;
        }

        if (_swingingPositionHandler != null)
            wGo.transform.parent = _swingingPositionHandler;
    }

    public void checkPlayerPos()
    {
        int[] wPos = _gridControl.playerPosition;

        int wLevel = _interactiveLift.getLevel();

        Int3 wTaken = _interactiveLift.getTakenArea();

        //for calculating of relative position of player to pos of lift
        Int3 wRelativePos = new Int3(wPos[0] - wTaken.x, wPos[1] - wTaken.y, wPos[2] - wLevel);

        //if lift is moving, we need to avoid of affecting it
        if (_liftState == _LS_SOMEWHERE_BETWEEN_DIR_BOTTOM || _liftState == _LS_SOMEWHERE_BETWEEN_DIR_TOP)
            return;

        if (playerIsInBottomArea(wRelativePos))
        {
            // A new countdown starts only when the player comes from outside; moving within the
            // platform keeps the running timer.
            if (_playerState > _PLAYER_IS_OUT_OF_LIFT_AREA)
                return;
            if (_myId == 1040 || _myId == 1079)
            {
                PlayerAnimationControl.getInstance().updatePos(0.17f);
            }
            if (_liftTimer != null)
                FTimer.destroyTimer(ref _liftTimer);

            _playerState = _PLAYER_IS_ON_BOTTOM_LIFT_AREA;
            // After the delay (2 seconds) checkAndManageLifting decides direction from
            // _playerState; the Pointer lets FTimer clear the field when the timer ends.
            _liftTimer = FTimer.createTimer(_DELAY_BETWEEN_STAND_ON_PLATFORM_AND_LIFT, new Pointer<FTimer>(() => _liftTimer, x => _liftTimer = x), false, -1f, null, false);
            _liftTimer.addEventListener("e_timer_complete", checkAndManageLifting);
            return;
        }
        else if (playerIsInTopArea(wRelativePos))
        {
            if (_playerState > _PLAYER_IS_OUT_OF_LIFT_AREA)
                return;
            if (_myId == 1040 || _myId == 1079)
            {
                PlayerAnimationControl.getInstance().updatePos(0.17f);
            }
            if (_liftTimer != null)
                FTimer.destroyTimer(ref _liftTimer);

            _liftTimer = FTimer.createTimer(_DELAY_BETWEEN_STAND_ON_PLATFORM_AND_LIFT, new Pointer<FTimer>(() => _liftTimer, x => _liftTimer = x), false, -1f, null, false);
            _liftTimer.addEventListener("e_timer_complete", checkAndManageLifting);
            // Here the state is set after the timer is created, unlike the bottom branch; both end
            // with the same state and timer.
            _playerState = _PLAYER_IS_ON_TOP_LIFT_AREA;
            return;
        }
        else
        {
            // Leaving the lift resets the player offset and cancels a pending start, so stepping
            // off before the delay ends prevents lifting.
            PlayerAnimationControl.getInstance().updatePos(0);

            if (_liftTimer != null)
                FTimer.destroyTimer(ref _liftTimer);
            _playerState = _PLAYER_IS_OUT_OF_LIFT_AREA;
            return;
        }
    }

    private bool noOneFromForbidenIDsIsInLiftingArea(List<DataToRewrite> pObjectsInLiftingArea)
    {
        for (int i = 0; i < pObjectsInLiftingArea.Count; i++)
        {
            // Array.BinarySearch needs PropertiesController.IDS_ENEMY to be sorted ascending; an
            // enemy grid value on any tile blocks lifting.
            if (Array.BinarySearch<int>(PropertiesController.IDS_ENEMY, pObjectsInLiftingArea[i].levelGridValue) > -1)
                return false;
            if (pObjectsInLiftingArea[i].interactiveObject == null)
                continue;
            // Objects carrying an enemy component also block lifting, even when their grid value
            // is not in the list.
            MBInteractiveObject wMbio = pObjectsInLiftingArea[i].interactiveObject.GetComponent<MBInteractiveObject>();
            if (wMbio != null && wMbio.interactiveObject is InteractiveEnemy)
                return false;
        }
        return true;
    }

    /// <summary>
    /// After dragging player put player on platform. If platform is lifted and player is on it, do lifting.
    /// This has to be outside ini, because functions lift gets interactive object and initialized then 
    /// </summary>
    /// <param name="e"></param>
    private void handleCompleteDraggingWhenPlayerIsOnLiftingPlatform(CustomEvent e)
    {
        // Resetting to outside first lets checkPlayerPos start a new countdown even if the player
        // was already in a lift area.
        _playerState = _PLAYER_IS_OUT_OF_LIFT_AREA;
        checkPlayerPos();
    }



    private void checkAndManageLifting(CustomEvent e)
    {
        // Lifting is ignored while dragging; handleCompleteDraggingWhenPlayerIsOnLiftingPlatform
        // resets the state and checks the position again afterwards.
        if (GameGlobalVariables.IS_IN_DRAG_MODE == true)
            return;

        if (_playerState == _PLAYER_IS_ON_TOP_LIFT_AREA)
        {
            // A player on the top stop lifts down and one on the bottom stop lifts up; both calls
            // require the player to stand on the platform.
            lift(false, true);
        }
        else if (_playerState == _PLAYER_IS_ON_BOTTOM_LIFT_AREA)
        {
            lift(true, true);
        }
    }

    private void lockPlayerMovements(bool pEnable)
    {
        GameObject go = PlayerAnimationControl.getInstance().gameObject;
        var wDodgeController = go.GetComponent<DodgeController>();
        wDodgeController.CancelMovement();
        // True disables player control and grid movement; false restores them, so each lock must
        // be followed by an unlock when the lift stops.
        PlayerAnimationControl.getInstance().enabled = !pEnable;
        _gridControl.enabled = !pEnable;

        // musi se to tady vypnout, kvuli problikavani animaci pri zapnutem freezemode :-/
        PlayerAnimationControl.getInstance().isRunning = false;
        _gridControl.closeFreezingMode(true);

        PlayerAnimationControl.getInstance().lockAnim = pEnable;
        PlayerAnimationControl.getInstance().playAnimationImmediatly(1, 1, 2);
        iTween tween = go.GetComponent<iTween>();
        // A running tween on the player is removed only when locking, so it cannot move the player
        // away from the platform during travel.
        if (pEnable && tween != null)
        {
            UnityEngine.Object.Destroy(tween);
        }
        ContextPausingManager.getInstance().pauseOnActionOrTriggeredWindow(pEnable, true);


        if (pEnable)
        {
            Robot10BulletMaker.AttachEnergyNetToPlayer();
        }
        else
        {
            Robot10BulletMaker.DetachEnergyNetToPlayer();
        }
    }






    private bool liftIsOnTheBottom()
    {
        if (_myAnimation[_currentAnim].time == 0)
            return true;
        return false;
    }

    private bool liftIsOnTheTop()
    {
        if (_myAnimation[_currentAnim].time == 0)
            return true;
        return false;
    }

    /// <summary>
    /// Lets area occupied, but not wakable to form all stairs as walkable
    /// </summary>
    private void fitWalkableArea()
    {

        // The current stop becomes 0 and the other stop 27; fillTiles leaves other occupied tiles
        // untouched.
        if (_liftState == _LS_ON_BOTTOM)
        {
            fillTiles(_bottomLiftArea, 0);
            fillTiles(_topLiftArea, 27);
        }
        else if (_liftState == _LS_ON_TOP)
        {
            fillTiles(_topLiftArea, 0);
            fillTiles(_bottomLiftArea, 27);
        }

    }

    /// <summary>
    /// Increse height of the platform. Useful if player is in lift a nd lift is going up/down
    /// </summary>
    private void fillPlatformByUnwakables()
    {
        fillTiles(_topLiftArea, 27);
        fillTiles(_bottomLiftArea, 27);
    }

    public void init()
    {
        // Unwalkable area is filled before the stops so init leaves it set, then the lift is
        // placed silently at its default stop.
        fillTiles(_unwakableArea, 27);

        fitWalkableArea();

        // Asks to move to the stop it is already at, with no player check; lift() then returns
        // early for that same state.
        lift(_liftState == _LS_ON_TOP, false);
        // Activators are linked only after all interactive objects are on the map, because they
        // are looked up by grid position.
        _levelGridControl.addEventListener("interactive_objects_added_to_map_event", handleActivatorsInitializing);
        initLiftingAreas();
    }

    //set activator controls for CellSlotsActivator, which controls if the lift can move or not
    private void handleActivatorsInitializing(CustomEvent e)
    {
        // Removed at once so activators are linked only once.
        _levelGridControl.removeEventListener("interactive_objects_added_to_map_event", handleActivatorsInitializing);
        setActivators();
        initCellSlotsAndActivators();
    }

    private void initCellSlotsAndActivators()
    {
        List<InteractiveCellSlotsActivator> wActivators = new List<InteractiveCellSlotsActivator>();
        List<InteractiveLiftAndBridgeCellSlots> wCellSlots = new List<InteractiveLiftAndBridgeCellSlots>();
        GroundLevel wGl = null;
        IInteractiveObject wIo = null;

        foreach (Int3 wPos in _initCellSlots)
        {
            wGl = _levelGridControl.getGroundLevel(wPos.z);
            wIo = wGl.getInteractiveObject(wPos.x, wPos.y);
            if (wIo is InteractiveLiftAndBridgeCellSlots)
            {
                wCellSlots.Add((InteractiveLiftAndBridgeCellSlots)wIo);
            }
        }
        foreach (Int3 wPos in _initCellSlotActivators)
        {
            wGl = _levelGridControl.getGroundLevel(wPos.z);
            wIo = wGl.getInteractiveObject(wPos.x, wPos.y);
            if (wIo is InteractiveCellSlotsActivator)
            {
                wActivators.Add((InteractiveCellSlotsActivator)wIo);
                wIo.addEventListener("change_activation_state", handleChangingActivationState);
                ((InteractiveCellSlotsActivator)wIo).initCellSlots(wCellSlots);
            }
        }
        // A lift with no activator positions is activated right away; otherwise it waits for
        // change_activation_state events.
        if (_initCellSlotActivators.Length == 0)
        {
            _isActivated = true;
        }
    }

    private void handleChangingActivationState(CustomEvent e)
    {
        _isActivated = (bool)e.getDataAt(0);
        if (_isActivated)
        {
            ErrorInfo3DTextControl.getInstance().enableErrorInfo(Vector3.zero, ErrorCommunicats.LIFT_IS_ACTIVATED, 1f);
        }
    }

    private void setActivators()
    {
        // The string is split on dots and needs at least four numbers: x and y of an activator on
        // the lift's level, then x and y of one on the level above. Fewer than four links none.
        string[] wActivator = _encActivators.Split(new string[] { "." }, System.StringSplitOptions.RemoveEmptyEntries);
        if (wActivator.Length < 4)
            return;

        Int2 wPos;
        wPos.x = int.Parse(wActivator[0]);
        wPos.y = int.Parse(wActivator[1]);
        GroundLevel wGl = _levelGridControl.getGroundLevel(_interactiveLift.getLevel());
        GameObject wGo = null;
        // A negative coordinate means no activator for that level.
        if (wPos.x > -1 && wPos.y > -1)
        {
            wGo = wGl.getGameObject(wPos.x, wPos.y);
        }
        IInteractiveObject wIo = null;
        if (wGo != null && wGo.GetComponent<MBInteractiveObject>() != null)
        {
            wIo = wGo.GetComponent<MBInteractiveObject>().interactiveObject;
        }
        if (wIo != null && wIo is InteractiveLiftActivator)
        {
            ((InteractiveLiftActivator)wIo).addLift(_interactiveLift);
        }

        wPos.x = int.Parse(wActivator[2]);
        wPos.y = int.Parse(wActivator[3]);
        wIo = null;
        wGl = _levelGridControl.getGroundLevel(_interactiveLift.getLevel() + 1);
        wGo = null;
        if (wPos.x > -1 && wPos.y > -1)
        {

            wGo = wGl.getGameObject(wPos.x, wPos.y);
        }
        if (wGo != null && wGo.GetComponent<MBInteractiveObject>() != null)
        {
            wIo = wGo.GetComponent<MBInteractiveObject>().interactiveObject;
        }
        if (wIo != null && wIo is InteractiveLiftActivator)
        {
            ((InteractiveLiftActivator)wIo).addLift(_interactiveLift);
        }
    }

    //fills area with value unwakeable or wakeable.
    private void fillTiles(Int3[] pTileArea, int pValue)
    {
        LevelGridControl wLevelGridControl = LevelGridControl.getInstance();
        GroundLevel wGl = null;
        int wCurrentLevel = _interactiveLift.getLevel();
        Int3 wTakenArea = _interactiveLift.getTakenArea();
        int wPrevValue = -1;

        foreach (Int3 wPos in pTileArea)
        {
            wGl = wLevelGridControl.getGroundLevel(wCurrentLevel + wPos.z);
            wPrevValue = wGl.getLevelGridValueAtPosition(wPos.x + wTakenArea.x, wPos.y + wTakenArea.y);
            // Only tiles that are empty (zero or below) or already hold 27 are rewritten, so
            // anything else standing on the lift area keeps its grid value and is never
            // overwritten by the lift.
            if (wPrevValue > 0 && wPrevValue != 27)
            {
                continue;
            }
            wGl.fillLevelGrid(wPos.x + wTakenArea.x, wPos.y + wTakenArea.y, pValue);
        }
    }

    private Int3[][] determineAreaForSpecificObject(int pId)
    {
        Int3[][] wAreas = new Int3[3][];

        // Unwalkable areas come from a text resource with one entry per line as
        // id=x,y[,z].x,y[,z]...; lines shorter than two characters are skipped.
        string wFussage = ((TextAsset)Resources.Load("ConstData/Lifts/data")).text;
        Dictionary<int, Int3[]> wUnwakableAreas = readUnwakableArea(wFussage);

        if (pId == 943 || pId == 1039 || pId == 1040 || pId == 1079 || pId == 1078)
        {
            // Looking up an id absent from the data file throws KeyNotFoundException.
            wAreas[0] = wUnwakableAreas[pId];
            // Bottom and top areas share x and y; the top tiles differ only by z 1, one level up.
            wAreas[1] = new Int3[] { new Int3(-1, 2, 0), new Int3(-1, 1, 0), new Int3(0, 2, 0), new Int3(0, 1, 0), new Int3(1, 2, 0), new Int3(1, 1, 0) };
            wAreas[2] = new Int3[] { new Int3(-1, 2, 1), new Int3(-1, 1, 1), new Int3(0, 2, 1), new Int3(0, 1, 1), new Int3(1, 2, 1), new Int3(1, 1, 1) };
        }
        else if (pId == 944)
        {
            wAreas[0] = wUnwakableAreas[pId];
            wAreas[1] = new Int3[] { new Int3(-2, 1, 0), new Int3(-2, 2, 0), new Int3(-1, 2, 0), new Int3(-1, 1, 0) };
            // Here the top tiles sit two columns further in x than the bottom tiles, so a carried
            // object is also shifted sideways.
            wAreas[2] = new Int3[] { new Int3(0, 1, 1), new Int3(0, 2, 1), new Int3(1, 2, 1), new Int3(1, 1, 1) };
        }
        return wAreas;
    }

    private Dictionary<int, Int3[]> readUnwakableArea(string data)
    {
        Dictionary<int, Int3[]> wData = new Dictionary<int, Int3[]>();
        string line = null;
        int i = 0;
        string[] wParsedData = data.Split('\n');
        while (i < wParsedData.Length)
        {
            line = wParsedData[i++];
            if (line.Length < 2)
                continue;
            // A repeated id throws from Dictionary.Add, and a line without '=' fails in Substring.
            wData.Add(int.Parse(line.Substring(0, line.IndexOf('='))), getInt3Array(line));
        }
        return wData;
    }

    private Int3[] getInt3Array(string line)
    {
        int indexOfAssign = line.IndexOf('=');
        string[] wArray = line.Substring(indexOfAssign + 1).Split('.');
        List<Int3> wList = new List<Int3>();

        foreach (string singleArray in wArray)
        {
            // Pieces shorter than three characters, such as trailing empty ones, are skipped.
            if (singleArray.Length < 3)
                continue;
            wList.Add(getVector2Format(singleArray));
        }

        return wList.ToArray();
    }

    private Int3 getVector2Format(string s)
    {
        string[] wData = s.Split(',');
        int wX = int.Parse(wData[0]);
        int wY = int.Parse(wData[1]);
        int wLevel = 0;
        // A missing or unreadable third number gives level 0; e.g. "3,4" becomes (3, 4, 0) and
        // "3,4,1" becomes (3, 4, 1).
        if (wData.Length < 3 || !int.TryParse(wData[2], out wLevel))
        {
            wLevel = 0;
        }
        return new Int3(wX, wY, wLevel);
    }

    public void Clean()
    {
        // Clean can be called more than once; after the first call the sound control is null.
        if(_soundControl != null)
        {
            _soundControl.Clean();            
        }
        _soundControl = null;
    }

    private struct DataToRewrite
    {
        public int levelGridValue;
        public GameObject interactiveObject;
        public Int3 position;
        public Int3 fixedPosition;
        public DataToRewrite(int plevelGridValue, GameObject pinteractiveObject, Int3 pPosition, Int3 pFixedPosition)
        {
            this.levelGridValue = plevelGridValue;
            this.interactiveObject = pinteractiveObject;
            this.position = pPosition;
            this.fixedPosition = pFixedPosition;
        }
    }
}
