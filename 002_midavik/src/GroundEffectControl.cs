/*
 * Base for timed ground effects on a grid tile. initBase sets the expiry time and subscribes to
 * pause events. Update freezes the remaining time during pause or game over, and passes subclasses
 * a progress value through updateEffect. When that returns true, it damages whatever
 * _gameObjectAbove holds, sending the player through damageUpPlayer and other objects a
 * decreaseHealth message.
 */
using System.Collections;
using UnityEngine;

public class GroundEffectControl : FMonoBehaviour
{
	public void initBase(Int2 pPos, int pGroundLevel, GamePlay.ExplosiveSettings.ExplosiveInternalSettings pSettings)
	{
		this._scaleUpIsDone = false;
		this._duration = pSettings.lifetime;
		this._bulletMaker = BulletMaker.getInstance();
		// Absolute expiry time. Update pushes it forward while paused so the remaining time is
		// preserved.
		this._lifeTime = Time.time + this._duration;
		this._settings = pSettings;
		this._myPos = pPos;
		this._groundLevel = LevelGridControl.getInstance().getGroundLevel(pGroundLevel);
		this._decreaseHelthObject = default(GameElement.DecreaseHealthObject);
		ContextPausingManager.getInstance().addEventListener("pause_event", new FMonoBehaviour.EventFunc(this.handleGroundEffectPause));
		// Picks up a pause already in effect, since the listener only sees later pause events.
		this.pauseIfNeeded();
	}

	private void handleGroundEffectPause(CustomEvent e)
	{
		this._isPause = (bool)e.getDataAt(0);
		this.handleCustomPause();
	}

	private void pauseIfNeeded()
	{
		bool isPause = ContextPausingManager.getInstance().isPause;
		this._isPause = isPause;
	}

	/// <summary>
	/// Grows the scale by a factor of 1 + 10·dt per frame until the truncated x reaches
	/// _finalScale.x, then snaps to exactly (2, 2, 2).
	/// </summary>
	private IEnumerator scaleTo()
	{
		while ((float)((int)base.transform.localScale.x) < this._finalScale.x)
		{
			yield return null;
			base.transform.localScale += base.transform.localScale * Time.deltaTime * this._scaleFactor;
		}
		base.transform.localScale = this._finalScale;
		this._scaleUpIsDone = true;
		yield break;
	}

	protected virtual void onPlayerDeath()
	{
	}

	/// <summary>
	/// Receives the fraction of lifetime remaining. Returning true asks Update to apply damage this
	/// frame, and the base version never does.
	/// </summary>
	protected virtual bool updateEffect(float pProgress)
	{
		return false;
	}

	protected virtual void handleCustomPause()
	{
	}

	protected virtual void cleanAndDestroy()
	{
		ContextPausingManager.getInstance().removeEventListener("pause_event", new FMonoBehaviour.EventFunc(this.handleGroundEffectPause));
		this.removeSelf();
	}

	private void Update()
	{
		if (this._lifeTime < Time.time)
		{
			this.cleanAndDestroy();
			return;
		}
		if (GameGlobalVariables.GAME_OVER)
		{
			// Adding the frame time keeps the remaining lifetime constant, so the effect does not
			// expire during game over.
			this._lifeTime += Time.deltaTime;
			return;
		}
		if (this._isPause)
		{
			this._lifeTime += Time.deltaTime;
			return;
		}
		if (this._groundLevel == null)
		{
			return;
		}
		// Runs from 1 down to 0. For example, with a 4 s duration and 1 s elapsed it is 0.75.
		float progress = (this._lifeTime - Time.time) / this._duration;
		if (!this.updateEffect(progress))
		{
			return;
		}
		if (this._gameObjectAbove == null)
		{
			return;
		}
		// Objects on layer 27 are never damaged.
		if (this._gameObjectAbove.layer == 27)
		{
			return;
		}
		if (this._gameObjectAbove.name == "Player")
		{
			this.damageUpPlayer();
		}
		else
		{
			this._gameObjectAbove.SendMessage("decreaseHealth", this._decreaseHelthObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	protected void damageUpPlayer()
	{
		// Skipped when energy already rounds to zero, or when the effect carries no positive
		// power.
		if (Mathf.RoundToInt(GameGlobalVariables.LevelStats.ENERGY) == 0)
		{
			return;
		}
		if (this._decreaseHelthObject.normalPower <= 0f)
		{
			return;
		}
		this._bulletMaker.lockFloatingHp(true);
		// Damage is scaled by FRIENDLY_FIRE, and the floating HP display is locked for the
		// duration of the call.
		if (GameGlobalVariables.LevelStats.TakeDamage(this._decreaseHelthObject.normalPower * GamePlay.Player.FRIENDLY_FIRE, false, false, true))
		{
			this.onPlayerDeath();
		}
		this._bulletMaker.lockFloatingHp(false);
		// Energy info is shown at most once per 0.7 s burst of hits, and not on the first hit
		// because the timestamp starts at -1. Within a burst it is shown only when energy has just
		// rounded to zero.
		if (Time.time - this._lastPlayerLossOfEnergy > 0.7f)
		{
			if (this._lastPlayerLossOfEnergy > 0f)
			{
				this._bulletMaker.checkAndShowEnergyInfo(true, false);
			}
			this._lastPlayerLossOfEnergy = Time.time;
		}
		else if (Mathf.RoundToInt(GameGlobalVariables.LevelStats.ENERGY) == 0)
		{
			this._bulletMaker.checkAndShowEnergyInfo(true, false);
		}
	}

	protected Int2 _myPos;

	protected GroundLevel _groundLevel;

	protected GameObject _gameObjectAbove;

	protected GameElement.DecreaseHealthObject _decreaseHelthObject;

	protected GamePlay.ExplosiveSettings.ExplosiveInternalSettings _settings;

	protected float _lifeTime;

	protected bool _isPause;

	protected BulletMaker _bulletMaker;

	protected float _duration;

	protected bool _scaleUpIsDone;

	protected float _lastPlayerLossOfEnergy = -1f;

	protected float _scaleFactor = 10f;

	protected Vector3 _finalScale = new Vector3(2f, 2f, 2f);
}
