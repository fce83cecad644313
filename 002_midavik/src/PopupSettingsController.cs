/*
 * Runs the settings popup: three tab containers, a control-layout choice, two sound sliders and a
 * Google Play sign-in button. Tab buttons and containers are linked by name, so a button named X
 * shows the child X_Container, and _current and _currentBtn track the open tab. Button
 * highlighting goes through UIButtonMultiState indices, 0 for off and 1 for on. Slider moves and
 * layout choices are written straight to Facade data and GameGlobalVariables. Clean removes the
 * subscriptions made in Init; without that, the static connection event would keep calling into
 * this popup.
 */
using UnityEngine;

public class PopupSettingsController : SimpleScreen {

    /// <summary>
    /// Targets opened by the two link buttons in onClick.
    /// </summary>
    private const string POWER_THE_WORLD = "http://powertheworld.org";
    private const string SUPPORT_LINK = "http://support.gamehelp.example/support/home";

    private const int STATE_OFF = 0;
    private const int STATE_ON = 1;

    /// <summary>
    /// Child names of the tab containers. Only SETTINGS is used directly; the other containers are
    /// reached through the button name plus _Container.
    /// </summary>
    private const string SETTINGS = "Settings_Container";
    private const string INVOLVED = "Involved_Container";
    private const string SUPPORT = "Support_Container";
	
	private UIButton _btnSettings;
	private UIButton _btnInvolved;
	private UIButton _btnSupport;
	private UIButton _btnCredits;
    
    private UIButton _btnClose;

    private UIButton _btnReset;
    private UIButton _btnCrystals;
    private UIButton _btnFull;
    
    private UIButton _btnLeftControll;
    private UIButton _btnCenterControll;
    private UIButton _btnRightControll;

    private UIButton _btnPowertheworld;
    private UIButton _btnSupportLink;

    private UIButton _btnGoogle;
    private UILabel _googleLabel;

    /// <summary>
    /// Volume sliders; each change is stored in Facade data.
    /// </summary>
    private UISlider _sfx;
    private UISlider _music;

    /// <summary>
    /// Name of the visible tab container, which onClick checks so that taps on the open tab are
    /// ignored.
    /// </summary>
    private string _current;
    /// <summary>
    /// Button of the open tab; toggleLayout dims it when another tab opens.
    /// </summary>
    private UIButton _currentBtn;


    public override void Init(GameObject view, ScreenData data)
    {
        base.Init(view, data);
		
		_btnSettings = view.transform.FindChild("Settings").GetComponent<UIButton>();
		EventDelegate.Add(_btnSettings.onClick, onClick);

		_btnInvolved = view.transform.FindChild("Involved").GetComponent<UIButton>();
		EventDelegate.Add(_btnInvolved.onClick, onClick);

		_btnSupport = view.transform.FindChild("Support").GetComponent<UIButton>();
		EventDelegate.Add(_btnSupport.onClick, onClick);

		_btnCredits = view.transform.FindChild("Credits").GetComponent<UIButton>();
        EventDelegate.Add(_btnCredits.onClick, onClick);

        _btnPowertheworld = view.transform.FindChild("Involved_Container/Powertheworld").GetComponent<UIButton>();
        EventDelegate.Add(_btnPowertheworld.onClick, onClick);

        _btnSupportLink = view.transform.FindChild("Support_Container/Gotosupport").GetComponent<UIButton>();
        EventDelegate.Add(_btnSupportLink.onClick, onClick);

        _btnLeftControll = view.transform.FindChild("Settings_Container/left").GetComponent<UIButton>();
        EventDelegate.Add(_btnLeftControll.onClick, onClickControll);

        _btnCenterControll = view.transform.FindChild("Settings_Container/center").GetComponent<UIButton>();
        EventDelegate.Add(_btnCenterControll.onClick, onClickControll);

        _btnRightControll = view.transform.FindChild("Settings_Container/right").GetComponent<UIButton>();
        EventDelegate.Add(_btnRightControll.onClick, onClickControll);

        _btnClose = view.transform.FindChild("Close").GetComponent<UIButton>();
        EventDelegate.Add(_btnClose.onClick, onClickClose);

        _btnReset = view.transform.FindChild("Reset").GetComponent<UIButton>();
        EventDelegate.Add(_btnReset.onClick, onClickReset);

        _btnCrystals = view.transform.FindChild("Crystals").GetComponent<UIButton>();
        EventDelegate.Add(_btnCrystals.onClick, onClickCrystals);

        _btnFull = view.transform.FindChild("Full").GetComponent<UIButton>();
        EventDelegate.Add(_btnFull.onClick, onClickFull);

        _sfx = view.transform.FindChild("Settings_Container/sfx_slider").GetComponent<UISlider>();
        // Values are set before the onChange handler is added, so the initial placement does not
        // write back to the data.
        _sfx.value = Facade.InstanceFacade.data.SFXVolume;
        EventDelegate.Add(_sfx.onChange, onSlider);

        _music = view.transform.FindChild("Settings_Container/music_slider").GetComponent<UISlider>();
        _music.value = Facade.InstanceFacade.data.MusicVolume;
        EventDelegate.Add(_music.onChange, onSlider);

        _btnGoogle = view.transform.FindChild("google").GetComponent<UIButton>();
        EventDelegate.Add(_btnGoogle.onClick, onClickGoogle);

        _googleLabel = view.transform.FindChild("google/Label").GetComponent<UILabel>();
        setGoogleBtnLabel();
        // Static event; Clean removes this handler.
        GooglePlayConnection.ActionConnectionStateChanged += ActionConnectionStateChanged;

        // Lights the button that matches the stored layout.
        switch (GameGlobalVariables.CONTROL_LAYOUT_TYPE)
        {
            case GameGlobalVariables.PlayerControlLayout.CENTER:
                setBtnState(STATE_ON, _btnCenterControll);
                break;

            case GameGlobalVariables.PlayerControlLayout.LEFT:
                setBtnState(STATE_ON, _btnLeftControll);
                break;

            case GameGlobalVariables.PlayerControlLayout.RIGHT:
                setBtnState(STATE_ON, _btnRightControll);
                break;
        }

        _current = SETTINGS;
        _currentBtn = _btnSettings;
        setBtnState(STATE_ON, _btnSettings);

        // These three buttons are deactivated right after their handlers are attached.
        _btnCrystals.gameObject.SetActive(false);
        _btnReset.gameObject.SetActive(false);
        _btnFull.gameObject.SetActive(false);

        view.transform.GetComponent<AdDisplay>().parent = this;
    }

