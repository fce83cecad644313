/*
 * Persistent singleton that holds the game's shared data and services. Awake builds the data
 * wrapper, texture manager and prefab factory, starts a Google Play connection and creates a
 * hidden plus button. The component also routes play-sound commands, runs a looping main-screen
 * music track and sector ambience through its two SoundController fields, and syncs the SQLite
 * databases on pause and quit and validates them on resume. Static fields expose controllers and
 * callbacks that other code sets and reads.
 */
using UnityEngine;

public class Facade : MonoBehaviour
{
    // Singleton Facade
    static private Facade mInstanceFacade;
    static private GameObject mInstanceFacadeGameObject;
    public FacadeDataWrapper data;
	public ImageRepository ImageRepository = new ImageRepository();
	
	public static int NGUIScreenWidth = -1;
	
	public static TextureManager textureManager;
	
	public static System.Action<string, int> onMinigameStart;
	
    /// <summary>
    /// Null until a Facade's Awake runs; the most recent Awake wins.
    /// </summary>
    static public Facade InstanceFacade
    {
        get
        {
            return mInstanceFacade;
        }
    }

    static public GameObject InstanceFacadeGameObject
    {
        get
        {
            return mInstanceFacadeGameObject;
        }
    }
    
	
	public static System.Action<int> ChangeMinigameProgress;
	
	/// <summary>
	/// Forwards the progress value only when a handler is attached to ChangeMinigameProgress.
	/// </summary>
	public static void mainGameProgress(int lProgress)
	{
		if (ChangeMinigameProgress != null){
			ChangeMinigameProgress(lProgress);
			}
	}
	
	private GamePlayContext _gameplayContext;
	public GamePlayContext gameplayContext
	{
		get
		{
			return _gameplayContext;
		}
		set
		{
			_gameplayContext = value;
		}
	}
	
	
	public static MainScreenController mainScreenController;
	
	public static PopupController popupController;
	
    private void Awake()
    {
        data = new FacadeDataWrapper();
		
        mInstanceFacade = this;
        mInstanceFacadeGameObject = this.gameObject;
        // Keeps the facade, and the components added to it, alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
        BootstrapperFlow.hasGameStartedFromBootstrapper = true;
		
		textureManager = this.gameObject.AddComponent<TextureManager>();
		
		// The static initializer already creates a factory, so this only replaces one that was set
		// to null.
		if(prefabFactory == null) prefabFactory = new PrefabFactory();
		
		// With this handler attached, invoking onMinigameStart never hits a null delegate.
		onMinigameStart += MinigameStarted;
		
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		GooglePlayConnection.instance.connect();
		
		string plusUrl = "http://www.gamehome.example/";
		PlusButton = new AN_PlusButton(plusUrl, AN_PlusBtnSize.SIZE_STANDARD, AN_PlusBtnAnnotation.ANNOTATION_BUBBLE);
		PlusButton.SetGravity(TextAnchor.LowerRight);
		PlusButton.Hide();
	}
	
	
	private static void MinigameStarted( string startType , int energyCost )
	{
	}
	
	private void ActionConnectionResultReceived(GooglePlayConnectionResult result) 
	{
		// Unsubscribes first so this handler runs once per connection attempt.
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		
		if(result.IsSuccess) 
		{
			// The stored "achievementcheckstate" config acts as a once-only flag: after the Google
			// achievement check it is set to "2", so later connections skip it.
			if ((GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) && data.dataProvider.Configs.getByKey("achievementcheckstate","0").value != "2")
			{
				data.dataProvider.Achievements.checkFullFilledGoogleAchievements(data.User._id);
				data.dataProvider.Configs.update("achievementcheckstate","2");
			}
		}
	}

	void OnDestroy()
	{
	}
	
#region Command handling
	
	public static void ExecuteCommand(CommandDescription description)
	{
		// Exact type match: subclasses of PlaySoundDescription and every other description type
		// are ignored.
		if(typeof(PlaySoundDescription) == description.GetType())
		{
			PlaySound(description as PlaySoundDescription);
		}
	}
	
