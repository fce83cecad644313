/*
 * Shows a leaderboard screen with World and Friends tabs. PostInit takes the board name from the
 * screen data and picks the Friends tab only when a "showFriends" key is present and the provider
 * friends array is non-empty. It then requests the board through HOF. The success callback caches
 * the response and builds the grid, while the failure callback returns to the previous screen and
 * opens an error popup. Switching tabs rebuilds the grid from the cached response without another
 * request.
 */
using System.Globalization;
using remote.api;
using System;
using Garravel.NGUI;
using System.Collections;
using UnityEngine;

public class HOFScreenController : SimpleScreen {

    private enum BOARD_TYPE {
        WORLD,
        FRIENDS
    }

    /// <summary>
    /// Indices into each tab button's UIButtonMultiState: 0 is unhighlighted, 1 is highlighted.
    /// </summary>
    const int STATE_OFF_INDEX = 0;
    const int STATE_ON_INDEX = 1;

	private FacadeDataWrapper _data;
    private midavik.User _user;
	private	UIButton _btnBack;

    private UIButton _btnWorld;
    private UIButton _btnFriends;
	private	GameObject _grid;
	private	GameObject _gridElm;
    private NumberFormatInfo _nfi;
    private string _boardname;
    private BOARD_TYPE _selectedType;

    /// <summary>
    /// Cached board response; initData reads it on every rebuild, including the rebuilds that tab
    /// switches trigger.
    /// </summary>
    private remote.api.HallOfFame _response;

    public override void PostInit() {
        // Stays not ready until onBoardLoaded runs.
        isReady = false;
        _data = Facade.InstanceFacade.data;
        _user = _data.User;
        _boardname = data.data["board"] as string;
        if (data.data.ContainsKey("showFriends") && RemoteSettings.PROVIDER_FRIENDS_ARRAY().Length > 0) {
            _selectedType = BOARD_TYPE.FRIENDS;
        } else {
            _selectedType = BOARD_TYPE.WORLD;
        }
        new HOF().loadLeaderBoard(_user, _boardname, onBoardLoaded, onBoardFailed);
    }

    private void onBoardLoaded(remote.api.HallOfFame response) {
        toggleLoader();
        isReady = true;
        _response = response;
        initData();
    }

    private void onBoardFailed(string msg)
    {
        toggleLoader();
        // Navigates back first, then opens a popup with the failure message as its content.
        transitTo(new ScreenData(Screens.PREVIOUS_SCREEN, null));
        System.Collections.Hashtable data = new System.Collections.Hashtable();
        data.Add("title", "ERROR");
        data.Add("content", msg);
        openPopup(new ScreenData(Screens.SIMPLE_POPUP, data));
    }

    public override void Init (GameObject view, ScreenData data) {
		base.Init (view, data);
        // Uses the en-US number format with "," grouping, so a score of 1234567 shows as
        // "1,234,567 kWh".
        _nfi = new CultureInfo("en-US", false).NumberFormat;
        _nfi.NumberGroupSeparator = ",";
		string path = "MainWelririx/img"+ Garravel.UIResourcesQualityController.Instance.CurrentLevelPostfix;
		
        Texture2D tex = Resources.Load(path + "/Bg02") as Texture2D; 
        UITexture texComponent2 = view.transform.FindChild("Background").GetComponent<UITexture>();
        texComponent2.mainTexture = tex;

        this._btnBack = view.transform.FindChild("Overlay/BackButton").GetComponent<UIButton>();
        EventDelegate.Add(this._btnBack.onClick, this.onClickBack);

        this._btnWorld = view.transform.FindChild("Overlay/World").GetComponent<UIButton>();
        EventDelegate.Add(this._btnWorld.onClick, this.onClick);

        this._btnFriends = view.transform.FindChild("Overlay/Friends").GetComponent<UIButton>();
        EventDelegate.Add(this._btnFriends.onClick, this.onClick);

        // _selectedType is an enum field whose default is WORLD, so the World tab is highlighted
        // unless Friends has already been chosen.
        UIButton toHighlight = (_selectedType == BOARD_TYPE.WORLD) ? _btnWorld : _btnFriends;
        UIButtonMultiState state = toHighlight.gameObject.GetComponent<UIButtonMultiState>();
        state.StateSetIndex = STATE_ON_INDEX;
	}

