/*
 * Drives a bridge between four states (opened, closed, opening, closing) by playing one animation
 * clip forward or backward and writing grid values into a set of cells placed relative to the
 * bridge. After construction, a 0.1 second timer runs handleInit. handleInit clears grid cells for
 * some ids, writes the starting grid state and wires up the cell slot activators found at the
 * given positions. An activator's "change_activation_state" event leads to openBridge, which
 * starts the animation, sound and texture rotation and arms a timer that calls
 * handleOpeningOrClosingComplete to settle the state. Closing writes the closed grid values at
 * once, while opening writes the opened values only when its timer completes.
 */
using UnityEngine;

/// <summary>
/// logic for the animation, and the state a bridge can have during its opening and closing process
/// </summary>
public class BridgeLogic
{
    /// <summary>
    /// State codes held in _currentState. Only opened and closed are settled states in which
    /// openBridge and activator events are accepted; the other two last until the animation timer
    /// fires.
    /// </summary>
    private const int _BRIDGE_IS_OPENED = 1;
    private const int _BRIDGE_IS_CLOSED = 2;
    private const int _BRIDGE_IS_CLOSING = 3;
    private const int _BRIDGE_IS_OPENING = 4;
    private Animation _anim;

    private InteractiveBridge _interactiveBridge;
    /// <summary>
    /// Cell offsets relative to the bridge's taken area, with z added to a level. adjustGridToState
    /// writes 0 into these cells when opened and 27 when closed.
    /// </summary>
    private Int3[] _walkableOnlyWhenBridgeIsOpenedArea;

    private string _animationStateName;

    private FX_RotateTextue[] _fxTextureRotation; //if a bridge has the rotating texture on it, it would be in this variable
    private LevelGridControl _levelGridControl;
    private int _currentState;
    /// <summary>
    /// Positions (cell x, y on ground level z) of cell slots and activators, read once in
    /// initCellSlotsAndActivators after the init timer fires.
    /// </summary>
    private Int3[] _initCellSlots;
    private Int3[] _initCellSlotActivators;
    private ISoundControl _soundControl;

    /// <summary>
    /// BridgeLogic
    /// </summary>
    /// <param name="pCellSlotActivators"></param>
    /// <param name="pCellSlots"></param>
    /// <param name="pAnimation">a unity animation with just one animationClip on it</param>
    /// <param name="pInverseAnimation"></param>
    /// <param name="pBridgeIsOpened">is the bridge opened or closed</param>
    /// <param name="pInteractiveBridge">a reference to its IInteractiveBridge</param>
    /// <param name="pChangeableArea">the area that is not walkable while the bridge is closed</param>
    public BridgeLogic(Animation pAnimation, bool pInverseAnimation, bool pBridgeIsOpened, InteractiveBridge pInteractiveBridge,
                       Int3[] pChangeableArea, Int3[] pCellSlots, Int3[] pCellSlotActivators)
    {
        _initCellSlots = pCellSlots;
        _initCellSlotActivators = pCellSlotActivators;
        _walkableOnlyWhenBridgeIsOpenedArea = pChangeableArea;
        _currentState = pBridgeIsOpened ? _BRIDGE_IS_OPENED : _BRIDGE_IS_CLOSED;
        _anim = pAnimation;
        _interactiveBridge = pInteractiveBridge;
        // WrapMode.Once stops the clip after one pass instead of looping it.
        _anim.clip.wrapMode = WrapMode.Once;
        _animationStateName = _anim.clip.name;
        _levelGridControl = LevelGridControl.getInstance();
        _fxTextureRotation = _interactiveBridge.getGameObject().GetComponentsInChildren<FX_RotateTextue>();
        // Rotating textures start disabled and are only switched on during a move.
        playBarAnimation(_fxTextureRotation, false);
        // The speed sign sets the play direction from the starting state: forward when opened,
        // backward when closed.
        _anim[_animationStateName].speed = pBridgeIsOpened ? 1 : -1;
        _anim.Play();

        // Deferred by 0.1 seconds, so handleInit reads the grid and the interactive objects after
        // the constructor has returned.
        FTimer.createTimer(0.1f).addEventListener("e_timer_complete", handleInit);

        _soundControl = new BaseSoundControl(_interactiveBridge.getGameObject(), SoundNames.BRIDGE_SOUNDS_DICT);
    }

