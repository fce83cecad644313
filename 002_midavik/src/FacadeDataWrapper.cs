using System.Collections.Generic;
using System.Globalization;
using JsonFx.Json;
using midavik;

/// <summary>
/// The facade's data: the local database (built or upgraded when the wrapper is made), the
/// player, the screen data kept across gameplay, the contribution rules from the server's
/// configuration, and the player's volume and control settings, kept in the configs table.
/// </summary>
public class FacadeDataWrapper
{
	private const string SFX_VOLUME_KEY = "settings.sfx_volume";
	private const string MUSIC_VOLUME_KEY = "settings.music_volume";
	private const string CONTROL_LAYOUT_KEY = "settings.control_layout";

	public IDataProvider dataProvider;
	public ScreenData cachedScreenData;

	public FacadeDataWrapper()
	{
		dataProvider = SQLite.Instance;
		dataProvider.checkVersion();
	}

	/// <summary>
	/// The stored player, read anew on each access; null before a player is created.
	/// </summary>
	public User User
	{
		get
		{
			if (!dataProvider.Users.hasUser())
			{
				return null;
			}
			return dataProvider.Users.getUser();
		}
	}

	/// <summary>
	/// The "contribution" configuration; when the server also sent "contribution_progressed",
	/// its list of medal thresholds is under "progressed". Empty before the first update.
	/// </summary>
	public Dictionary<string, object> Contribute
	{
		get
		{
			string contribution = dataProvider.Configs.getByKey("contribution", "{}").value;
			Dictionary<string, object> values = JsonReader.Deserialize<Dictionary<string, object>>(contribution);

			string progressed = dataProvider.Configs.getByKey("contribution_progressed", string.Empty).value;
			if (!string.IsNullOrEmpty(progressed))
			{
				values["progressed"] = JsonReader.Deserialize<int[]>(progressed);
			}
			return values;
		}
	}

	/// <summary>
	/// Sound effects volume (0..1, 1 until changed); setting it applies it at once.
	/// </summary>
	public float SFXVolume
	{
		get { return readFloat(SFX_VOLUME_KEY, 1f); }
		set
		{
			dataProvider.Configs.update(SFX_VOLUME_KEY, value.ToString(CultureInfo.InvariantCulture));
			SoundControllerAlt.SetSoundsVolume(value);
		}
	}

	/// <summary>
	/// Music volume (0..1, 1 until changed); setting it tells the playing music through the
	/// "musicVolumeWasChanged" event.
	/// </summary>
	public float MusicVolume
	{
		get { return readFloat(MUSIC_VOLUME_KEY, 1f); }
		set
		{
			dataProvider.Configs.update(MUSIC_VOLUME_KEY, value.ToString(CultureInfo.InvariantCulture));

			CustomEvent evt = new CustomEvent("musicVolumeWasChanged");
			evt.addData(value);
			GameGlobalEventDispatcher.Instance.dispatchEvent(evt);
		}
	}

	public GameGlobalVariables.PlayerControlLayout ControllLayout
	{
		get
		{
			string stored = dataProvider.Configs.getByKey(CONTROL_LAYOUT_KEY, GameGlobalVariables.PlayerControlLayout.LEFT.ToString()).value;
			return (GameGlobalVariables.PlayerControlLayout)System.Enum.Parse(typeof(GameGlobalVariables.PlayerControlLayout), stored);
		}
		set
		{
			dataProvider.Configs.update(CONTROL_LAYOUT_KEY, value.ToString());
		}
	}

	private float readFloat(string key, float defaultValue)
	{
		string stored = dataProvider.Configs.getByKey(key, string.Empty).value;
		float value;
		if (float.TryParse(stored, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
		{
			return value;
		}
		return defaultValue;
	}
}
