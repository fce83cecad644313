/*
 * Drives the player's legacy Animation component. Each on* handler picks a clip name through
 * MainSwitchController, sets its speed and wrap mode, and cross-fades to it. Most handlers then
 * record the group id in the static currentAnimState, publish the clip name to an
 * AnimationInfo.Player static and report the state to PlayerAnimationControl. playAnim maps a
 * group id to its handler. Several handlers read currentAnimState to return early, so a dying or
 * victory animation is not replaced by shooting, mine, web or weapon clips.
 */
using UnityEngine;
using FAssert;

public partial class PlayerAnimState
{
	/// <summary>
	/// Static, so it is shared by every instance; -1 means no state yet. The constructor resets it,
	/// so creating any instance forgets the state recorded so far.
	/// </summary>
	public static int currentAnimState = -1;
	
	protected Animation _playerAnim = null;
	protected MainSwitchController _mainSwitchController = null;
	protected PlayerAnimationControl _playerAnimationControl = null;
	public int		cachedAnimGroup = 0;
	public float	cachedSpeedAnim = 0f;
	public float	cachedFadeSpeed = 0f;

	protected PlayerAnimState(Animation pPlayerAnim, MainSwitchController pMainSwitchController)
	{
		currentAnimState = -1;
		_playerAnim = pPlayerAnim;
		_mainSwitchController = pMainSwitchController;
		_playerAnimationControl = PlayerAnimationControl.getInstance();
	}

	/// <summary>
	/// The base class never blocks the next animation.
	/// </summary>
	public virtual bool isReadyToPlayNextAnim() { return true; }
	public virtual void onRun(float speed)
	{
		// Once running, later calls return here, so a new speed takes effect only after another
		// state has been entered in between.
		if (currentAnimState == AnimationInfo.Player.RUN_FORWARD_ANIMATION)
			return;

		string	animRun = _mainSwitchController.getRandomAnim(AnimationInfo.Player.RUN_FORWARD_ANIMATION);
		_playerAnim[animRun].speed = speed;
		_playerAnim.CrossFade(animRun, AnimationInfo.Player.ANIMATION_FADE_SPEED);
		currentAnimState = AnimationInfo.Player.RUN_FORWARD_ANIMATION;
		AnimationInfo.Player.RUN = animRun;
		// The second argument is -1 for every handler except the beam shot, which passes its
		// variant index.
		_playerAnimationControl.setAnimState(currentAnimState, -1);
	}

	/// <summary>
	/// Has no guard, so each call picks a new idle clip and restarts the fade, even when the player
	/// is already idle.
	/// </summary>
	public virtual void onIdle()
	{
		string	animIdle = _mainSwitchController.getRandomAnim(AnimationInfo.Player.IDLE_ANIMATION);
		_playerAnim[animIdle].speed = 1.0f;
		_playerAnim.wrapMode	= WrapMode.Loop;
		_playerAnim.CrossFade(animIdle, AnimationInfo.Player.ANIMATION_FADE_SPEED);
		currentAnimState = AnimationInfo.Player.IDLE_ANIMATION;
		AnimationInfo.Player.IDLE = animIdle;
		_playerAnimationControl.setAnimState(currentAnimState, -1);
	}

	public virtual void onIdleTurn(int groupAnimation)
	{
		string animIdle;
		// Groups 0 to 3 select turn left, turn right, roll left and roll right; any other value
		// falls back to plain idle. playAnim only passes 0 or 1.
		switch (groupAnimation)
		{
			case 0:
				animIdle = _mainSwitchController.getRandomAnim(AnimationInfo.Player.IDLE_TURN_LEFT_ANIMATION);
				currentAnimState = AnimationInfo.Player.IDLE_TURN_LEFT_ANIMATION;
				break;
			case 1:
				animIdle = _mainSwitchController.getRandomAnim(AnimationInfo.Player.IDLE_TURN_RIGHT_ANIMATION);
				currentAnimState = AnimationInfo.Player.IDLE_TURN_RIGHT_ANIMATION;
				break;
			case 2:
				animIdle = _mainSwitchController.getRandomAnim(AnimationInfo.Player.IDLE_ROLL_LEFT_ANIMATION);
				currentAnimState = AnimationInfo.Player.IDLE_ROLL_LEFT_ANIMATION;
				break;
			case 3:
				animIdle = _mainSwitchController.getRandomAnim(AnimationInfo.Player.IDLE_ROLL_RIGHT_ANIMATION);
				currentAnimState = AnimationInfo.Player.IDLE_ROLL_RIGHT_ANIMATION;
				break;
			default:
				animIdle = _mainSwitchController.getRandomAnim(AnimationInfo.Player.IDLE_ANIMATION);
				currentAnimState = AnimationInfo.Player.IDLE_ANIMATION;
				break;
		}

		// currentAnimState is already set before this block. If any step inside throws, the catch
		// discards the exception and the state keeps the new group.
		try
		{
			_playerAnim[animIdle].speed = 1.0f;
			_playerAnim.wrapMode = WrapMode.Loop;
			_playerAnim.CrossFade(animIdle, AnimationInfo.Player.ANIMATION_FADE_SPEED);
			AnimationInfo.Player.IDLE = animIdle;
			_playerAnimationControl.setAnimState(currentAnimState, -1);
		}
		catch{}
	}