	/// <summary>
	/// Returns the controller so callers can fade or stop the sound later.
	/// </summary>
	public static SoundController PlaySound(PlaySoundDescription description)
	{
		PlaySoundCommand cmd = new PlaySoundCommand();
		cmd.Init(description);
		return cmd.Execute();
	}
	
#endregion
	
	//sounds
	private static string[] MAIN_MUSICS = new string[] {"Music-MainScreen1","Music-Main-Screen3","Music-Main-Screen7"};
	
	private SoundController music;
	public bool isplayingExclusiveTrack = false;
	private SoundController atmo;
	
	/// <summary>
	/// Fades out current music and ambience over 2 s, cancels the pending loop, then starts a new
	/// track and schedules its own replay when the track ends.
	/// </summary>
	public void StartMusic(bool exclusive = false)
	{
		if(music!=null)
		{
			music.fadeOut(2f);
			music = null;
			CancelInvoke("musicLoopInvoker");
		}
		if(atmo!=null) 
		{
			atmo.fadeOut(2f);
			atmo = null;
		}
		
		string musicId = MAIN_MUSICS[Random.Range(0, MAIN_MUSICS.Length)];
		
		// An exclusive request plays the exclusive track once; the next call, such as the loop
		// replay, clears the flag and returns to a random main track.
		if (exclusive && isplayingExclusiveTrack == false){
			isplayingExclusiveTrack = true;
			musicId = "PRIVIDEX_Wastelands";
		}
		else if (isplayingExclusiveTrack == true){
			isplayingExclusiveTrack = false;
		}
		
		music = PlaySound(new PlaySoundDescription(musicId, new FPlaySoundDescription("main.music", 1)));
		// The track length is used as the delay, so musicLoopInvoker calls StartMusic again when
		// the track ends.
		Invoke("musicLoopInvoker", music.Time);
	}
	
	private void musicLoopInvoker()
	{
		StartMusic();
	}
	
	public void StartAtmo(int sector)
	{
		if(music!=null)
		{
			music.fadeOut(2f);
			music = null;
			CancelInvoke("musicLoopInvoker");
		}
		if(atmo!=null) 
		{
			// Ambience is cut at once here, whereas StartMusic fades it out.
			atmo.StopSound();
			atmo = null;
		}
		
		string atmoId = string.Empty;
		// Sectors below 4, 4 to 6, and 7 or higher each map to their own ambience.
		if(sector < 4)
		{
			atmoId = "Atmo-Outland-Maps";
		}
		else if(sector < 7)
		{
			atmoId = "Atmo-DriedOcean-Maps";
		}
		else
		{
			atmoId = "Atmo-SnowedBorders-Maps";
		}
		atmo = PlaySound(new PlaySoundDescription(atmoId, new FPlaySoundDescription("main.sfx", new FSoundFade(0f, 1f, 2.5f, false), int.MaxValue)));
	}
	public void StopAtmo()
	{
		if(atmo!=null)
		{
			atmo.fadeOut(2f);
			
		}
		atmo = null;
	}
	
	public void StopMusic()
	{
		if(music!=null) 
		{
			music.fadeOut(2f);
			CancelInvoke("musicLoopInvoker");
		}
		music = null;
	}
	
	
	private void OnApplicationPause (bool pauseStatus) 
	{
		// Pausing syncs the databases to storage; resuming validates them again.
		if(pauseStatus)
		{
			SQLite.Instance.syncDBs();
		}
		else
		{
			SQLite.Instance.validateDBs();
		}
	}
	
	private void OnApplicationQuit()
	{
	    SQLite.Instance.syncDBs();	
		
	}

    
    public static PrefabFactory prefabFactory = new PrefabFactory();
	public static bool ShowUniRate = false;
	public static AN_PlusButton PlusButton;
}
