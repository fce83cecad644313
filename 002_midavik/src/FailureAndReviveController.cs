/*
 * Runs the failure/revive popup, which offers to revive by spending crystals, to retry the level
 * or to quit to the missions screen. Awake keeps the labels' original texts as templates. Each
 * OnEnable accepts clicks, raises the global restart-popup flag, picks the crystal-button variant,
 * enables or disables revive by affordability and refills the labels from those templates.
 * OnDisable drops clicks again, clears the flag and stops UI tweens. Revive deducts crystals and
 * notifies Main, while declining revive marks the game as a user quit and stops the round.
 */
using System.Collections.Generic;
using UnityEngine;
using Garravel.NGUI;
using Garravel.Tweening;

// Controlador de los popups de failure & revive

public class FailureAndReviveController : MonoBehaviour {
	public UILabel[]  				labels;					// en principio para configurar la cantidad de crystales
	public UILabelPropagator[]		labelPropagators;		// para el label que rellena texto propagando con la clase CloneTextCaller
	public GameObject getMoreCrystalsButtonNormal;
	public GameObject getMoreCrystalsButtonHighlighted;	// or null
	public GameObject reviveButton;		// for enable/disable
	public bool		  animateFadeIn;	// per se tweens alpha at the begining of each round
	
	// tags map
	private Dictionary<string, string> tagsMap;
	/// <summary>
	/// Maps a tag name, without braces, to a count that TextUtils.HandlePlurarl uses to choose
	/// wording.
	/// </summary>
	private Dictionary<string, int> singularPluralMap;
	/// <summary>
	/// Templates indexed like labels, so repeated UpdateLabels calls fill tags from unchanged text
	/// and not from the previous output.
	/// </summary>
	private string[] labelTexts;
	private string[] propagatorTexts;
	/// <summary>
	/// Starts true so clicks are dropped until OnEnable runs, and OnDisable sets it back.
	/// </summary>
	private bool ignoreClick = true;
	
	public void Show() {
		this.gameObject.SetActive(true);
	}
	
	public void Close() {
		this.gameObject.SetActive(false);
	}

	public void OnFailureMissionsClick() {
		if(ignoreClick) {
			return;
		}
		
		// Locks before stopRound so a repeated click cannot request the quit again while the popup
		// stays open.
		ignoreClick = true;
		JSCallControl.getInstance().stopRound(true, Main.getInstance().quitLevel);
	}

	public void OnFailureRetryClick() {
		if(ignoreClick) {
			return;
		}
		
		TryRetry();
	}
	
	/// <summary>
	/// Unity runs Awake before the first OnEnable, so the templates exist before UpdateLabels reads
	/// them.
	/// </summary>
	void  Awake() {
		if(labels != null && labels.Length > 0) {
			labelTexts = new string[labels.Length];
			for(int i = 0, c = labels.Length; i < c; i++) {
				if(labels[i]) {
					labelTexts[i] = labels[i].text;
				}
			}
		}
		
		if(labelPropagators != null && labelPropagators.Length > 0) {
			propagatorTexts = new string[labelPropagators.Length];
			for(int i = 0, c = labelPropagators.Length; i < c; i++) {
				if(labelPropagators[i]) {
					propagatorTexts[i] = labelPropagators[i].text;
				}
			}
		}
	}
	
	public void OnReviveYesClick() {
		if(ignoreClick) {
			return;
		}
		
		TryRevive();
	}
	
	public void OnReviveNoClick() {
		if(ignoreClick) {
			return;
		}
		
		AppReporter.Checkpoint("Abort on revive");
		ShowFailurePopup();
	}
	
	public void OnBuyMoreCrystalsClick() {
		if(ignoreClick) {
			return;
		}
		
		ShowBuyMoreCrystalsPopup();
	}

	void OnEnable() {
		// accept clicks from now on
		ignoreClick = false;

		GameGlobalVariables.MenuElements.RESTARTPOPUP_IS_ON = true;		
		
		// The highlighted variant shows when retry costs more than the player owns, e.g. cost 5
		// with 3 crystals.
		SetMoreCrystalsButtonHighlighted(JSCallControl.currentRetryCost > PlayerCrystals);
		
		if(reviveButton) {
			reviveButton.SendMessage("SetIsEnabled", PlayerHasCrystalsForRevive);
		}
		
		UpdateLabels();
		
		if(animateFadeIn) {
			// Alpha is forced to 0 first so the tween runs from invisible to opaque over 0.5
			// seconds.
			UIUtils.SetUIAlpha(this.gameObject, 0f);
			TweenAlpha.Begin(this.gameObject, 0.5f, 1f);
		}
	}

