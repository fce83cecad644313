/*
 * Drives the first tutorial as a chain of steps. Each step is started by an event callback or by
 * an FTimer update callback that polls a condition, returns early until it holds, then destroys
 * its timer and starts the next step. After the briefing closes, the player is led to two grid
 * rows, then to the object at cell (46,71) until it is destroyed. Later message closes show the
 * radio indicator and wait for FIRE mode to open the door at (50,55). The player is then pointed
 * at a second object, the energy bar is highlighted, and finally the collector at (57,51) is
 * marked until it charges. _progress selects which map object getProperDummyBigBotFromMap returns.
 */
using UnityEngine;

public class Tutorial01 : ITutorial
{
    private Tutorial01Progress _progress;
    private ActionMessage _currentMessage;
    /// <summary>
    /// Holds the current polling step; steps release it with destroyTimer before assigning the next
    /// one.
    /// </summary>
    private FTimer _timer;
    /// <summary>
    /// Separate timer for waitUntilBarelsAreDestroyed, which runs alongside the step held in
    /// _timer.
    /// </summary>
    private FTimer _timer02;

    private GameObject _weaponIndicator;

    private GameObject _indAboveDummyBigbot;
    private GameObject _dummyBigBot;
    /// <summary>
    /// Lets replayMessage act once: whichever of the reply_message event and the 8.5-second timer
    /// arrives first clears it, and the later call returns immediately.
    /// </summary>
    private bool _lockReplayMessage = true;


    



    public Tutorial01()
    {
        _progress = Tutorial01Progress.JUST_START;
        
        ActionMessage action = _triggerController.getActionByName<ActionMessage>("_briefing");
        action.eventDispatcher.addEventListener("on_close_gui_01", initTutorialAfterBriefing);
        

    }

   

    


    private void initTutorialAfterBriefing( CustomEvent e)
    {
        initTutorial();
        
    }

    protected override void initTutorial()
    {
        // An empty temporary object acts as a world-space anchor for the first two indicators; the
        // next step moves it instead of creating another.
        _dummyBigBot = new GameObject("_tmp");
        _dummyBigBot.transform.position = new Vector3(40.5f, -3.0f, 49);
        _indAboveDummyBigbot = showShortClickIndicator(true, _dummyBigBot);
        _timer = FTimer.createUpdateTimer(waitUntilPlayerReachesPosShortClick);
    }

    private void waitUntilPlayerReachesPosShortClick()
    {
        int[] playerPos = GridControl.getInstance().playerPosition;
        // Index 1 of playerPosition is compared with row 48; until the player reaches that row,
        // the indicator is only repositioned.
        if (playerPos[1] != 48)
        {
            updateIndPositionAboveGameObject(_indAboveDummyBigbot, _dummyBigBot, 3.0f, 0.0f);
            return;
        }
        GameObject.Destroy(_indAboveDummyBigbot);
        FTimer.destroyTimer(ref _timer);
        _dummyBigBot.transform.position = new Vector3(40.5f, -3.0f, 53);
        _indAboveDummyBigbot = showIndicatorAboveGameObject(true, _dummyBigBot, 3.0f);
        _timer = FTimer.createUpdateTimer(waitUntilPlayerReachesPos);
    }

    private void waitUntilPlayerReachesPos()
    {
        int[] playerPos = GridControl.getInstance().playerPosition;
        if (playerPos[1] != 52)
        {
            updateIndPositionAboveGameObject(_indAboveDummyBigbot, _dummyBigBot, 3.0f, 0.0f);
            return;
        }
        GameObject.Destroy(_indAboveDummyBigbot);
        FTimer.destroyTimer(ref _timer);
        
        // _progress is still JUST_START here, so this returns the object at cell (46,71).
        _dummyBigBot = getProperDummyBigBotFromMap();
        _indAboveDummyBigbot = showShortClickIndicator(true, _dummyBigBot);
        _timer = FTimer.createUpdateTimer(waitUntilDummyBigBotHasBeenDestroyedInit);

    }

    private void waitUntilDummyBigBotHasBeenDestroyedInit()
    {
        // A destroyed Unity object compares equal to null, so this loop ends once the target is
        // destroyed in play.
        if (_dummyBigBot != null)
        {
            updateIndPositionAboveGameObject(_indAboveDummyBigbot, _dummyBigBot, 3.0f, -0.011f);
            return;
        }
        GameObject.Destroy(_indAboveDummyBigbot);
        FTimer.destroyTimer(ref _timer);

        ActionMessage action = _triggerController.getActionByName<ActionMessage>("_b1_radioButton");
        action.eventDispatcher.addEventListener("on_close_triggering_box_message", showRadioButtonDesc);

        _timer02 = FTimer.createUpdateTimer(waitUntilBarelsAreDestroyed);

    }

