/*
 * Runs the in-game settings popup, which holds quality level, control layout, VSync, music, sound
 * and floating-text buttons plus two volume sliders. OnEnable snapshots the current values, hooks
 * the sliders, redraws the buttons and may pause gameplay; OnDisable undoes these steps. Clicks
 * route through OnSettingsButtonClick to a switch method that applies the change at once and
 * redraws every button. Closing restores the snapshotted quality, VSync, music, sound and text
 * values, but layout and volume changes stay in effect.
 */
using UnityEngine;
using Garravel.NGUI;

	public class SettingsController : MonoBehaviour
	{
		private const int STATE_OFF_INDEX = 0;

		private const int STATE_ON_INDEX = 1;

		public UIButtonMultiState[] qualityLevelButtons;

		public UIButtonMultiState[] elementalAttackButtonsPositions;

		public UIButtonMultiState musicButton;

		public UIButtonMultiState soundButton;

		public UIButtonMultiState textsButton;

		public UIButtonMultiState vsyncButton;

		public UISlider musicVolumeSlider;

		public UISlider soundVolumeSlider;

		public AbortController abortView;

		private ContextPausingManager contextPausingManager = null;

		private GameGlobalEventDispatcher eventDispatcher = null;

		private int orgQualityLevel;

		private bool orgVSyncEnabled;

		private bool orgMusicEnabled;

		private bool orgSoundsEnabled;

		private bool orgTextsEnabled;

		/// <summary>
		/// Starts true and is false only between OnEnable and OnDisable, so the click handlers
		/// ignore clicks outside that span.
		/// </summary>
		private bool ignoreClicks = true;

		public void Close()
		{
			gameObject.SetActive(false);
		}

		public void Show()
		{
			// Refuses to open during zoom or game over, and Update closes the popup if either
			// becomes true while it is open.
			if (!GameGlobalVariables.MenuElements.ZOOM_IS_ON && !GameGlobalVariables.GAME_OVER)
			{
				gameObject.SetActive(true);
			}
		}

		private void Awake()
		{
		}

		private void Update()
		{
			if (GameGlobalVariables.MenuElements.ZOOM_IS_ON || GameGlobalVariables.GAME_OVER)
			{
				Close();
			}
		}

		private void OnEnable()
		{
			ignoreClicks = false;
			contextPausingManager = ContextPausingManager.getInstance();
			eventDispatcher = GameGlobalEventDispatcher.Instance;
			orgQualityLevel = QualitySettings.GetQualityLevel();
			orgVSyncEnabled = (QualitySettings.vSyncCount != 0);
			orgMusicEnabled = GameGlobalVariables.Sounds.MUSIC_IS_ON;
			orgSoundsEnabled = GameGlobalVariables.Sounds.SOUNDS_ARE_ON;
			orgTextsEnabled = GameGlobalVariables.SHOW_FLOATING_NUMBERS;
			EventDelegate.Add(soundVolumeSlider.onChange, OnSoundVolumeSliderChange);
			EventDelegate.Add(musicVolumeSlider.onChange, OnMusicVolumeSliderChange);
			RefreshButtonStates();
			// Pauses only when the check for the settings-quit menu element is false. OnDisable
			// runs the same check before it unpauses.
			if (!GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("settingsQuitMenu"))
			{
				contextPausingManager.pauseOnLevelMenu(true);
			}
			GameGlobalVariables.MenuElements.SETTINGS_MENU_IS_ON = true;
		}

		private void OnDisable()
		{
			ignoreClicks = true;
			// Clear empties each slider's onChange list, so the handlers added in OnEnable do not
			// stack up across openings.
			soundVolumeSlider.onChange.Clear();
			musicVolumeSlider.onChange.Clear();
			GameGlobalVariables.MenuElements.SETTINGS_MENU_IS_ON = false;
			if ((bool)contextPausingManager && !GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("settingsQuitMenu"))
			{
				contextPausingManager.pauseOnLevelMenu(false);
			}
			contextPausingManager = null;
			eventDispatcher = null;
		}

		private void OnDestroy()
		{
			abortView = null;
		}

		public void OnApplyChangesButtonClick()
		{
			if (!ignoreClicks)
			{
				AcceptSettings();
				Close();
			}
		}

		public void OnCloseButtonClick()
		{
			if (!ignoreClicks)
			{
				RestoreSettings();
				Close();
			}
		}

		public void OnQuitButtonClick()
		{
			if (!ignoreClicks)
			{
				QuitGameplay();
			}
		}

		public void OnRestartButtonClick()
		{
			if (!ignoreClicks)
			{
				RestartGameplay();
			}
		}

		public void OnSettingsButtonClick()
		{
			if (ignoreClicks)
			{
				return;
			}
			// UIButton.current is the button being clicked. It is matched against the quality
			// buttons, then the layout buttons, then the single toggles. A matching array index
			// becomes the new value: for example, the third quality button gives
			// SetQualityLevel(2).
			GameObject selectedButtonObj = UIButton.current.gameObject;
			int i = 0;
			for (int j = qualityLevelButtons.Length; i < j; i++)
			{
				if (qualityLevelButtons[i].gameObject == selectedButtonObj)
				{
					SwitchQualityLevel(i);
					return;
				}
			}
			int k = 0;
			for (int l = elementalAttackButtonsPositions.Length; k < l; k++)
			{
				if (elementalAttackButtonsPositions[k].gameObject == selectedButtonObj)
				{
					SwitchElementalAttackPosition(k);
					return;
				}
			}
			if (musicButton.gameObject == selectedButtonObj)
			{
				SwitchMusic();
			}
			else if (soundButton.gameObject == selectedButtonObj)
			{
				SwitchSounds();
			}
			else if (vsyncButton.gameObject == selectedButtonObj)
			{
				SwitchVSync();
			}
			else if (textsButton.gameObject == selectedButtonObj)
			{
				SwitchTexts();
			}
		}

		public void OnSoundVolumeSliderChange()
		{
			// Volume is written straight to the facade data on every slider change and is skipped
			// when no facade exists.
			if (Facade.InstanceFacade != null)
			{
				Facade.InstanceFacade.data.SFXVolume = soundVolumeSlider.value;
			}
		}

		public void OnMusicVolumeSliderChange()
		{
			if (Facade.InstanceFacade != null)
			{
				Facade.InstanceFacade.data.MusicVolume = musicVolumeSlider.value;
			}
		}

		private void QuitGameplay()
		{
			AppReporter.Checkpoint("Abort");
			// Dropping the manager reference makes OnDisable skip its unpause when the popup is
			// disabled later.
			contextPausingManager = null;
			Facade.InstanceFacade.gameplayContext.gameResult = GamePlayResult.USER_QUIT;
			JSCallControl.getInstance().stopRound(true, Main.getInstance().quitLevel);
		}

		private void RestartGameplay()
		{
			AppReporter.Checkpoint("Restart mission");
			contextPausingManager = null;
			Main.getInstance().restartLevel();
		}

		private void AcceptSettings()
		{
			// Each switch has already applied its change, so accepting only needs to close without
			// restoring.
			Close();
		}

		private void RestoreSettings()
		{
			// Quality and VSync are set directly. The toggles go back through their switch methods
			// so their events fire again, which needs eventDispatcher from OnEnable and is why
			// this runs before Close.
			QualitySettings.SetQualityLevel(orgQualityLevel);
			QualitySettings.vSyncCount = (orgVSyncEnabled ? 1 : 0);
			if (GameGlobalVariables.Sounds.MUSIC_IS_ON != orgMusicEnabled)
			{
				SwitchMusic();
			}
			if (GameGlobalVariables.Sounds.SOUNDS_ARE_ON != orgSoundsEnabled)
			{
				SwitchSounds();
			}
			if (GameGlobalVariables.SHOW_FLOATING_NUMBERS != orgTextsEnabled)
			{
				SwitchTexts();
			}
		}

		private void RefreshButtonStates()
		{
			int qualityLevel = QualitySettings.GetQualityLevel();
			GameGlobalVariables.PlayerControlLayout elementalAttackPosition = GameGlobalVariables.CONTROL_LAYOUT_TYPE;
			int i = 0;
			int length = qualityLevelButtons.Length;
			while (i < length)
			{
				// Only the button whose index equals the current level gets state 1. For example,
				// level 2 with four buttons gives states 0, 0, 1, 0.
				qualityLevelButtons[i].StateSetIndex = ((i != qualityLevel) ? 0 : 1);
				i++;
			}
			int j = 0;
			int length2 = elementalAttackButtonsPositions.Length;
			while (j < length2)
			{
				// The layout enum is compared as an int with the button index, so the button order
				// must follow the enum values.
				elementalAttackButtonsPositions[j].StateSetIndex = ((j != (int)elementalAttackPosition) ? 0 : 1);
				j++;
			}
			musicButton.StateSetIndex = ((!GameGlobalVariables.Sounds.MUSIC_IS_ON) ? 0 : 1);
			soundButton.StateSetIndex = ((!GameGlobalVariables.Sounds.SOUNDS_ARE_ON) ? 0 : 1);
			vsyncButton.StateSetIndex = ((QualitySettings.vSyncCount == 0) ? 0 : 1);
			textsButton.StateSetIndex = ((!GameGlobalVariables.SHOW_FLOATING_NUMBERS) ? 0 : 1);
			if (Facade.InstanceFacade != null)
			{
				soundVolumeSlider.value = Facade.InstanceFacade.data.SFXVolume;
				musicVolumeSlider.value = Facade.InstanceFacade.data.MusicVolume;
			}
		}

		private void SwitchQualityLevel(int index)
		{
			QualitySettings.SetQualityLevel(index);
			RefreshButtonStates();
		}

		private void SwitchElementalAttackPosition(int index)
		{
			// The button index is cast straight to the layout enum. Listeners are notified after
			// the buttons are redrawn.
			GameGlobalVariables.CONTROL_LAYOUT_TYPE = (GameGlobalVariables.PlayerControlLayout)index;
			RefreshButtonStates();
			GameGlobalEventDispatcher.Instance.dispatchEvent("elementaAttackButtonsLayoutChange");
		}

		private void SwitchVSync()
		{
			// Any nonzero count becomes 0 and 0 becomes 1, so an earlier count of 2 is not kept.
			// RestoreSettings also writes 1 for any originally enabled value.
			QualitySettings.vSyncCount = ((QualitySettings.vSyncCount != 0) ? 0 : 1);
			RefreshButtonStates();
		}

		private void SwitchMusic()
		{
			GameGlobalVariables.Sounds.MUSIC_IS_ON = !GameGlobalVariables.Sounds.MUSIC_IS_ON;
			CustomEvent ev = new CustomEvent("music_switch_event");
			// The new on/off value travels as event data so listeners need not read the global.
			ev.addData(GameGlobalVariables.Sounds.MUSIC_IS_ON);
			eventDispatcher.dispatchEvent(ev);
			RefreshButtonStates();
		}

		private void SwitchSounds()
		{
			GameGlobalVariables.Sounds.SOUNDS_ARE_ON = !GameGlobalVariables.Sounds.SOUNDS_ARE_ON;
			CustomEvent ev = new CustomEvent("sound_switch_event");
			ev.addData(GameGlobalVariables.Sounds.SOUNDS_ARE_ON);
			eventDispatcher.dispatchEvent(ev);
			RefreshButtonStates();
		}

		private void SwitchTexts()
		{
			GameGlobalVariables.SHOW_FLOATING_NUMBERS = !GameGlobalVariables.SHOW_FLOATING_NUMBERS;
			RefreshButtonStates();
		}
	}
