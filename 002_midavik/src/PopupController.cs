/*
 * Manages one popup slot over the main screen. MoveToPopup works in two phases: the first call
 * records the target and springs the current popup out, and the tween callback calls it again to
 * destroy the old popup and build the new one in ChangePopup. ChangePopup wires the new popup's
 * navigation delegates back to this controller and to the main screen controller. The new popup
 * slides in once it is ready, and only after that slide-in ends does OpenPopup stop queuing
 * requests. popupHistory supports the PREVIOUS_SCREEN target used by ClosePopup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class PopupController : MonoBehaviour {
    
    private GameObject mFacadeObject;
    private GameObject mCamera;

    private int changedScreen = 0;
    
    private Transform popupContainer;
    private GameObject bgPopup;
    
    private SimpleScreen currentPopup = null;
    /// <summary>
    /// Non-null only between the two MoveToPopup phases, which is how MoveToPopup tells which phase
    /// it is in.
    /// </summary>
    private ScreenData nextPopup = null;	

    private Screens currentPopupName = Screens.NONE;
    /// <summary>
    /// True from the start of a transition until the new popup has slid in; OpenPopup queues
    /// requests during that time.
    /// </summary>
    private bool intransit = false;
    
    /// <summary>
    /// Stack of opened popups with the newest last; ChangePopup skips adding an entry whose name
    /// matches the top one.
    /// </summary>
    List<ScreenData> popupHistory = new List<ScreenData>();
    /// <summary>
    /// Requests made during a transition; they move into history only when a PREVIOUS_SCREEN move
    /// runs.
    /// </summary>
    List<ScreenData> popupQueue = new List<ScreenData>();


    void Awake()
    {
        Resources.UnloadUnusedAssets();
        Facade.prefabFactory.DestroyAllPrototypes();

        Facade.popupController = this;
        Init();
    }


    private void Init()
    {
        mFacadeObject = Facade.InstanceFacadeGameObject;
        if (!mFacadeObject)
            return;

        mCamera = Main.FindGameObject("/UI Root (2D)/Camera");

        popupContainer = (Transform)mCamera.transform.Find("Anchor/Panel/PopupContainer");
        bgPopup = popupContainer.Find("BGPopup").gameObject;
        bgPopup.GetComponent<UISprite>().alpha = 0;
        bgPopup.SetActive(true);

        // Starts on the empty popup. With no current popup the out-tween is skipped, so EmptyPopup
        // is built at once and becomes the first history entry.
        MoveToPopup(new ScreenData(Screens.NONE));
    }


    void OnDestroy()
    {
    }


    void Clean()
    {

    }
    




    private void RemovePopup(ScreenData data)
    {
        changedScreen++;
        // Example: the 6th, 12th and 18th change each call Resources.UnloadUnusedAssets.
        if (changedScreen % 6 == 0)
            Resources.UnloadUnusedAssets();

        currentPopup = null;
        popupHistory.Clear();
    }
    
    
    
    private void ChangePopup<T>(string prefabPath, ScreenData data) where T : SimpleScreen
    {		        
        changedScreen++;
        if (changedScreen % 6 == 0)
            Resources.UnloadUnusedAssets();

        GameObject clone = Instantiate(Facade.prefabFactory.GetPrototype(prefabPath)) as GameObject;
        clone.SetActive(true);

        currentPopup = (SimpleScreen)clone.AddComponent<T>();

        // These delegates are how a popup navigates: screen changes go to the main screen
        // controller, and popup requests come back here.
        currentPopup.transitTo += Facade.mainScreenController.MoveToScreen;
        currentPopup.openPopup += OpenPopup;
        currentPopup.closePopup += ClosePopup;
        currentPopup.closeAllPopups += CloseAllPopups;
        currentPopup.invokeCommand += Facade.ExecuteCommand;
        currentPopup.toggleLoader += Facade.mainScreenController.ToggleLoader;

        currentPopup.Init(clone, data);

        // A popup that is ready right after Init slides in now. Otherwise it is parked at z -2000
        // under the container until it raises OnReady.
        if (currentPopup.isReady)
        {
            OnReadyCurrentPopup(currentPopup);
        }
        else
        {
            currentPopup.OnReady += OnReadyCurrentPopup;

            currentPopup.gameObject.transform.parent = popupContainer;
            currentPopup.gameObject.transform.localPosition = new Vector3(0, 0, -2000);
            currentPopup.gameObject.transform.localScale = Vector3.one;
        }

        if (data.cleanHistory)
            popupHistory.Clear();

        // Rebuilding the popup that is already on top, as the PREVIOUS_SCREEN path does, adds no
        // duplicate entry.
        if (popupHistory.Count == 0 || !popupHistory[popupHistory.Count - 1].name.Equals(data.name))
            popupHistory.Add(data);
    }


    protected void OnReadyCurrentPopup(SimpleScreen screen)
    {
        currentPopup.OnReady -= OnReadyCurrentPopup;
        screen.gameObject.transform.parent = popupContainer;
        screen.gameObject.transform.localPosition = new Vector3(0, 1500, 0);
        screen.gameObject.transform.localScale = Vector3.one;

        tweenPopupIn();
    }


    private void RemoveCurrentPopup()
    {
        if (currentPopup != null)
        {
            GameObject.Destroy(currentPopup.gameObject);
            GameObject.Destroy(currentPopup);

            currentPopup = null;
            currentPopupName = Screens.NONE;
        }
    }




    private void MoveToPopup(ScreenData data)
    {
	    
        // First phase: remember the target and slide the current popup out. OnTweenPopupDoneOut
        // then calls back in with nextPopup set.
        if (nextPopup == null) {
            intransit = true;
            nextPopup = data;

			tweenPopupOut();

        } else {

			// Second phase. Clearing the marker makes a nested call start a new first phase,
			// unless nextPopup is set again, as the PREVIOUS_SCREEN branch does.
			nextPopup = null;

			RemoveCurrentPopup();

            currentPopupName = data.name;

            switch (data.name)
            {
                case Screens.PREVIOUS_SCREEN:
                    // With nothing to go back to, this falls back to the empty popup through a
                    // full transition.
                    if (popupHistory.Count == 0) {
                        MoveToPopup(new ScreenData(Screens.NONE));
                        return;
                    }

                    // Drops the closing popup, then pushes queued requests from the queue's end,
                    // so the earliest queued request ends on top. Example: history [NONE,
                    // SETTINGS, SIMPLE] with an empty queue rebuilds SETTINGS without adding it
                    // twice.
                    popupHistory.RemoveAt(popupHistory.Count - 1);

                    while (popupQueue.Count > 0) {
                        ScreenData queueData = popupQueue[popupQueue.Count - 1];
                        popupHistory.Add(queueData);
                        popupQueue.RemoveAt(popupQueue.Count - 1);
                    }

                    data = popupHistory[popupHistory.Count - 1];
                    // Setting nextPopup makes the recursive call skip the out-tween, since the old
                    // popup is already destroyed.
                    nextPopup = data;
                    MoveToPopup(data);

                    break;

                case Screens.NONE:
                    ChangePopup<SimpleScreen>("MainWelririx/Popups/EmptyPopup", data);
                    break;

                case Screens.SETTINGS_POPUP:
                    ChangePopup<PopupSettingsController>("MainWelririx/Popups/SettingsPopup", data);
                    break;

                case Screens.ACHIEVEMENTS_POPUP:
                    ChangePopup<PopupAchievementController>("MainWelririx/Popups/AchievementPopup", data);
                    break;

                case Screens.SHOP_HELP_POPUP:
                    ChangePopup<PopupHelpController>("MainWelririx/Popups/HelpPopup", data);
                    break;

				case Screens.LOOT_HELP_POPUP:
					ChangePopup<PopupLootHelpController>("MainWelririx/Popups/LootHelpPopup", data);
					break;

                case Screens.CONTRIBUTE_POPUP:
                    
                    // When the stored config value equals the compared value, contribute requests
                    // open the full-version popup instead, with slide 1 added to their data.
                    if (SQLite.Instance.Configs.getByKey("azf8kQeFWevagh3Q", "cjQUgVTq5xmp7jGO").value == "cjQUgVTq5xmp7jGO") 
                    {
                        if (data.data == null) {
                            data.data = new Hashtable();
                        }
                        // Hashtable.Add throws if the data already holds a "slide" key.
                        data.data.Add("slide", 1);

                        ChangePopup<PopupBuyFullVersionController>("MainWelririx/Popups/BuyFullVersionPopup", data);
                    } 
                    else
                    {
						ChangePopup<PopupContributeController>("MainWelririx/Popups/ContributePopup", data);
                    }	
                    

                    break;

                case Screens.BUYCRYSTALS_POPUP:
                    
                    if (SQLite.Instance.Configs.getByKey("azf8kQeFWevagh3Q", "cjQUgVTq5xmp7jGO").value == "cjQUgVTq5xmp7jGO") {
                        ChangePopup<PopupBuyFullVersionController>("MainWelririx/Popups/BuyFullVersionPopup", data);
                    } else {
                        ChangePopup<PopupBuyCrystalsController>("MainWelririx/Popups/BuyCrystalsPopup", data);
                    }


                    
                    break;

                case Screens.BUYFULLVERSION_POPUP:
                    ChangePopup<PopupBuyFullVersionController>("MainWelririx/Popups/BuyFullVersionPopup", data);
                    break;

                case Screens.BOUGHTFULLVERSION_POPUP:
                    ChangePopup<PopupBoughtFullVersionController>("MainWelririx/Popups/BoughtFullVersionPopup", data);
                    break;


                case Screens.SIMPLE_POPUP:
                    ChangePopup<PopupSimpleController>("MainWelririx/Popups/Popup", data);
                    break;


            }

        }
    }

	public void OpenPopup(ScreenData data)
	{
		if (intransit)
        {
			// During a transition, back requests are dropped. Other requests are queued and are
			// only taken up by a later PREVIOUS_SCREEN move.
			if(data.name == Screens.PREVIOUS_SCREEN)
				return;

            popupQueue.Add(data);
			return;
        }

        MoveToPopup(data);
   
	}

	public void ClosePopup()
	{
		OpenPopup(new ScreenData(Screens.PREVIOUS_SCREEN));
	}

	public void CloseAllPopups()
	{
		ScreenData screenData = new ScreenData(Screens.NONE);
		screenData.cleanHistory = true;
		OpenPopup(screenData);
	}

    
	
	
    /**
     * 
     * 
     * Transitions
     *
     * 
     */
	
	private void tweenPopupIn()
	{
	    // The empty popup gets no slide-in, so its transition ends at once. Any other popup
	    // springs to the origin while the background fades to 0.8 alpha over 0.5 s, and
	    // ignoreTimeScale keeps the spring moving when Time.timeScale is 0.
	    if ((currentPopup != null) && (currentPopupName != Screens.NONE)) 
        {
	        if (!popupContainer.gameObject.activeSelf)
	            popupContainer.gameObject.SetActive(true);
	
	        Vector3 pos = new Vector3(0, 0);
	        
	        SpringPosition spring = SpringPosition.Begin(currentPopup.gameObject, pos , 10);
	        spring.ignoreTimeScale = true;
	        spring.onFinished = OnTweenPopupDoneIn;

	        bgPopup.SetActive(true);
			TweenAlpha alpha = TweenAlpha.Begin(bgPopup, 0.5f, 0.8f);
	
	    } else {
	        OnTweenPopupDoneIn();
	    }
	}


    private void tweenPopupOut()
    {
        if ((currentPopup != null) && (currentPopupName != Screens.NONE)) 
        {

            Vector3 pos = new Vector3(0, 1536);
            
            SpringPosition spring = SpringPosition.Begin(currentPopup.gameObject, pos , 10);
            spring.ignoreTimeScale = true;
            spring.onFinished = OnTweenPopupDoneOut;

            // Fades the background out only when going back with two history entries, which leaves
            // just the first entry, such as the empty popup from Init.
            if (nextPopup.name == Screens.PREVIOUS_SCREEN && popupHistory.Count == 2) {
                TweenAlpha alpha = TweenAlpha.Begin(bgPopup, 0.5f, 0f);
            }

        } else {
            OnTweenPopupDoneOut();
        }
    }
	
	
    private void OnTweenPopupDoneIn()
    {
        intransit = false;
        
        if (currentPopup != null) {
            IPopupTransitionHelper helper = currentPopup as IPopupTransitionHelper;
            
            if (helper != null) {
                // Popups that attach their buttons here, such as the contribute popup, cannot be
                // clicked during the slide-in.
                helper.OnTransitionInDone();
            }
        }
    }
	
	
	
	private void OnTweenPopupDoneOut()
	{
        if (nextPopup.name == Screens.NONE) {
            bgPopup.SetActive(false);
        }

        MoveToPopup(nextPopup);
	}

    public bool hasOpenPopup()
    {
        return currentPopup != null && currentPopupName != Screens.NONE;
    }


    
    
    
    
    
    
    
    
}