    /// <summary>
    /// Order matters here: the bridge's own cell is cleared first, then adjustGridToState writes
    /// the area, then slots and activators are looked up. For ids other than 996, 997 and 998 the
    /// object is unregistered. Those three ids keep their registration and instead have the cell
    /// under their transform cleared.
    /// </summary>
    private void handleInit(CustomEvent e)
    {
        freeFieldsThatIsAssignedOnInproperPivot();
        adjustGridToState();
        initCellSlotsAndActivators();

        int id = _interactiveBridge.getId();

        if (id != 996 && id != 997 && id != 998)
        {
            _interactiveBridge.unRegister();
        }
    }

    private void freeFieldsThatIsAssignedOnInproperPivot()
    {
        int id = _interactiveBridge.getId();

        if (id >= 996 && id <= 998)
        {
            Vector3 pos = _interactiveBridge.getGameObject().transform.position;
            // Rounds the transform's x and z to the nearest cell, e.g. position (4.6, _, 2.3)
            // gives cell (5, 2). It clears both the interactive object and the grid value there on
            // the bridge's level.
            _levelGridControl.getGroundLevel(_interactiveBridge.getLevel()).fillInteractiveObject(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.z),
                                                                                                   (GameObject)null);
            _levelGridControl.getGroundLevel(_interactiveBridge.getLevel()).fillLevelGrid(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.z), 0);
        }
    }

    /// <summary>
    /// Each Int3 is read as cell (x, y) on ground level z, and positions holding another type are
    /// skipped. Every activator found receives the same slot list and reports its changes to
    /// handleChangingActivationState.
    /// </summary>
    private void initCellSlotsAndActivators()
    {
        var cellSlotActivators = new System.Collections.Generic.List<InteractiveCellSlotsActivator>();
        var cellSlots = new System.Collections.Generic.List<InteractiveLiftAndBridgeCellSlots>();
        GroundLevel g = null;
        IInteractiveObject io = null;

        foreach (Int3 i in _initCellSlots)
        {
            g = _levelGridControl.getGroundLevel(i.z);
            io = g.getInteractiveObject(i.x, i.y);

            if (io is InteractiveLiftAndBridgeCellSlots)
            {
                cellSlots.Add((InteractiveLiftAndBridgeCellSlots)io);
            }
        }

        foreach (Int3 i in _initCellSlotActivators)
        {
            g = _levelGridControl.getGroundLevel(i.z);
            io = g.getInteractiveObject(i.x, i.y);

            if (io is InteractiveCellSlotsActivator)
            {
                cellSlotActivators.Add((InteractiveCellSlotsActivator)io);
                io.addEventListener("change_activation_state", handleChangingActivationState);
                ((InteractiveCellSlotsActivator)io).initCellSlots(cellSlots);
            }
        }
    }

    /// <summary>
    /// Events are ignored while the bridge is moving. A true payload toggles the bridge: a closed
    /// bridge opens and shows the BRIDGE_IS_ACTIVATED message, while an opened bridge gets false
    /// and closes. A false payload closes an opened bridge and does nothing to a closed one,
    /// because openBridge ignores requests that match the current state.
    /// </summary>
    private void handleChangingActivationState(CustomEvent e)
    {
        if (_currentState != _BRIDGE_IS_CLOSED && _currentState != _BRIDGE_IS_OPENED)
        {
            return;
        }

        bool pOpen = (bool)e.getDataAt(0);

        if (pOpen)
        {
            pOpen = _currentState == _BRIDGE_IS_CLOSED;

            if (pOpen)
            {
                ErrorInfo3DTextControl.getInstance().enableErrorInfo(Vector3.zero, ErrorCommunicats.BRIDGE_IS_ACTIVATED, 1f);
            }
        }

        openBridge(pOpen);
    }

    /// <summary>
    /// True only in the settled opened state; it is still false while opening.
    /// </summary>
    public bool FDebugBridgeIsOpened()
    {
        return _currentState == _BRIDGE_IS_OPENED;
    }

    /// <summary>
    /// Refuses to start when any area cell holds a grid value other than 0 or 27, when a move is
    /// already running, or when the request matches the current state. Otherwise it places the clip
    /// at its starting end, reverses the speed for closing, starts sound and texture rotation, and
    /// arms a timer for the clip length.
    /// </summary>
    public void openBridge(bool pOpen)
    {
        if (forbidenObjectsAreOnTheBride(_walkableOnlyWhenBridgeIsOpenedArea))
        {
            return;
        }

        if (_currentState == _BRIDGE_IS_CLOSING || _currentState == _BRIDGE_IS_OPENING)
        {
            return;
        }

        if (_currentState == _BRIDGE_IS_CLOSED && !pOpen)
        {
            return;
        }

        if (_currentState == _BRIDGE_IS_OPENED && pOpen)
        {
            return;
        }

        _soundControl.playSound("DeviceMoveStart");
        _soundControl.playSound("DeviceMoveState", 0, true);

        // Opening starts from time 0, while closing starts from the clip's end and plays backward.
        if (_currentState != _BRIDGE_IS_OPENED)
        {
            _anim[_animationStateName].time = 0;
        }
        else
        {
            _anim[_animationStateName].time = _anim[_animationStateName].length;
        }

        _currentState = pOpen ? _BRIDGE_IS_OPENING : _BRIDGE_IS_CLOSING;
        _anim[_animationStateName].speed = pOpen ? 1 : -1;

        playBarAnimation(_fxTextureRotation, true, pOpen);
        _anim.Play();

        // For closing, time was just set to length, so both branches wait the full clip length;
        // e.g. a 2 second clip arms a 2 second timer either way.
        float length = pOpen ? _anim[_animationStateName].length : _anim[_animationStateName].time;

        FTimer.createTimer(length).addEventListener("e_timer_complete", handleOpeningOrClosingComplete);

        // Closing writes the closed grid values at once rather than at the end. _currentState is
        // set to closed only for the adjustGridToState call and is then restored to closing, so
        // the move stays locked.
        if (!pOpen)
        {
            int tmpState = _currentState;
            _currentState = _BRIDGE_IS_CLOSED;
            adjustGridToState();
            _currentState = tmpState;
        }
    }

    /// <summary>
    /// Any state other than closing becomes opened, so this relies on openBridge having set opening
    /// or closing. The clip is pinned to the matching end and DeviceMoveState is stopped and played
    /// again with index 1. Only opening writes the grid here, because closing already did so in
    /// openBridge.
    /// </summary>
    private void handleOpeningOrClosingComplete(CustomEvent e)
    {
        _currentState = _currentState == _BRIDGE_IS_CLOSING ? _BRIDGE_IS_CLOSED : _BRIDGE_IS_OPENED;

        playBarAnimation(_fxTextureRotation, false);
        _anim[_animationStateName].time = _currentState == _BRIDGE_IS_OPENED ? _anim[_animationStateName].length : 0;

        if (_currentState == _BRIDGE_IS_OPENED)
        {
            _soundControl.stopSound("DeviceMoveState");
            _soundControl.playSound("DeviceMoveState", 1);
            adjustGridToState();
        }
        else if (_currentState == _BRIDGE_IS_CLOSED)
        {
            _soundControl.stopSound("DeviceMoveState");
            _soundControl.playSound("DeviceMoveState", 1);
        }
    }

    /// <summary>
    /// When turning the textures on, each one's x rotation direction is set to 1 for opening and -1
    /// for closing before it is enabled. Turning them off only disables them and leaves the
    /// direction as it was.
    /// </summary>
    private void playBarAnimation(FX_RotateTextue[] pFxRotateTexture, bool pTurnOnAnim, bool pAnimDirection = true)
    {
        if (pFxRotateTexture.Length == 0)
        {
            return;
        }

        for (int i = 0, l = pFxRotateTexture.Length; i < l; i++)
        {
            if (pTurnOnAnim)
            {
                pFxRotateTexture[i]._rotateDirection.x = pAnimDirection ? 1f : -1f;
            }

            pFxRotateTexture[i].enabled = pTurnOnAnim;
        }
    }

    /// <summary>
    /// Moving states write nothing to the grid.
    /// </summary>
    private void adjustGridToState()
    {
        if (_currentState == _BRIDGE_IS_OPENED)
        {
            fillTiles(_walkableOnlyWhenBridgeIsOpenedArea, 0);
        }
        else if (_currentState == _BRIDGE_IS_CLOSED)
        {
            removeAllUnwantedObjectsFromBridge(_walkableOnlyWhenBridgeIsOpenedArea);
            fillTiles(_walkableOnlyWhenBridgeIsOpenedArea, 27);
        }
    }

    private void removeAllUnwantedObjectsFromBridge(Int3[] pTileArea)
    {
        LevelGridControl lgc = LevelGridControl.getInstance();
        GroundLevel gl = null;
        int offsetLevel = _interactiveBridge.getLevel();
        Int3 offsetPos = _interactiveBridge.getTakenArea();
    }

    /// <summary>
    /// Each entry is an offset: the cell written is (x + area.x, y + area.y) on level bridge level
    /// + z. For example, entry (1, 2, 0) with taken area (10, 5, _) on bridge level 3 writes cell
    /// (11, 7) on level 3.
    /// </summary>
    private void fillTiles(Int3[] pTileArea, int pValue)
    {
        LevelGridControl lgc = LevelGridControl.getInstance();
        GroundLevel gl = null;
        int offsetLevel = _interactiveBridge.getLevel();
        Int3 offsetPos = _interactiveBridge.getTakenArea();
        Int3 aPos;

        for (int i = 0, l = pTileArea.Length; i < l; i++)
        {
            aPos = pTileArea[i];
            gl = lgc.getGroundLevel(offsetLevel + ((aPos.z)));
            gl.fillLevelGrid((aPos.x) + (offsetPos.x), (aPos.y) + (offsetPos.y), pValue); //switch the grid value from walkable to not walkable
        }
    }

    /// <summary>
    /// Uses the same x and y offsets as fillTiles, but the level is z plus the taken area's z. It
    /// returns true at the first cell whose value is neither 0 nor 27, and an empty area returns
    /// false.
    /// </summary>
    private bool forbidenObjectsAreOnTheBride(Int3[] pArea)
    {
        Int3 offsetPos = _interactiveBridge.getTakenArea();
        Int3 bridgeTilePos;
        GroundLevel groundLevel = null;
        Int3 relBridgeTilePos;
        int f = 0;

        for (int i = 0; i < pArea.Length; i++)
        {
            relBridgeTilePos = pArea[i];
            bridgeTilePos = new Int3(relBridgeTilePos.x + offsetPos.x, relBridgeTilePos.y + offsetPos.y, relBridgeTilePos.z + offsetPos.z);
            groundLevel = _levelGridControl.getGroundLevel(relBridgeTilePos.z + offsetPos.z);
            f = groundLevel.getLevelGridValueAtPosition(bridgeTilePos.x, bridgeTilePos.y);

            if (f != 0 && f != 27)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Releases the sound control and drops the reference; a second call skips the release because
    /// of the null check.
    /// </summary>
    public void Clean()
    {
        if (_soundControl != null)
        {
            _soundControl.Clean();
        }

        _soundControl = null;
    }
}