	public virtual void onGettingStun()
	{
		onIdle();
	}

	public virtual void onGettingHitByFireball()
	{
	}

	public virtual void onGettingHitByBeam()
	{
	}

	public virtual void onDropMine()
	{
		// Variant 0 is fetched before the guard because the guard checks whether that clip is
		// already enabled; this keeps a drop in progress from restarting.
		string animIdle = _mainSwitchController.getSpecificAnim(AnimationInfo.Player.DROP_MINE_ANIMATION, 0);
		if(currentAnimState == AnimationInfo.Player.DIES_ANIMATION 
		   || currentAnimState == AnimationInfo.Player.VICTORY_ANIMATION
		   || _playerAnim[animIdle].enabled == true)
			return;

		// Plays at 3.5 times speed with a short 0.1 second fade.
		_playerAnim[animIdle].speed = 3.5f;
		_playerAnim[animIdle].wrapMode = WrapMode.Default;
		_playerAnim.CrossFade(animIdle, 0.1f);
		currentAnimState = AnimationInfo.Player.DROP_MINE_ANIMATION;
		AnimationInfo.Player.DROP_MINE = animIdle;
		_playerAnimationControl.setAnimState(currentAnimState, -1);
	}

	public virtual void onShoot(bool isBeam = true, float animSpeedFactor = 1f, AnimationInfo.Player.ShootAnimationType shootAnimType = AnimationInfo.Player.ShootAnimationType.SHOOT_FIRE)
	{
		if(currentAnimState == AnimationInfo.Player.DIES_ANIMATION 
		   || currentAnimState == AnimationInfo.Player.VICTORY_ANIMATION)
			return;

		if(isBeam)
		{
			if(currentAnimState == AnimationInfo.Player.SHOOT_BEAM_ANIMATION)
				return;

			// A one-shot timer fires after the fade time. Its handler turns the fire renderer on
			// only if the beam state is still current, so it stays off if another animation took
			// over during the fade.
			FTimer.createTimer(AnimationInfo.Player.ANIMATION_FADE_SPEED, null, false, -1f, null, false)
			   .addEventListener("e_timer_complete", turnOnWindRendererAfterDelay);
			
			int random	= Random.Range(0, 1);
			// Two consecutive variants are used: the first plays once at triple speed, and the
			// second is queued as a loop with a 3 second fade.
			string animIdle 	= _mainSwitchController.getSpecificAnim(AnimationInfo.Player.SHOOT_BEAM_ANIMATION, random);
			string animIdle2 	= _mainSwitchController.getSpecificAnim(AnimationInfo.Player.SHOOT_BEAM_ANIMATION, random+1);
			_playerAnim[animIdle].speed = animSpeedFactor*3.0f;
			_playerAnim[animIdle].wrapMode = WrapMode.Once;
			_playerAnim[animIdle2].wrapMode = WrapMode.Loop;
			_playerAnim.CrossFade(animIdle, AnimationInfo.Player.ANIMATION_FADE_SPEED);
			_playerAnim.CrossFadeQueued(animIdle2, 3.0f);
			currentAnimState = AnimationInfo.Player.SHOOT_BEAM_ANIMATION;
			AnimationInfo.Player.SHOOT = animIdle;
			_playerAnimationControl.setAnimState(currentAnimState, random);
		}
		else
		{
			// The fireball clip plays at twice the factor, so a factor of 1.5 gives speed 3.0.
			string animIdle 	= _mainSwitchController.getRandomShootFireballAnim(shootAnimType);
			_playerAnim[animIdle].speed = animSpeedFactor*2.0f;
			_playerAnim[animIdle].wrapMode = WrapMode.Once;
			// Stop halts every playing clip before the fade, so the shot starts without blending
			// from the previous clip.
			_playerAnim.Stop();
			_playerAnim.CrossFade(animIdle);
			string animIdle2 = _mainSwitchController.getRandomAnim(AnimationInfo.Player.IDLE_ANIMATION);
			// CompleteOthers lets the queued idle begin only after the shot has finished.
			_playerAnim.CrossFadeQueued(animIdle2, 0.5f, QueueMode.CompleteOthers);

			// The name published to SHOOT is drawn separately from the generic fireball group, so
			// it need not be the clip that actually plays.
			string animIdle3 	= _mainSwitchController.getRandomAnim(AnimationInfo.Player.SHOOT_FIREBALL_ANIMATION);
			AnimationInfo.Player.SHOOT = animIdle3;
			currentAnimState = AnimationInfo.Player.SHOOT_FIREBALL_ANIMATION;
			_playerAnimationControl.setAnimState(currentAnimState, -1);
		}
	}