    public void onClickGoogle()
	{
        // Works as a toggle: it signs out when connected and otherwise starts a connection. The
        // label changes later through ActionConnectionStateChanged.
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            SA_Singleton<GooglePlayConnection>.instance.disconnect();
        }
        else
        {
            SA_Singleton<GooglePlayConnection>.instance.connect();
        }
	}

    public void onClickControll()
    {
        Facade.PlaySound(new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1)));
		UIButton btn = UIButton.current;

        Garravel.NGUI.UIButtonMultiState btnUIState = btn.gameObject.GetComponent<Garravel.NGUI.UIButtonMultiState>();
        // Tapping the layout that is already selected does nothing beyond the click sound.
        if (btnUIState.StateSetIndex == STATE_ON)
        {
            return;
        }

        // Radio behaviour: all three are cleared, then the tapped one is lit.
        setBtnState(STATE_OFF, _btnLeftControll);
        setBtnState(STATE_OFF, _btnCenterControll);
        setBtnState(STATE_OFF, _btnRightControll);
        setBtnState(STATE_ON, btn);

        // The upper-cased button name must match a PlayerControlLayout member, so left becomes
        // LEFT; Enum.Parse throws for any other name.
        GameGlobalVariables.CONTROL_LAYOUT_TYPE = (GameGlobalVariables.PlayerControlLayout)System.Enum.Parse(typeof(GameGlobalVariables.PlayerControlLayout), btn.name.ToUpper()); 
    }

	public void onClickClose()
	{
        // closePopup goes through PopupController as a PREVIOUS_SCREEN move.
        Facade.PlaySound(new PlaySoundDescription("Button-Close", new FPlaySoundDescription("main.sfx", 1)));
		closePopup();
	}
    

	public void onClick()
	{
		UIButton btn = UIButton.current;

        // Credits closes this popup and moves the main screen to the credits screen.
        if (btn == _btnCredits) {
            Facade.PlaySound(new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1)));
            closePopup();
            transitTo(new ScreenData(Screens.CREDITS_SCREEN));
		
        } else if (btn == _btnPowertheworld) {
            Facade.PlaySound(new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1)));
            // Link buttons open their target and leave the open tab unchanged.
            Application.OpenURL(POWER_THE_WORLD);

        } else if (btn == _btnSupportLink) {
            Facade.PlaySound(new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1)));
            Application.OpenURL(SUPPORT_LINK);

        } else if (!_current.Contains(btn.name)) {
            Facade.PlaySound(new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1)));
            toggleLayout(btn);
		
        }
    }

    public void onSlider()
    {
        // UIProgressBar.current is the slider that fired; any slider other than _sfx is treated as
        // the music slider.
        UISlider slide = UIProgressBar.current as UISlider;
        if (slide == _sfx)
        {
            Facade.InstanceFacade.data.SFXVolume = slide.value;
        }
        else
        {
            Facade.InstanceFacade.data.MusicVolume = slide.value;
        }
    }

    public void onClickReset()
    {
        Facade.PlaySound(new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1)));
        ((SQLite)Facade.InstanceFacade.data.dataProvider).ResetData();
    }

    public void onClickCrystals()
    {
        Facade.PlaySound(new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1)));
        // Passes 500 to alterCrystals for the current user's id.
        Facade.InstanceFacade.data.dataProvider.Users.alterCrystals(Facade.InstanceFacade.data.User._id, 500); 
    }

    public void onClickFull()
    {
        Facade.PlaySound(new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1)));

        // Toggles the config entry between two values: the compared value switches to the other
        // one, and anything else becomes the compared value.
        if (Facade.InstanceFacade.data.dataProvider.Configs.getByKey("azf8kQeFWevagh3Q", "").value == "eLjP8F3wffQbUeiQ") 
        {
            Facade.InstanceFacade.data.dataProvider.Configs.update("azf8kQeFWevagh3Q", "cjQUgVTq5xmp7jGO");
        }
        else
        {
            Facade.InstanceFacade.data.dataProvider.Configs.update("azf8kQeFWevagh3Q", "eLjP8F3wffQbUeiQ");
        }
    }

    private void toggleLayout(UIButton btn)
    {
        // Hides the open container and dims its button before showing the new one. The button name
        // plus _Container must name a child, or FindChild returns null and the SetActive call
        // throws.
        transform.FindChild(_current).gameObject.SetActive(false);
        setBtnState(STATE_OFF, _currentBtn);

		// _current is updated here, so later onClick checks compare against the new tab.
		_current = btn.name + "_Container";

        transform.FindChild(btn.name + "_Container").gameObject.SetActive(true);
        _currentBtn = btn;
        setBtnState(STATE_ON, _currentBtn);
    }

    private void setBtnState(int state, UIButton btn)
    {
        // The button must carry a UIButtonMultiState component; there is no null check.
        Garravel.NGUI.UIButtonMultiState btnUIState = btn.gameObject.GetComponent<Garravel.NGUI.UIButtonMultiState>();
        btnUIState.StateSetIndex = state;
    }

    private void setGoogleBtnLabel()
    {
        // The label shows the sign-out text while connected and the sign-in text otherwise, both
        // from Localization keys.
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            _googleLabel.text = Localization.Get("playsignout");
        }
        else
        {
            _googleLabel.text = Localization.Get("playsignin");
        }
    }

    /// <summary>
    /// Only refreshes the label, which reads GooglePlayConnection.state rather than result.
    /// </summary>
    private void ActionConnectionStateChanged(GPConnectionState result)
    {
        setGoogleBtnLabel();
    }

    

	/// <summary>
	/// Unhooks the tab, link, layout, close, slider and Google handlers and the static connection
	/// event before base cleanup.
	/// </summary>
	public override void Clean()
	{
        EventDelegate.Remove(_btnSettings.onClick, onClick);
        EventDelegate.Remove(_btnInvolved.onClick, onClick);
        EventDelegate.Remove(_btnSupport.onClick, onClick);
        EventDelegate.Remove(_btnCredits.onClick, onClick);
        EventDelegate.Remove(_btnClose.onClick, onClickClose);

        EventDelegate.Remove(_btnLeftControll.onClick, onClickControll);
        EventDelegate.Remove(_btnCenterControll.onClick, onClickControll);
        EventDelegate.Remove(_btnRightControll.onClick, onClickControll);

        EventDelegate.Remove(_btnPowertheworld.onClick, onClick);
        EventDelegate.Remove(_btnSupportLink.onClick, onClick);

        EventDelegate.Remove(_sfx.onChange, onSlider);
        EventDelegate.Remove(_music.onChange, onSlider);

        EventDelegate.Remove(_btnGoogle.onClick, onClickGoogle);
        GooglePlayConnection.ActionConnectionStateChanged -= ActionConnectionStateChanged;
        
        _music = null;
        _sfx = null;

		_btnSettings = null;
		_btnInvolved = null;
		_btnSupport = null;
		_btnCredits = null;
        _btnClose = null;

        _btnGoogle = null;
        _googleLabel = null;

        _btnLeftControll = null;
        _btnRightControll = null;
        _btnCenterControll = null;

        _btnPowertheworld = null;
        
        base.Clean();
	}


}