    private void waitUntilBarelsAreDestroyed()
    {
        GameObject go = _levelGridController.getGroundLevel(0).getGameObject(45, 56);
        // Keeps polling while the cell's object exists and has an empty name; otherwise the timer
        // is stopped.
        if (go != null && go.name == string.Empty) return;
        FTimer.destroyTimer(ref _timer02);
    }
    
    
    private void showRadioButtonDesc(CustomEvent e)
    {
        _indAboveDummyBigbot = showIndicator(true, new Vector2(0.87f, 0.53f));
        _lockReplayMessage = true;
        
        // Both the player's reply and an 8.5-second timer call replayMessage; _lockReplayMessage
        // stops the second call from acting.
        MessageBox.GetInstance().addEventListener("reply_message", replayMessage);

        FTimer tmpTimer = FTimer.createTimer(8.5f);
        tmpTimer.addEventListener("e_timer_complete", replayMessage);


        _currentMessage = getActiveEleementActionMessage();
        _currentMessage.eventDispatcher.addEventListener("on_close_triggering_box_message", closeActionMessageWithActiveFireElement);
    }

    private void replayMessage(CustomEvent e)
    {
        if (!_lockReplayMessage) return;
        
        MessageBox.GetInstance().removeEventListener("reply_message", replayMessage);
        _lockReplayMessage = false;

        // No continue indicator appears while a target whose name contains bigbot_dummy still
        // exists.
        if (_dummyBigBot != null && _dummyBigBot.name.Contains("bigbot_dummy")) return;

        showContinueIndicator(true);

        if (_indAboveDummyBigbot != null) GameObject.Destroy(_indAboveDummyBigbot);
    }



    private void closeActionMessageWithActiveFireElement(CustomEvent e)
    {
        showContinueIndicator(false);

        if (_indAboveDummyBigbot != null) GameObject.Destroy(_indAboveDummyBigbot);

        _currentMessage.eventDispatcher.removeEventListener("on_close_triggering_box_message", closeActionMessageWithActiveFireElement);

        _timer = FTimer.createUpdateTimer(fireUpdate);
    }


    private void fireUpdate()
    {
        // Runs only on the first tick, moving _progress off JUST_START, so the fire indicator is
        // created once while polling continues.
        if (_progress == Tutorial01Progress.JUST_START)
        {
            _progress = Tutorial01Progress.ACTIVE_ELEMENT_MESSAGE;
            
            showFireIndicator(true);
        }
        
        if (GameGlobalVariables.WEAPON_MODE != WeaponModes.FIRE) return;

        FTimer.destroyTimer(ref _timer);

        openDoor();
        showFireIndicator(false);
        showContinueIndicator(false);
    }

    private void showFireIndicator(bool pIndicator)
    {
        if (pIndicator) _weaponIndicator = showWeaponIndicator(WeaponModes.FIRE);
        
        else GameObject.Destroy(_weaponIndicator);
    }
    
    private void openDoor()
    {
        LevelGridControl levelGridControler = _levelGridController;
        GroundLevel level = levelGridControler.getGroundLevel(0);
        GameObject door = level.getGameObject(50, 55);

        DoorControl doorControl = door.GetComponent<DoorControl>();
        doorControl.openOrClose(true);
        _progress = Tutorial01Progress.OPEN_DOOR;

        showIndicatorAboveDummyBigbot();
    }

    private void showIndicatorAboveDummyBigbot()
    {
        // _progress is set before getProperDummyBigBotFromMap is called, which makes it return
        // cell (54,57) instead of (46,71).
        _progress = Tutorial01Progress.INDICATOR_ABOVE_DUMMY_BIGBOT;
        
        _currentMessage = getIndicatorContinueActionMessage();

        _dummyBigBot = getProperDummyBigBotFromMap();

        _indAboveDummyBigbot = showIndicatorAboveGameObject(true, _dummyBigBot, 3.0f);
        _timer = FTimer.createUpdateTimer(waitUntilDummyBigBotHasBeenDestroyed);


         ActionMessage action = _triggerController.getActionByName<ActionMessage>("_b1_energy_bar");
        action.eventDispatcher.addEventListener("on_close_triggering_box_message", showHighlightedEnergyBar);

    }


    