	/// <summary>
	/// Handler for the timer created in the beam branch of onShoot.
	/// </summary>
	private void turnOnWindRendererAfterDelay(CustomEvent e)
	{
		if(currentAnimState == AnimationInfo.Player.SHOOT_BEAM_ANIMATION)
			BulletMaker.getInstance().turnOnFireRenderer(true);
	}

	public virtual void onThrowingObjectOff(AnimationInfo.Player.ThrowObjectOffType throwObjectOffType, float animSpeedFactor = 1.0f)
	{
		string animIdle 	= _mainSwitchController.getRandomAnim(AnimationInfo.Player.IDLE_ANIMATION);
		string animThrowOff = _mainSwitchController.getSpecificThrowObjectOffAnim(throwObjectOffType);
		_playerAnim[animThrowOff].speed = animSpeedFactor;
		_playerAnim.CrossFade(animThrowOff, AnimationInfo.Player.ANIMATION_FADE_SPEED_FOR_TRANSPARENTS);
		// PlayNow starts the idle fade at once instead of waiting for the throw clip to end.
		_playerAnim.CrossFadeQueued(animIdle, 0.7f, QueueMode.PlayNow);
		currentAnimState = AnimationInfo.Player.IDLE_ANIMATION;
		// The state and the idle timestamp become idle right away, even while the throw clip is
		// still fading in.
		PlayerAnimIdle.LAST_TIME_IDLE = Time.time;
		_playerAnimationControl.setAnimState(currentAnimState, -1);
	}

	public virtual void onVictoryAlt()
	{
		// The first call plays victory variant 0 with variant 1 queued after it. While the state
		// is already victory, each later call plays variant 2 and then a random idle, and
		// currentAnimState stays victory.
		if(currentAnimState != AnimationInfo.Player.VICTORY_ANIMATION)
		{
			string animIdle 	= _mainSwitchController.getSpecificAnim(AnimationInfo.Player.VICTORY_ANIMATION, 0);
			string animIdle2 	= _mainSwitchController.getSpecificAnim(AnimationInfo.Player.VICTORY_ANIMATION, 1);
			// Sets the wrap mode on the whole component, and also on each of the two clips.
			_playerAnim.wrapMode = WrapMode.Once;
			_playerAnim[animIdle].speed = 1.0f;
			_playerAnim[animIdle].wrapMode = WrapMode.Once;
			_playerAnim[animIdle2].wrapMode = WrapMode.Once;
			_playerAnim.CrossFade(animIdle, AnimationInfo.Player.ANIMATION_FADE_SPEED);
			_playerAnim.CrossFadeQueued(animIdle2, AnimationInfo.Player.ANIMATION_FADE_SPEED_FOR_TRANSPARENTS, QueueMode.CompleteOthers);
			currentAnimState = AnimationInfo.Player.VICTORY_ANIMATION;
			AnimationInfo.Player.VICTORY = animIdle;
		}
		else
		{
			string animIdle 	= _mainSwitchController.getRandomAnim(AnimationInfo.Player.IDLE_ANIMATION);
			string animIdle2 	= _mainSwitchController.getSpecificAnim(AnimationInfo.Player.VICTORY_ANIMATION, 2);
			_playerAnim[animIdle2].wrapMode = WrapMode.Once;
			_playerAnim.CrossFade(animIdle2, AnimationInfo.Player.ANIMATION_FADE_SPEED_FOR_TRANSPARENTS);
			_playerAnim.CrossFadeQueued(animIdle, AnimationInfo.Player.ANIMATION_FADE_SPEED_FOR_TRANSPARENTS, QueueMode.CompleteOthers);
		}
	}

	public virtual void onVictory()
	{
		Assert.isTrue(false);

		// playAnim sends the victory group to onVictoryAlt, not here.
		if(currentAnimState == AnimationInfo.Player.VICTORY_ANIMATION)
			return;

		string animVictory = _mainSwitchController.getRandomAnim(AnimationInfo.Player.VICTORY_ANIMATION);
		_playerAnim[animVictory].speed = 1.0f;
		_playerAnim[animVictory].wrapMode = WrapMode.Once;
		_playerAnim.Stop();
		_playerAnim.CrossFade(animVictory, AnimationInfo.Player.ANIMATION_FADE_SPEED);
		currentAnimState = AnimationInfo.Player.VICTORY_ANIMATION;
		AnimationInfo.Player.VICTORY = animVictory;
	}
	
