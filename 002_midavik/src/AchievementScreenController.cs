/*
 * Builds the achievement screen: Init finds the overlay widgets, wires the buttons and loads the
 * player's current achievement list. It instantiates one configured row per entry, stacked
 * downward, with spacers above and below. Pressing a row's collect button rewards it, takes the
 * crystal gain from the balance before and after, and runs a crystal animation whose callbacks
 * move the count from the row label to the top balance label. When the animation ends the row
 * flashes: the flasher fades in, the row is reconfigured with its group's current achievement
 * while covered, then fades out. The popup buttons share an isLocked flag that is released two
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using midavik;

public class AchievementScreenController : SimpleScreen 
{
    private FacadeDataWrapper _data;
    private midavik.User _user;
	
	private UIButton _btnBack;
	private UIButton _btnAddCrystals;
	private UIButton _btnAchievements;
	private UILabel _lblValueCrystals;
	private GameObject _crystalsAnimTarget;
	
	private GameObject _grid;
	private GameObject _gridRowPrefab;
	
	private GameObject _crystal;
    private FlashEffectAnimation _crystal_Effect;
	public ToolTipController _tooltipcontroller;
	
	/// <summary>
	/// Wait in seconds before the flash fade-in starts.
	/// </summary>
	public float FlashDelay = 1.0f;
	/// <summary>
	/// Total flash length; fade-in and fade-out each take half, 0.75 s with the default 1.5.
	/// </summary>
	public float FlashTime = 1.5f;
	
	
    public override void Init(GameObject view, ScreenData data)
    {
        base.Init(view, data);
        _data = Facade.InstanceFacade.data;
        _user = _data.User;
		
		
		// The quality postfix selects the texture folder for the current UI resource level.
		string background = "MainWelririx/img" + Garravel.UIResourcesQualityController.Instance.CurrentLevelPostfix;
        view.transform.FindChild("Background").GetComponent<UITexture>().mainTexture = Resources.Load(background + "/Bg02") as Texture2D;

        _tooltipcontroller = gameObject.GetComponent<ToolTipController>();
		
        _btnBack = view.transform.FindChild("Overlay/BackButton").GetComponent<UIButton>();
        _crystalsAnimTarget = view.transform.FindChild("Overlay/Crystals/AnimTarget").gameObject;
        _btnAddCrystals = view.transform.FindChild("Overlay/Crystals/Button").GetComponent<UIButton>();
        _btnAchievements = view.transform.FindChild("Overlay/achievements").GetComponent<UIButton>();
        _lblValueCrystals = view.transform.FindChild("Overlay/Crystals/Value").GetComponent<UILabel>();
        _crystal_Effect = view.transform.FindChild("Overlay/Crystals/Crystal_Effect").GetComponent<FlashEffectAnimation>();

        EventDelegate.Add(_btnBack.onClick, onClickBack);
        EventDelegate.Add(_btnAddCrystals.onClick, onClickCrystals);
        EventDelegate.Add(_btnAchievements.onClick, onClickAchievements);
        _lblValueCrystals.text = _user.crystals.ToString();
		_grid = view.transform.FindChild ("List/Grid").gameObject;
		_gridRowPrefab = Facade.prefabFactory.GetPrototype("MainWelririx/Screens/sub_elements/GoalRow") as GameObject;
        _crystal = view.transform.FindChild("Overlay/Crystal").gameObject;
		
		//bubbles
		ToolTipElm tte = new ToolTipElm();
		tte.position = new Vector3(-612,-106,0);
		tte.locale = "btn_crystals";
		tte.target = _btnAddCrystals.gameObject;
		tte.reparent = true;
		tte.reposition = true;
		Garravel.ArrayWrapper.Add(ref _tooltipcontroller.triggers, tte);

        // Race achievements are included only when the sectors_complete statistic is exactly 10.
        var mustShowRaceAchievements = false;
        if (_data.dataProvider.Statistics.GetValue(Achievements.TASKTYPES.sectors_complete.ToString(), null, _user._id) == 10) 
        {
            mustShowRaceAchievements = true;
        }

		var achievements = _data.dataProvider.Achievements.getCurrentList(_user._id, mustShowRaceAchievements);
				
		for (int i = 0; i < achievements.Count; i++)
		{
			var achievement = achievements[i] as Achievement;
			
			GameObject obj = Instantiate(_gridRowPrefab) as GameObject;
			// Rows are stretched to the NGUI screen width.
			obj.GetComponent<UIWidget>().width = Facade.NGUIScreenWidth;

			obj.name = "GoalGridRow_" + i;
			obj.SetActive(true);
			obj.gameObject.transform.parent = _grid.transform;
			// Each row sits 205 units below the previous one, offset by the grid's y: row 0 is at
			// grid y, row 3 at grid y - 615.
			obj.gameObject.transform.Translate (0f, i * -205f  + _grid.transform.position.y, 0f);
			//data setup
			AchievementGridRowData rowData = obj.GetComponent<AchievementGridRowData>();

			// All rows share onClickReward, which finds its row through UIButton.current.
			EventDelegate.Add(rowData.ButtonCollect.onClick, onClickReward);

			rowData.Configure(_data, achievement);		
			
			// The flasher starts hidden; startFlashIn activates it after a reward.
			rowData.Flasher.gameObject.SetActive(false);
		}
		
		
		// Invisible labels placed one row above the first row and one row below the last give the
		// list extra extent at both ends.
		GameObject temp = new GameObject("spacer");
		temp.AddComponent<UILabel>();
		temp.gameObject.transform.parent = _grid.transform;
		temp.gameObject.transform.Translate (0f, (205) + _grid.transform.position.y, 0f);
		temp.GetComponent<UILabel>().height = 550;
		
		GameObject temp2 = new GameObject("spacer");
		temp2.AddComponent<UILabel>();
		temp2.gameObject.transform.parent = _grid.transform;
		temp2.gameObject.transform.Translate (0f, (achievements.Count * -205) + _grid.transform.position.y, 0f);
		temp2.GetComponent<UILabel>().height = 400;
    }
	
	public void onClickReward()
	{
		UIButton btn = UIButton.current;
		// The collect button is expected two levels under the row object that holds
		// AchievementGridRowData.
		AchievementGridRowData rData = btn.transform.parent.parent.GetComponent<AchievementGridRowData>();
		btn.gameObject.SetActive(false);
		rData.Checkmark.gameObject.SetActive(true);

		// The gain is the balance difference around rewardAchievement, not a value read from the
		// row. _user is reloaded because the old object still holds the old balance.
		int old_crystals = _user.crystals;

		_data.dataProvider.Achievements.rewardAchievement(rData._id, _user._id);
		_user = _data.User;

		giveCrystals(btn.transform.parent.parent.gameObject, _user.crystals - old_crystals, rData.CrystalIcon.gameObject);
	}
	
	public void onClickCrystals()
	{
		if (isLocked)
		{
			return;
		}

		Facade.PlaySound(new PlaySoundDescription("add-crystals", new FPlaySoundDescription("main.sfx", 1)));
        openPopup(new ScreenData(Screens.BUYCRYSTALS_POPUP));
		// Unlock is called by name after 2 seconds; until then repeated clicks return early.
		Invoke("Unlock", 2);
        isLocked = true;
	}
	
	public void onClickAchievements()
	{
		if (isLocked)
		{
			return;
		}
		
		// Without a Google Play connection, a notice popup and then the settings popup are opened.
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) 
		{
			SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI();
		} else 
		{
			var hash = new Hashtable();
			hash.Add("title", "ATTENTION");
			hash.Add("content", Localization.Get("connecttoplay"));
            ScreenData popup = new ScreenData(Screens.SIMPLE_POPUP, hash);
            openPopup(popup);
            openPopup(new ScreenData(Screens.SETTINGS_POPUP));
		}
		
		Invoke("Unlock", 2);
        isLocked = true;
    }
	
	
	/// <summary>
	/// Called for each spawned crystal: the row label "5x" is parsed to 5 and lowered by the
	/// crystal's value, so a value of 2 leaves "3x".
	/// </summary>
	private void onSpawnCrystal(GameObject crystal)
	{
		CrystalData cdata = crystal.gameObject.GetComponent<CrystalData>();
		AchievementGridRowData data = cdata.LinkedObject.GetComponent<AchievementGridRowData>();
		string userStr = data.CrystalText.text.TrimEnd(new char[]{'x'});
        int user = System.Convert.ToInt32(userStr);
		data.CrystalText.text = string.Format("{0}x", user - cdata.Value);
	}	
	
	/// <summary>
	/// Called as a crystal arrives: the top balance label is parsed and raised by the crystal's
	/// value, with a sound each time.
	/// </summary>
	private void onDestroyCrystal(GameObject crystal)
	{
		CrystalData cdata = crystal.gameObject.GetComponent<CrystalData>();
		string value = _lblValueCrystals.text;
		int number = System.Convert.ToInt32(value);
		_lblValueCrystals.text = string.Format("{0}", number + cdata.Value);
		Facade.PlaySound(new PlaySoundDescription("crystal-count", new FPlaySoundDescription("main.sfx", 1)));
	}

	private void giveCrystals(GameObject row, int amount, GameObject start)
	{
		AchievementGridRowData rdata = row.GetComponent<AchievementGridRowData>();
		
		// The coroutine receives onSpawnCrystal, onDestroyCrystal and startFlashIn as callbacks,
		// along with the row they act on.
		StartCoroutine(PortalHelpers.SpawnCrystalAnimation (_crystal, _crystal.transform.parent.parent.gameObject, rdata.CrystalIcon.gameObject, _crystalsAnimTarget, amount, onSpawnCrystal, onDestroyCrystal, startFlashIn, row, _crystal_Effect));
	}

	private void startFlashIn(GameObject row)
	{
		AchievementGridRowData rowdata = row.GetComponent<AchievementGridRowData>();
		TweenAlpha tw = rowdata.Flasher.GetComponent<TweenAlpha>();
		tw.from = 0f;
		tw.to = 1f;
		tw.ResetToBeginning();
		tw.delay = FlashDelay;
		tw.duration = FlashTime/2f;
		// onFlashIn runs when the fade-in finishes, at full opacity, which is when the row content
		// is swapped.
		tw.AddOnFinished(new EventDelegate(onFlashIn));
		rowdata.Flasher.gameObject.SetActive(true);
		tw.PlayForward();
	}
	
	private void onFlashIn()
	{
		// UITweener.current identifies which row's tween finished, since one handler serves every
		// row.
		TweenAlpha tw = UITweener.current as TweenAlpha;
		tw.RemoveOnFinished(new EventDelegate(onFlashIn));
		GameObject ogj = tw.gameObject.transform.parent.gameObject;
		AchievementGridRowData rowdata = ogj.GetComponent<AchievementGridRowData>();	
		// The row is refilled with whatever achievement is now current for its group, using a
		// freshly read user.
		Achievement currentAchievement = _data.dataProvider.Achievements.getCurrentForGroup(rowdata.gid, _data.User._id);
		rowdata.Configure(_data, currentAchievement);
		StartCoroutine(StartFlashOut(tw));
	}

	private IEnumerator StartFlashOut(TweenAlpha flashertween)
	{			
		// The tween is restarted as a fade-out only after the frame ends, not from inside its own
		// finished callback.
		yield return new WaitForEndOfFrame();

		flashertween.from = 1f;
		flashertween.to = 0f;
		flashertween.delay = 0f;
		flashertween.duration = FlashTime/2;
		flashertween.ResetToBeginning();
		flashertween.PlayForward();
	}

    public void onClickBack() 
    {
        Facade.PlaySound(new PlaySoundDescription("Button-Back", new FPlaySoundDescription("main.sfx", 1)));
		
		// Stopping coroutines ends running crystal animations and pending fade-outs before the
		// screen is left.
		StopAllCoroutines();
		
        transitTo(new ScreenData(Screens.PREVIOUS_SCREEN));
    }

	/// <summary>
	/// Refreshes the cached user and the top label after an in-app crystal purchase.
	/// </summary>
	protected override void CrystalsBoughtPerIAP (CustomEvent iapEvent)
	{
		this._user = Facade.InstanceFacade.data.User;
		this._lblValueCrystals.text = _user.crystals.ToString ();
	}
	
	public override void Clean()
	{
		EventDelegate.Remove(_btnBack.onClick, onClickBack);
        _btnBack = null;
        _btnAddCrystals = null;
		// PortalHelpers.COUNTER is reset to 0 before base cleanup runs.
		PortalHelpers.COUNTER = 0;
		
		base.Clean ();
	}
}
