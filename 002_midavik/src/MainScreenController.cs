/*
 * Runs the front-end screen flow: it builds each menu screen from a prefab, fades an overlay
 * between screens, keeps a back-navigation history and hands off to the gameplay scene. A move to
 * a screen happens in two phases. The first MoveToScreen call stores the target in nextScreen and
 * fades the overlay in. When that fade finishes, OnFadeDoneIn calls MoveToScreen again; because
 * nextScreen is now set, that call destroys the old screen, creates the new one through
 * ChangeScreen and fades the overlay out. Facade is the shared hub the screens use for popups,
 * commands and cached gameplay data.
 */
using UnityEngine;

using System.Collections.Generic;

public class MainScreenController : MonoBehaviour
{
	private GameObject   mFacadeObject;
	private MTTaskManager mTaskManager;
	private GameObject mCamera;
	private Transform screenContainer;
	/// <summary>
	/// Screens visited so far, oldest first. ChangeScreen appends to it or cuts it back, and
	/// PREVIOUS_SCREEN pops from its end.
	/// </summary>
	private List<ScreenData> history = new List<ScreenData>();
	private GameObject overlay;
	private TweenAlpha overlayTween;
	/// <summary>
	/// Counts screen changes so that assets can be unloaded on every sixth one.
	/// </summary>
	private int changedScreen;
	private bool loaderVisible;

	/// <summary>
	/// Frees leftover assets and prefab prototypes from the previous scene before registering as
	/// the active controller.
	/// </summary>
	private void Awake()
	{
		loaderVisible = false;
		Resources.UnloadUnusedAssets();
		Facade.prefabFactory.DestroyAllPrototypes();

		AppReporter.Checkpoint("Main Screen Controller started");

		Facade.mainScreenController = this;
		Init();
	}

	/// <summary>
	/// If there is no facade object it returns before the container is found and before the rating
	/// callback is added, so no screen is shown.
	/// </summary>
	private void Init()
	{
		mCamera = Main.FindGameObject("/UI Root (2D)/Camera");
		overlay = mCamera.transform.Find("Anchor/Panel/Overlay").gameObject;
		loadingController = mCamera.transform.Find("Anchor/Panel/Loader").gameObject;
		mFacadeObject   = Facade.InstanceFacadeGameObject;
		
		if(!mFacadeObject)
			return;
		
		mTaskManager	= mFacadeObject.GetComponent<MTTaskManager>();
		
		screenContainer = mCamera.transform.Find("Anchor/Panel");

		// A gameplay context means control came back from a game round, so the screen chosen
		// depends on how that round ended. Otherwise the app starts at the splash screen.
		if (Facade.InstanceFacade.gameplayContext != null)
		{
			this.gameResultProcess(Facade.InstanceFacade.gameplayContext);
		}
		else
			MoveToScreen(new ScreenData(Screens.SPLASH_SCREEN));

		
		UniRate.Instance.ShouldUniRatePromptForRating += ShouldUniRatePromptForRating;
	}

	/// <summary>
	/// Allows the rating prompt only on the main start screen. On any other screen it sets
	/// Facade.ShowUniRate so that OnReadyCurrentScreen can show the prompt later, once the main
	/// start screen is ready.
	/// </summary>
	private bool ShouldUniRatePromptForRating(){
		if(currentScreen is MainStartScreenController)
			return true;
			
		Facade.ShowUniRate = true;
		return false;
	}

	/// <summary>
	/// A tutorial goes to the world map and restarts music. A win shows mission results and any
	/// other result returns to the map. Both of those use the screen data that the MINIGAME case
	/// cached before the round started.
	/// </summary>
	private void gameResultProcess(GamePlayContext context)
	{
		ScreenData screenData = null;
			
		if (context.gameplayType == GamePlayType.TUTORIAL)
		{
			Facade.InstanceFacade.StartMusic(false);
			screenData = new ScreenData(Screens.WORLD_MAP_SCREEN);
		}
		else if (context.gameResult == GamePlayResult.WIN)
		{
			screenData = new ScreenData(Screens.MISSION_RESULTS,
				Facade.InstanceFacade.data.cachedScreenData.data);
		}
		else
		{
			screenData = new ScreenData(Screens.MAP,
				Facade.InstanceFacade.data.cachedScreenData.data);
		}

		MoveToScreen(screenData);
	}
	