	public virtual void onDie()
	{
		// Guards only against repeating death, so it can replace a victory animation.
		if(currentAnimState == AnimationInfo.Player.DIES_ANIMATION)
			return;

		string animDie = _mainSwitchController.getRandomAnim(AnimationInfo.Player.DIES_ANIMATION);
		_playerAnim[animDie].speed = 1.0f;
		_playerAnim[animDie].wrapMode = WrapMode.Once;
		_playerAnim.Stop();
		_playerAnim.CrossFade(animDie, AnimationInfo.Player.ANIMATION_FADE_SPEED);
		currentAnimState = AnimationInfo.Player.DIES_ANIMATION;
		AnimationInfo.Player.DIES = animDie;
	}
		
	/// <summary>
	/// Loops at 1.5 times speed until another handler changes the clip. It neither publishes a clip
	/// name nor calls setAnimState.
	/// </summary>
	public virtual void onBeingCaughtInWeb()
	{
		if(currentAnimState == AnimationInfo.Player.DIES_ANIMATION || currentAnimState == AnimationInfo.Player.VICTORY_ANIMATION)
			return;

		string animDie = _mainSwitchController.getRandomAnim(AnimationInfo.Player.CAUGHT_IN_WEB_ANIMATION);
		_playerAnim[animDie].speed = 1.5f;
		_playerAnim[animDie].wrapMode = WrapMode.Loop; 
		_playerAnim.CrossFade(animDie, AnimationInfo.Player.ANIMATION_FADE_SPEED);
		currentAnimState = AnimationInfo.Player.CAUGHT_IN_WEB_ANIMATION;
	}
		
	/// <summary>
	/// Leaves currentAnimState as it was, so the swap clip plays over whatever state is recorded.
	/// </summary>
	public virtual void onChangeWeapon()
	{
		if(currentAnimState == AnimationInfo.Player.DIES_ANIMATION
		   || currentAnimState == AnimationInfo.Player.VICTORY_ANIMATION)
			return;

		string animChangeWeapon = _mainSwitchController.getRandomAnim(AnimationInfo.Player.CHANGE_WEAPON_ANIMATION);
		_playerAnim[animChangeWeapon].speed = 1.0f;
		_playerAnim.CrossFade(animChangeWeapon, AnimationInfo.Player.ANIMATION_FADE_SPEED);
		AnimationInfo.Player.CHANGE_WEAPON = animChangeWeapon;
	}

	/// <summary>
	/// Groups without a case, such as the idle roll groups, are ignored. pSpeedAnim reaches only
	/// the run, fireball and throw handlers. The beam case calls onShoot with its defaults, so its
	/// speed factor is always 1.
	/// </summary>
	public void playAnim(int pAnimGroup, float pSpeedAnim, float pFadeSpeed, AnimationInfo.Player.ShootAnimationType shootAnimType = AnimationInfo.Player.ShootAnimationType.SHOOT_FIRE, AnimationInfo.Player.ThrowObjectOffType throwObjectOffType = AnimationInfo.Player.ThrowObjectOffType.NONE)
	{
		switch(pAnimGroup)
		{
			case AnimationInfo.Player.RUN_FORWARD_ANIMATION:
				onRun(pSpeedAnim);
				break;
			case AnimationInfo.Player.DIES_ANIMATION:
				onDie();
				break;
			case AnimationInfo.Player.CHANGE_WEAPON_ANIMATION:
				onChangeWeapon();
				break;
			case AnimationInfo.Player.DROP_MINE_ANIMATION:
				onDropMine();
				break;
			case AnimationInfo.Player.HIT_BY_BEAM_ANIMATION:
				onGettingHitByBeam();
				break;
			case AnimationInfo.Player.HIT_BY_FIREBALL_ANIMATION:
				onGettingHitByFireball();
				break;
			case AnimationInfo.Player.IDLE_ANIMATION:
				onIdle();
				break;
			case AnimationInfo.Player.SHOOT_BEAM_ANIMATION:
				onShoot();
				break;
			case AnimationInfo.Player.SHOOT_FIREBALL_ANIMATION:
				onShoot(false, pSpeedAnim, shootAnimType);
				break;
			case AnimationInfo.Player.VICTORY_ANIMATION:
				onVictoryAlt();
				break;
			case AnimationInfo.Player.IDLE_TURN_LEFT_ANIMATION:
				onIdleTurn(0);
				break;
			case AnimationInfo.Player.IDLE_TURN_RIGHT_ANIMATION:
				onIdleTurn(1);
				break;
			case AnimationInfo.Player.THROW_OBJECT_OFF_ANIMATION:
				onThrowingObjectOff(throwObjectOffType, pSpeedAnim);
				break;
			case AnimationInfo.Player.CAUGHT_IN_WEB_ANIMATION:
				onBeingCaughtInWeb();
				break;
		}
	}
}
