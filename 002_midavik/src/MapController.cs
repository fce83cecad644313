/*
 * Builds the mission map for one chosen sector. Init reads the sector from the screen data and
 * fills the header labels with the star and energy totals. It then places five mission markers at
 * fixed per-sector coordinates, each one either an open, playable marker or a locked one.
 * getNextToPlay decides which slot glows as the next mission, and the same number decides whether
 * the sector briefing opens at once. Every button wired in Init goes into _btns so Clean can
 * detach onClick from each of them, and onClick uses _locked so that only the first press acts
 * until UnlockBtn clears it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Garravel;
using midavik;
using UnityEngine;

public class MapController : SimpleScreen {

    private UIButton _btnBack;
    private UIButton _btnBriefing;
    private List<UIButton> _btns;
    private User _user;
    private FacadeDataWrapper _data;

    private GameObject _openPrefab;
    private GameObject _lockedPrefab;

    private bool _locked;
    private ToolTipController _tooltip;

    /// <summary>
    /// Offset added to each marker's local position to place its tooltip 387 units above the
    /// marker.
    /// </summary>
    private Vector3 _addVector;

    /// <summary>
    /// Marker coordinates with one row per sector order 1 to 10 and five x,y pairs per row; slot i
    /// reads columns (i-1)*2 and (i-1)*2+1.
    /// </summary>
    static int[,] POSITIONS = { {-756,73,   -193,65,    -235,-392,  373,-253,   716,65},
                      {-692,-5,     -457,-434,  -36,100,    352,-175,   711,214},
                      {-607,140,    -18,94,     394,-101,   -314,-300,  749,-431},
                      {-720,39,     -342,-95,   41,105,     372,-56,    711,-235},
                      {-780,-211,   -102,-198,  -407,56,    237,133,    727,94},
                      {-708,77,     -265,94,    158,-8,     187,-384,   680,-291},
                      {-786,-34,    -349,-82,   23,56,      26,-429,    538,-303},
                      {-560,69,     -139,-51,   -370,-384,  200,-247,   564,-361},
                      {-632,-243,   -177,1,     -111,-463,  322,-461,   712,-458},
                      { -466,-537,  -512,-167,  -148,-19,   482,-208,   211,137 }
    };

    private NumberFormatInfo _nfi;

    private Sector _currentSector;

    void Awake() {
        // Fixed en-US format with a comma group separator, so 1234567 energy shows as "1,234,567
        // kWh" whatever the device culture is.
        _nfi = new CultureInfo("en-US", false).NumberFormat;
        _nfi.NumberGroupSeparator = ",";

        _user = Facade.InstanceFacade.data.User;
        _data = Facade.InstanceFacade.data;

        _btns = new List<UIButton>();

        _openPrefab = Facade.prefabFactory.GetPrototype("MainWelririx/Screens/sub_elements/Map_open") as GameObject;
        _lockedPrefab = Facade.prefabFactory.GetPrototype("MainWelririx/Screens/sub_elements/Map_locked") as GameObject;

        _tooltip = GetComponent<ToolTipController>();

        _addVector = new Vector3(0, 387);

        // Starts unlocked; onClick sets this on the first press.
        _locked = false;
    }

    public override void Init(GameObject view, ScreenData data) {
        base.Init(view, data);

        // The caller must supply the Sector under "choosenSector", because everything below reads
        // from it.
        _currentSector = data.data["choosenSector"] as Sector;
        AppReporter.Checkpoint("Enter sector map: " + _currentSector.name);

        _btnBack = view.transform.FindChild("Back").GetComponent<UIButton>();
        EventDelegate.Add(_btnBack.onClick, onClick);
        _btns.Add(_btnBack);

        _btnBriefing = view.transform.FindChild("Briefing").GetComponent<UIButton>();
        EventDelegate.Add(_btnBriefing.onClick, onClick);
        _btns.Add(_btnBriefing);

        view.transform.FindChild("title").GetComponent<UILabel>().text = _currentSector.name.ToUpper();
        string root = "MainWelririx/img" + UIResourcesQualityController.Instance.CurrentLevelPostfix;
        view.transform.FindChild("BG").GetComponent<UITexture>().mainTexture = Resources.Load(root + "/Missionmap-BG-S0" + _currentSector.order) as Texture2D;

        // Sum of the user's best star results, shown against three stars per story map; for
        // example, 40 stars with 20 story maps shows "40/60". The same sum gates each mission's
        // rank_requirement below.
        int result = _data.dataProvider.Rounds.bestResultInSum(this._user._id, "stars");
        view.transform.FindChild("Stars_total/Stars").GetComponent<UILabel>().text = result + "/" + (_data.dataProvider.Maps.numRows("type", "story") * 3);


        var CO = _data.Contribute;
        var energy = _data.dataProvider.Rounds.resultInSum(this._user._id, 0);
        var crystals = ContributionDetails.getCrystals(energy);
        // labels
        view.transform.FindChild("Energy_total/value").GetComponent<UILabel>().text = energy.ToString("n0", _nfi) + " kWh";
        // Shows "+N" for a positive crystal amount and a plain "0" otherwise.
        view.transform.FindChild("Energy_total/Button/value").GetComponent<UILabel>().text = crystals > 0 ? "+" + crystals : "0";
        UIButton buttonCont = view.transform.Find("Energy_total/Button").GetComponent<UIButton>();
        EventDelegate.Add(buttonCont.onClick, onContribute);
        _btns.Add(buttonCont);


        List<midavik.Map> maps = _data.dataProvider.Maps.getBySectorId(_currentSector._id);
        // Map orders continue across sectors at five per sector; for sector order 3 the offset is
        // 10, so the map with order 12 fills slot 2.
        int mapOffset = (_currentSector.order - 1) * 5;

        // Computed before the loop because every slot's lock test and glow depend on it.
        int nextToPlay = getNextToPlay(maps, mapOffset);

        for (int i = 1; i <= 5; i++) {
            midavik.Map thisMap = maps.Find((midavik.Map m) => m.order - mapOffset == i);

            // An empty slot still gets a locked marker, but that marker has no click handler.
            if (thisMap == null) {
                createLockedMap(view, null, i, false);
            } else {
                int bestScore = _data.dataProvider.Rounds.getBestBefore(thisMap._id).score;

                // A map is locked when the star total is below its requirement, or when it has no
                // earlier best score (-1) and is not next to play. The next-to-play map stays open
                // even without a score.
                if (result < thisMap.rank_requirement || (bestScore == -1 && nextToPlay != i)) {
                    createLockedMap(view, thisMap, i);
                } else {
                    createMap(view, thisMap, i, nextToPlay == i);
                }
            }
        }

        // nextToPlay is 1 when the first existing mission has no stars or the sector has no
        // missions. In that case the briefing opens and stops the music; otherwise the sector
        // ambience starts.
        if (nextToPlay == 1) {
            ShowBriefing();
        } else {
            Facade.InstanceFacade.StartAtmo(_currentSector.order);
        }

        view.transform.GetComponent<AdDisplay>().parent = this;
    }

    /// <summary>
    /// Adds the briefing prefab as a child of this screen, passes it the sector and this
    /// controller, and stops the music.
    /// </summary>
    void ShowBriefing(bool fadeIn = false) {
        GameObject last = NGUITools.AddChild(gameObject, Facade.prefabFactory.GetPrototype("MainWelririx/Screens/sub_elements/SectorBriefing") as GameObject);
        last.GetComponent<SectorBriefingController>().Init(_currentSector, this, fadeIn);

        Facade.InstanceFacade.StopMusic();
    }

    /// <summary>
    /// Clears the press guard that onClick sets; besides Awake, this is the only member that resets
    /// it.
    /// </summary>
    public void UnlockBtn() {
        _locked = false;
    }

    private void createLockedMap(GameObject view, midavik.Map data, int i, bool assignBtn = true) {
        // Sectors past order 10 reuse row 0; for example, order 4 uses row 3, and slot 3 then
        // reads columns 4 and 5.
        int tIndex = _currentSector.order <= 10 ? _currentSector.order - 1 : 0;
        float x = POSITIONS[tIndex, (i - 1) * 2];
        float y = POSITIONS[tIndex, ((i - 1) * 2) + 1];

        GameObject img = Instantiate(_lockedPrefab) as GameObject;
        img.transform.FindChild("Name").GetComponent<UILabel>().text = "MISSION " + i;
        img.transform.parent = view.transform;
        img.transform.localPosition = new Vector3(x, y);

        var tempElm = new ToolTipElm();
        tempElm.position = img.transform.localPosition + _addVector;
        tempElm.target = img;
        tempElm.locale = "mission_locked";
        ArrayWrapper.Add(ref _tooltip.triggers, tempElm);

        // Placeholders for empty slots (assignBtn false) stop here, so they get a tooltip but no
        // locked sound.
        if (!assignBtn) {
            return;
        }

        UIButton btn = img.GetComponent<UIButton>();
        EventDelegate.Add(btn.onClick, onLocked);
        _btns.Add(btn);
    }

    private void createMap(GameObject view, midavik.Map data, int i, bool nextToPlay) {
        int tIndex = _currentSector.order <= 10 ? _currentSector.order - 1 : 0;
        float x = POSITIONS[tIndex, (i - 1) * 2];
        float y = POSITIONS[tIndex, ((i - 1) * 2) + 1];

        GameObject img = Instantiate(_openPrefab) as GameObject;
        img.transform.FindChild("Name").GetComponent<UILabel>().text = "MISSION " + i;
        // The map id becomes the object name; onClick reads it back from the pressed button to
        // pick the mission.
        img.name = data._id;

        // Turns on Star1 through StarN for the best star count; a count of 0 leaves every star
        // state off.
        int numStars = _data.dataProvider.Rounds.getBestStarsBefore(data._id).stars;

        for (int j = 1; j <= numStars; j++) {
            img.transform.FindChild("Star" + j + "/State").gameObject.SetActive(true);
        }

        // Defaults to the replay tooltip and switches to the play tooltip below for the
        // next-to-play map.
        var tempElm = new ToolTipElm();
        tempElm.target = img;
        tempElm.locale = "mission_play_again";
        ArrayWrapper.Add(ref _tooltip.triggers, tempElm);

        if (!nextToPlay) {
            img.transform.FindChild("Label").GetComponent<UILabel>().text = "PLAY AGAIN";
        } else {
            img.transform.FindChild("Label").GetComponent<UILabel>().text = "PLAY";
            img.transform.Find("Glow").gameObject.SetActive(true);
            img.transform.GetComponent<TweenScale>().enabled = true;
			tempElm.locale = "mission_play";
        }

        img.transform.parent = view.transform;
        img.transform.localPosition = new Vector3(x, y);

		// Read only after the marker is parented and placed, so the tooltip follows the marker's
		// final local position.
		tempElm.position = img.transform.localPosition + _addVector;

        UIButton btn = img.GetComponent<UIButton>();
        EventDelegate.Add(btn.onClick, onClick);
        _btns.Add(btn);
    }

    private void onClick() {
        // The pressed button decides the action, because Back, Briefing and every open marker
        // share this handler.
        UIButton e = UIButton.current;

        if (_locked) {
            return;
        }

        // Set before any branch so that repeated taps during a transition are ignored.
        _locked = true;

        if (e == _btnBack) {
            // back
            Facade.PlaySound(new PlaySoundDescription("Button-Back", new FPlaySoundDescription("main.sfx", 1)));
            transitTo(new ScreenData(Screens.WORLD_MAP_SCREEN));
            Facade.InstanceFacade.StartMusic(false);
        } else if (e == _btnBriefing) {
            ShowBriefing(true);
        } else {
            Facade.InstanceFacade.StopAtmo();
            Facade.PlaySound(new PlaySoundDescription("Button-Call-2", new FPlaySoundDescription("main.sfx", 1)));
            // transit to minigame
            Hashtable data = new Hashtable();
            data["choosenSector"] = _currentSector;
            data["chosenMap"] = e.name;
            Facade.InstanceFacade.gameplayContext = new GamePlayContext(GamePlayType.STORY_MODE, data["chosenMap"].ToString());
            var temp = e.transform.FindChild("Name").GetComponent<UILabel>().text;
            var tempString = "Loading " + _currentSector.name + " " + temp;
            AppReporter.Checkpoint(tempString);

            transitTo(new ScreenData(Screens.MINIGAME, data));
        }
    }

    private void onLocked() {
        Facade.PlaySound(new PlaySoundDescription("Locked", new FPlaySoundDescription("main.sfx", 1)));
    }

    /// <summary>
    /// Counts consecutive slots from 1 whose best run has at least one star, stopping at the first
    /// existing map with none; empty slots are skipped. For example, stars in slots 1 and 2 and
    /// none in slot 3 returns 3; five starred slots returns 6, so no marker glows.
    /// </summary>
    private int getNextToPlay(List<midavik.Map> maps, int mapOffset) {
        int nextToPlay = 1;

        for (int i = 1; i <= 5; i++) {
            midavik.Map m = maps.Find((midavik.Map map) => map.order - mapOffset == i);

            if (m != null) {
                if (_data.dataProvider.Rounds.getBestStarsBefore(m._id).stars > 0) {
                    nextToPlay++;
                } else {
                    break;
                }
            }
        }

        return nextToPlay;
    }

    private void onContribute() {
        Hashtable data = new Hashtable();
        data.Add("facebookconnected", _user.facebook_id != null && _user.facebook_id != string.Empty);
        openPopup(new ScreenData(Screens.CONTRIBUTE_POPUP, data));
    }

    public override void Clean() {
        // Detaches onClick from every button collected in _btns before the references are dropped.
        foreach (UIButton item in _btns) {
            EventDelegate.Remove(item.onClick, onClick);
        }

        _btnBack = null;
        _openPrefab = null;
        _lockedPrefab = null;
        _user = null;
        _data = null;
        _currentSector = null;
        _tooltip = null;

        base.Clean();
    }
}