	void OnDisable() {
		ignoreClick = true;
		GameGlobalVariables.MenuElements.RESTARTPOPUP_IS_ON = false;
		TweenUtils.StopAllUITweens(this.gameObject);
	}
	
	private void TryRevive() {
		if(!PlayerHasCrystalsForRevive) {
			ShowNoCrystalsPopup();
		} else {
		
			// do the revive...
			DoRevive();
		}	
	}
	
	private void DoRevive() {
		AppReporter.Checkpoint("Revive");
		JSCallControl.statistics.roundStatistics.revives++;

		// Closing deactivates the object, which runs OnDisable and relocks clicks before the
		// crystals change.
		Close();
		
		// The cost is negated so alterCrystals subtracts it, e.g. a revive cost of 3 is passed as
		// -3.
		Facade.InstanceFacade.data.dataProvider.Users.alterCrystals(
			Facade.InstanceFacade.data.User._id, 
			JSCallControl.currentReviveCost * -1
		);
		
		Main.getInstance().onConfirmThatPlayerHasEnoughtCrystalToRevive();		
	}
	
	private void TryRetry() {
		// PlayerHasCrystalsForRetry returns true, so this branch always goes to DoRetry.
		if(!PlayerHasCrystalsForRetry) {
			ShowNoCrystalsPopup();
		} else {
		
			// do the retry...
			DoRetry();
		}	
	}
	
	private void DoRetry() {
		AppReporter.Checkpoint("Restart on failure");
		Close();
		
		Main.getInstance().restartLevel();
	}
	
	private void ShowNoCrystalsPopup() {
		ShowBuyMoreCrystalsPopup();
	}
	
	private void ShowFailurePopup() {
		Close();
		
		// The result is set before stopRound so the stopped round carries USER_QUIT.
		Facade.InstanceFacade.gameplayContext.gameResult = GamePlayResult.USER_QUIT;
		JSCallControl.getInstance().stopRound(true, Main.getInstance().quitLevel);		
	}
	
	private void ShowBuyMoreCrystalsPopup() {
	}
	
	private void SetMoreCrystalsButtonHighlighted(bool high) {
		if(getMoreCrystalsButtonNormal && getMoreCrystalsButtonHighlighted) {
			getMoreCrystalsButtonNormal.SetActive(!high);
			getMoreCrystalsButtonHighlighted.SetActive(high);
		}
	}
	
	private void UpdateLabels() {
		// actualizar los textos si hace falta
		UpdateTags();
		
		if(labels != null) {
			for(int i = 0, c = labels.Length; i < c; i++) {
				UILabel label = labels[i];
				if(label) {
					// Tags are filled first, then plural forms are resolved using the counts in
					// singularPluralMap.
					label.text = TextUtils.HandlePlurarl(TextUtils.FillTags(labelTexts[i], tagsMap), singularPluralMap);
				}
			}
		}

		if(labelPropagators != null) {
			for(int i = 0, c = labelPropagators.Length; i < c; i++) {
				UILabelPropagator  propagator = labelPropagators[i];
				if(propagator) {
					propagator.text = TextUtils.HandlePlurarl(TextUtils.FillTags(propagatorTexts[i], tagsMap), singularPluralMap);
				}
			}
		}
	}
	
	private void UpdateTags() {
		if(tagsMap == null) {
			tagsMap = new Dictionary<string, string> ();
		}
		
		if(singularPluralMap == null) {
			singularPluralMap = new Dictionary<string, int> ();
		}

		Main mainSc = Main.getInstance();		
		
		// These keys keep the braces as they appear in the templates, while plural keys omit them.
		tagsMap["{reviveCost}"] = JSCallControl.currentReviveCost.ToString();
		tagsMap["{retryCost}"] = JSCallControl.currentRetryCost.ToString();
		tagsMap["{collectedTransmitters}"] = GameGlobalVariables.LevelStats.LOOT_FOUND.ToString();
		tagsMap["{playerCrystals}"] = PlayerCrystals.ToString();
		
		singularPluralMap["collectedTransmitters"] = GameGlobalVariables.LevelStats.LOOT_FOUND;

	}
	
	private bool PlayerHasCrystalsForRevive {
		get {
			// An equal amount is enough: a cost of 4 with 4 crystals allows the revive.
			return JSCallControl.currentReviveCost <= PlayerCrystals;
		}
	}

	private bool PlayerHasCrystalsForRetry {
		get {
			return true;
		}
	}

	private int PlayerCrystals {
		get {
			// Returns 0 when the facade, its data or the user is missing, so a positive revive
			// cost is then unaffordable.
			if(Facade.InstanceFacade != null && Facade.InstanceFacade.data != null && Facade.InstanceFacade.data.User != null) {
				return Facade.InstanceFacade.data.User.crystals;
			}
			
			return 0;
		}
	}
}
