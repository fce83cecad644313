/*
 * Sets up a clickable lift switch. A mouse-up asks the grid control to auto-move to the switch and
 * starts an update timer that checks every frame whether the switch can fire. Once the player
 * stands within one tile, LiftActivatorLogic flips the switch and moves the lift, and the timer is
 * destroyed. Pausing is tracked from the pause event and blocks the checks. The linked lift is
 * supplied later through addLift.
 */
using UnityEngine;

/// <inheritdoc />
public class InteractiveLiftActivator : IInteractiveObject
{
	private LiftActivatorLogic _liftActivatorLogic;
    private bool _isPause;
    private FTimer _updateTimer;
    private Int2 _myPos;
    private ISoundControl _soundControl;

	/// <inheritdoc />
	public InteractiveLiftActivator(int pId, int pType, int pRotation, GameObject pGameObject) : base(pId, pType, pRotation, pGameObject)
	{
		_isPause = false;
		// The rounded x and z of the switch form its cell, with Int2.y holding z.
		_myPos = new Int2(Mathf.RoundToInt(pGameObject.transform.position.x), Mathf.RoundToInt(pGameObject.transform.position.z));

        MBMouseActionObserver mbMouseActionObserver = pGameObject.AddComponent<MBMouseActionObserver>();
        mbMouseActionObserver.addEventListener("on_mouse_down_event", handleOnMouseDownEvent);
        mbMouseActionObserver.addEventListener("on_mouse_up_event", handleOnMouseUpEvent);

        ContextPausingManager.getInstance().addEventListener("pause_event", handlePause);
        _liftActivatorLogic = new LiftActivatorLogic(pGameObject.transform.Find("activation_switch").animation, this);

        var fX = (GameObject)Resources.Load("LPR_Effects/5");
	    GameObjectFactory.InstantiateWithDebug(fX, _gameObject.transform.position + Vector3.up * 0.02f, fX.transform.rotation);
        _soundControl = new BaseSoundControl(_gameObject, SoundNames.LIFT_ACTIVATION_SWITCH_DICT);
	    
		_gameObject.layer = 16;
	}

    private void handlePause(CustomEvent e)
    {
        _isPause = (bool)e.getDataAt(0);
    }

    private void removeListeners()
    {
        FTimer.destroyTimer(ref _updateTimer);
        removeThisGameObjectFromGridControlTarget();
    }

    /// <summary>
    /// Runs every frame from the timer made in handleOnMouseUpEvent. If the pointer is down again,
    /// it re-targets this switch, plays a sound, fires only when the player is within one tile, and
    /// then stops the timer in either case. Otherwise it waits until the player is within one tile,
    /// then fires, plays the switch sound and stops.
    /// </summary>
    public void updateAndCheckifConnectedDeviceShouldBeActivated()
    {
        if (_isPause)
        {
            return;
        }

        if (GameplayInput.MainInputPointer.down)
        {
            _gridControl.setFireOrWindTarget(null);
            assignThisGameObjectToGridControlTarget();
            _gridControl.soundControl.playSoundIncludingDelay(SoundParams.getDefaultWithSoundType("PlayerPositive"), GameGlobalVariables.Sounds.Random.CHANCE);

            if (determineDistanceToPlayerInTiles() < 2)
            {
                _liftActivatorLogic.activateLift();
                removeThisGameObjectFromGridControlTarget();
            }

            removeListeners();
            _updateTimer = null;
        }
        else
        {
            if (determineDistanceToPlayerInTiles() > 1)
            {
                return;
            }

            _gridControl.setFireOrWindTarget(null);
            _liftActivatorLogic.activateLift();
            _soundControl.playSound("ActivationSwitch");
            removeListeners();
            _updateTimer = null;
        }
    }

    /// <summary>
    /// Takes the larger of the x and z differences in tiles, so diagonal neighbours count as 1. For
    /// example, a player at x 5, z 8 and a switch at (4, 6) give max(1, 2) = 2.
    /// </summary>
    private int determineDistanceToPlayerInTiles()
    {
        Int3 playerPos = _gridControl.GetPlayerCachedTakenArea();
        Int2 myPos = _myPos;
        int dx = playerPos.x > myPos.x ? playerPos.x - myPos.x : myPos.x - playerPos.x;
        int dz = playerPos.z > myPos.y ? playerPos.z - myPos.y : myPos.y - playerPos.z;
        return dz > dx ? dz : dx;
    }

    /// <summary>
    /// Ignored while a menu is open or the game is paused.
    /// </summary>
    private void handleOnMouseEnterEvent(CustomEvent e)
    {
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
        {
            return;
        }

        if (_isPause)
        {
            return;
        }

        _gridControl.setTheHitPointToThisTile(_gameObject.transform.position.x, _gameObject.transform.position.z);
    }

    private void handleOnMouseExitEvent(CustomEvent e)
    {
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
        {
            return;
        }

        if (_isPause)
        {
            return;
        }

        if (_updateTimer == null) //if the button is holding down the handleOnMouseExitEvent would reset the automove to the activator
        {
            removeThisGameObjectFromGridControlTarget();
        }
    }

    private void handleOnMouseDownEvent(CustomEvent e)
    {
        // Marks this tile and targets the switch as soon as the pointer goes down.
        _gridControl.setTheHitPointToThisTile(_gameObject.transform.position.x, _gameObject.transform.position.z);
        assignThisGameObjectToGridControlTarget();
    }

    private void handleOnMouseUpEvent(CustomEvent e)
    {
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
        {
            return;
        }

        if (_isPause)
        {
            return;
        }

        _gridControl.autoMoveToObject(_gameObject);

        if (_updateTimer == null) //if the button is holding down the handleOnMouseExitEvent would reset the automove to the activator
        {
            // Repeated clicks never stack update timers, because a new one is made only while none
            // is held.
            _updateTimer = FTimer.createUpdateTimer(updateAndCheckifConnectedDeviceShouldBeActivated);
        }
    }

    /// <summary>
    /// Until this is called, activateLift does nothing, because LiftActivatorLogic returns while no
    /// lift is set.
    /// </summary>
    public void addLift(InteractiveLift pInteractiveLift)
    {
        _liftActivatorLogic.setInteractiveLift(pInteractiveLift);
    }
}
