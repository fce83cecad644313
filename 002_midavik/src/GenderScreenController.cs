/*
 * Builds the gender selection screen. Init loads the background and two portrait textures from the
 * quality-specific image folder, finds the button under each portrait and hooks both to the same
 * onClick handler. A tap creates the player with the chosen gender and moves to the main start
 * screen, and Clean unhooks the handlers.
 */
using UnityEngine;
using JsonFx.Json;
using remote;

public class GenderScreenController : SimpleScreen {

    private UIButton _btnMale;
    private UIButton _btnFemale;

    void Awake () {
        
    }

	public override void Init (GameObject view, ScreenData data)
	{
        base.Init(view, data);

        // The folder suffix comes from the current UI quality level, so the same asset names
        // resolve to a different folder for each quality.
        string path = "MainWelririx/img" + Garravel.UIResourcesQualityController.Instance.CurrentLevelPostfix;

        Texture2D tex = Resources.Load(path + "/Bg02") as Texture2D;
        UITexture texComponent = view.transform.FindChild("Background").GetComponent<UITexture>();
        texComponent.mainTexture = tex;

        Texture2D texMale = Resources.Load(path + "/003-Male") as Texture2D;
        UITexture texComponentMale = view.transform.FindChild("MaleBG").GetComponent<UITexture>();
        texComponentMale.mainTexture = texMale;

        Texture2D texFemale = Resources.Load(path + "/003-Female") as Texture2D;
        UITexture texComponentFemale = view.transform.FindChild("FemaleBG").GetComponent<UITexture>();
        texComponentFemale.mainTexture = texFemale;

        this._btnMale = view.transform.FindChild("MaleBG/Button").GetComponent<UIButton>();
        this._btnFemale = view.transform.FindChild("FemaleBG/Button").GetComponent<UIButton>();

		EventDelegate.Add(this._btnMale.onClick, this.onClick);
		EventDelegate.Add(this._btnFemale.onClick, this.onClick);
	}

	//Adds Functionality
	public void onClick () {
        Facade.PlaySound(new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1)));

        // Only the male button maps to male; any other sender, including a null UIButton.current,
        // yields female.
        midavik.Users.GENDER playerGender = UIButton.current == _btnMale ? midavik.Users.GENDER.male : midavik.Users.GENDER.female;
        Facade.InstanceFacade.data.dataProvider.Users.createUser(playerGender, string.Empty, string.Empty);

        transitTo(new ScreenData(Screens.MAIN_START_SCREEN, null));
    }

    public override void Clean () {
        // Handlers are removed before the fields are nulled, because Remove needs the button
        // references.
        EventDelegate.Remove(this._btnMale.onClick, this.onClick);
        EventDelegate.Remove(this._btnFemale.onClick, this.onClick);

        this._btnMale = null;
        this._btnFemale = null;

		base.Clean ();
	}
}
