/*
 * Scripts the second tutorial. It prompts the player to pick WIND mode, points at the box at cell
 * (40,20) and then at the trigger at (37,18), and restarts the prompt whenever the mode leaves
 * WIND or the box lands elsewhere. After the continue message closes, it points at the objects at
 * (40,32) and (44,34). It polls on _timer until both are destroyed and uses _timerTmp to keep the
 * arrow over the current one, then opens the door at (45,36). The steps chain through FTimer
 * update callbacks and message-close events, with _currentSelectedObject and
 * _currentSelectedObject00 as the shared targets.
 */
using UnityEngine;

public class Tutorial02 : ITutorial
{
    private GameObject _weaponIndicator;
    private GameObject _objIndicator;
    private GameObject _currentSelectedObject;
    private GameObject _currentSelectedObject00;
    private GameObject _box;
    private GameObject _groundTrigger;

    private FTimer _timer;
    private FTimer _timerTmp;

    private GroundLevel _groundLevel;

    private enum Tutorial02Progress
    {
        JUST_START,
        ACTIVE_ELEMENT_MESSAGE,
        INDICATOR_ABOVE_FIRE_WEAPON,
        OPEN_DOOR,
        INDICATOR_ABOVE_DUMMY_BIGBOT,
        CONTINUE_INDICATOR
    }


    public Tutorial02()
    {
        _groundLevel = _levelGridController.getGroundLevel(0);
        // The trigger cell is fixed at (37,18); completeDragging checks the box position against
        // the same coordinates.
        _groundTrigger = _groundLevel.getGameObject(37,18);

        
        ActionMessage action = _triggerController.getActionByName<ActionMessage>("_briefing");
        action.eventDispatcher.addEventListener("on_close_gui_01", initAfterBriefing);

        
    }

    private void initAfterBriefing(CustomEvent e)
    {
        // The box is looked up only after the briefing closes, not in the constructor.
        _box = _groundLevel.getGameObject(40,20);
        initTutorial();
    }

    protected override void initTutorial()
    {
        _weaponIndicator = showWeaponIndicator(WeaponModes.WIND);
        _timer = FTimer.createUpdateTimer(windUpdate);

        
    }

    private void returnToSwitchingWeapon()
    {
        initTutorial();
    }

    
    private void windUpdate()
    {
        // Polls until WIND is selected, then moves on to pointing at the box.
        if (GameGlobalVariables.WEAPON_MODE != WeaponModes.WIND) return;

        listenOnBegginingOfBoxDragging();
    }

    private void listenOnBegginingOfBoxDragging ()
    {
        // Destroying _timer first matters because completeDragging calls this again for a retry;
        // without it, the old update timer would keep running beside the new one.
        FTimer.destroyTimer(ref _timer);

        GameObject.Destroy(_weaponIndicator);

        _currentSelectedObject = _box;
        _objIndicator = showIndicatorAboveGameObject(true, _currentSelectedObject, 2.0f);


        _timer = FTimer.createUpdateTimer(updateUntillPlayerPutObjectOnGroundTrigger);
    }

    private void beginDragging(CustomEvent e)
    {
        FTimer.destroyTimer(ref _timer);

        GameObject.Destroy(_objIndicator);

        _objIndicator = showShortClickIndicator(true, _groundTrigger);

        _currentSelectedObject00 = _currentSelectedObject;


        _box = _currentSelectedObject;
        _timer = FTimer.createUpdateTimer(updateUntillPlayerPutObjectOnGroundTrigger);
        _currentSelectedObject = _groundTrigger;
    }


    private void updateUntillPlayerPutObjectOnGroundTrigger()
    {
        // Leaving WIND mode tears down this step and returns to the weapon prompt through
        // initTutorial.
        if (GameGlobalVariables.WEAPON_MODE != WeaponModes.WIND)
        {
            GameObject.Destroy(_objIndicator);
            FTimer.destroyTimer(ref _timer);
            returnToSwitchingWeapon();
            return;
        }


        updateIndPositionAboveGameObject(_objIndicator, _currentSelectedObject, 2.0f, 0.0f);
    }

