/*
 * Controls weapon-mode buttons: each button toggles its weapon mode as the active one and shows a
 * cooldown overlay. A static dictionary keyed by WeaponModes holds every enabled button. Buttons
 * join it in OnEnable and leave it in OnDisable, so the static methods can pass cooldown length,
 * on/off state and progress to all buttons of one mode. Pressing an inactive button sets
 * GameGlobalVariables.WEAPON_MODE and marks buttons of every other mode inactive, while pressing
 * the active one falls back to CRYSTAL. A button's enabled state combines cooldown, an outside
 * enable flag and weapon availability, and it is recomputed when any of these change or the global
 * active-weapon event fires.
 */
using Garravel.NGUI;
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIButtonMultiState))]
public class WeaponButtonController : MonoBehaviour
{
	private const int STATE_NORMAL = 0;
	private const int STATE_ACTIVE = 1;
	/// <summary>
	/// One mode can have several buttons. A mode's entry stays as an empty list after all its
	/// buttons are disabled.
	/// </summary>
	private static readonly Dictionary<WeaponModes, List<WeaponButtonController>> weaponModeToElementButtonController = new Dictionary<WeaponModes, List<WeaponButtonController>>();

	public WeaponModes weaponMode;
	public string shortkey;
	public UISprite cooldownSprite;
	public UILabel cooldownValueLabel;
	public int cooldownValueDecimalPlaces;
	public AudioClip activateSound;

	private UIButtonMultiState button;
	private float cooldownLength;
	private float cooldownValueRoundFactor;
	private bool isCooldown;
	private bool isActive;
	/// <summary>
	/// The outside enable flag written through isEnabled, which defaults to true.
	/// </summary>
	private bool shouldBeEnabled = true;

	#region public static stuff
	/// <summary>
	/// Will setup all weapon buttons with proper mode
	/// </summary>
	/// <param name="weaponMode">Weapon mode.</param>
	/// <param name="cooldownTime">Cooldown length.</param>
	public static void SetupCooldwon(WeaponModes weaponMode, float cooldownTime)
	{
		List<WeaponButtonController> buttons;
		// Modes with no registered buttons are ignored.
		if (weaponModeToElementButtonController.TryGetValue(weaponMode, out buttons))
		{
			for (int i = 0, count = buttons.Count; i < count; i++)
			{
				buttons[i].SetupCooldown(cooldownTime);
			}
		}
	}

	public static void SetCooldownEnabled(WeaponModes weaponMode, bool enabled)
	{
		List<WeaponButtonController> buttons;
		if (weaponModeToElementButtonController.TryGetValue(weaponMode, out buttons))
		{
			for (int i = 0, count = buttons.Count; i < count; i++)
			{
				buttons[i].SetCooldownEnabled(enabled);
			}
		}
	}

	/// <summary>
	/// Progress is expected from 0 to 1; each button clamps it in UpdateCooldown.
	/// </summary>
	public static void UpdateCooldown(WeaponModes weaponMode, float progress)
	{
		List<WeaponButtonController> buttons;
		if (weaponModeToElementButtonController.TryGetValue(weaponMode, out buttons))
		{
			for (int i = 0, count = buttons.Count; i < count; i++)
			{
				buttons[i].UpdateCooldown(progress);
			}
		}
	}
	#endregion

	public bool isEnabled
	{
		get
		{
			// The getter combines the button's state with the flag. The setter recomputes the
			// button from cooldown, the flag and availability.
			return button.isEnabled && shouldBeEnabled;
		}
		set
		{
			shouldBeEnabled = value;
			button.isEnabled = !isCooldown && shouldBeEnabled && isAvailable;
		}
	}

	public bool isAvailable
	{
		get
		{
			return GameGlobalVariables.ActiveWeapons.isWeaponAvailable(weaponMode);
		}
	}

	private bool CooldownVisible
	{
		set
		{
			cooldownSprite.gameObject.SetActive(value);
			cooldownValueLabel.gameObject.SetActive(value);
		}
	}

	private void Awake()
	{
		button = GetComponent<UIButtonMultiState>();
		// The factor is 10 raised to the number of decimal places, with negative values treated as
		// 0; one decimal place gives 10.
		cooldownValueRoundFactor = Mathf.Pow(10, Math.Max(0, cooldownValueDecimalPlaces));
	}

	private void Start()
	{
		InternalRefreshUI();
	}

	private void OnEnable()
	{
		List<WeaponButtonController> weaponButtonsForWeaponMode;
		if (!weaponModeToElementButtonController.TryGetValue(weaponMode, out weaponButtonsForWeaponMode))
		{
			weaponModeToElementButtonController.Add(weaponMode, weaponButtonsForWeaponMode = new List<WeaponButtonController>());
		}
		weaponButtonsForWeaponMode.Add(this);
		InternalRefreshUI();
		GameGlobalEventDispatcher dispatcher = GameGlobalEventDispatcher.Instance;
		dispatcher.addEventListener("activeWeaponGlobalWasChanged", OnActiveWeaponGlobalChange);
	}

