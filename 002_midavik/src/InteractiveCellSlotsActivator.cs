using System;
using System.Collections.Generic;
using UnityEngine;

// Description of InteractiveLiftCellSlotsActivator.
/// <summary>
/// Class InteractiveCellSlotsActivator is IInteractiveObject extension representing interactive cell slots activator switch
/// it mark as reachable for player, becouse he could force switch animation and activate
/// connected devices (with the same colors)
/// </summary>
public class InteractiveCellSlotsActivator : IInteractiveObject
{
    /// <summary>
    /// _cellSlotActivatorsLogic integrated logic for every lift specific group:
    /// animations controls, color feature, colors checking, connections diagnostics
    /// </summary>
    private CellSlotActivatorsLogic _cellSlotActivatorsLogic;

    /// <summary>
    /// Event name; its data is true when colours match and false when connected devices should
    /// deactivate.
    /// </summary>
    public const string CHANGE_ACTIVATION_STATE = "change_activation_state";

    private bool _isPause;

    private FTimer _updateTimer;
    private Int2 _myPos;
    private ISoundControl _soundControl;

    /// <summary>
    /// Constructor represent InteractiveCellSlotsActivator object InGame it knows and has access on all publicly accessible
    /// features of InteractiveObject
    /// </summary>
    /// <param name="pId">object ID</param>
    /// <param name="pType">object Type</param>
    /// <param name="pRotation">object Rotation</param>
    /// <param name="pGameObject">object representation inside Unity Engine </param>
    public InteractiveCellSlotsActivator(int pId, int pType, int pRotation, GameObject pGameObject)
        : base(pId, pType, pRotation, pGameObject)
    {
        _isPause = false;

        MBMouseActionObserver lMouseActionObserver = pGameObject.AddComponent<MBMouseActionObserver>();
        _myPos = new Int2(Mathf.RoundToInt(pGameObject.transform.position.x),
            Mathf.RoundToInt(pGameObject.transform.position.z));

        lMouseActionObserver.addEventListener("on_mouse_down_event", handleOnMouseDownEvent);
        lMouseActionObserver.addEventListener("on_mouse_up_event", handleOnMouseUpEvent);
        _cellSlotActivatorsLogic = new CellSlotActivatorsLogic(pGameObject.transform.Find("activation_switch").animation, this);

        _cellSlotActivatorsLogic.addEventListener("on_complete_activation", onCompleteActivation);

        GameObject lFx = (GameObject)Resources.Load("LPR_Effects/5");
        GameObjectFactory.InstantiateWithDebug(lFx, _gameObject.transform.position + Vector3.up * 0.02f, lFx.transform.rotation);
        _soundControl = new BaseSoundControl(_gameObject, SoundNames.LIFT_ACTIVATION_SWITCH_DICT,
            "Sounds/InteractiveObjects/", true);
        // Layer number used for the switch.
        _gameObject.layer = 16;

        registerSpecificProjectileImpactBehaviour(new WindDestroyImmedietlyImpactProjectBehaviour(pGameObject), ProjectileImpactBehaviourType.WIND);
    }

    private void removeListeners()
    {
        // Destroys the per-frame timer; callers also set _updateTimer to null so a later mouse-up
        // can create a new timer.
        FTimer.destroyTimer(ref _updateTimer);
        removeThisGameObjectFromGridControlTarget();
    }

    /// <summary>
    /// determine distance to player in tiles
    /// </summary>
    /// <returns>Int2 value of distance to player</returns>
    private int determineDistanceToPlayerInTiles()
    {
        // Chebyshev distance in tiles: for example player (5,8) and switch (3,7) give max(2,1) =
        // 2.
        Int3 lPlayerTakenArea = _gridControl.GetPlayerCachedTakenArea();
        Int2 lMyPos = _myPos;
        int lXDistance = (lPlayerTakenArea.x > lMyPos.x) ? (lPlayerTakenArea.x - lMyPos.x) : (lMyPos.x - lPlayerTakenArea.x);
        int lYDistance = (lPlayerTakenArea.z > lMyPos.y) ? (lPlayerTakenArea.z - lMyPos.y) : (lMyPos.y - lPlayerTakenArea.z);
        return (lYDistance > lXDistance) ? lYDistance : lXDistance;
    }