    private void completeDragging(CustomEvent e)
    {
        // Rounds the box's x and z to grid coordinates. For example, a box at x 36.7, z 18.2 gives
        // (37,18) and passes, while x 38.4, z 18 gives (38,18) and restarts the box step.
        Int2 iPos = new Int2(Mathf.RoundToInt(_box.transform.position.x), Mathf.RoundToInt(_box.transform.position.z));


        if (iPos.x != 37 || iPos.y != 18)
        {
            GameObject.Destroy(_objIndicator);
            listenOnBegginingOfBoxDragging();
            return;
        }


        FTimer.destroyTimer(ref _timer);
        GameObject.Destroy(_objIndicator);
        showContinueIndicator(true);


        ActionMessage action = _triggerController.getActionByName<ActionMessage>("_b2_end_continue");
        action.eventDispatcher.addEventListener("on_close_triggering_box_message", closeContinueIndicator);
    }

    private void closeContinueIndicator(CustomEvent e)
    {
        showContinueIndicator(false);

        _currentSelectedObject = _groundLevel.getGameObject(40, 32);
        _currentSelectedObject00 = _groundLevel.getGameObject(44, 34);

        _weaponIndicator = showWeaponIndicator(WeaponModes.WIND);
        _timer = FTimer.createUpdateTimer(chooseAirWeapon);
    }

    private void chooseAirWeapon()
    {

        // Waits while both objects exist and WIND is not selected; if either is already gone, the
        // step proceeds without checking the mode.
        if (_currentSelectedObject != null && _currentSelectedObject00 != null && GameGlobalVariables.WEAPON_MODE != WeaponModes.WIND) return;

        FTimer.destroyTimer(ref _timer);
        GameObject.Destroy(_weaponIndicator);

        // The tracking arrow is created only when both objects remain;
        // waitUntilAllObjectsAreDestroyed starts in every case.
        if (_currentSelectedObject != null && _currentSelectedObject00 != null)
        {
            _objIndicator = showIndicatorAboveGameObject(true, _currentSelectedObject, 3.0f);
            _timerTmp = FTimer.createUpdateTimer(adjustArrowPosition);
            
        }


        _timer = FTimer.createUpdateTimer(waitUntilAllObjectsAreDestroyed);
        
    }

    private void adjustArrowPosition()
    {
        // Follows the first object while both it and the indicator exist; otherwise removes the
        // indicator and stops _timerTmp.
        if (_currentSelectedObject != null || _currentSelectedObject00 != null )
        {
            if (_currentSelectedObject != null && _objIndicator != null)
            {
                updateIndPositionAboveGameObject(_objIndicator, _currentSelectedObject, 1.4f, -0.01f);
                return;
            }
        }
            GameObject.Destroy(_objIndicator);
            FTimer.destroyTimer(ref _timerTmp);
    }

    private void adjustArrowPositionTo00Object()
    {
        if (_currentSelectedObject != null || _currentSelectedObject00 != null)
        {
            if (_currentSelectedObject00 != null)
            {
                updateIndPositionAboveGameObject(_objIndicator, _currentSelectedObject00, 1.4f, -0.01f);
                return;
            }
        }
        GameObject.Destroy(_objIndicator);
        FTimer.destroyTimer(ref _timerTmp);
    }

    /// <summary>
    /// Moves the prompt to the second object: the arrow becomes a click indicator, and _timerTmp is
    /// replaced so that it tracks _currentSelectedObject00.
    /// </summary>
    private void onCompleteDragAnim(CustomEvent e)
    {
        GameObject.Destroy(_objIndicator);
        if (_currentSelectedObject != null && _currentSelectedObject00 != null)
        {
            _objIndicator = showShortClickIndicator(true, _currentSelectedObject00);
            FTimer.destroyTimer(ref _timerTmp);
            _timerTmp = FTimer.createUpdateTimer(adjustArrowPositionTo00Object);
        }
    }

    private void waitUntilAllObjectsAreDestroyed()
    {
        // Destroyed Unity objects compare equal to null, so this step ends once both targets are
        // gone.
        if (_currentSelectedObject != null || _currentSelectedObject00 != null) return;

        GameObject.Destroy(_objIndicator);

        _groundLevel.getGameObject(45, 36).GetComponent<DoorControl>().openOrClose(true);
        
        showContinueIndicator(true);

        FTimer.destroyTimer(ref _timer);

        ActionMessage action = _triggerController.getActionByName<ActionMessage>("_b2_less_energy_info");
        action.eventDispatcher.addEventListener("on_close_triggering_box_message", onCloseLessEnergyInfo);
        

    }

    private void onCloseLessEnergyInfo(CustomEvent e)
    {
    }





    
}
