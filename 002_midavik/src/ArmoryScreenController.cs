/*
 * Runs the armory screen, where the player browses shop items by category, buys or equips them
 * into a right slot, and stacks owned items into a left slot to sell them. Init loads the user,
 * the attribute rows and the UI wiring, then calls setCategory, which rebuilds the shop grid, the
 * equipped preview and the inventory. Clicks and drag-drop callbacks change _rightSlotItem and
 * _sellStack and then call fillInventory, which shows owned items minus whatever sits in those
 * slots. The buy, equip and sell coroutines write to the SQLite provider, reload the user and its
 * attributes, and force setCategory so every view is rebuilt from the stored data.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using midavik;

using Garravel;
using Garravel.NGUI;

public class ArmoryScreenController : SimpleScreen
{
    
    private const int STATE_OFF_INDEX = 0;
    private const int STATE_ON_INDEX = 1;
    
    /// <summary>
    /// Background sprites for item cells. The locked background is used when the player lacks the
    /// stars or, for unowned items, the crystals, and the equipped background overrides both.
    /// </summary>
    public const string ITEM_BG_LOCKED = "Shop-Slot-Red";
    public const string ITEM_BG_EQUIPED = "Shop-Slot-Green";
    public const string ITEM_BG_NORMAL = "Shop-Slot-Grey";

    public const string LOW_VALUE_BG = "Shop-Info-BG-Alert";
    public const string NORMAL_VALUE_BG = "Shop-Info-BG-Normal";

    /// <summary>
    /// Maps attribute names to icon sprites. initItem indexes this with names from
    /// Items.ATTRIBUTES, so each attribute it displays needs a key here or the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public static Dictionary<string, string> ITEM_ATTRIBUTE_GFX = new Dictionary<string, string>() {
        {"health", "Icon-Health-01"},
        {"power", "Icon-Power-01"},
        {"shield", "Icon-Shield-01"},
        {"regen", "Icon-ShieldRegeneration-01"},
        {"armor", "Icon-Armor-01"}
    };

    private static Dictionary<string, int> FULL_EMPTY_CATEGORYS =
        new Dictionary<string, int>() { 
            { Items.CATEGORY.backpack.ToString(), 0 },
            { Items.CATEGORY.shoulder.ToString(), 0 },
            { Items.CATEGORY.sidebag.ToString(), 0 } 
        };
    public static Color RED_CRYSTAL = ColorFromHex.HexToColor("CF2A27");
    public static Color GREY_CRYSTAL = ColorFromHex.HexToColor("A8B6BB");
	
    private UIButton _btnBack;
    private UIButton _btnHelp;
    private UIButton _rightResetItemBtn;
    private UIButton _leftResetItemBtn;
	
	private ArmoryScreen _elm;
    
    private User _user;
    /// <summary>
    /// _categoryItems holds every shop item of the current category and _userItems holds the user's
    /// owned items of that category. Both are reloaded by setCategory.
    /// </summary>
    private List<Item> _categoryItems;    
	private List<Item> _userItems;   
    private int _totalStars;
    /// <summary>
    /// _userAttributes holds the user's stored totals. _userAttributesAltered is a second copy that
    /// updateAttributes overwrites with the preview totals, so the two rows are never the same
    /// object.
    /// </summary>
    private DataRow _userAttributes;
    private DataRow _userAttributesAltered;
    private IDataProvider _provider;
    private Items.CATEGORY _currentCategory ;

    private GameObject _itemPrefab;
    private List<GameObject> _shopList;
    /// <summary>
    /// _rightSlotItem is the uncloned item shown in the right slot, and _activeCategoryItem is the
    /// item currently equipped in this category. Either can be null.
    /// </summary>
    private Item _rightSlotItem;
    private Item _activeCategoryItem;
    /// <summary>
    /// _highestMap holds the highest map played and sets the shop's starting scroll row in
    /// CalcScrollPositionShop.
    /// </summary>
    private int _highestMap;
    /// <summary>
    /// Items queued for sale, with the last one shown in the left slot. The same item may appear
    /// more than once when the user owns several copies.
    /// </summary>
    private List<Item> _sellStack;
    private AvatarMeshSelector _meshSelector;
	private UICamera _camera;
    #region SreenLifecycle
    public override void Init(GameObject view, ScreenData data)
    {
        base.Init(view, data);

        // Set to a category other than head so the later setCategory(head) call does not hit its
        // same-category early return and skip building the screen.
        _currentCategory = Items.CATEGORY.torso;
        
        
        _shopList = new List<GameObject>();
        _sellStack = new List<Item>();
        _camera = Main.FindGameObject("/UI Root (2D)/Camera").GetComponent<UICamera>();
        // Multi-touch is off while this screen is open, which keeps two drags from running at
        // once. Clean turns it back on.
        _camera.allowMultiTouch = false;
		_elm = GetComponent<ArmoryScreen>();
        
        _itemPrefab = Facade.prefabFactory.GetPrototype("MainWelririx/Screens/sub_elements/armory_item") as GameObject; 
        
        view.transform.FindChild("Background").GetComponent<UITexture>()
            .mainTexture = Resources.Load(
                "MainWelririx/img" + UIResourcesQualityController.Instance.CurrentLevelPostfix
                + "/BG-Shop"
            ) as Texture2D;
        
        _provider = SQLite.Instance;
        _user = SQLite.Instance.Users.getUser(null);
        // The attributes are loaded twice so the base row and the altered row are separate
        // objects.
        _userAttributes = _provider.Users.getUserAttributes(_user._id);
        _userAttributesAltered = _provider.Users.getUserAttributes(_user._id);
        
        _btnBack = view.transform.FindChild("Back").GetComponent<UIButton>();
        EventDelegate.Add(_btnBack.onClick, new EventDelegate.Callback(onClick));
        _btnHelp = view.transform.FindChild("Help").GetComponent<UIButton>();
        EventDelegate.Add(_btnHelp.onClick, new EventDelegate.Callback(showHelp));
  
        // Both reset buttons and both action buttons route through onClick, which tells them apart
        // by comparing UIButton.current against each field.
        _rightResetItemBtn = _elm.xActionBtn;
        _leftResetItemBtn = _elm.xSellBtn;
        
        EventDelegate.Add(_rightResetItemBtn.onClick, new EventDelegate.Callback(onClick));
        EventDelegate.Add(_leftResetItemBtn.onClick, new EventDelegate.Callback(onClick));
        EventDelegate.Add(_elm.actionBtn.onClick, new EventDelegate.Callback(onClick));
        EventDelegate.Add(_elm.sellBtn.onClick, new EventDelegate.Callback(onClick));
        
        // new alert signs for entries in the shop
        List<DataRow> newCategories = _provider.Users.getNewCategorys(_user._id).Rows;
        // Each navigation button's name must be a Items.CATEGORY member name. onClick parses the
        // name with Enum.Parse, and the same name is matched against the category column of the
        // rows that are flagged new.
        foreach(UIButton btn in _elm.navigation) {
            EventDelegate.Add(btn.onClick, new EventDelegate.Callback(onClick));
            
            bool hasNew = newCategories.Exists(delegate(DataRow row) { return (string)row["category"] == btn.name; } );
            btn.transform.FindChild("Sign").gameObject.SetActive(hasNew);
        }
        
        updateCrystals();
        EventDelegate.Add(_elm.crystalsBtn.onClick, new EventDelegate.Callback(onClick));
        
        _totalStars = _provider.Rounds.bestResultInSum(_user._id, "stars");
        
        // Shown as earned stars over the maximum possible, which is three per story map. For
        // example, 10 story maps give a maximum of 30.
        _elm.stars.text = _totalStars + "/" + _provider.Maps.numRows("type", "story") * 3;
        
        // Dropping on the shop target moves an item into the right (equip or buy) slot, and
        // dropping on the sell target moves it into the left (sell) slot.
        _elm.shopDrop.GetComponent<ArmoryDropTarget>().onDropped += new System.Action<GameObject>(onDropRight);
        _elm.sellDrop.GetComponent<ArmoryDropTarget>().onDropped += new System.Action<GameObject>(onDropLeft);
    
        GameObject avatarScreen = gameObject.transform.FindChild("Avatar").gameObject;
        _meshSelector = AvatarFactory.GetAvatar(avatarScreen);
        
        _highestMap = _provider.Rounds.HighestPlayedMap();
        
        setCategory(Items.CATEGORY.head);
        // Called with an empty stack, this hides the whole sell slot.
        setSellItem(null);
        
        // The help popups open automatically until showHelp stores shop_help_viewed as "true".
        if (Facade.InstanceFacade.data.dataProvider.Configs.getByKey("shop_help_viewed", "false").value == "false") {
            Invoke("showHelp", 0.5f);
        }
    }
    
    private void trackAndCheckAchievements()
    {
        // Reads the user's items through getForUser with true and sets achievement statistics from
        // their categories, slug prefixes and types. SetValueIfMore is used throughout, so a value
        // already recorded is never lowered.
        SQLite sq = SQLite.Instance;
        List<Item> markers = sq.Items.getForUser(_user._id, true);
        // onlyUncommon is true for exactly 8 items. missingOneUncommon is true for exactly 7
        // items, but the next loop clears it if any of them is a sidebag.
        bool onlyUncommon = markers.Count == 8;
        bool missingOneUncommon = markers.Count == 7;
        foreach (Item item in markers)
        {
            if (item.category == Items.CATEGORY.sidebag.ToString())
                missingOneUncommon = false;
        }
        
        // The flag becomes true when any non-head item's slug starts with m_t0 or f_t0.
        // start_equip_replaced is recorded only when no such item is found.
        bool hasT0Head = false;
        foreach (Item item in markers)
        {
            bool isT0 = item.slug.StartsWith("m_t0") || item.slug.StartsWith("f_t0");
            bool isHead = item.category == Items.CATEGORY.head.ToString();
            if (isT0 && !isHead) hasT0Head = true;
        }
        if (!hasT0Head) {
            _provider.Statistics.SetValueIfMore(Achievements.TASKTYPES.start_equip_replaced, null, _user._id, 1);
        }
        
        // The flag is set by any non-head item whose type is not "uncommon". uncommon_slots is
        // recorded only when no such item exists and onlyUncommon holds.
        bool onlyUncommonType = false;
        foreach (Item item in markers)
        {
            bool isHead = item.category == Items.CATEGORY.head.ToString();
            if (item.type != "uncommon" && !isHead)
                onlyUncommonType = true;
        }
        if (!onlyUncommonType && onlyUncommon)
        {
            _provider.Statistics.SetValueIfMore(Achievements.TASKTYPES.uncommon_slots, null, _user._id, 1);
        }
        
        // RareSlot
        bool t1 = true;
        // The t1, t2 and t3 flags start true and are cleared per non-head item. A non-rare item
        // clears all three, with sidebags spared for t1. A rare t1 item clears t2 and t3, a rare
        // t2 item clears t1 (except on a sidebag) and t3, and a rare t3 item clears t1 (except on
        // a sidebag) and t2. The had_ values read which tiers were already recorded.
        bool had_t1 = _provider.Statistics.GetValue(Achievements.TASKTYPES.t1_rare_slots.ToString(), null, _user._id) > 0;
        bool t2 = true;
        bool had_t2 = _provider.Statistics.GetValue(Achievements.TASKTYPES.t2_rare_slots.ToString(), null, _user._id) > 0;
        bool t3 = true;
        bool had_t3 = _provider.Statistics.GetValue(Achievements.TASKTYPES.t3_rare_slots.ToString(), null, _user._id) > 0;
        foreach (Item item in markers)
        {
            bool isHead = item.category == Items.CATEGORY.head.ToString();
            if (isHead) continue;
            
            if (item.type == "rare")
            {
                if (item.slug.StartsWith("m_t1") || item.slug.StartsWith("f_t1"))
                {
                    t2 = false; t3 = false;
                }
                if (item.slug.StartsWith("m_t2") || item.slug.StartsWith("f_t2"))
                {
                    if (item.category != Items.CATEGORY.sidebag.ToString())
                        t1 = false;
                    t3 = false;
                }
                if (item.slug.StartsWith("m_t3") || item.slug.StartsWith("f_t3"))
                {
                    if (item.category != Items.CATEGORY.sidebag.ToString())
                        t1 = false;
                    t2 = false;
                }
            }
            else
            {
                if (item.category != Items.CATEGORY.sidebag.ToString())
                    t1 = false;
                t2 = false; t3 = false;
            }
        }
        // Tier 3 needs tiers 1 and 2 already recorded, and tier 2 needs tier 1, so the higher
        // tiers can only be recorded after the lower ones.
        if (had_t1 && had_t2 && t3 && onlyUncommon)
             _provider.Statistics.SetValueIfMore(Achievements.TASKTYPES.t3_rare_slots, null, _user._id, 1);
        if (had_t1 && t2 && onlyUncommon)
             _provider.Statistics.SetValueIfMore(Achievements.TASKTYPES.t2_rare_slots, null, _user._id, 1);
        if (t1)
        {
             if (onlyUncommon || missingOneUncommon)
                _provider.Statistics.SetValueIfMore(Achievements.TASKTYPES.t1_rare_slots, null, _user._id, 1);
        }
        
        // Shows any achievement popups that are pending after the statistics above have been
        // written.
        PortalHelpers.showAchievementPopups(this);
    }
    
    /// <summary>
    /// Queues two tutorial images as two SHOP_HELP_POPUP popups in order, then stores the flag so
    /// Init does not open them again.
    /// </summary>
    private void showHelp() {
        // show and mark help as viewed
        Hashtable parameters = new Hashtable();
        parameters["image"] = "Popup-Shop-Tutorial-BG01";
        openPopup(new ScreenData(Screens.SHOP_HELP_POPUP, parameters));
        
        parameters = new Hashtable();
        parameters["image"] = "Popup-Shop-Tutorial-BG02";
        openPopup(new ScreenData(Screens.SHOP_HELP_POPUP, parameters));

        Facade.InstanceFacade.data.dataProvider.Configs.update("shop_help_viewed", "true");
    }

    /// <summary>
    /// A shared click handler for every button except help. While isLocked is set, all clicks are
    /// ignored. Back sets the lock permanently, and the crystals button sets it until Unlock is
    /// invoked 2 seconds later.
    /// </summary>
    public void onClick()
    {
        if (isLocked)
        { 
            return;
        }
        
        UIButton btn = UIButton.current;
        if (btn == _btnBack)
        {
            isLocked = true;
            
            Facade.PlaySound(new PlaySoundDescription("Button-Back", new FPlaySoundDescription("main.sfx", 1)));
            transitTo(new ScreenData(Screens.PREVIOUS_SCREEN));
        }
        else if (btn == _rightResetItemBtn)
        {
            // Resetting the right slot puts the equipped item back there. fillInventory then shows
            // again any owned copy that had been pulled into the slot.
            setEquippedItem(_activeCategoryItem);
            fillInventory();  
        }
        else if (btn == _elm.actionBtn)
        {
            // Unity runs a coroutine synchronously up to its first yield, and equipOrBuyAction
            // writes to the database before yielding. So by the time trackAndCheckAchievements
            // runs, it already sees the new or re-equipped item.
            StartCoroutine(equipOrBuyAction());
            
            trackAndCheckAchievements();
        }
        else if (btn == _leftResetItemBtn)
        {
            // The stack is cleared first, so setSellItem(null) finds it empty and hides the sell
            // slot.
            _sellStack.Clear();
            setSellItem(null);
            fillInventory();
        }
        else if (btn == _elm.sellBtn)
        {
            StartCoroutine(sellAction());
        }
        else if (btn == _elm.crystalsBtn)
        {
            if (isLocked) return;
            openPopup(new ScreenData(Screens.BUYCRYSTALS_POPUP));
            Invoke("Unlock", 2f);
            isLocked = true;
        }   
        else // navigation button
        {
            Facade.PlaySound(new PlaySoundDescription("invent-button-select", new FPlaySoundDescription("main.sfx", 1)));
            // Any other button is taken to be a navigation tab. A button name that is not a
            // CATEGORY member makes Enum.Parse throw.
            setCategory((Items.CATEGORY) System.Enum.Parse(typeof( Items.CATEGORY ), btn.name));
        }
    }  
    
    
    // callback of dragdrop component
    // surface = object dragged over
    public void onDragRelease(ItemDragDrop dragDrop, GameObject surface) {
        // When a drag ends, a right-slot drag restores the equipped item. A drag that did not land
        // on the opposite target rebuilds the inventory, so the item dragged out of a slot shows
        // up in the inventory again.
        ItemElement item = dragDrop.transform.GetComponent<ItemElement>();       
        
        if (item.position == ItemElement.ItemLocation.RIGHT)
        {
            setEquippedItem(_activeCategoryItem);
        }

        // droping something in the sell/right not over the sell/right location
        if ((item.position == ItemElement.ItemLocation.LEFT && surface != _elm.shopDrop.gameObject) ||
        (item.position == ItemElement.ItemLocation.RIGHT && surface != _elm.sellDrop.gameObject))
        {         
            fillInventory();
        }
    }

    // callback of dragdrop component
    public void onDragStart(ItemDragDrop dragDrop)
    {
        // Empties the slot an item is being dragged from. For the left slot, setSellItem(null)
        // pops the top entry off _sellStack, so onDragRelease's fillInventory counts that copy as
        // owned again.
        ItemElement item = dragDrop.transform.GetComponent<ItemElement>();
        
        if (item.position == ItemElement.ItemLocation.RIGHT)
        {
            _elm.rightItem.gameObject.SetActive(false);
        }
        else if (item.position == ItemElement.ItemLocation.LEFT)
        {
            setSellItem(null);
        }
    }

    
    // called from script component
    public void onDropLeft(GameObject go) {       
        // setSellItem refuses items without a user_id and plays the Locked sound. The dragged
        // object is destroyed either way, because the slots show their items through their own
        // widgets.
        ItemElement item = go.transform.GetComponent<ItemElement>();        
        setSellItem(item.item);
        fillInventory();
        NGUITools.Destroy(go);
        
        Facade.PlaySound(new PlaySoundDescription("invent-button-dropEquip", new FPlaySoundDescription("main.sfx", 1)));
    }   

    // called from script component
    public void onDropRight(GameObject go) {       
        // Empty drops are ignored. If the dropped item has the same id as the equipped one, the
        // stored _activeCategoryItem instance is used in its place, keeping its active flag and
        // the reference that updateAttributes compares.
        Item item = go.transform.GetComponent<ItemElement>().item;    
        if (item != null)
        {
            if (_activeCategoryItem != null && _activeCategoryItem._id == item._id)
                item = _activeCategoryItem;
            setEquippedItem(item);
            fillInventory();   
        }
        NGUITools.Destroy(go);
        
        Facade.PlaySound(new PlaySoundDescription("invent-button-dropSell", new FPlaySoundDescription("main.sfx", 1)));
    }    
    
    #endregion
    
    /// <summary>
    /// Plays the sell effects while the_lock overlay is shown, then credits price_sell and removes
    /// the item once for each stack entry. For example, two copies at a price_sell of 15 each add
    /// 30 crystals.
    /// </summary>
    private IEnumerator sellAction()
    {
        Facade.PlaySound(new PlaySoundDescription("invent-button-sell", new FPlaySoundDescription("main.sfx", 1)));
        _elm.the_lock.gameObject.SetActive(true);
        _elm.sellEffect.gameObject.SetActive(true);
        _elm.sellEffect.Init();
        _elm.crystalEffect.color = FlashEffectAnimation.COLORS.BLUE;
        _elm.crystalEffect.gameObject.SetActive(true);
        _elm.crystalEffect.Init();
        
        TweenAlpha tween = TweenAlpha.Begin(_elm.leftItem.gameObject, 0.25f, 0);
        tween.delay = 0.25f;
        yield return new WaitForSeconds(0.35f);
        _elm.sellEffect.FadeOut();
        _elm.crystalEffect.FadeOut();
        yield return new WaitForSeconds(0.25f);
        
        foreach(Item item in _sellStack) 
        {
            _provider.Users.alterCrystals(_user._id, item.price_sell);
            _provider.Users.removeItem(_user._id, item._id);
        }
        
        // The user and attributes are reloaded after the writes, and the forced setCategory clears
        // _sellStack and rebuilds all three views from the database.
        _user = SQLite.Instance.Users.getUser(null);
        _userAttributes = _provider.Users.getUserAttributes(_user._id);
        _userAttributesAltered = _provider.Users.getUserAttributes(_user._id);
        
        updateCrystals();
        setCategory(_currentCategory, true);
        _elm.the_lock.gameObject.SetActive(false);
    }

    /// <summary>
    /// Decides between equipping an owned item and buying a new one, using whether _rightSlotItem's
    /// id is in _userItems. It needs a non-null _rightSlotItem, and the action button is hidden
    /// whenever the slot is empty.
    /// </summary>
    private IEnumerator equipOrBuyAction()
    {
        Facade.PlaySound(new PlaySoundDescription("invent-button-buy", new FPlaySoundDescription("main.sfx", 1)));
        bool isInventory = _userItems.Exists(delegate(Item it) { return it._id == _rightSlotItem._id; });
        // The item only becomes active when the total stars reach its min_rank. For example, 12
        // stars against a min_rank of 15 gives 0, so a purchase is stored inactive.
        int activate = _totalStars >= _rightSlotItem.min_rank ? 1 : 0;
        
        // The current item is deactivated only when the new one will be activated, so the category
        // never ends up with no active item because of a locked purchase.
        if (_activeCategoryItem != null && activate == 1)
        {
            (_provider as SQLite).UserItems.update(_activeCategoryItem._id, _user._id, 0);
        }

        if (isInventory)
        {
            (_provider as SQLite).UserItems.update(_rightSlotItem._id, _user._id, 1);
        }
        else
        {
            // This repeats the crystal check that setEquippedItem uses to disable the button. When
            // the crystals fall short, the coroutine ends before any effect or refresh.
            if (_user.crystals < _rightSlotItem.price) yield break;
            // The item is added only when alterCrystals reports success. The buy effects still
            // play after this point either way.
            if (_provider.Users.alterCrystals(_user._id, -_rightSlotItem.price))
            {
                _provider.Users.addItem(_user._id, _rightSlotItem._id, activate, 0);
            }
            
            _elm.the_lock.gameObject.SetActive(true);
            _elm.buyEffect.gameObject.SetActive(true);
            _elm.buyEffect.Init();
            _elm.crystalEffect.color = FlashEffectAnimation.COLORS.RED;
            _elm.crystalEffect.gameObject.SetActive(true);
            _elm.crystalEffect.Init();
            yield return new WaitForSeconds(0.35f);
            _elm.buyEffect.FadeOut();
            _elm.crystalEffect.FadeOut();
            yield return new WaitForSeconds(0.25f);
            _elm.the_lock.gameObject.SetActive(false);
        }
        // Reloads the user, its attributes and all views, the same way sellAction does, so the
        // crystal count, the dimmed shop cells and the equipped item match the database.
        _user = SQLite.Instance.Users.getUser(null);
        _userAttributes = _provider.Users.getUserAttributes(_user._id);
        _userAttributesAltered = _provider.Users.getUserAttributes(_user._id);
        
        updateCrystals();
        setCategory(_currentCategory, true);
    }

    /// <summary>
    /// Rebuilds the screen for a category. Unless force is set, it returns early when the category
    /// is unchanged. It clears the sell stack, recreates the shop cells, picks the active owned
    /// item for the right slot, refills the inventory and updates the tab states.
    /// </summary>
    private void setCategory(Items.CATEGORY category, bool force = false)
    {
        if (category == _currentCategory && !force)
            return;
        
        _currentCategory = category;
        // Navigation button i is shown as selected when i equals this hash code, so the order of
        // the navigation array has to match the category values.
        int tabI = category.GetHashCode();
        _sellStack.Clear();
        
        setSellItem(null);
        foreach (GameObject obj in _shopList)
        {
            obj.transform.parent = null;
            GameObject.Destroy(obj);
        }
        _shopList.Clear();
        
        _categoryItems = _provider .Items
                    .getForCategory(_currentCategory.ToString(), _user.gender, getPrimaryAttr("health"));
        _userItems = _provider .Items
                     .getForUser(_user._id, false, _currentCategory.ToString(), "level");
        _elm.shop.animateSmoothly = false;
        foreach (Item item in _categoryItems)
        {
            // Shop items with level 0 are skipped in every category except torso.
            if (item.level == 0 && category != Items.CATEGORY.torso) continue;
            
            GameObject child = NGUITools.AddChild(_elm.shop.gameObject, _itemPrefab);            
            initItem(item, child, ItemElement.ItemLocation.SHOP);
            _shopList.Add(child);
            
            // Owned items stay listed in the shop but are faded to 0.3 alpha and cannot be
            // dragged.
            if (_userItems.Exists(delegate(Item it) { return it._id == item._id; }))
            {
                child.GetComponent<UIWidget>().alpha = 0.3f;
                child.GetComponent<ItemDragDrop>().enabled = false;
            }
        }
        _elm.shop.Reposition();
        _elm.shop_pannel.ResetPosition();
        // ResetPosition comes first so the relative move starts from the panel's origin. Smooth
        // animation is off during the rebuild so the cells snap into place.
        _elm.shop_pannel.MoveRelative(CalcScrollPositionShop());
        _elm.shop.animateSmoothly = true;
            
        // Find returns null when no owned item is active, and then the right slot shows the drag
        // hint.
        Item active = _userItems.Find(delegate(Item it) { return it.active == 1; });
        _activeCategoryItem = active;
        setEquippedItem(active);
        
        fillInventory(true);
        
        for (int i = 0; i < _elm.navigation.Length; i++) {
            UIButton btn = _elm.navigation[i];
            
            UIButtonMultiState multibtn = btn.gameObject.GetComponent<UIButtonMultiState>();
            multibtn.StateSetIndex = (i == tabI) ? STATE_ON_INDEX : STATE_OFF_INDEX;
            
            // The new-items sign is cleared only on the tab that was just opened, and the flag is
            // cleared in the database so the sign does not come back.
            GameObject alertSign = btn.transform.FindChild("Sign").gameObject;
            if (alertSign.activeSelf && btn.name == category.ToString()) {
                alertSign.SetActive(false);
                _provider.Users.unsetNewCategory(category, _user._id);
            }
            
        }
        
    }

    /// <summary>
    /// Puts an item in the right slot and updates the action button, the warning backgrounds, the
    /// attribute preview and the avatar. With null it empties the slot and shows the active items
    /// on the avatar. Otherwise the avatar shows the active items with this category's equipped
    /// item swapped for the previewed one.
    /// </summary>
    private void setEquippedItem(Item item)
    {
        List<Item> wear = SQLite.Instance.Items.getForUser(_user._id);
        if (item == null)
        {
            setEquippedItemName("DRAG AND DROP NEW ITEM", null);
            _elm.actionBtn.gameObject.SetActive(false);
            _elm.rightItem.gameObject.SetActive(false);
            _elm.xActionBtn.gameObject.SetActive(false);
            _rightSlotItem = null;
            _meshSelector.UpdateView(wear.FindAll((Item i) => i.active == 1));
            updateAttributes();
            _elm.starsBG.spriteName = NORMAL_VALUE_BG;
            _elm.crystalsBG.spriteName = NORMAL_VALUE_BG;
            return;
        }
        else
        {
            // The stored reference stays the uncloned item, because other code compares and equips
            // through _rightSlotItem. The clone is changed to active=1 further down for the avatar
            // preview only.
            _rightSlotItem = item; //save master item
            item = item.Clone();
            
            // A user_id means the item is owned, and active==1 means it is equipped. Each of the
            // three branches below depends on these two flags.
            bool isInventory = item.user_id != null;
            bool isEquiped = item.active == 1;
            _elm.rightItem.gameObject.SetActive(true);
            initItem(_rightSlotItem, _elm.rightItem.gameObject, ItemElement.ItemLocation.RIGHT);
            
            setEquippedItemName(item.name.ToUpper(), item.type);
            
            // Red warning backgrounds appear when the stars are below min_rank, or when an unowned
            // item costs more crystals than the user has.
            _elm.starsBG.spriteName = item.min_rank > _totalStars ? LOW_VALUE_BG : NORMAL_VALUE_BG;
            _elm.crystalsBG.spriteName = !isInventory && item.price > _user.crystals ? LOW_VALUE_BG : NORMAL_VALUE_BG;
            _elm.xActionBtn.gameObject.SetActive(!isEquiped);
            
            _elm.actionBtnState.isEnabled = true;
            _elm.actionBtnLabel.alpha =1f;
            _elm.actionBtnCrystal.alpha =1f;
            if (isEquiped)
            {
                _elm.actionBtn.gameObject.SetActive(false);
            }
            else if (isInventory)
            {
                _elm.actionBtn.gameObject.SetActive(true);
                _elm.actionBtnCrystal.gameObject.SetActive(false);
                _elm.actionBtnLabel.text = "EQUIP";
                _elm.actionBtnLabel.alignment = NGUIText.Alignment.Center;
                
                // An owned item can only be equipped once the stars reach its min_rank, so below
                // that the button is disabled and dimmed.
                if (_totalStars < item.min_rank)
                {
                    _elm.actionBtnState.isEnabled = false;
                    _elm.actionBtnLabel.alpha = 0.5f;
                    _elm.actionBtnCrystal.alpha = 0.5f;
                }
            }
            else
            {
                _elm.actionBtn.gameObject.SetActive(true);
                _elm.actionBtnLabel.text = "BUY";
                _elm.actionBtnLabel.alignment = NGUIText.Alignment.Left;
                _elm.actionBtnCrystal.gameObject.SetActive(true);
                _elm.actionBtnCrystalLabel.text = item.price.ToString();

                
                if (_user.crystals < item.price)
                {
                    _elm.actionBtnState.isEnabled = false;
                    _elm.actionBtnLabel.alpha = 0.5f;
                    _elm.actionBtnCrystal.alpha = 0.5f;
                    
                }
            }
            _elm.rightItem.isnew.gameObject.SetActive(false);
            updateAttributes();
        }
        
        // The equipped item is replaced in the wear list by the previewed clone marked active, so
        // the avatar shows the candidate on top of the rest of the current outfit.
        if (_activeCategoryItem != null)
        {
            int index = wear.FindIndex((Item i) => i._id == _activeCategoryItem._id);
            if (index != -1) wear.RemoveAt(index);
        }
        item.active = 1;
        wear.Add(item);
        _meshSelector.UpdateView(wear.FindAll((Item i) => i.active == 1));
    }

    /// <summary>
    /// With an item, it pushes that item onto _sellStack. With null, it pops the top entry. Either
    /// way it shows the top entry, the count and the total sell price, and it hides the slot when
    /// the stack is empty.
    /// </summary>
    private void setSellItem(Item item)
    {
        if (item == null) 
        {
            // Once the pop leaves entries behind, the code falls through with item still null and
            // redraws the next entry down, without pushing anything.
            if (_sellStack.Count > 0)
                _sellStack.RemoveAt(_sellStack.Count - 1);
            if (_sellStack.Count == 0)
            {
                _elm.leftItem.gameObject.SetActive(false);
                _elm.sellBtn.gameObject.SetActive(false);
                _elm.sellNoOfItems.gameObject.SetActive(false);
                _elm.xSellBtn.gameObject.SetActive(false);
                UIUtils.SetUIAlpha(_elm.leftItem.gameObject, 1f);
                return;
            }
        }
   
        // Only owned items can be sold. Shop items are refused with the Locked sound and leave the
        // stack unchanged.
        if (item != null && item.user_id == null)
        {
            Facade.PlaySound(new PlaySoundDescription("Locked", new FPlaySoundDescription("main.sfx", 1)));
            return; 
        }
        
        _elm.xSellBtn.gameObject.SetActive(true);
        
        if (item != null)
            _sellStack.Add(item);
        int crystals = 0;
        int noOfItems = _sellStack.Count;
        foreach(Item item2 in _sellStack)
            crystals += item2.price_sell;
        _elm.sellNoOfItems.gameObject.SetActive(true);
        _elm.sellNoOfItems.text = noOfItems > 1 ? noOfItems + " Items" : "1 Item";
        _elm.sellBtn.gameObject.SetActive(true);
        _elm.sellBtnCrystalLabel.text = crystals.ToString();
        _elm.leftItem.gameObject.SetActive(true);
     
        initItem(_sellStack[_sellStack.Count - 1], _elm.leftItem.gameObject, ItemElement.ItemLocation.LEFT );
    }
    
    
    
    /// <summary>
    /// Rebuilds the inventory grid from filteredUserItems. resetPos scrolls the panel back to its
    /// start, which setCategory asks for and drag updates do not.
    /// </summary>
    private void fillInventory(bool resetPos = false)
    {
        
        List<Item> items = filteredUserItems();
        
        // Repositioning straight after clearing lays out the emptied grid before the new cells are
        // added.
        clearChildren(_elm.inventory.transform);
        _elm.inventory.animateSmoothly = false;
        _elm.inventory.Reposition();
        if (resetPos) _elm.inventory_pannel.ResetPosition();
        foreach (Item item in items)
        {
            GameObject child = NGUITools.AddChild(_elm.inventory.gameObject, _itemPrefab);            
            initItem(item, child, ItemElement.ItemLocation.INVENTORY);
        }
        _elm.inventory.Reposition();
        if (resetPos) _elm.inventory_pannel.ResetPosition();
        
        _elm.inventory.animateSmoothly = true;
    }

    
    
    /// <summary>
    /// Fills an item cell from an Item. It sets the location, the background (normal, locked or
    /// equipped), the price or sell price, the drag behaviour, the new marker, a sort name and up
    /// to two attribute labels.
    /// </summary>
    private void initItem(Item item, GameObject obj, ItemElement.ItemLocation location)
    {
        bool isEquiped = (item.active == 1);
            
        ItemElement itemElement = obj.GetComponent<ItemElement>();
        itemElement.item = item;
        itemElement.position = location;
        itemElement.background.spriteName = ITEM_BG_NORMAL;
        itemElement.crystals.color = GREY_CRYSTAL;
        itemElement.left_label.gameObject.SetActive(false);
        itemElement.right_label.gameObject.SetActive(false);
        if (itemElement.amount != null)
        {
            itemElement.setAmount(item.amount);   
        }
        
        // Cells above the player's stars turn red and show the min_rank needed.
        if (item.min_rank > _totalStars)
        {
            itemElement.background.spriteName = ITEM_BG_LOCKED;
            itemElement.stars.text = item.min_rank.ToString(); 
            itemElement.stars.gameObject.SetActive(true);
        }
        else
        {
            itemElement.stars.gameObject.SetActive(false);
        }
        
        // Unowned items the user cannot afford turn red, including the crystal price. Owned items
        // then show price_sell in place of price.
        if (item.user_id == null && item.price > _user.crystals)
        {
            itemElement.background.spriteName = ITEM_BG_LOCKED;
            itemElement.crystals.color = RED_CRYSTAL;
        }
        
        itemElement.crystals.text = item.price.ToString();
        if (item.user_id != null)
        {
            itemElement.crystals.text = item.price_sell.ToString();
            // A single unequipped owned copy in the shop or inventory is dragged itself instead of
            // as a clone, so no copy stays behind in the grid.
            if (item.amount == 1 && item.active == 0 && 
               itemElement.position != ItemElement.ItemLocation.RIGHT && 
               itemElement.position != ItemElement.ItemLocation.LEFT)
            {                
                obj.GetComponent<ItemDragDrop>().cloneOnDrag = false;
            }   
            // The looted flag is cleared on the matching _userItems entry, so the new marker
            // appears only once until the data is reloaded.
            if(item.looted == 1)
            {
                _userItems.Find(delegate(Item x)
                {
                    return x._id == item._id;
                }).looted = 0;
                itemElement.isnew.gameObject.SetActive(true);
            }
        }

        itemElement.icon.spriteName = item.shopimage;
        
        // The name sorts as a string by primary attribute, then price, then slug. For example,
        // health 45, price 120 and slug abc give "0450120abc".
        string prefix = item.getAttribute(this.getPrimaryAttr("health")).ToString("000");
        obj.gameObject.name =  prefix + item.price.ToString("0000") + item.slug;
        
        
        // The equipped background is set after the locked checks, so it overrides red for the
        // active item.
        if (isEquiped)
            itemElement.background.spriteName = ITEM_BG_EQUIPED;
        
        itemElement.setFrame(item.type);
        
        int left = 0;
        UILabel label;
        UISprite sprite;
        string primAttr = getPrimaryAttr();
        
        // Categories with no primary attribute, such as head, show no attribute labels. Otherwise
        // the left label shows the primary attribute, and the right label shows the first other
        // non-zero attribute in Items.ATTRIBUTES order, or stays hidden.
        if(primAttr != null)
        {
            label = itemElement.left_label;
            sprite = itemElement.left_icon;
            label.gameObject.SetActive(true);
            label.text = item.getAttribute(primAttr).ToString();
            sprite.spriteName = ITEM_ATTRIBUTE_GFX[primAttr];
            
            label = itemElement.right_label;
            label.gameObject.SetActive(false);
            sprite = itemElement.right_icon;
            foreach (string it in Enum.GetNames(typeof(Items.ATTRIBUTES)))     
            {
                if (it != primAttr && item.getAttribute(it) != 0)
                {
                    label.gameObject.SetActive(true);
                    label.text = item.getAttribute(it).ToString();
                    sprite.spriteName = ITEM_ATTRIBUTE_GFX[it];
                    break;
                }
            }
            
        }

    }    
    /// <summary>
    /// Returns clones of the owned items, minus one copy for each sell-stack entry and one for an
    /// unequipped owned item in the right slot. Items that reach zero copies are dropped. For
    /// example, an amount of 2 with one copy queued for sale shows an amount of 1.
    /// </summary>
    private List<Item> filteredUserItems()
    {
        List<Item> result = new List<Item>();
        foreach(Item item in _userItems)
        {
            result.Add(item.Clone());
        }
        
        Item rItem;
        
        foreach(Item item in _sellStack)
        {
            // Each sell-stack entry must still be in the cloned list. setSellItem only accepts
            // owned items, and setCategory clears the stack on reload.
            rItem = result.Find(delegate(Item x) { return x._id == item._id; } );
            rItem.amount--;
            if (rItem.amount == 0)
                result.RemoveAll(delegate(Item x) { return x._id == rItem._id; });
        }
        if (_rightSlotItem != null && _rightSlotItem.active == 0 && _rightSlotItem.user_id != null)
        {
            rItem = result.Find(delegate(Item x) { return x._id == _rightSlotItem._id; } );
            rItem.amount--;
            if (rItem.amount == 0)
                result.RemoveAll(delegate(Item x) { return x._id == rItem._id; });
        }
        return result;
    }
    // Returns the scroll offset for the shop depending on the highest map the player has played
    private Vector3 CalcScrollPositionShop()
    {
        // The rows come from integer division by 5, the items per row. Shoulder and sidebag
        // subtract a fixed offset, torso never scrolls, and the result is clamped to 0–8. For
        // example, a highest map of 23 gives row 4, then 0 for shoulder and 4 for other
        // categories, so x is -1048.
        int row = Mathf.FloorToInt(_highestMap / 5);
        
        Vector3 moveVector = new Vector3(0.0f, 0.0f, 0.0f);
        
        if(this._currentCategory == Items.CATEGORY.torso)
        { 
            return moveVector;
        }
        else
        {
            switch(this._currentCategory)
            {
                case Items.CATEGORY.shoulder:
                    row -= 4;
                    break;
                case Items.CATEGORY.sidebag:
                    row -= 6;
                    break;
            }
        }
        if(row > 8) // max 8 rows to scroll
        {
            row = 8;
        }
        else if(row < 0)
        {
            row = 0;
        }
        
        // 5 items in  rows, 262 is original Cell Size 
        moveVector.x = -262 * row;
        return moveVector;
    }
    /// <summary>
    /// A null type gives plain white text, and common, uncommon and rare each get their own
    /// gradient. Any other type string keeps the previous colouring and only changes the text.
    /// </summary>
    private void setEquippedItemName(string text, string type = null)
    {
        if (type == null)
        {
            _elm.equippedItemName.applyGradient = false;
            _elm.equippedItemName.color = Color.white;
        }
        else if (type == "common")
        {
            _elm.equippedItemName.applyGradient = true;
            _elm.equippedItemName.gradientTop = ColorFromHex.HexToColor("a0a0a1");
            _elm.equippedItemName.gradientBottom = ColorFromHex.HexToColor("74787d");
        }
        else if (type == "uncommon")
        {
            _elm.equippedItemName.applyGradient = true;
            _elm.equippedItemName.gradientTop = Color.white;
            _elm.equippedItemName.gradientBottom = ColorFromHex.HexToColor("8e9aad");
        }
        else if (type == "rare")
        {
            _elm.equippedItemName.applyGradient = true;
            _elm.equippedItemName.gradientTop = ColorFromHex.HexToColor("ffc56d");
            _elm.equippedItemName.gradientBottom = ColorFromHex.HexToColor("d77b20");
        }
        _elm.equippedItemName.text = text;
    }

    private void updateCrystals()
    {
        _elm.crystals.text = _user.crystals.ToString();
    }

    /// <summary>
    /// Previews the stat totals as base minus the equipped item plus the right-slot item. For
    /// example, base 100, equipped 10 and candidate 15 give 105, shown green with "+5". A drop
    /// shows red with the negative offset, and no change hides the offset.
    /// </summary>
    private void updateAttributes()
    {
        UISprite sprite;
        UILabel labelBottom;
        UILabel labelTop;
        foreach (string attr in Enum.GetNames(typeof(Items.ATTRIBUTES)))
        {
            int left = _activeCategoryItem == null ? 0 : _activeCategoryItem.getAttribute(attr);
            int right = _rightSlotItem == null ? 0 : _rightSlotItem.getAttribute(attr);
            _userAttributesAltered[attr] = (int)_userAttributes[attr] - left + right;
            sprite = _elm.getAttribute(attr);                        
            int dif = (int)_userAttributesAltered[ attr ] - (int)_userAttributes[ attr ];
            // The sprite name's last character is treated as a state digit and replaced with 1
            // (same), 2 (higher) or 3 (lower). The attribute sprites therefore need names that end
            // in a one-character variant.
            string spriteName = sprite.spriteName.Substring(0, sprite.spriteName.Length - 1);
            
            labelBottom = sprite.gameObject.transform.FindChild("offset").GetComponent<UILabel>();
            labelTop = sprite.gameObject.transform.FindChild("Value").GetComponent<UILabel>();
            
            if (dif == 0)    
            {
                labelBottom.gameObject.SetActive(false);
                labelTop.color = Color.white;
                sprite.spriteName = spriteName + 1;
            }
            else if (dif < 0)
            {
                labelBottom.gameObject.SetActive(true);
                labelTop.color = Color.red;
                labelBottom.color = Color.red;
                labelBottom.text = dif.ToString();
                sprite.spriteName = spriteName + 3;
            }
            else
            {
                labelBottom.gameObject.SetActive(true);
                labelTop.color = Color.green;
                labelBottom.color = Color.green;
                labelBottom.text = "+" + dif.ToString();
                sprite.spriteName = spriteName + 2;
            }
            labelTop.text = _userAttributesAltered[attr].ToString();
        }

    }
    
    /// <summary>
    /// After an in-app crystal purchase, the user is reloaded from the facade and the screen is
    /// rebuilt, so prices that were unaffordable before can turn from red back to normal.
    /// </summary>
    protected override void CrystalsBoughtPerIAP(CustomEvent iapEvent) {
        _user =  Facade.InstanceFacade.data.User;
        updateCrystals();
        setCategory(_currentCategory, true);
    }
    
    
    /// <summary>
    /// Returns the attribute each category is ranked by, and _default for any category not listed
    /// here, such as head.
    /// </summary>
    private string getPrimaryAttr(string _default = null)
    {
        switch (_currentCategory)
        {
            case Items.CATEGORY.shoulder:
                 return Items.ATTRIBUTES.armor.ToString();
            case Items.CATEGORY.torso:
                 return Items.ATTRIBUTES.health.ToString();
            case Items.CATEGORY.power_glove:
                return Items.ATTRIBUTES.power.ToString();
            case Items.CATEGORY.backpack:
                return Items.ATTRIBUTES.shield.ToString();
            case Items.CATEGORY.sidebag:
                return Items.ATTRIBUTES.regen.ToString();
            case Items.CATEGORY.legs:
                return Items.ATTRIBUTES.shield.ToString();
            case Items.CATEGORY.shoes:
                return Items.ATTRIBUTES.health.ToString();
            default:
                return _default;
        }
    }
    
    /// <summary>
    /// Unsubscribes the handlers, drops the references, turns multi-touch back on and cancels
    /// pending Invoke calls such as Unlock and showHelp before the base cleanup.
    /// </summary>
    public override void Clean()
    {
        EventDelegate.Remove(_btnBack.onClick, new EventDelegate.Callback(onClick));
        _elm.shopDrop.GetComponent<ArmoryDropTarget>().onDropped -= onDropRight;
        _elm.sellDrop.GetComponent<ArmoryDropTarget>().onDropped -= onDropLeft;
        EventDelegate.Remove(_rightResetItemBtn.onClick, new EventDelegate.Callback(onClick));
        EventDelegate.Remove(_leftResetItemBtn.onClick, new EventDelegate.Callback(onClick));
        EventDelegate.Remove(_elm.actionBtn.onClick, new EventDelegate.Callback(onClick));
        EventDelegate.Remove(_elm.sellBtn.onClick, new EventDelegate.Callback(onClick));
        EventDelegate.Remove(_elm.crystalsBtn.onClick, new EventDelegate.Callback(onClick));
        EventDelegate.Remove(_btnBack.onClick, new EventDelegate.Callback(showHelp));

        _btnBack = null;
        _btnHelp = null;
        _rightResetItemBtn = null;

        _elm = null;
        
        _user = null;
        _categoryItems = null;
        _userItems = null;
        _userAttributes = null;
        _userAttributesAltered = null;
        _provider = null;
        
        _itemPrefab = null;
        _shopList = null;
        _rightSlotItem = null;
        _activeCategoryItem = null;
        _meshSelector = null;
		_camera.allowMultiTouch = true;
		_camera = null;
		CancelInvoke ();
        base.Clean();
    }

    /// <summary>
    /// The children are collected first so the hierarchy is not changed while it is being
    /// enumerated. Each one is moved under the overlay before it is destroyed.
    /// </summary>
    private void clearChildren(Transform t) {
        List<GameObject> children = new List<GameObject>();
        foreach(Transform child in t)
            children.Add(child.gameObject);
        children.ForEach(delegate(GameObject child)
        {
            child.transform.parent = _elm.overlay.transform;
            NGUITools.DestroyImmediate(child);
        });
    }
}