	private void OnDestroy()
	{
		Facade.mainScreenController = null;
		
		UniRate.Instance.ShouldUniRatePromptForRating -= ShouldUniRatePromptForRating;
	}
	
	/// <summary>
	/// Runs just before leaving for gameplay. It empties the sound and object pools and the
	/// history, lets the current screen release itself and detaches this controller from Facade.
	/// </summary>
	private void Clean()
	{
		SoundsPreloadControl.Clean();
			
		GameObjectPreloadConfig.cleanAllPools();
		history.Clear();

		if (currentScreen != null)
		{
			currentScreen.Clean();
			currentScreen = null;
		}

		Facade.mainScreenController = null;
	}

	/// <summary>
	/// Instantiates the prefab, adds controller T to it and connects the screen's events to this
	/// controller, the popup controller and Facade before calling Init. It relies on
	/// currentScreenName already being set to the target.
	/// </summary>
	void ChangeScreen<T>(string prefabPath, ScreenData data) where T : SimpleScreen
	{
		this.changedScreen++;
		// For example, the 6th, 12th and 18th changes each trigger an unload.
		if (this.changedScreen % 6 == 0)
			Resources.UnloadUnusedAssets();

		GameObject screen = GameObjectFactory.InstantiateWithDebug (Facade.prefabFactory.GetPrototype(prefabPath)) as GameObject;

		currentScreen = (SimpleScreen)screen.AddComponent<T>();
		currentScreen.transitTo += this.MoveToScreen;

		if (Facade.popupController)
		{
			currentScreen.openPopup += Facade.popupController.OpenPopup;
			currentScreen.closePopup += Facade.popupController.ClosePopup;
			currentScreen.closeAllPopups += Facade.popupController.CloseAllPopups;
		}

		currentScreen.invokeCommand += Facade.ExecuteCommand;
		currentScreen.toggleLoader += this.ToggleLoader;
		currentScreen.Init(screen, data);

		// A screen that is not ready yet is parked far off to the side (x = -4000) until its
		// OnReady event moves it to the origin.
		if (currentScreen.isReady)
		{
			this.OnReadyCurrentScreen(currentScreen);
		}
		else
		{
			this.currentScreen.OnReady += this.OnReadyCurrentScreen;
			this.currentScreen.gameObject.transform.parent = this.screenContainer;
			this.currentScreen.gameObject.transform.localPosition = new Vector3(-4000f, 0f, 0f);
			this.currentScreen.gameObject.transform.localScale = Vector3.one;
		}

		if (data.cleanHistory == true)
		{
			history.Clear();
		}
		
		// If the target screen is already in the history, every entry after it is dropped and
		// nothing is added. For example, [A, B, C] moving to B becomes [A, B]. Otherwise the new
		// data is appended.
		bool foundInHistory = false;
		foreach(ScreenData hData in history)
		{
			if (hData.name == this.currentScreenName)
			{
				foundInHistory = true;
				
				int firstIndex = history.IndexOf(hData) + 1;
				
				history.RemoveRange(firstIndex, history.Count - firstIndex);
				
				break;
			}
		}
		
		if (!foundInHistory)
			history.Add(data);
	}
	
	/// <summary>
	/// Shows a screen that is ready and unhooks the one-shot handler. It also handles a rating
	/// prompt that ShouldUniRatePromptForRating put off, but only when the main start screen
	/// appears.
	/// </summary>
	protected void OnReadyCurrentScreen(SimpleScreen screen)
	{
		this.currentScreen.OnReady -= this.OnReadyCurrentScreen;
		screen.gameObject.transform.parent = this.screenContainer;
		screen.gameObject.transform.localPosition = Vector3.zero;
		screen.gameObject.transform.localScale = Vector3.one;
		
		if (Facade.ShowUniRate != true || !(screen is MainStartScreenController))
			return;
			
		Facade.ShowUniRate = false;
		UniRate.Instance.PromptIfNetworkAvailable();
	}
	
	private GameObject loadingController;
	
	public void ShowLoader() 
	{
		loadingController.gameObject.SetActive(true);
	}
	
