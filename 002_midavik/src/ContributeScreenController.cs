/*
 * Shows the result of contributing the user's energy. PostInit either reuses a response already
 * stored in the screen data or sends the summed round energy to the server. On success the rounds
 * are marked submitted, crystals are credited, and the response is stored so a rebuilt screen
 * skips the request. initData then fills the widgets. With animation, it shows the
 * pre-contribution totals, and Update counts them up to the new ones over ANI_TOTAL_DURATION
 * seconds while upgrading the medal; a click during counting jumps to the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using midavik;
using static midavik.Achievements;
public class ContributeScreenController : SimpleScreen
{
    #region const
    private const float MAX_RANK_POS = 548;
    private const float MIN_RANK_POS = -548;
    /// <summary>
    /// Seconds the count-up takes for the full contributed amount.
    /// </summary>
    private const float ANI_TOTAL_DURATION = 3;
    #endregion
    #region public
    #endregion
    #region private
    private FacadeDataWrapper _data;
    private User _user;
    private ContributeScreen _elm;
    private remote.api.Contribute _contributionData;
    private float _time;
    private bool _animating;
    /// <summary>
    /// Highest medal value shown so far; Update compares against it to detect a new medal while
    /// counting.
    /// </summary>
    private int _old_medal;
    private int _credited_crystals;
    private int _crystal_theshold;
    private int _crystal_reward;
    private SoundController _scoreLoop;
    private System.Globalization.NumberFormatInfo _nfi;
    #endregion
    #region api
    public override void PostInit()
    {
        isReady = false;
        _data = Facade.InstanceFacade.data;
        _user = _data.User;
        _animating = false;
        _credited_crystals = 0;
        _crystal_theshold = (int)Facade.InstanceFacade.data.Contribute["crystal_theshold"];
        _crystal_reward = (int)Facade.InstanceFacade.data.Contribute["crystals"];
        
        // A stored response means the contribution already happened, so no request is sent and
        // Init can build the view right away.
        if (data.data != null && data.data.ContainsKey("data"))
        {
            isReady = true;
            _contributionData = data.data["data"] as remote.api.Contribute;
        }
        else
        {
            // Total of the user's round results, sent as the energy to contribute.
            long _energy_sum = _data.dataProvider.Rounds.resultInSum(_user._id);
            new Contribute().contributeEnergy(_user, (int)_energy_sum, onEnergyContributed, onEnergyContributedFailed);
        }
    }
    private void onEnergyContributed(remote.api.Contribute response){

        toggleLoader();
        _contributionData = response;
        // Stores the response in the screen data so a later rebuild of this screen goes down the
        // cached branch of PostInit.
        data.data = new Hashtable{{"data", _contributionData}};
        _data.dataProvider.Rounds.markAllAsSubmitted(_user._id);
        // Crystals are the contribution divided by the threshold, rounded up, times the reward.
        // With 2500 contributed, threshold 1000 and reward 5: ceil(2.5) = 3, giving 15 crystals.
        // Zero contributed gives none.
        _data.dataProvider.Users.alterCrystals(_user._id, Mathf.CeilToInt(_contributionData.contributed.contributed/(float)_crystal_theshold)*_crystal_reward);
        initData();
        isReady = true;
    }
    /// <summary>
    /// On failure the user is sent back to the main start screen and shown the server message in a
    /// popup.
    /// </summary>
    private void onEnergyContributedFailed(string msg){

        toggleLoader();
        transitTo(new ScreenData(Screens.MAIN_START_SCREEN));
        //show message
        Hashtable table = new Hashtable();
        table.Add("title", "ERROR");
        table.Add("content", msg);
        openPopup(new ScreenData(Screens.SIMPLE_POPUP, table));
    }
    public override void Init(GameObject view, ScreenData data)
    {
        base.Init(view, data);
        // Fixed en-US digits with "," grouping, so "n0" turns 1234567 into "1,234,567" whatever
        // the device culture.
        _nfi = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
        _nfi.NumberGroupSeparator = ",";
        _elm = GetComponent<ContributeScreen>();
        // The image folder name carries the quality level's postfix, so each quality level loads
        // its own textures.
        string _res = "MainWelririx/img"+Garravel.UIResourcesQualityController.Instance.CurrentLevelPostfix;
         _elm.background.mainTexture = Resources.Load(_res + "/Contribute-BG") as Texture2D;
        _elm.world_overlay.mainTexture = Resources.Load(_res + "/Contribute-Earth-Overlay") as Texture2D;
        _elm.crystal_value.text = _user.crystals.ToString();
        EventDelegate.Add(_elm.back_btn.onClick, onClick);
        EventDelegate.Add(_elm.halloffame_btn.onClick, onClick);
        EventDelegate.Add(_elm.crystal_btn.onClick,onClick);

        // Exactly three player slots are wired, so player_btn needs at least three entries.
        for (int _i = 0; _i < 3; _i++)
        {
            var _official = UIEventListener.Get(_elm.player_btn[_i]);
            _official.onClick += onPlayerClick;
        }

        // Only the cached-response path builds the view here, and without animation; the request
        // path builds it from onEnergyContributed.
        if (isReady) { initData(true); }
    }

    private void onSpawnCrystal(GameObject crystal) {
		
	}
	
	/// <summary>
	/// Called as each flying crystal lands. It adds that crystal's value to the number parsed from
	/// the label, so the label must hold a plain integer.
	/// </summary>
	private void onDestroyCrystal(GameObject crystal) {
        CrystalData eleData = crystal.GetComponent<CrystalData>();
        _elm.crystal_value.text = (Convert.ToInt32(_elm.crystal_value.text) + eleData.Value).ToString();
        Facade.PlaySound(new PlaySoundDescription("add-crystals", new FPlaySoundDescription("main.sfx", 1)));
    }

    private void onFinishCrystalAnimation(GameObject linkedobj)
    {
       
    }

    /// <summary>
    /// With noAnimation the final totals and medal are shown and recorded at once. Otherwise the
    /// pre-contribution totals are shown, and Update counts them up.
    /// </summary>
    private void initData(bool noAnimation = false)
    {
        _elm.back_btn.gameObject.SetActive(true);
        _elm.rightGroup.SetActive(true);

        // Saves the new energy total in the config store under a key per user.
        _data.dataProvider.Configs.update("contributed_energy_"+_user._id, _contributionData.contributed.new_energy.ToString());
        MedalData medal;

        if(noAnimation) {
            _elm.user_value.text = _contributionData.contributed.new_energy.ToString("n0", _nfi) + " kWh";
            _elm.player_energy[1].text = _elm.user_value.text;
            _elm.world_value.text = WhConverter.Convert(_contributionData.world.energy, 0);
            medal = ContributionDetails.getMedal(_contributionData.contributed.new_energy);
			
			_data.dataProvider.Statistics.SetValueIfMore(Achievements.TASKTYPES.contribution_medals,null,_user._id, medal.value);
            StartCoroutine(checkForCompletedAchievements());
		} else {
            _time = 0;
            _elm.user_value.text = _contributionData.contributed.old_energy.ToString("n0", _nfi) + " kWh";
            _elm.player_energy[1].text = _elm.user_value.text;
            // The world total before this contribution is the current world total minus what the
            // user just added.
            _elm.world_value.text = WhConverter.Convert(_contributionData.world.energy - _contributionData.contributed.contributed, 0);
            medal = ContributionDetails.getMedal(_contributionData.contributed.old_energy);
            _animating = true;
            // Started here and stopped either when Update finishes counting or in Clean.
            _scoreLoop = Facade.PlaySound(new PlaySoundDescription("Score-Count", new FPlaySoundDescription("main.sfx", 1000)));


            // A user with no earlier energy gets the first-time narrator line instead of a random
            // one.
            if(_contributionData.contributed.old_energy == 0) {
                ContributeNarratorController.NEXT_MESSAGE = "Contribute/firsttime";
            }
            // After 2 seconds the narrator object is enabled, and its controller picks up
            // NEXT_MESSAGE.
            Invoke("ShowNarrator", 2);

            if(_contributionData.contributed.crystals > 0) {

			    // Crystals fly from aniCrystalFrom to aniCrystalTo, and onDestroyCrystal adds each
			    // one to the label as it lands.
			    StartCoroutine(PortalHelpers.SpawnCrystalAnimation(_elm.crystal.gameObject, _elm.crystal.transform.parent.gameObject, _elm.aniCrystalFrom, _elm.aniCrystalTo, _contributionData.contributed.crystals, onSpawnCrystal, onDestroyCrystal, onFinishCrystalAnimation, null, _elm.crystalEffect));
            }
		}

        _elm.medal_image.spriteName = medal.image;
        _elm.medal_value.text = medal.value+"/20";
        _old_medal = medal.value;

        // Slot 0 shows the first entry of the global board and is hidden when the board is empty.
        if (_contributionData.highscores[0].board != null && _contributionData.highscores[0].board.Length > 0)
        {
            _elm.player_rank[0].text = "# " + _contributionData.highscores[0].board[0].rank.ToString("n0", _nfi);
            // The picture address uses the member string with its first three characters removed.
            SimpleRemoteTexture.LoadSimpleRemoteTexture(_elm.player_image[0], "https://graph.facebook.com/" + _contributionData.highscores[0].board[0].member.Substring(3) + "/picture?width=150&height=150");
            _elm.player_energy[0].text = _contributionData.highscores[0].board[0].score.ToString("n0", _nfi)+"kWh";
        }
        else
        {
            transform.Find("Overlay/player1").gameObject.SetActive(false);
        }
        // Slot 1 is always the current user's own rank and picture.
        _elm.player_rank[1].text = "#" + _contributionData.highscores[0].member.rank.ToString("n0", _nfi);
        SimpleRemoteTexture.LoadSimpleRemoteTexture(_elm.player_image[1], "https://graph.facebook.com/" + RemoteSettings.PROVIDER_DATA.id + "/picture?width=150&height=150");
        // Slot 2 shows the first friend entry and is hidden when there are no friends.
        if (_contributionData.highscores[0].friends != null && _contributionData.highscores[0].friends.Length > 0)
        {
            remote.api.Member _highscoreMember = _contributionData.highscores[0].friends[0];
            _elm.player_rank[2].text = "#" + _highscoreMember.rank.ToString("n0", _nfi);
            SimpleRemoteTexture.LoadSimpleRemoteTexture(_elm.player_image[2], "https://graph.facebook.com/" + _highscoreMember.member.Substring(3) + "/picture?width=150&height=150");
            _elm.player_energy[2].text = _highscoreMember.score.ToString("n0", _nfi)+"kWh";
        }
        else
        {
            transform.Find("Overlay/player3").gameObject.SetActive(false);
        }
    }
    
    private void Update()
    {
        if (_animating)
        {
            _time += Time.smoothDeltaTime;
            // Share of the contribution reached so far: 3000 contributed with _time at 1.5 of 3
            // seconds gives 1500 added.
            long _contributed = (long)(_contributionData.contributed.contributed * _time / ANI_TOTAL_DURATION);
            long _communityWorld = _contributionData.world.energy - _contributionData.contributed.contributed;

            long _newMyValue = _contributionData.contributed.old_energy + _contributed;
            long _newWorldVal = _communityWorld + _contributed;
            // The world value is capped so rounding never pushes it above the final world total.
            _newWorldVal = _newWorldVal > _contributionData.world.energy ? _contributionData.world.energy : _newWorldVal;
            // When the user's value reaches the new total, both values snap to their final
            // numbers, counting stops, the loop sound ends and achievements are checked.
            if (_newMyValue >= _contributionData.contributed.new_energy)
            {
                _newMyValue = _contributionData.contributed.new_energy;
                _newWorldVal = _contributionData.world.energy;
                _animating = false;
                _scoreLoop.StopSound();
                _scoreLoop = null;

                StartCoroutine(checkForCompletedAchievements());
            }
            MedalData medal = ContributionDetails.getMedal(_newMyValue);
            // Crossing a medal threshold during the count swaps the medal image and replays its
            // scale tween.
            if (medal.value > _old_medal)
            {
                _old_medal = medal.value;
                _elm.medal_image.spriteName = medal.image;
                _elm.medal_value.text = medal.value + "/10";
                TweenScale tween = _elm.medal_image.GetComponent<TweenScale>();
                tween.ResetToBeginning();
                tween.enabled = true;
            }

            _elm.world_value.text = WhConverter.Convert(_newWorldVal, 0);
            _elm.user_value.text = ((int)_newMyValue).ToString("n0", _nfi) + " kWh";
            _elm.player_energy[1].text = _elm.user_value.text;

        }
    }

    /// <summary>
    /// Waits half a second, records the medal reached by the new total in the statistics, and then
    /// shows any achievement popups.
    /// </summary>
    private IEnumerator checkForCompletedAchievements() {
        yield return new WaitForSeconds(0.5f);
        MedalData medal = ContributionDetails.getMedal(_contributionData.contributed.new_energy);
        _data.dataProvider.Statistics.SetValueIfMore(Achievements.TASKTYPES.contribution_medals,null,_user._id, medal.value);
        
        PortalHelpers.showAchievementPopups(this);
    }

    public void onClick()
    {
        if (isLocked) { return; }
        UIButton _btn = UIButton.current;
        // A click during counting only skips the animation by pushing _time to the full duration.
        // The next Update then reaches the final values.
        if (_animating)
        {
            _time = ANI_TOTAL_DURATION;
            return;
        }
        
        if(_btn == _elm.crystal_btn) {
            openPopup(new ScreenData(Screens.BUYCRYSTALS_POPUP));
            // Unlock is scheduled after 2 seconds so the screen takes input again once the
            // purchase popup is up.
            Invoke("Unlock", 2);
        }
        
        if (_btn == _elm.back_btn)
        {
            Facade.PlaySound(new PlaySoundDescription("Button-Back", new FPlaySoundDescription("main.sfx", 1)));
            transitTo(new ScreenData(Screens.PREVIOUS_SCREEN));
        }
        else if (_btn == _elm.halloffame_btn)
        {
            Facade.PlaySound(new PlaySoundDescription("Button-Call-1", new FPlaySoundDescription("main.sfx", 1)));
            toggleLoader();
            Hashtable _dat = new Hashtable { { "board", _contributionData.contributed.leaderboard } };
            transitTo(new ScreenData(Screens.HOF_SCREEN, _dat));
        }
        // Every accepted click except a skip locks the screen against repeated taps.
        isLocked = true;
    }

    public void onPlayerClick(GameObject go)
    {
        Hashtable _dat = new Hashtable{{"board", _contributionData.contributed.leaderboard}};
        toggleLoader();
        // Any slot other than player1 opens the hall of fame with the friends view flagged.
        if (go.name != "player1") { _dat.Add("showFriends", true); }
        transitTo(new ScreenData(Screens.HOF_SCREEN, _dat));
        isLocked = true;
    }

    private void ShowNarrator() {
        transform.FindChild("Overlay/Narrator").gameObject.SetActive(true);
    }

    /// <summary>
    /// After an in-app purchase the user is reread and the crystal label refreshed.
    /// </summary>
    protected override void CrystalsBoughtPerIAP(CustomEvent iapEvent)
    {
        _user = Facade.InstanceFacade.data.User;
        _elm.crystal_value.text = _user.crystals.ToString();

    }

    public override void Clean()
    {
        // Stops the score loop when the screen closes while still counting.
        if (_scoreLoop != null)
        {
            _scoreLoop.StopSound();
            _scoreLoop = null;
        }
        base.Clean();
    }

    #endregion
}