    /// <summary>
    /// Checks every frame whether the player is close enough to activate the connected device
    /// </summary>
    public void updateAndCheckifConnectedDeviceShouldBeActivated()
    {
        if (_isPause)
        {
            return;
        }

        // A new press cancels the walk-to-switch; it activates only when already within one tile,
        // and the polling ends either way.
        if (GameplayInput.MainInputPointer.down)
        {
            _gridControl.setFireOrWindTarget(null);
            assignThisGameObjectToGridControlTarget();
            _gridControl.soundControl.playSoundIncludingDelay(SoundParams.getDefaultWithSoundType("PlayerPositive"), GameGlobalVariables.Sounds.Random.CHANCE);

            if (determineDistanceToPlayerInTiles() < 2)
            {
                _cellSlotActivatorsLogic.activate();
                removeThisGameObjectFromGridControlTarget();
            }

            removeListeners();
            _updateTimer = null;
        }
        else
        {
            // Polls until the player has walked within one tile of the switch.
            if (determineDistanceToPlayerInTiles() > 1)
            {
                return;
            }

            _gridControl.setFireOrWindTarget(null);
            _cellSlotActivatorsLogic.activate();
            _soundControl.playSound("ActivationSwitch", -1, false, false, false, false, false);
            removeListeners();
            _updateTimer = null;
        }
    }


    /// <summary>
    /// init cell slots connected with device
    /// </summary>
    /// <param name="pInteractiveCellSlots"></param>
    public void initCellSlots(List<InteractiveLiftAndBridgeCellSlots> pInteractiveCellSlots)
    {
        for (int i = 0; i < pInteractiveCellSlots.Count; i++)
        {
            //set proper listeners for every connected cell slots
            pInteractiveCellSlots[i].addEventListener("CELL_IS_TAKEN_OFF", handleCellIstakenOff);
        }
        _cellSlotActivatorsLogic.initCellSlots(pInteractiveCellSlots);
    }

    /// <summary>
    /// Mehtod to handle connected cell slots CellIsTakenOff event
    /// </summary>
    /// <param name="e"></param>
    private void handleCellIstakenOff(CustomEvent e)
    {
        _cellSlotActivatorsLogic.cellIsTakenOff();
    }

    /// <summary>
    /// Tell connected devices to deactivate
    /// </summary>
    public void makeConnectedDeviceInactive()
    {
        CustomEvent lEvent = new CustomEvent(CHANGE_ACTIVATION_STATE);
        lEvent.addData(false);

        dispatchEvent(lEvent);
    }

    /// <summary>
    /// MouseDown event handler
    /// </summary>
    /// <param name="e"></param>
    private void handleOnMouseDownEvent(CustomEvent e)
    {
        _gridControl.setTheHitPointToThisTile(_gameObject.transform.position.x,
            _gameObject.transform.position.z, 0.3f);
        assignThisGameObjectToGridControlTarget();
    }

    /// <summary>
    /// MouseUp event handler
    /// </summary>
    /// <param name="e"></param>
    private void handleOnMouseUpEvent(CustomEvent e)
    {
        // do not allow to interact when menu is shown
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
        {
            return;
        }

        if (_isPause)
        {
            return;
        }

        _gridControl.autoMoveToObject(_gameObject);
        // Guard against creating a second timer on repeated clicks.
        if (_updateTimer == null)
        {
            _updateTimer = FTimer.createUpdateTimer(updateAndCheckifConnectedDeviceShouldBeActivated);
        }
    }

    /// <summary>
    /// handle on complete activation event, it check connections
    /// its also prepare hints for players to make proper connect
    /// </summary>
    /// <param name="e"></param>
    private void onCompleteActivation(CustomEvent e)
    {
        // A colour mismatch shows a hint only when slots are connected; nothing is sent out in
        // that case.
        if (_cellSlotActivatorsLogic.matchColors())
        {
            CustomEvent lEvent = new CustomEvent(CHANGE_ACTIVATION_STATE);
            lEvent.addData(true);
            dispatchEvent(lEvent);
        }
        else
        {
            if (_cellSlotActivatorsLogic.isConnectedWithSlots())
            {
                ErrorInfo3DTextControl.getInstance().enableErrorInfo(_mbInteractiveObject.transform.position,
                    ErrorCommunicats.COLORS_ARE_MATCHED_IMPROPERLY, 1.0f);
            }
            else
            {
                //do nothing if its not connected at all
            }
        }
    }

    private void handleOnMouseOver(CustomEvent e)
    {
    }

    private void handleOnMouseEnterEvent(CustomEvent e)
    {
        // do not allow to interact when menu is shown
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
        {
            return;
        }

        if (_isPause)
        {
            return;
        }

        _gridControl.setTheHitPointToThisTile(_gameObject.transform.position.x,
            _gameObject.transform.position.z, 0.3f);
    }

    private void handleOnMouseExitEvent(CustomEvent e)
    {
        // do not allow to interact when menu is shown
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
        {
            return;
        }

        if (_isPause)
        {
            return;
        }
    }
}