    private void initData() {
        // Each entry is half the screen width wide, which gives two columns.
        float width = Facade.NGUIScreenWidth / 2;
        _btnBack.gameObject.SetActive(true);
        _btnFriends.gameObject.SetActive(true);
        _btnWorld.gameObject.SetActive(true);

        _grid = transform.FindChild("List/Grid").gameObject;
        _gridElm = transform.FindChild("HOFElement").gameObject;
        _gridElm.GetComponent<UIWidget>().SetDimensions((int)width, 206);
        _gridElm.SetActive(false);

        // Removes every previous entry, so a tab switch starts from an empty grid.
        while (_grid.transform.childCount > 0) {
            NGUITools.Destroy(_grid.transform.GetChild(0).gameObject);
        }

        transform.FindChild("List").localPosition = Vector3.zero;
        // A board named in the response's failed list leaves the grid empty.
        if (Array.Exists(_response.failed, e => e == _boardname)) {
            return;
        }
        var highscores = Array.Find(_response.highscores, e => e.name == _boardname);

        Member tempMember;
        GameObject tempGuiObject;
        
        // Without friends data the Friends tab is hidden and the screen falls back to the World
        // board.
        if (highscores.friends == null) {
            _btnFriends.gameObject.SetActive(false);
            _selectedType = BOARD_TYPE.WORLD;
            _btnWorld.gameObject.GetComponent<UIButtonMultiState>().StateSetIndex = STATE_ON_INDEX;
        }
        var list = getList(highscores);

        int j = list.Length;
        float posX, posY;
        int rank = 0;
        for (int i = 0; i < j; i++) {
            tempMember = list[i];
            tempGuiObject = NGUITools.AddChild(_grid, _gridElm);
            tempGuiObject.SetActive(true);

            // Even indices go to the left column and odd indices to the right, two per row, with
            // rows 205 units apart going down. With width 480, entry 0 sits at x -240, entry 1 at
            // x 242 on the same row, and entry 2 at x -240 one row lower.
            posX = i % 2 == 0 ? -width / 2 : width / 2 + 2;
            posY = Mathf.Floor(i / 2) * -205 + _grid.transform.localPosition.y;

            tempGuiObject.transform.localPosition = new Vector3(posX, posY, 0);
            tempGuiObject.transform.FindChild("Name").GetComponent<UILabel>().text = tempMember.name;
            tempGuiObject.transform.FindChild("Energy").GetComponent<UILabel>().text = tempMember.score.ToString("n0", _nfi) + " kWh";
            // The Friends list is ranked by position (1, 2, 3 and so on), while the World list
            // shows the rank carried by each member.
            rank = _selectedType == BOARD_TYPE.FRIENDS ? i + 1: tempMember.rank;
            tempGuiObject.transform.FindChild("Rank").GetComponent<UILabel>().text = rank.ToString() + ".";
            // The picture id is the member id with its first three characters removed.
            SimpleRemoteTexture.LoadSimpleRemoteTexture(tempGuiObject.transform.FindChild("user_img").GetComponent<UITexture>(), "https://graph.facebook.com/" + tempMember.member.Substring(3) + "/picture?width=150&height=150");
            tempGuiObject.transform.FindChild("user_img/medal").GetComponent<UISprite>().spriteName = ContributionDetails.getMedal(tempMember.score).image;
        }

        // Two empty UILabel objects pad the grid: one sits a row above the first entry and is 550
        // high, the other sits at row j/2 and is 400 high. With j = 4 the lower one lands at -410
        // plus the grid offset, one row below the last entries. With j = 5 it shares row 2 with
        // the fifth entry.
        GameObject blankSpace = new GameObject("spacer");
        GameObject guiBlank = NGUITools.AddChild(_grid, blankSpace);
        UILabel label = guiBlank.AddComponent<UILabel>();
        guiBlank.gameObject.transform.localPosition = new Vector3(0, 205 + _grid.transform.localPosition.y, 0);
        label.height = 550;

        guiBlank = NGUITools.AddChild(_grid, blankSpace);
        label = guiBlank.AddComponent<UILabel>();
        guiBlank.gameObject.transform.parent = _grid.transform;
        guiBlank.gameObject.transform.localPosition = new Vector3(0, ((int)(j / 2)) * -205 + _grid.transform.localPosition.y, 0);
        label.height = 400;
    }

    remote.api.Member[] getList(remote.api.Highscores highscores) {
        remote.api.Member[] list = null;
        Member stub = highscores.member;
        // Returns the friends array or the world board array, depending on the selected tab.
        switch (_selectedType) {
            case BOARD_TYPE.FRIENDS:
                list = highscores.friends;
                break;
            case BOARD_TYPE.WORLD:
                list = highscores.board;
                break;
        }
        return list;
    }

    public void onClick() {
        if (isLocked) return;
        UIButton btn = UIButton.current;
        UIButtonMultiState state;

        // A tap on the tab that is already selected does nothing. Otherwise the highlights swap
        // and the grid is rebuilt from the cached response.
        if (btn == _btnFriends && _selectedType != BOARD_TYPE.FRIENDS) {
            Facade.PlaySound(new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1)));
            state = btn.gameObject.GetComponent<UIButtonMultiState>();
            state.StateSetIndex = STATE_ON_INDEX;
            state = _btnWorld.gameObject.GetComponent<UIButtonMultiState>();
            state.StateSetIndex = STATE_OFF_INDEX;
            _selectedType = BOARD_TYPE.FRIENDS;
            initData();
        } else if (btn == _btnWorld && _selectedType != BOARD_TYPE.WORLD) {
            Facade.PlaySound(new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1)));
            state = btn.gameObject.GetComponent<UIButtonMultiState>();
            state.StateSetIndex = STATE_ON_INDEX;
            state = _btnFriends.gameObject.GetComponent<UIButtonMultiState>();
            state.StateSetIndex = STATE_OFF_INDEX;
            _selectedType = BOARD_TYPE.WORLD;
            initData();
        }
    }

    public void onClickBack() {
        if (isLocked) return;
        System.Collections.Hashtable data = null;
        transitTo(new ScreenData(Screens.PREVIOUS_SCREEN, null));
        Facade.PlaySound(new PlaySoundDescription("Button-Back", new FPlaySoundDescription("main.sfx", 1)));
        // Locks the screen after starting the transition, so later back or tab taps are ignored.
        isLocked = true;
    }

	public override void Clean () {
        EventDelegate.Remove(this._btnBack.onClick, this.onClickBack);
        EventDelegate.Remove(this._btnFriends.onClick, this.onClick);
        EventDelegate.Remove(this._btnWorld.onClick, this.onClick);

        this._btnBack = null;
        this._btnFriends = null;
        this._btnWorld = null;
        base.Clean();
    }
}
