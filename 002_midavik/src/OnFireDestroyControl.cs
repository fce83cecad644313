/*
 * Destructible object whose _health counts damage taken, rising until it reaches maxHealth. Each
 * hit is trimmed to the amount still left and sent to the health text as progress. The hit that
 * reaches the maximum marks the object killed, records statistics, calls the destroy control's
 * kill with that hit's delay and dispatches ON_KILL_EVENT. Pressing on the object makes it the
 * fire target and starts an update timer that runs until the pointer is released.
 */
using UnityEngine;

public class OnFireDestroyControl : GameElement
{
	public const string ON_KILL_EVENT = "on_kill_event";

	private bool _hitByReflectedFire;
	private IDestroyObjectControl _destoryObjectControl;
	private FTimer _ftimer;

	private void Awake()
	{
		maxHealth = GamePlay.GameElements.ONFIRE_OBJECTS_HEALTH;
		initBase(false, false, false);
	}

	private void Start()
	{
		_counterOnHealthBar = GamePlay.GameElements.ONFIRE_OBJECTS_HEALTH;
		// setDestroyObjectControl may supply the control before Start; otherwise it is read from
		// this GameObject.
		if (_destoryObjectControl == null)
		{
			_destoryObjectControl = gameObject.GetComponent<IDestroyObjectControl>();
		}
	}

	public void setDestroyObjectControl(IDestroyObjectControl pDestroyObjectControl)
	{
		_destoryObjectControl = pDestroyObjectControl;
	}

	public void setOutlineControl(OutlineObjectControl pOutlineControl)
	{
	}

	public void setTheHealthAndScoreAdd()
	{
		// Only these two IDs get their own health, score and health bar; any other ID keeps the
		// health set in Awake.
		switch (myID)
		{
			case 683:
			{
				maxHealth = GamePlay.Enemy.ENERGY_KNOT_03_MAX_HEALTH;
				
				scoreForThisElement = GamePlay.Score.SCORE_ON_ENERGY_KNOT_03_KILLED_ADDVALUE;
				
				addsToScore = true;
				
				inithealthBar();
				break;
			}
			case 682:
			{
				maxHealth = GamePlay.Enemy.ROBOT03_DUMMY_MAX_HEALTH;
				
				scoreForThisElement = GamePlay.Score.SCORE_ON_ROBOT03_DUMMY;
				
				addsToScore = true;
				
				inithealthBar();
				break;
			}
		}
	}

	private void fUpdate()
	{
		// The timer ends once the press is no longer on this object or the pointer is released;
		// until then the off-screen release handling runs every frame.
		if (!_ifMouseDownOnMe)
		{
			FTimer.destroyTimer(ref _ftimer);
			return;
		}
		OnMouseUpOutsideOffScreen();
		if(GameplayInput.MainInputPointer.up)
		{
			FTimer.destroyTimer(ref _ftimer);
		}
	}

	private void OnDestroy()
	{
		try
		{
			if (_ftimer != null)
			{
				FTimer.destroyTimer(ref _ftimer);
			}
		}
		catch(System.Exception e)
		{
			Debug.Log("e.Message: " + e.Message);
		}
	}

	public override void OnMouseDown()
	{
		if (!GameGlobalVariables.MAY_PLAY)
		{
			return;
		}
		if (GameGlobalVariables.IS_IN_DRAG_MODE &&
		    !GameGlobalVariables.PLAYER_IS_THROWING_OBJECT_OFF)
		{
			return;
		}

		if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
		{
			return;
		}

		// Repeated presses reuse the running timer instead of starting a second one.
		if(_ftimer == null)
		{
			_ftimer = FTimer.createUpdateTimer(fUpdate);
		}
		_playerBulletMaker.setTheTargetForFire(_myTransform);
		_ifMouseDownOnMe = true;
	}

	public override void OnMouseUp()
	{
		if (!GameGlobalVariables.MAY_PLAY)
		{
			return;
		}

		if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
		{
			return;
		}
	}

	public void switchIAmHitByReflectedFire(MirrorControl.HitByMirrorFireMessageStruct hitByMirrorFireMessageStructValue)
	{
		_hitByReflectedFire = hitByMirrorFireMessageStructValue.isHit;
	}

	public int getId()
	{
		// Returns -1 when either the component or its interactiveObject is missing.
		if (_mbInteractiveObject == null)
		{
			return -1;
		}

		if (_mbInteractiveObject.interactiveObject == null)
		{
			return -1;
		}

		return _mbInteractiveObject.interactiveObject.getId();
	}

	public void decreaseHealth(GameElement.DecreaseHealthObject decreaseHealthObject)
	{
		if(getId() == 1234)
		{
			return;
		}
		//if its flying, he is not destroyable
		if(gameObject.GetComponent<iTween>() != null)
		{
			return;
		}

		if (decreaseHealthObject.normalPower == 0)
		{
			return;
		}

		// Objects already at maxHealth ignore any further hits.
		if (_health >= maxHealth)
		{
			return;
		}

		// Example: with _health 80, maxHealth 100 and power 30, the power is trimmed to 20, so
		// _health ends at exactly 100.
		if(_health + decreaseHealthObject.normalPower > maxHealth)
		{
			decreaseHealthObject.normalPower -= _health + decreaseHealthObject.normalPower - maxHealth;
		}
		_health += decreaseHealthObject.normalPower;
		if (_health >= maxHealth)
		{
			_health = maxHealth;
		}
		int num = (int) _health;
		// A total at or below 0 is stored as 0.
		if (num <= 0)
		{
			_health = 0f;
		}
		if (_textControl != null)
		{
			// The text receives the damage taken so far and the maximum; changeHpProgress turns
			// these into remaining health.
			_textControl.changeHpProgress(num, (int) maxHealth, decreaseHealthObject.skillType == DecreaseHealthType.DRAIN);
		}
		// Runs once, on the hit that reaches max, and kill gets the hit's delay.
		if (_health >= maxHealth)
		{
			killed = true;
			
			if(_hitByReflectedFire)
			{
				JSCallControl.statistics.mirrorStatistics.objects++;
			}

			JSCallControl.statistics.environmentStatistics.wooden_box++;
			
			if (_destoryObjectControl != null)
			{
				_destoryObjectControl.kill(decreaseHealthObject.delayIfKillAppears);
			}
			dispatchEvent(ON_KILL_EVENT);
		}
	}
}