	public void HideLoader() 
	{
		loadingController.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Only ToggleLoader reads and writes loaderVisible; ShowLoader and HideLoader set the object
	/// directly.
	/// </summary>
	public void ToggleLoader()
	{
		loaderVisible = !loaderVisible;
		loadingController.gameObject.SetActive(loaderVisible);
	}
	
	/// <summary>
	/// The 0.2 s fade to full opacity ends in OnFadeDoneIn, which runs the second phase of
	/// MoveToScreen.
	/// </summary>
	void tweenOverlayIn()
	{
		overlayTween = TweenAlpha.Begin(overlay, 0.2f, 1f);
		EventDelegate.Set(overlayTween.onFinished, OnFadeDoneIn);
		overlay.SetActive(true);
	}
	
	void tweenOverlayOut()
	{
		overlayTween = TweenAlpha.Begin(overlay, 0.2f, 0f);
		EventDelegate.Set(overlayTween.onFinished, OnFadeDoneOut);
		overlay.SetActive(true);
	}
	
	void OnFadeDoneIn()
	{
		overlayTween.RemoveOnFinished(new EventDelegate(OnFadeDoneIn));
		MoveToScreen(nextScreen);
	}
	
	void OnFadeDoneOut()
	{
		overlayTween.RemoveOnFinished(new EventDelegate(OnFadeDoneOut));
		overlay.SetActive(false);
	}
	
	/// <summary>
	/// Records the screen being removed so that PREVIOUS_SCREEN can skip entries for it. It
	/// destroys both the view object and the component.
	/// </summary>
	void RemoveCurrentScreen()
	{
		if (currentScreen != null)
		{
			oldNonLoaderScreen = currentScreenName;
			Destroy(currentScreen.gameObject);
			Destroy(currentScreen);
			currentScreen = null;
			currentScreenName = Screens.NONE;
		}
	}
	
	SimpleScreen currentScreen;
	
	/// <summary>
	/// A call made while nextScreen is null only starts the transition. The call made from
	/// OnFadeDoneIn does the actual switch.
	/// </summary>
	public void MoveToScreen(ScreenData data)
	{
		if(nextScreen == null)
		{
			if(currentScreen != null)
			{
				ToolTipController ttCTrl = currentScreen.transform.GetComponent<ToolTipController>();
				if(ttCTrl != null)
					ttCTrl.Clean();
			}

			nextScreen = data;
			tweenOverlayIn();
			return;
		}
		
		nextScreen = null;
		
		RemoveCurrentScreen();
		
		this.currentScreenName = data.name;
		
		switch (data.name)
		{
		case Screens.PREVIOUS_SCREEN:
		{
			// Pops entries until one differs from the screen just removed. If the history runs
			// out, it starts a fresh transition to the main start screen instead.
			do
			{
				if (history.Count == 0)
				{
					MoveToScreen(new ScreenData(Screens.MAIN_START_SCREEN));
					return;
				}
				data = (ScreenData)history[history.Count-1];
				history.RemoveAt(history.Count-1);
			}while (data.name == oldNonLoaderScreen);
			
			// Setting nextScreen first makes the recursive call skip the fade-in phase and switch
			// at once.
			nextScreen = data;
			MoveToScreen(data);
		}
			break;

		case Screens.SPLASH_SCREEN:
			ChangeScreen<SplashScreenController> ("MainWelririx/Screens/SplashScreen", data);
			break;
		case Screens.GENDER_SCREEN:
			ChangeScreen<GenderScreenController> ("MainWelririx/Screens/GenderScreen", data);
			break;
		case Screens.MAIN_START_SCREEN:
			ChangeScreen<MainStartScreenController> ("MainWelririx/Screens/MainStartScreen", data);
			break;
			
		case Screens.WORLD_MAP_SCREEN:
			ChangeScreen<WorldMapScreenController> ("MainWelririx/Screens/WorldMapScreen", data);
			break;

		case Screens.ACHIEVEMENTS_SCREEN:
			ChangeScreen<AchievementScreenController> ("MainWelririx/Screens/AchievementScreen", data);
			break;
			
		case Screens.LOOT_SCREEN:
			ChangeScreen<LootScreenController> ("MainWelririx/Screens/LootScreen", data);
			break;
			
		// Caches the data so that gameResultProcess can pick the return screen after the round.
		case Screens.MINIGAME:
			Facade.InstanceFacade.data.cachedScreenData = data;
			StartMinigame(null);
			break;
		case Screens.MAP:
			ChangeScreen<MapController> ("MainWelririx/Screens/MapScreen", data);
			break;

		case Screens.MISSION_RESULTS:
			ChangeScreen<ResultScreenController> ("MainWelririx/Screens/ResultScreen", data);
			break;

		case Screens.ARMORY_SCREEN:
			ChangeScreen<ArmoryScreenController> ("MainWelririx/Screens/ArmoryScreen", data);
			break;
			
		case Screens.CONTRIBUTE_SCREEN:
			ChangeScreen<ContributeScreenController> ("MainWelririx/Screens/ContributeScreen", data);
			break;
			
		case Screens.HOF_SCREEN:
			ChangeScreen<HOFScreenController> ("MainWelririx/Screens/HOFScreen", data);
			break;
			
		case Screens.CREDITS_SCREEN:
			ChangeScreen<CreditsScreenController> ("MainWelririx/Screens/CreditsScreen", data);
			break;
			
		case Screens.ENDGAME_SCREEN:
			ChangeScreen<EndGameScreenController> ("MainWelririx/Screens/EndGameScreen", data);
			break;
		}

		tweenOverlayOut();
		
		// The ad banner is enabled only on the world map, the map and the minigame. Every switch
		// also reports the screen name as an analytics view.
		gameObject.GetComponent<AndroidAdMobBanner>().enabled = (data.name == Screens.WORLD_MAP_SCREEN || data.name == Screens.MAP || data.name == Screens.MINIGAME);
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendView(data.name.ToString());
	}
	
	void WaitForStopCall()
	{
	}
	
	/// <summary>
	/// Queues three tasks in order 0, 1 and 2: show the gameplay loader, load the gameplay scene at
	/// once without a fade, then move the loader into gameplay. Clean runs before StartTasks.
	/// </summary>
	private void StartMinigame( string roundInitResult )
	{
		BundlePreloader.GetInstance().StopPreload();
		
		SceneChange change = mFacadeObject.AddComponent<SceneChange>();
		change.newScene = Scenes.SCENE_GAMEPLAY_WEB;
		change.fadeTime = 0f;
		change.asynch = false;
		
		ShowGameplayLoadingTask showLoadingTask = mFacadeObject.AddComponent<ShowGameplayLoadingTask>();
		
		MoveLoaderToGameplay moveLoader = mFacadeObject.AddComponent<MoveLoaderToGameplay>();
		
		mTaskManager.AddTask(showLoadingTask,0);
		mTaskManager.AddTask(change,1);
		mTaskManager.AddTask( moveLoader,2 );
		
		Clean();
		
		mTaskManager.StartTasks();
	}
	
	public Screens getCurrentScreen()
	{
		return currentScreenName;
	}
	
	Screens currentScreenName;
	Screens oldNonLoaderScreen;
	Screens cachedScreens;
	ScreenData nextScreen;
	
	/// <summary>
	/// Back key: if a popup is open, it closes all popups. Otherwise each screen has a fixed
	/// target. Screens that are not listed, including loot, ignore the key. On the main start
	/// screen it syncs the databases and then quits.
	/// </summary>
	void Update()
	{	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Facade.popupController.hasOpenPopup())
			{
				Facade.popupController.CloseAllPopups();
			}
			else
			{
				switch(currentScreenName)
				{
					case Screens.LOOT_SCREEN :
						break;
					case Screens.ARMORY_SCREEN :
					case Screens.ACHIEVEMENTS_SCREEN :
					case Screens.CONTRIBUTE_SCREEN :
					case Screens.HOF_SCREEN :
						currentScreen.transitTo(new ScreenData(Screens.PREVIOUS_SCREEN));
						break;
					case Screens.WORLD_MAP_SCREEN :
					case Screens.CREDITS_SCREEN :
						currentScreen.transitTo(new ScreenData(Screens.MAIN_START_SCREEN));
						break;
					case Screens.MAP :
						currentScreen.transitTo(new ScreenData(Screens.WORLD_MAP_SCREEN));
						break;
					case Screens.MAIN_START_SCREEN :
						SQLite.Instance.syncDBs();

						Application.Quit();
						break;
				}
			}
		}
	}
}
