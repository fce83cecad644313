using UnityEngine;

/// <summary>
/// Keeps the round's running stats in step while the level is played: it counts the time bonus
/// down (BONUS_DECREASE_VALUE lost per BONUS_TIME_UNIT seconds, never below zero) until the
/// level is won or the bonus is turned off, adds picked-up energy, and sounds the low-energy
/// alarm while the player's energy is under ENERGY_LOW_LEVEL_ALARM with no shield.
/// </summary>
public class GameStatsManager : MonoBehaviour
{
	private static GameStatsManager _instance;

	private bool _isCountingBonusTime = true;
	private float _bonusTimer;
	private bool _isEnergyLowAlarmOn;
	private bool _hasShield;

	public static GameStatsManager getInstance()
	{
		if (_instance == null)
		{
			_instance = FindObjectOfType<GameStatsManager>();
			if (_instance == null)
			{
				_instance = new GameObject("GameStatsManager").AddComponent<GameStatsManager>();
			}
		}
		return _instance;
	}

	// Sounds come from the player's sound object, which exists only once the player does.
	private static void play(string soundName, bool stop = false)
	{
		SoundControl sound = SoundControl.getInstance();
		if (sound != null)
		{
			sound.playSound(soundName, stop);
		}
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	void Update()
	{
		if (!_isCountingBonusTime || !GameGlobalVariables.LevelStats.BONUS_ENABLED || GameGlobalVariables.GAME_OVER)
		{
			return;
		}

		float unit = GameGlobalVariables.LevelStats.BONUS_TIME_UNIT;
		if (unit <= 0f)
		{
			return;
		}

		_bonusTimer += Time.deltaTime;
		while (_bonusTimer >= unit)
		{
			_bonusTimer -= unit;
			GameGlobalVariables.LevelStats.BONUS_SCORE = Mathf.Max(0f, GameGlobalVariables.LevelStats.BONUS_SCORE - GameGlobalVariables.LevelStats.BONUS_DECREASE_VALUE);
		}

		if (GameGlobalVariables.LevelStats.BONUS_SCORE <= 0f)
		{
			turnOffRedBarOnBonusTime();
		}
	}

	/// <summary>
	/// The level is won: the bonus left is kept as it is.
	/// </summary>
	public void stopCountingBonusTime()
	{
		_isCountingBonusTime = false;
	}

	/// <summary>
	/// The level gives no time bonus, or it has run out: the bonus stops counting down.
	/// </summary>
	public void turnOffRedBarOnBonusTime()
	{
		_isCountingBonusTime = false;
	}

	/// <summary>
	/// Adds picked-up energy, up to the player's maximum.
	/// </summary>
	public void AddEnergy(float amount)
	{
		GameGlobalVariables.LevelStats.ENERGY = Mathf.Min(GameGlobalVariables.LevelStats.MAX_ENERGY, GameGlobalVariables.LevelStats.ENERGY + amount);
		play("energyPickUp");
	}

	/// <summary>
	/// An enemy's hit landed on the player: with the shield up it is heard on the shield.
	/// </summary>
	public void onHIT()
	{
		if (_hasShield)
		{
			play("hitShield");
		}
	}

	/// <summary>
	/// Energy or shield changed: the low-energy alarm starts when energy drops under the alarm
	/// level with no shield, and stops once that is no longer so. Energy at 0 kills the player
	/// (the revive popup follows).
	/// </summary>
	public void updateInGameResources(bool hasShield, bool checkEnergyAlarm)
	{
		_hasShield = hasShield;
		if (!checkEnergyAlarm)
		{
			return;
		}

		if (GameGlobalVariables.LevelStats.playerHas0Energy() && !GameGlobalVariables.GAME_OVER)
		{
			PlayerAnimationControl.getInstance().kill();
		}

		bool low = !hasShield && GameGlobalVariables.LevelStats.ENERGY < GameGlobalVariables.LevelStats.ENERGY_LOW_LEVEL_ALARM && !GameGlobalVariables.LevelStats.playerHas0Energy();
		if (low != _isEnergyLowAlarmOn)
		{
			_isEnergyLowAlarmOn = low;
			play("energyLow", !low);
		}
	}

	/// <summary>
	/// The player's shield went up or down; with playSound the change is heard. When
	/// checkEnergyAlarm is set the low-energy alarm is brought up to date too.
	/// </summary>
	public void setTheShield(bool hasShield, bool playSound, bool checkEnergyAlarm)
	{
		bool changed = hasShield != _hasShield;
		_hasShield = hasShield;

		if (playSound && changed)
		{
			play(hasShield ? SoundNames.SOUND_SHIELD_ACTIVE : SoundNames.SOUND_SHIELD_DEACTIVE);
		}
		if (checkEnergyAlarm)
		{
			updateInGameResources(hasShield, true);
		}
	}

	/// <summary>
	/// After a revive the player has full shield again; the shield the player had before decides
	/// whether its return is heard.
	/// </summary>
	public void actionOnRevive(bool hadShieldBefore)
	{
		_isEnergyLowAlarmOn = false;
		play("energyLow", true);
		play("revive");
		if (!hadShieldBefore)
		{
			play(SoundNames.SOUND_SHIELD_ACTIVE);
		}
	}
}