    private void showHighlightedEnergyBar(CustomEvent e)
    {
        // Adds a blinking highlight to the Camera object; showHighlightedEnergyBarClose removes it
        // again through GetComponent, which returns the first BlinkingElement on the Camera.
        Main.FindGameObject("Camera").gameObject.AddComponent<BlinkingElement>().init(new Vector2(373.1f, 400.0f), new Vector2(38.8f, 60.0f), BlinkingElement.HighlightedElement.ENERGY_BAR, 1.2f);


        ActionMessage action = _triggerController.getActionByName<ActionMessage>("_b1_end_energy_bar");
        action.eventDispatcher.addEventListener("on_close_triggering_box_message", showHighlightedEnergyBarClose);
    }

    private void updateIndicatorAboveEnergyCollector()
    {
        // Uses a height of 2 units and a 0.01 screen-width nudge, matching the height the
        // indicator was created with in showHighlightedEnergyBarClose.
        updateIndPositionAboveGameObject(_indAboveDummyBigbot, _dummyBigBot, 2.0f, 0.01f);
    }

    private void onCollectorCharged(CustomEvent e)
    {
        // Unsubscribes first, so a later charge event does not try to destroy the timer or the
        // indicator again.
        _dummyBigBot.GetComponent<EnergyCollectorControl>().removeEventListener("eCharged", onCollectorCharged);

        FTimer.destroyTimer(ref _timer);

        GameObject.Destroy(_indAboveDummyBigbot);
        showContinueIndicator(true);
    }
    
    private void showHighlightedEnergyBarClose(CustomEvent e)
    {
        GameObject.Destroy(Main.FindGameObject("Camera").gameObject.GetComponent<BlinkingElement>());

        GroundLevel level = _levelGridController.getGroundLevel(0);
        GameObject go = level.getGameObject(57, 51);
        // _dummyBigBot now holds the collector at cell (57,51); onCollectorCharged reads it back
        // to unsubscribe.
        _dummyBigBot = go;
        _indAboveDummyBigbot = showIndicatorAboveGameObject(true, _dummyBigBot, 2.0f);
        _timer = FTimer.createUpdateTimer(updateIndicatorAboveEnergyCollector);

         _dummyBigBot.GetComponent<EnergyCollectorControl>().addEventListener("eCharged", onCollectorCharged);

    }


    private void waitUntilDummyBigBotHasBeenDestroyed()
    {
        if (_dummyBigBot != null)
        {
            updateIndPositionAboveGameObject(_indAboveDummyBigbot, _dummyBigBot);
            return;
        }
        GameObject.Destroy(_indAboveDummyBigbot);
        FTimer.destroyTimer(ref _timer);
        
        _progress = Tutorial01Progress.CONTINUE_INDICATOR;
    }

    private GameObject getProperDummyBigBotFromMap()
    {
        GameObject go = null;
        // Only JUST_START picks cell (46,71); every later progress value picks (54,57). Both
        // lookups use ground level 0.
        if (_progress == Tutorial01Progress.JUST_START)
        {
            GroundLevel level00 = _levelGridController.getGroundLevel(0);
            go = level00.getGameObject(46, 71);
        }
        else
        {
            GroundLevel level01 = _levelGridController.getGroundLevel(0);
            go = level01.getGameObject(54, 57);
        }
        FAssert.Assert.isNotNull(go);
        return go;
    }




    private void onTaskCompletion(CustomEvent e)
    {
        _currentMessage.eventDispatcher.removeEventListener("on_close_triggering_box_message", onTaskCompletion);
        clean();
    }

    protected override void clean()
    {
        // Asserts that _timer was already destroyed by the last step, then drops references,
        // including the shared trigger controller.
        FAssert.Assert.isNull(_timer);
        _timer = null;
        _currentMessage = null;
        _triggerController = null;
    }



    /// <summary>
    /// Looks up the _b1_ind_fire action; showIndicatorAboveDummyBigbot stores the result in
    /// _currentMessage.
    /// </summary>
    private ActionMessage getIndicatorContinueActionMessage()
    {
        ActionMessage message = _triggerController.getActionByName<ActionMessage>("_b1_ind_fire");
        FAssert.Assert.isNotNull(message);
        return message;
    }

    private ActionMessage getActiveEleementActionMessage()
    {
        ActionMessage message = _triggerController.getActionByName<ActionMessage>("_b1_ind_fire");
        FAssert.Assert.isNotNull(message);

        return message;
    }


    private enum Tutorial01Progress
    {
        JUST_START,
        ACTIVE_ELEMENT_MESSAGE,
        SHOW_RADIO_IND,
        INDICATOR_ABOVE_FIRE_WEAPON,
        OPEN_DOOR,
        INDICATOR_ABOVE_DUMMY_BIGBOT,
        CONTINUE_INDICATOR
    }
}
