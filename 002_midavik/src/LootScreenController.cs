/*
 * Runs the loot reveal screen after a level. Init spawns one ReplicatorV2 per loot found, spread
 * across a 2048-unit strip. Each one is set up with a rolled item and the list of possible items
 * for the last played map. As each replicator finishes, OnFinished grants its item, records
 * uncommon or rare finds and adds a tooltip trigger. Once all are collected, the Continue and
 * Inventory buttons appear, achievement popups show, and OnClick routes Continue to the end game,
 * world map or map screen and Inventory to the armory.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LootScreenController : SimpleScreen {

    #region Private Members

    private FacadeDataWrapper _data;
    private LootScreenConfig _config;
    private ReplicatorV2[] replicators;

    private UIButton[] repl_btns;

    private UIButton _btnHelp;

    /// <summary>
    /// Number of replicators still to finish; OnFinished counts it down and reveals the buttons
    /// when it reaches zero.
    /// </summary>
    private int _need_collecting;

    #endregion

    public LootScreenController() {
    }

    void Awake()
    {
        _data = Facade.InstanceFacade.data;

        _config = this.GetComponent<LootScreenConfig>();

        // Both buttons stay hidden and disabled until every replicator has finished.
        _config.ButtonContinue.enabled = false;
        _config.ButtonContinue.gameObject.SetActive(false);
        EventDelegate.Add(_config.ButtonContinue.onClick, this.OnClick);

        _config.ButtonInventory.enabled = false;
        _config.ButtonInventory.gameObject.SetActive(false);
        EventDelegate.Add(_config.ButtonInventory.onClick, this.OnClick);
    }

    public override void Init(GameObject view, ScreenData data) {
        base.Init(view, data);
        string path = "MainWelririx/img" + Garravel.UIResourcesQualityController.Instance.CurrentLevelPostfix;

        Texture2D tex = Resources.Load(path + "/Bg02") as Texture2D;    
        MeshRenderer texComponent = view.transform.FindChild("Background").GetComponent<MeshRenderer>();
        texComponent.material.mainTexture = tex;

        this._btnHelp = view.transform.FindChild("Help").GetComponent<UIButton>();
        EventDelegate.Add(this._btnHelp.onClick, showHelp);

        int replicatorsCount = GameGlobalVariables.LevelStats.LOOT_FOUND;
        _need_collecting = replicatorsCount;        

        replicators = new ReplicatorV2[replicatorsCount];
        // Without a prefab nothing is spawned and the array holds only nulls, so OnFinished never
        // runs.
        if (_config.ReplicatorV2_Prefab) {
            // Each replicator is centred in an equal slot of the 2048-wide strip, at x = -1024 +
            // steper * (i + 0.5). With 4 replicators steper is 512, giving x values of -768, -256,
            // 256 and 768.
            float steper = 2048f / replicatorsCount;
            for (int i = 0; i < replicatorsCount; i++) {
                replicators[i] = (ReplicatorV2)Instantiate(
                        _config.ReplicatorV2_Prefab,
                        new Vector3(-1024 + (steper * .5f + i * steper), 0),
                        new Quaternion()
                    );
                replicators[i].transform.parent = base.transform;
                Hashtable ht = new Hashtable();
                
                midavik.Round currRound = _data.dataProvider.Rounds.getLastPlayed();
                midavik.Map currMap = _data.dataProvider.Maps.getByMapId(currRound.map_id);
                // An item is rolled separately for each replicator, from the last played map's
                // loot setting and order and the player's gender.
                midavik.Item item = LootDistributor.getLootItem(currMap.loot_setting, currMap.order, _data.User.gender);
                List<midavik.Item> potential = LootDistributor.getPossibleLootItems(currMap.loot_setting, currMap.order, _data.User.gender);

                replicators[i].Setup(i, item, potential);
                replicators[i].onFinished += OnFinished;
            }
        }
        // The help popup opens automatically until showHelp has stored "true"; a missing key
        // counts as "false".
        if (Facade.InstanceFacade.data.dataProvider.Configs.getByKey("loot_help_viewed", "false").value == "false") {
            Invoke("showHelp", .5f);
        }
    }

    private void showHelp() {
        openPopup(new ScreenData(Screens.LOOT_HELP_POPUP));
        Facade.InstanceFacade.data.dataProvider.Configs.update("loot_help_viewed", "true");
    }


    //Adds Functionality
    public void OnClick() {
        UIButton buttonPressed = UIButton.current;
        if (buttonPressed == _config.ButtonContinue) {
            Facade.PlaySound(new PlaySoundDescription("Button-Call-2", new FPlaySoundDescription("main.sfx", 1)));
            Hashtable data = new Hashtable();
            midavik.Round r = _data.dataProvider.Rounds.getLastPlayed();


            // The "endGameScreen" entry in the screen data takes precedence, and the data is
            // passed on unchanged. Otherwise every fifth map by order (5, 10 and so on) leads to
            // the world map, and any other map leads back to its sector's map screen.
            if ((bool)base.data.data["endGameScreen"]) {
                transitTo( new ScreenData( Screens.ENDGAME_SCREEN, base.data.data ) );
            } else if (Facade.InstanceFacade.data.dataProvider.Maps.getByMapId(r.map_id).order % 5 == 0) {
                transitTo( new ScreenData( Screens.WORLD_MAP_SCREEN ) );
            } else {
                data["choosenSector"] = Facade.InstanceFacade.data.dataProvider.Sectors.getBySectorId(r.sector_id);
                transitTo( new ScreenData( Screens.MAP, data ) );
            }
        } else if (buttonPressed == _config.ButtonInventory) {
            Facade.PlaySound(new PlaySoundDescription("Button-Call-1", new FPlaySoundDescription("main.sfx", 1)));
            ScreenData d = new ScreenData(Screens.ARMORY_SCREEN);
            d.cleanHistory = true;
            transitTo(d);
        }
    }

    public void OnFinished(midavik.Item item, GameObject flashSprite, float xPos) {
        // Grants the item to the user before counting the replicator as collected.
        _data.dataProvider.Users.addItem(_data.User._id, item._id);
        _need_collecting--;

        // An uncommon or rare find records a value of 1 for its achievement task type through
        // SetValueIfMore.
        if (item.type == "uncommon") {
            _data.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.uncommon_found, null, _data.User._id, 1);
        }
        if (item.type == "rare") {
            _data.dataProvider.Statistics.SetValueIfMore(midavik.Achievements.TASKTYPES.rare_found, null, _data.User._id, 1);
        }

        ToolTipElm elm = new ToolTipElm();
        // The tooltip trigger points at the replicator's flash sprite, at its x position and a
        // fixed y of 262.
        elm.position = new Vector3(xPos , 262, 0);
        elm.target = flashSprite;
        elm.locale = "loot";
        Garravel.ArrayWrapper.Add<ToolTipElm>(ref GetComponent<ToolTipController>().triggers, elm);
        
        if (_need_collecting == 0) {
            _config.ButtonContinue.enabled = true;
            _config.ButtonContinue.gameObject.SetActive(true);

            _config.ButtonInventory.enabled = true;
            _config.ButtonInventory.gameObject.SetActive(true);

            PortalHelpers.showAchievementPopups(this);
       }
    }

    public override void Clean() {
        base.Clean();
    }
}