	private void OnDisable()
	{
		// OnEnable always adds this mode's entry first, so the indexer finds it.
		List<WeaponButtonController> weaponButtonsForWeaponMode = weaponModeToElementButtonController[weaponMode];
		weaponButtonsForWeaponMode.Remove(this);
		GameGlobalEventDispatcher dispatcher = GameGlobalEventDispatcher.Instance;
		if (dispatcher != null)
		{
			dispatcher.removeEventListener("activeWeaponGlobalWasChanged", OnActiveWeaponGlobalChange);
		}
	}

	private void OnPress(bool isDown)
	{
		// Toggles on press-down only, so the release is ignored.
		if (isDown)
		{
			if (isActive)
			{
				MarkInactive();
			}
			else
			{
				MarkActive();
			}
		}
	}

	private void MarkActive()
	{
		// Activation is refused while firing, before the prepare popup, while the game is stopped
		// or over, or while any menu is open.
		if (GameGlobalVariables.PLAYER_IS_FIRING || !GameGlobalVariables.AFTER_PREPARE_POPUP ||
			GameGlobalVariables.STOP_THE_GAME || GameGlobalVariables.GAME_OVER || GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
		{
			return;
		}
		if (!isActive)
		{
			isActive = true;
			button.StateSetIndex = STATE_ACTIVE;
			JSCallControl.statistics.gameRelatedStatistics.weapon_switch++;
			GameGlobalVariables.WEAPON_MODE = weaponMode;
			GridControl.getInstance().soundControl.playSoundIncludingDelay(SoundParams.getDefaultWithSoundType(SoundNames.parseWeaponTypeToSoundName(weaponMode)), GameGlobalVariables.Sounds.Random.CHANCE);
			showElementalAttackGlow(true);
			NGUITools.PlaySound(activateSound);
			// Buttons of other modes are only reset visually, because WEAPON_MODE has just been
			// set by this button.
			foreach (var set in weaponModeToElementButtonController)
			{
				if (set.Key != weaponMode)
				{
					var weaponButtons = set.Value;
					for (int i = 0, count = weaponButtons.Count; i < count; i++)
					{
						weaponButtons[i].InternalMarkInactive();
					}
				}
			}
		}
	}

	private void MarkInactive()
	{
		if (isActive)
		{
			InternalMarkInactive();
			JSCallControl.statistics.gameRelatedStatistics.weapon_switch++;
			// Deactivating the current weapon falls back to CRYSTAL mode.
			GameGlobalVariables.WEAPON_MODE = WeaponModes.CRYSTAL;
			showElementalAttackGlow(false);
		}
	}

	private void showElementalAttackGlow(bool pShow)
	{
		PlayerAnimationControl lPLAC = PlayerAnimationControl.getInstance();
		if (lPLAC != null)
		{
			lPLAC.showElementalAttackGlowUnderPlayer(weaponMode, pShow);
		}
	}

	/// <summary>
	/// Resets only the button's look and isActive; the global weapon mode and the glow are left as
	/// they are.
	/// </summary>
	private void InternalMarkInactive()
	{
		if (isActive)
		{
			isActive = false;
			button.StateSetIndex = STATE_NORMAL;
		}
	}

	private void SetupCooldown(float cooldownTime)
	{
		cooldownLength = cooldownTime;
	}

	private void SetCooldownEnabled(bool enabled)
	{
		// Acts only on a change. Entering cooldown disables the button, shows a full overlay and
		// deactivates the weapon if it is active. Leaving cooldown hides the overlay and
		// re-enables the button if allowed.
		if (isCooldown != enabled)
		{
			isCooldown = enabled;
			button.isEnabled = !isCooldown && shouldBeEnabled && isAvailable;
			CooldownVisible = isCooldown;
			cooldownSprite.fillAmount = 1;
			if (isActive)
			{
				MarkInactive();
			}
		}
	}

	private void UpdateCooldown(float progress)
	{
		// At progress 0 the overlay is full. The label shows the remaining seconds rounded up to
		// the configured decimals; for example, length 5, progress 0.33 and one decimal give 3.35
		// × 10 = 33.5, which rounds up to 34 and shows 3.4.
		float cooldownFill = 1 - Mathf.Clamp01(progress);
		cooldownSprite.fillAmount = cooldownFill;
		cooldownValueLabel.text = (Mathf.Ceil(cooldownFill * cooldownLength * cooldownValueRoundFactor) / cooldownValueRoundFactor).ToString();
	}

	private void InternalRefreshUI()
	{
		button.isEnabled = !isCooldown && shouldBeEnabled && isAvailable;
		// The visual state follows the global WEAPON_MODE, and isActive is not changed here.
		button.StateSetIndex = GameGlobalVariables.WEAPON_MODE == weaponMode ? STATE_ACTIVE : STATE_NORMAL;
		CooldownVisible = isCooldown;
	}

	private void OnActiveWeaponGlobalChange(CustomEvent eventName)
	{
		InternalRefreshUI();
	}
}
