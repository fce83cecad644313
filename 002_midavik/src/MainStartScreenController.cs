/*
 * Runs the main start screen. Init finds the view's buttons, fills in the player's totals from the
 * data provider and sets up optional extras: new-item badges, the narrator, the full-version badge
 * and a recovery popup. Clicks go through isLocked, so after most actions later clicks are
 * ignored; some handlers release the lock after two seconds with Invoke("Unlock"). Update animates
 * the music icon and measures the screen width once. Clean removes the handlers and pending
 * invokes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using midavik;
using Garravel;

public class MainStartScreenController: SimpleScreen
{
	private FacadeDataWrapper _data;
	private User _user;
	
	private UIButton _startGameBtn;
	private UIButton _leaderboardBtn;
	private UIButton _navigationBtn;
	private UIButton _armoryBtn;
	private UIButton _achievementsBtn;
	private UIButton _contributeBtn;
	private UIButton _crystalsBtn;
	private UISprite _musicSampleBtn;
	private UISprite _itunes;
	
	private UISprite _buyFullVersion;
	
	private float _time;

	private System.Globalization.NumberFormatInfo _nfi;

	/// <summary>
	/// Caches the facade data and current user, which Init and the click handlers read later.
	/// </summary>
	void Awake(){
		_data = Facade.InstanceFacade.data;
		_user = _data.User;
	}
	
	public override void Init(GameObject view, ScreenData data)
	{
		base.Init(view, data);

		// Set up number formatting stype. Normal comma separation from numbers
		_nfi = (new System.Globalization.CultureInfo("en-US", false)).NumberFormat;
		_nfi.NumberGroupSeparator = ",";
		
		GameObject avatar = this.gameObject.transform.FindChild("Avatar").gameObject;

		AvatarFactory.GetAvatar(avatar);
		// The background texture is loaded from a folder whose name ends with the current quality
		// postfix.
		string res = "MainWelririx/img" + UIResourcesQualityController.Instance.CurrentLevelPostfix;
		view.transform.FindChild("Background").GetComponent<MeshRenderer>().material.mainTexture = Resources.Load (res + "/BG-Mainscreen") as Texture2D;
		
		_startGameBtn = view.transform.FindChild("start").GetComponent<UIButton>();
		_leaderboardBtn = view.transform.FindChild("leftgroup/leaderboard").GetComponent<UIButton>();
		_navigationBtn = view.transform.FindChild("navgroup/navigation").GetComponent<UIButton>();
		_armoryBtn = view.transform.FindChild("rightgroup/armory").GetComponent<UIButton>();
		_achievementsBtn = view.transform.FindChild("rightgroup/achievements/Button").GetComponent<UIButton>();
		_contributeBtn = view.transform.FindChild("leftgroup/contribute").GetComponent<UIButton>();
		_crystalsBtn = view.transform.FindChild("rightgroup/crystals/Button").GetComponent<UIButton>();
	
		// One onClick handler serves five buttons and finds the pressed one through
		// UIButton.current. Crystals and contribute have their own handlers.
		EventDelegate.Add(_startGameBtn.onClick, onClick);
		EventDelegate.Add(_leaderboardBtn.onClick, onClick);
		EventDelegate.Add(_navigationBtn.onClick, onClick);
		EventDelegate.Add(_armoryBtn.onClick, onClick);
		EventDelegate.Add(_achievementsBtn.onClick, onClick);
		EventDelegate.Add(_crystalsBtn.onClick, onCrystals);
		EventDelegate.Add(_contributeBtn.onClick, onContribute);

		bool hasNewAchievements = _data.dataProvider.Achievements.hasNewCompleted(_user._id);

		DataTable newUserCategories = _data.dataProvider.Users.getNewCategorys(_user._id);


		if( hasNewAchievements )
		{
			view.transform.FindChild("rightgroup/achievements/Sign").gameObject.SetActive(true);
		}

		// Shows a badge on armory when the provider returns at least one row of new categories.
		if( newUserCategories.Rows.Count > 0 )
		{
			view.transform.FindChild("rightgroup/armory/Sign").gameObject.SetActive(true);
		}
		
		
		setValues(view);
		
		//Show the narrator if a message is queued, otherwise at random
		if(NarratorController.NEXT_MESSAGE != null || UnityEngine.Random.value > 0.5f)
			Invoke("ShowNarrator",0.75f);
		
		_time = 0;
		
		initMusicSample();
		initBuyFullVersionBadge();

		// If the provider reports a failed database hash check, an explanatory popup opens on top
		// of the screen.
		if (_data.dataProvider.QueryDBHashFailFlag())
		{
			Hashtable popupTable = new Hashtable();
			popupTable.Add("title", "OOPS!");
			popupTable.Add("content", "The game had to recover from a strange error, due to this it may have had to reset your last actions. Don't worry, everything should be fine now. If you keep getting this message, please contact our support so we can help you!");
			Facade.popupController.OpenPopup(new ScreenData(Screens.SIMPLE_POPUP,popupTable));
		}

		Facade.PlusButton.Show();
	}

	/// <summary>
	/// After a purchase it reloads the user to refresh the crystal count, then removes the
	/// full-version badge and its handler.
	/// </summary>
	protected override void CrystalsBoughtPerIAP(CustomEvent iapEvent)
	{
		_user = Facade.InstanceFacade.data.User;
		transform.FindChild("rightgroup/crystals/Value").GetComponent<UILabel>().text = _user.crystals.ToString();

		if( _buyFullVersion != null )
		{
			UIEventListener.Get(_buyFullVersion.gameObject).onClick -= this.BuyFullVersion;
			_buyFullVersion.gameObject.SetActive(false);
			_buyFullVersion = null;
		}
	}
	
	/// <summary>
	/// The music sample button is hidden on every init; Update still flips its sprite while an
	/// exclusive track plays.
	/// </summary>
	private void initMusicSample()
	{
		_musicSampleBtn = transform.FindChild("musicsample").GetComponent<UISprite>();
		
		bool hasMusicSnippet = (_data.dataProvider.Configs.getByKey("device.play_song", "False").value == "True");
		
		_musicSampleBtn.gameObject.SetActive(false);
	}
	
	private void initBuyFullVersionBadge()
	{
		// When this config entry holds the expected value, the badge stays hidden and has no
		// handler.
		if (SQLite.Instance.Configs.getByKey("azf8kQeFWevagh3Q", "cjQUgVTq5xmp7jGO").value == "eLjW7V2dojHzLsmY")
			return;

		_buyFullVersion = transform.FindChild("FullVersionBadge").GetComponent<UISprite>();
		_buyFullVersion.gameObject.SetActive(true);
		UIEventListener.Get(_buyFullVersion.gameObject).onClick += this.BuyFullVersion;
	}
	
	
	/// <summary>
	/// Flips the music icon between two sprites every 0.06 s of smoothed time. Subtracting the step
	/// keeps the remainder, so 0.07 s flips once and leaves 0.01 s.
	/// </summary>
	private void Update()
	{
		if( Facade.InstanceFacade.isplayingExclusiveTrack )
		{
			_time += Time.smoothDeltaTime;
			
			if(_time>=0.060f)
			{
				_time -= 0.060f;
				_musicSampleBtn.spriteName = _musicSampleBtn.spriteName=="004-Music-Snippet"?"004-Music-Snippet02":"004-Music-Snippet";
			}
		}

		// Measured only while the width is still -1. A widthref at x = -480 gives 960.
		if (Facade.NGUIScreenWidth == -1)
			Facade.NGUIScreenWidth = (int)Math.Abs(transform.FindChild("widthref").transform.localPosition.x*2);
	}
	
	/// <summary>
	/// isLocked blocks repeat taps; Unlock is scheduled for 2 s later.
	/// </summary>
	private void BuyFullVersion(GameObject go)
	{
		if(isLocked)
			return;
		
		Invoke("Unlock",2);
		isLocked = true;
		Facade.PlaySound(new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1)));
		openPopup(new ScreenData(Screens.BUYFULLVERSION_POPUP));
	}
	
	private void OpenItunes(GameObject go)
	{
		Application.OpenURL("http://music.example/album?IQid=recharge");
	}
	
	private void PlayMusicSample(GameObject go)
	{
		Facade.InstanceFacade.StartMusic(true);
	}
	
	/// <summary>
	/// Fills the labels from the database. Stars show the best-stars sum out of three per story
	/// map, so 10 story maps gives "/30". Each name in Items.ATTRIBUTES needs both a child under
	/// rightgroup/stats and a column in the user's attributes.
	/// </summary>
	private void setValues(GameObject view)
	{
		Dictionary<string, object> contributeValues = _data.Contribute;
		
		DataRow userAttributes = _data.dataProvider.Users.getUserAttributes (_user._id);

		int totalEnergyResultIn = _data.dataProvider.Rounds.resultInSum(_user._id);
		int crystalsReward = ContributionDetails.getCrystals(totalEnergyResultIn);
		
		view.transform.FindChild("leftgroup/energyscore/Value").GetComponent<UILabel>().text = totalEnergyResultIn.ToString("n0", _nfi) + " kWh";
		
		view.transform.FindChild("rightgroup/crystals/Value").GetComponent<UILabel>().text = _user.crystals.ToString();
		
		view.transform.FindChild("rightgroup/achievements/Value").GetComponent<UILabel>().text = _data.dataProvider.Achievements.getNrOfCompleted(_user._id) + "/" + _data.dataProvider.Achievements.numRows();
		
		int totalBestStars = _data.dataProvider.Rounds.bestResultInSum(_user._id, "stars", null);
		
		view.transform.FindChild("rightgroup/stars/Value").GetComponent<UILabel>().text = totalBestStars + "/" + (_data.dataProvider.Maps.numRows("type","story")*3);
		
		foreach(string name in Enum.GetNames(typeof(Items.ATTRIBUTES)))
		{
			view.transform.FindChild("rightgroup/stats/"+name+"/Value").GetComponent<UILabel>().text = userAttributes[name].ToString();
		}
		// The stored contribution defaults to "0"; long.Parse throws if the stored text is not a
		// whole number.
		long contribution = long.Parse(_data.dataProvider.Configs.getByKey("contributed_energy_"+_user._id, "0").value);
		MedalData medal = ContributionDetails.getMedal(contribution);
		
		Transform medalTransform = view.transform.FindChild("leftgroup/medal");
		medalTransform.GetComponent<UISprite>().spriteName = medal.image;
		
		view.transform.FindChild("leftgroup/medal/Value").GetComponent<UILabel>().text = medal.value + "/" + 20;
		
		// The crystal reward shows as "+N" when positive and "0" otherwise.
		view.transform.FindChild("leftgroup/energyscore/Reward").GetComponent<UILabel>().text = crystalsReward > 0 ? "+" + crystalsReward : 0.ToString();
		
	}
	
	/// <summary>
	/// Ignores clicks while locked. Start, armory and achievements then set the lock without
	/// scheduling Unlock. Settings and leaderboard only open popups and leave the screen unlocked.
	/// </summary>
	public void onClick()
	{
		if(isLocked)
			return;
		
		UIButton button = UIButton.current;
		
		if(button == _startGameBtn)
		{
			Facade.PlaySound(new PlaySoundDescription("Button-Call-2", new FPlaySoundDescription("main.sfx", 1)));
			transitTo(new ScreenData(Screens.WORLD_MAP_SCREEN));
		}
		else if ( button == _navigationBtn )
		{
			Facade.PlaySound(new PlaySoundDescription("Button-Settings", new FPlaySoundDescription("main.sfx", 1)));
			openPopup( new ScreenData( Screens.SETTINGS_POPUP ) );
		}
		else if ( button == _armoryBtn )
		{
			Facade.PlaySound(new PlaySoundDescription("Button-Call-1", new FPlaySoundDescription("main.sfx", 1)));
			transitTo( new ScreenData( Screens.ARMORY_SCREEN) );
		}
		else if ( button == _achievementsBtn )
		{
			Facade.PlaySound(new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1)));
			transitTo( new ScreenData( Screens.ACHIEVEMENTS_SCREEN ) );
		}
		else if ( button == _leaderboardBtn )
		{
			// When not signed in to Google Play, it shows a notice and then opens settings, where
			// the connection can be made.
			if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			{
				SA_Singleton<GooglePlayManager>.instance.showLeaderBoardsUI();
			}
			else
			{
				Hashtable popupTable = new Hashtable();
				popupTable.Add("title", "ATTENTION");
				popupTable.Add("content", Localization.Get("connecttoplay"));
				openPopup(new ScreenData (Screens.SIMPLE_POPUP,popupTable));

				openPopup( new ScreenData( Screens.SETTINGS_POPUP ));
			}
		}
		
		if( button != _navigationBtn && button != _leaderboardBtn )
			isLocked = true;
	}
	
	/// <summary>
	/// Opens the crystal shop and blocks further taps for 2 s.
	/// </summary>
	private void onCrystals()
	{
		if(isLocked)
			return;
		
		Facade.PlaySound(new PlaySoundDescription("Add-Crystal1", new FPlaySoundDescription("main.sfx", 1)));
		
		openPopup(new ScreenData(Screens.BUYCRYSTALS_POPUP));
		
		Invoke("Unlock",2);
		isLocked = true;
	}
	
	/// <summary>
	/// This handler does not check or set isLocked. The popup gets a flag that is true when the
	/// user's Facebook id is neither null nor empty.
	/// </summary>
	public void onContribute()
	{
		Facade.PlaySound(new PlaySoundDescription("Button-Call-1", new FPlaySoundDescription("main.sfx", 1)));

		Hashtable data = new Hashtable();
		data.Add("facebookconnected", _user.facebook_id != null && _user.facebook_id != string.Empty);
		
		openPopup (new ScreenData(Screens.CONTRIBUTE_POPUP,data));
	}
	
	private void ShowNarrator()
	{
		transform.FindChild("Narrator").gameObject.SetActive(true);
	}

	/// <summary>
	/// Removes the handlers added in Init for these buttons and any pending Invoke calls (narrator,
	/// Unlock) before the base cleanup.
	/// </summary>
	public override void Clean ()
	{
		Facade.PlusButton.Hide();
		_user = null;
		EventDelegate.Remove(_startGameBtn.onClick, onClick);
		EventDelegate.Remove(_navigationBtn.onClick, onClick);
		EventDelegate.Remove(_achievementsBtn.onClick, onClick);
		EventDelegate.Remove(_armoryBtn.onClick, onClick);
		EventDelegate.Remove(_contributeBtn.onClick, onContribute);
		
		CancelInvoke ();
		
		if (_itunes != null)
		{
			UIEventListener.Get(_itunes.gameObject).onClick -= this.OpenItunes;
			_itunes = null;
		}
		if (_buyFullVersion != null)
		{
			UIEventListener.Get(_buyFullVersion.gameObject).onClick -= this.BuyFullVersion;
			_buyFullVersion = null;
		}
		
		base.Clean();
	}
}
