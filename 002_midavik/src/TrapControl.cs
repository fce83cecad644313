/*
 * Runs one post of a beam trap on the level grid. Each post finds the neighbouring posts listed in
 * its init data. Toward the neighbour above (+z) and to the right (+x), it cycles a pair of
 * lightning-bolt beams on and off on their own timers and damages the player on cells between the
 * posts. Awake builds the child objects; setTrapData stores the data and waits for the grid's
 * objects-added event; initTraps then resolves neighbours, beam targets and timings. Update
 * advances the cycles, and the pause event freezes them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrapControl : MonoBehaviour
{
	/// <summary>
	/// Direction indices for the four-slot arrays below, matching determineDir: left is -x, up +z,
	/// right +x, down -z.
	/// </summary>
	private const int _LEFT = 0;
	private const int _UP = 1;
	private const int _RIGHT = 2;
	private const int _DOWN = 3;
	private const float _WARND_SOUND_BEFORE_DELAY = 1f;
	private GameObject _fxLoaderObject;
	/// <summary>
	/// Loading effects spawned when a beam switches off. adjustTrap fills the first four slots each
	/// time, and pauseEmitter toggles every filled slot.
	/// </summary>
	private GameObject[] _fxLoaderEffects;
	private TrapControl[] _trapNeighboards;
	private TrapControl.TrapStruct[] _trapInDir;
	private MBInteractiveObject _mbInteractiveObject;
	private GroundLevel _groundLevel;
	/// <summary>
	/// Raw settings, kept only from setTrapData until the end of initTraps, which sets them to
	/// null.
	/// </summary>
	private Dictionary<string, string> _initData;
	private bool _pauseLock;
	/// <summary>
	/// Grid cell of this post: x is the rounded world x and y is the rounded world z.
	/// </summary>
	private TrapControl.Int2 _myPos;
	private TrapControl.TrapStruct[] _active;
	/// <summary>
	/// Per-direction flag that is true while that beam is on; it is read only by the debug line
	/// drawing.
	/// </summary>
	private bool[] _upLeftEnable;
	private BulletMaker _bulletMaker;
	/// <summary>
	/// Beams start from this post toward up and right. The left and down objects are empty anchors
	/// that a neighbour's beams aim at.
	/// </summary>
	private LightningBolt[] _upLightningBolt;
	private LightningBolt[] _rightLightningBolt;
	private GameObject[] _leftTarget;
	private GameObject[] _downTarget;
	private ISoundControl _soundControl;
	/// <summary>
	/// Whether the last hit test found the player in a beam; Update compares it with the value from
	/// the previous frame.
	/// </summary>
	private bool _playerIsInRange;
	/// <summary>
	/// Shared by both directions and armed at each phase switch. It starts false, so the first
	/// switch plays no warning.
	/// </summary>
	private bool _playWarnSound;

	private void Awake()
	{
		this._playerIsInRange = false;
		this._mbInteractiveObject = base.gameObject.GetComponent<MBInteractiveObject>();
		this._pauseLock = false;
		// Built in Awake so the left and down anchors exist before a neighbour's initTraps aims
		// its beams at them.
		this.initInternalPoints();
		this._upLeftEnable = new bool[4];
		this._upLeftEnable[0] = false;
		this._upLeftEnable[1] = false;
		this._upLeftEnable[2] = false;
		this._upLeftEnable[3] = false;
		this._fxLoaderEffects = new GameObject[8];
		this._soundControl = new BaseSoundControl(base.gameObject, SoundNames.STABLE_TRAP_LOGIC_DICT, "Sounds/Traps/", true);
	}

	private void Start()
	{
		this._bulletMaker = BulletMaker.getInstance();
		this.initInternalPointPos();
		ContextPausingManager.getInstance().addEventListener("pause_event", new FMonoBehaviour.EventFunc(this.handlePause));
	}

	private void initInternalPoints()
	{
		this._upLightningBolt = new LightningBolt[2];
		this._rightLightningBolt = new LightningBolt[2];
		this._leftTarget = new GameObject[2];
		this._downTarget = new GameObject[2];
		// Creates four empty anchors and four beam instances, all parented to this post so they
		// move with it.
		GameObject original = (GameObject)Resources.Load("TrapEffect/trapEffect");
		GameObject gameObject = new GameObject("_left0");
		gameObject.transform.parent = base.transform;
		this._leftTarget[0] = gameObject;
		gameObject = new GameObject("_left1");
		gameObject.transform.parent = base.transform;
		this._leftTarget[1] = gameObject;
		gameObject = new GameObject("_down0");
		gameObject.transform.parent = base.transform;
		this._downTarget[0] = gameObject;
		gameObject = new GameObject("_down1");
		gameObject.transform.parent = base.transform;
		this._downTarget[1] = gameObject;
		gameObject = (GameObjectFactory.InstantiateWithDebug(original, null, null) as GameObject);
		gameObject.transform.parent = base.transform;
		this._rightLightningBolt[0] = gameObject.GetComponent<LightningBolt>();
		gameObject = (GameObjectFactory.InstantiateWithDebug(original, null, null) as GameObject);
		gameObject.transform.parent = base.transform;
		this._rightLightningBolt[1] = gameObject.GetComponent<LightningBolt>();
		gameObject = (GameObjectFactory.InstantiateWithDebug(original, null, null) as GameObject);
		gameObject.transform.parent = base.transform;
		this._upLightningBolt[0] = gameObject.GetComponent<LightningBolt>();
		gameObject = (GameObjectFactory.InstantiateWithDebug(original, null, null) as GameObject);
		gameObject.transform.parent = base.transform;
		this._upLightningBolt[1] = gameObject.GetComponent<LightningBolt>();
	}

	private void initInternalPointPos()
	{
		// Each point sits 0.2 from the centre on its side, at heights 0.3 and 0.9. A beam on this
		// post's +z face therefore reaches the -z face of the post above.
		float d = 0.2f;
		this._leftTarget[0].transform.position = base.transform.position + new Vector3(-d, 0.3f, 0f);
		this._leftTarget[1].transform.position = base.transform.position + new Vector3(-d, 0.9f, 0f);
		this._downTarget[0].transform.position = base.transform.position + new Vector3(0f, 0.3f, -d);
		this._downTarget[1].transform.position = base.transform.position + new Vector3(0f, 0.9f, -d);
		this._upLightningBolt[0].transform.position = base.transform.position + new Vector3(0f, 0.3f, d);
		this._upLightningBolt[1].transform.position = base.transform.position + new Vector3(0f, 0.9f, d);
		this._rightLightningBolt[0].transform.position = base.transform.position + new Vector3(d, 0.3f, 0f);
		this._rightLightningBolt[1].transform.position = base.transform.position + new Vector3(d, 0.9f, 0f);
	}

	private void handlePause(CustomEvent e)
	{
		this._pauseLock = (bool)e.getDataAt(0);
		this.pauseEmitter(this._pauseLock);
	}

	private void turnOnTrap(CustomEvent e)
	{
	}

	public void setTrapData(Dictionary<string, string> pData)
	{
		// Neighbours are looked up through the ground level grid, so initialisation waits until
		// the grid raises its objects-added event.
		LevelGridControl.getInstance().addEventListener("interactive_objects_added_to_map_event", new FMonoBehaviour.EventFunc(this.initTrapWhenInteractiveObjectsAreLoaded));
		this._initData = pData;
	}

	private void initTrapWhenInteractiveObjectsAreLoaded(CustomEvent e)
	{
		LevelGridControl.getInstance().removeEventListener("interactive_objects_added_to_map_event", new FMonoBehaviour.EventFunc(this.initTrapWhenInteractiveObjectsAreLoaded));
		this.initTraps();
	}

	private void initTrapDir()
	{
		this._trapInDir = new TrapControl.TrapStruct[4];
		for (int i = 0; i < 4; i++)
		{
			this._trapInDir[i] = new TrapControl.TrapStruct();
			this._trapInDir[i].state = false;
			this._trapInDir[i].lastOffTime = Time.time;
		}
	}

	public void initTraps()
	{
		this._myPos = default(TrapControl.Int2);
		this._myPos.x = Mathf.RoundToInt(base.transform.position.x);
		this._myPos.y = Mathf.RoundToInt(base.transform.position.z);
		this._trapNeighboards = new TrapControl[4];
		this._trapNeighboards[0] = null;
		this._trapNeighboards[1] = null;
		this._trapNeighboards[2] = null;
		this._trapNeighboards[3] = null;
		this.initTrapDir();
		GameObject gameObject = null;
		TrapControl component = null;
		// trap_data is a comma-separated list of x,y cell pairs; for example, "3,5,7,5" names
		// neighbours at (3,5) and (7,5). The split drops empty entries.
		string text = this._initData["trap_data"];
		char[] separator = new char[]
		{
			','
		};
		string[] array = text.Split(separator, StringSplitOptions.RemoveEmptyEntries);
		int num = array.Length;
		this._groundLevel = LevelGridControl.getInstance().getGroundLevel(this._mbInteractiveObject.getLevel());
		for (int num2 = 0; num2 < num; num2 += 2)
		{
			// An odd count leaves a trailing value without a partner, and that value is ignored.
			if (num == num2 + 1)
			{
				break;
			}
			int num3 = 0;
			int num4 = 0;
			// Pairs that do not parse, empty cells and objects without a TrapControl are skipped.
			// A later neighbour in the same direction replaces an earlier one.
			if (int.TryParse(array[num2], out num3) && int.TryParse(array[num2 + 1], out num4))
			{
				gameObject = this._groundLevel.getGameObject(num3, num4);
				if (gameObject != null)
				{
					component = gameObject.GetComponent<TrapControl>();
					if (!(component == null))
					{
						this.fillSettings(component);
					}
				}
			}
		}
		this.fillPainAreas();
		this._initData = null;
	}

	private void fillPainAreas()
	{
		this._trapInDir[0].painArea = this.determineAmountOfFieldsToNextTrapInDir(this._trapNeighboards[0]);
		this._trapInDir[1].painArea = this.determineAmountOfFieldsToNextTrapInDir(this._trapNeighboards[1]);
		this._trapInDir[2].painArea = this.determineAmountOfFieldsToNextTrapInDir(this._trapNeighboards[2]);
		this._trapInDir[3].painArea = this.determineAmountOfFieldsToNextTrapInDir(this._trapNeighboards[3]);
	}

	/// <summary>
	/// Returns the cell distance along the shared row or column, or 0 without a neighbour. For
	/// example, this post at (2,3) and one at (2,7) share x, giving 4.
	/// </summary>
	private int determineAmountOfFieldsToNextTrapInDir(TrapControl pTrap)
	{
		if (pTrap == null)
		{
			return 0;
		}
		int num = Mathf.RoundToInt(pTrap.transform.position.x);
		int num2 = Mathf.RoundToInt(pTrap.transform.position.z);
		int num3 = Mathf.RoundToInt(base.transform.position.x);
		int num4 = Mathf.RoundToInt(base.transform.position.z);
		if (num == num3)
		{
			return (num2 <= num4) ? (num4 - num2) : (num2 - num4);
		}
		return (num <= num3) ? (num3 - num) : (num - num3);
	}

	private void fillSettings(TrapControl pTrap)
	{
		int num = this.determineDir(pTrap);
		// Posts that are not on the same row or column give -1 and are ignored.
		if (num == -1)
		{
			return;
		}
		FAssert.Assert.isTrue(num != -1);
		this._trapNeighboards[num] = pTrap;
		// Only up and right get beams aimed, at the neighbour's down and left anchors. Left and
		// down neighbours are kept only for their pain area.
		if (num == 1)
		{
			this._upLightningBolt[0].target = pTrap._downTarget[0].transform;
			this._upLightningBolt[1].target = pTrap._downTarget[1].transform;
		}
		else if (num == 2)
		{
			this._rightLightningBolt[0].target = pTrap._leftTarget[0].transform;
			this._rightLightningBolt[1].target = pTrap._leftTarget[1].transform;
		}
		// The three keys hold the on time, the off time and the initial delay. The dictionary
		// indexer throws if any key is absent, while values that do not parse become 0.
		string[] array = this.determineKeysByDir(num);
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		if (!float.TryParse(this._initData[array[0]], out num2))
		{
			num2 = 0f;
		}
		if (!float.TryParse(this._initData[array[1]], out num3))
		{
			num3 = 0f;
		}
		if (!float.TryParse(this._initData[array[2]], out num4))
		{
			num4 = 0f;
		}
		this._trapInDir[num].onTime = num2;
		this._trapInDir[num].offTime = num3;
		this._trapInDir[num].initDelay = num4;
		// Backdating lastOffTime makes the off phase end after exactly the initial delay. At time
		// 10 with offTime 2 and delay 3, lastOffTime is 11 and the beam turns on at 13.
		this._trapInDir[num].lastOffTime = Time.time - this._trapInDir[num].offTime + num4;
		this._trapInDir[num].lastOnTime = Time.time;
		// With no delay the beam starts on at once, and its on phase runs for onTime from now.
		if (num4 <= 0f)
		{
			this._trapInDir[num].state = true;
			if (num == 1)
			{
				this._upLightningBolt[0].tunrOnOff(true);
				this._upLightningBolt[1].tunrOnOff(true);
			}
			else if (num == 2)
			{
				this._rightLightningBolt[0].tunrOnOff(true);
				this._rightLightningBolt[1].tunrOnOff(true);
			}
		}
	}

	/// <summary>
	/// Maps a direction to its three settings keys: 0 uses 01 to 03, 1 uses 04 to 06, 2 uses 07 to
	/// 09, and any other value uses 10 to 12.
	/// </summary>
	private string[] determineKeysByDir(int pDir)
	{
		string[] array = new string[3];
		if (pDir == 0)
		{
			array[0] = "simple_element_additional_parameter_01";
			array[1] = "simple_element_additional_parameter_02";
			array[2] = "simple_element_additional_parameter_03";
		}
		else if (pDir == 1)
		{
			array[0] = "simple_element_additional_parameter_04";
			array[1] = "simple_element_additional_parameter_05";
			array[2] = "simple_element_additional_parameter_06";
		}
		else if (pDir == 2)
		{
			array[0] = "simple_element_additional_parameter_07";
			array[1] = "simple_element_additional_parameter_08";
			array[2] = "simple_element_additional_parameter_09";
		}
		else
		{
			array[0] = "simple_element_additional_parameter_10";
			array[1] = "simple_element_additional_parameter_11";
			array[2] = "simple_element_additional_parameter_12";
		}
		return array;
	}

	/// <summary>
	/// The same row is tested first, so another post in the same cell counts as right. With this
	/// post at (2,3), a post at (5,3) gives 2 and a post at (2,1) gives 3.
	/// </summary>
	private int determineDir(TrapControl pTrap)
	{
		int num = Mathf.RoundToInt(pTrap.transform.position.x);
		int num2 = Mathf.RoundToInt(pTrap.transform.position.z);
		int num3 = Mathf.RoundToInt(base.transform.position.x);
		int num4 = Mathf.RoundToInt(base.transform.position.z);
		if (num2 == num4)
		{
			return (num >= num3) ? 2 : 0;
		}
		if (num == num3)
		{
			return (num2 >= num4) ? 1 : 3;
		}
		return -1;
	}

	private int determineDir(int pX, int pY)
	{
		int num = pX;
		int num2 = pY;
		int x = this._myPos.x;
		int y = this._myPos.y;
		MonoBehaviour.print(x + " : " + y);
		if (num2 == y)
		{
			return (num >= x) ? 2 : 0;
		}
		if (num == x)
		{
			return (num2 >= y) ? 1 : 3;
		}
		return -1;
	}

	/// <summary>
	/// Tests only the cells strictly between this post and the neighbour: i runs from 1 to painArea
	/// - 1, so painArea 4 tests +1, +2 and +3. Up is checked before right, and the method returns
	/// at the first hit, so the player is damaged at most once per post per frame.
	/// </summary>
	private void hitItemsInRange()
	{
		if (this._trapNeighboards[1] && this._trapInDir[1].state)
		{
			int painArea = this._trapInDir[1].painArea;
			GameObject pObjectOnPath = null;
			for (int i = 1; i < painArea; i++)
			{
				pObjectOnPath = this._groundLevel.getGameObject(this._myPos.x, this._myPos.y + i);
				// The player is recognised by object name, and the god-mode revive cheat turns the
				// hit off.
				if (!(pObjectOnPath == null) && pObjectOnPath.name == "Player" && !GameGlobalVariables.Cheats.GOD_MODE_REVIVE)
				{
					this.sendInfoAboutHitToObject(pObjectOnPath);
					this._playerIsInRange = true;
					return;
				}
			}
		}
		if (this._trapNeighboards[2] && this._trapInDir[2].state)
		{
			int painArea2 = this._trapInDir[2].painArea;
			GameObject pObjectOnPath2 = null;
			for (int i = 1; i < painArea2; i++)
			{
				pObjectOnPath2 = this._groundLevel.getGameObject(this._myPos.x + i, this._myPos.y);
				if (!(pObjectOnPath2 == null) && pObjectOnPath2.name == "Player" && !GameGlobalVariables.Cheats.GOD_MODE_REVIVE)
				{
					this.sendInfoAboutHitToObject(pObjectOnPath2);
					this._playerIsInRange = true;
					return;
				}
			}
		}
		this._playerIsInRange = false;
	}

	private void sendInfoAboutHitToObject(GameObject pObjectOnPath)
	{
		if (pObjectOnPath.name == "Player")
		{
			SoundControl.getInstance().playSound("soundHitByLaserTrap", false);
			this._bulletMaker.lockFloatingHp(true);
			// Damage is a per-second rate scaled by frame time, so one second in the beam costs
			// TRAP_DAMAGE at any frame rate.
			JSCallControl.statistics.damage_beamtraps += GamePlay.GameElements.TRAP_DAMAGE * Time.deltaTime;
			// When TakeDamage returns true, the beam-trap death counter is incremented.
			if (GameGlobalVariables.LevelStats.TakeDamage(GamePlay.GameElements.TRAP_DAMAGE * Time.deltaTime, false, false, false))
			{
				JSCallControl.statistics.death_beam_trap++;
			}
			this._bulletMaker.lockFloatingHp(false);
			this._playerIsInRange = true;
		}
	}

	/// <summary>
	/// TrapStruct is a class, so state changes made here persist in _trapInDir. An on or off time
	/// of 0 or less stops the cycle in that phase. With onTime 2, offTime 3 and the beam on at 10:
	/// warning at 11, off at 12, warning at 14, on at 15.
	/// </summary>
	private void adjustTrap(TrapControl.TrapStruct pTrapDir, int pDir)
	{
		if (this._trapNeighboards[pDir] == null)
		{
			return;
		}
		if (pTrapDir.state)
		{
			if (pTrapDir.onTime <= 0f)
			{
				return;
			}
			// Plays once per phase in the last second, when the shared warning flag is armed.
			if (this._playWarnSound && pTrapDir.lastOnTime + pTrapDir.onTime - 1f <= Time.time)
			{
				this._soundControl.playSound("MovableTrapWarn", -1, false, false, false, false, false);
				this._playWarnSound = false;
			}
			if (pTrapDir.lastOnTime + pTrapDir.onTime <= Time.time)
			{
				pTrapDir.state = false;
				pTrapDir.lastOffTime = Time.time;
				this._upLeftEnable[pDir] = false;
				this._playWarnSound = true;
				this._soundControl.stopSound("MovableTrapBeamLoop");
				// The index restarts at 0 on each switch, so the four new loading effects
				// overwrite slots 0 to 3. Their particle energy is set to offTime, which marks how
				// long the beam stays off.
				int num = 0;
				if (pDir == 1)
				{
					this._fxLoaderObject = GameObjectFactory.getGameObject(PrefabEnum.TRAP_LOADING, true, new Vector3?(this._upLightningBolt[0].transform.position), new Quaternion?(base.transform.rotation), new float?(pTrapDir.offTime), null);
					this._fxLoaderObject.particleEmitter.maxEnergy = pTrapDir.offTime;
					this._fxLoaderObject.particleEmitter.minEnergy = pTrapDir.offTime;
					this._fxLoaderEffects[num++] = this._fxLoaderObject;
					this._fxLoaderObject = GameObjectFactory.getGameObject(PrefabEnum.TRAP_LOADING, true, new Vector3?(this._upLightningBolt[1].transform.position), new Quaternion?(base.transform.rotation), new float?(pTrapDir.offTime), null);
					this._fxLoaderObject.particleEmitter.maxEnergy = pTrapDir.offTime;
					this._fxLoaderObject.particleEmitter.minEnergy = pTrapDir.offTime;
					this._fxLoaderEffects[num++] = this._fxLoaderObject;
					this._fxLoaderObject = GameObjectFactory.getGameObject(PrefabEnum.TRAP_LOADING, true, new Vector3?(this._upLightningBolt[0].transform.position), new Quaternion?(base.transform.rotation), new float?(pTrapDir.offTime), null);
					this._fxLoaderObject.particleEmitter.maxEnergy = pTrapDir.offTime;
					this._fxLoaderObject.particleEmitter.minEnergy = pTrapDir.offTime;
					this._fxLoaderEffects[num++] = this._fxLoaderObject;
					this._fxLoaderObject = GameObjectFactory.getGameObject(PrefabEnum.TRAP_LOADING, true, new Vector3?(this._upLightningBolt[1].transform.position), new Quaternion?(base.transform.rotation), new float?(pTrapDir.offTime), null);
					this._fxLoaderObject.particleEmitter.maxEnergy = pTrapDir.offTime;
					this._fxLoaderObject.particleEmitter.minEnergy = pTrapDir.offTime;
					this._fxLoaderEffects[num++] = this._fxLoaderObject;
					this._upLightningBolt[0].TurnOnOffFade(false, pTrapDir.onTime);
					this._upLightningBolt[1].TurnOnOffFade(false, pTrapDir.onTime);
				}
				else
				{
					this._fxLoaderObject = GameObjectFactory.getGameObject(PrefabEnum.TRAP_LOADING, true, new Vector3?(this._rightLightningBolt[0].transform.position), new Quaternion?(base.transform.rotation), new float?(pTrapDir.offTime), null);
					this._fxLoaderObject.particleEmitter.maxEnergy = pTrapDir.offTime;
					this._fxLoaderObject.particleEmitter.minEnergy = pTrapDir.offTime;
					this._fxLoaderEffects[num++] = this._fxLoaderObject;
					this._fxLoaderObject = GameObjectFactory.getGameObject(PrefabEnum.TRAP_LOADING, true, new Vector3?(this._rightLightningBolt[1].transform.position), new Quaternion?(base.transform.rotation), new float?(pTrapDir.offTime), null);
					this._fxLoaderObject.particleEmitter.maxEnergy = pTrapDir.offTime;
					this._fxLoaderObject.particleEmitter.minEnergy = pTrapDir.offTime;
					this._fxLoaderEffects[num++] = this._fxLoaderObject;
					this._fxLoaderObject = GameObjectFactory.getGameObject(PrefabEnum.TRAP_LOADING, true, new Vector3?(this._rightLightningBolt[0].transform.position), new Quaternion?(base.transform.rotation), new float?(pTrapDir.offTime), null);
					this._fxLoaderObject.particleEmitter.maxEnergy = pTrapDir.offTime;
					this._fxLoaderObject.particleEmitter.minEnergy = pTrapDir.offTime;
					this._fxLoaderEffects[num++] = this._fxLoaderObject;
					this._fxLoaderObject = GameObjectFactory.getGameObject(PrefabEnum.TRAP_LOADING, true, new Vector3?(this._rightLightningBolt[1].transform.position), new Quaternion?(base.transform.rotation), new float?(pTrapDir.offTime), null);
					this._fxLoaderObject.particleEmitter.maxEnergy = pTrapDir.offTime;
					this._fxLoaderObject.particleEmitter.minEnergy = pTrapDir.offTime;
					this._fxLoaderEffects[num++] = this._fxLoaderObject;
					this._rightLightningBolt[0].TurnOnOffFade(false, pTrapDir.onTime);
					this._rightLightningBolt[1].TurnOnOffFade(false, pTrapDir.onTime);
				}
			}
		}
		else
		{
			if (pTrapDir.offTime <= 0f)
			{
				return;
			}
			if (this._playWarnSound && pTrapDir.lastOffTime + pTrapDir.offTime - 1f <= Time.time)
			{
				this._soundControl.playSound("MovableTrapWarn", -1, false, false, false, false, false);
				this._playWarnSound = false;
			}
			if (pTrapDir.lastOffTime + pTrapDir.offTime <= Time.time)
			{
				this._playWarnSound = true;
				this._soundControl.playSound("MovableTrapBeamLoop", 0, true, false, false, false, false);
				pTrapDir.state = true;
				pTrapDir.lastOnTime = Time.time;
				this._upLeftEnable[pDir] = true;
				if (pDir == 1)
				{
					this._upLightningBolt[0].TurnOnOffFade(true, pTrapDir.onTime);
					this._upLightningBolt[1].TurnOnOffFade(true, pTrapDir.onTime);
				}
				else
				{
					this._rightLightningBolt[0].TurnOnOffFade(true, pTrapDir.onTime);
					this._rightLightningBolt[1].TurnOnOffFade(true, pTrapDir.onTime);
				}
			}
		}
	}

	/// <summary>
	/// Draws two red debug lines, at heights 0.2 and 0.6, from a point 0.3 off this post toward
	/// each up or right neighbour whose beam is on.
	/// </summary>
	private void showVisualFDebugEffect()
	{
		if (this._upLeftEnable == null)
		{
			return;
		}
		Vector3 vector = new Vector3(0f, 0f, 0.3f);
		Vector3 vector2 = new Vector3(0.3f, 0f, 0f);
		Vector3 a = new Vector3(0f, 0.2f, 0f);
		Vector3 a2 = new Vector3(0f, 0.6f, 0f);
		if (this._upLeftEnable[1])
		{
			Debug.DrawLine(base.transform.position + vector + a, this._trapNeighboards[1].transform.position - vector + a, Color.red);
			Debug.DrawLine(base.transform.position + vector + a2, this._trapNeighboards[1].transform.position - vector + a2, Color.red);
		}
		if (this._upLeftEnable[2])
		{
			Debug.DrawLine(base.transform.position + vector2 + a, this._trapNeighboards[2].transform.position - vector2 + a, Color.red);
			Debug.DrawLine(base.transform.position + vector2 + a2, this._trapNeighboards[2].transform.position - vector2 + a2, Color.red);
		}
	}

	/// <summary>
	/// Disables the particle emitters of the stored loading effects while paused and re-enables
	/// them on resume; empty slots are skipped.
	/// </summary>
	private void pauseEmitter(bool pPause)
	{
		for (int i = 0; i < this._fxLoaderEffects.Length; i++)
		{
			if (this._fxLoaderEffects[i] != null)
			{
				this._fxLoaderEffects[i].particleEmitter.enabled = !pPause;
			}
		}
	}

	private void Update()
	{
		// Nothing runs until initTraps has created the per-direction state.
		if (this._trapInDir == null)
		{
			return;
		}
		// While paused, both timestamps of the cycling directions move forward by the frame time,
		// so paused time does not count toward any phase.
		if (this._pauseLock)
		{
			if (this._trapInDir[1] != null)
			{
				this._trapInDir[1].lastOnTime += Time.deltaTime;
				this._trapInDir[1].lastOffTime += Time.deltaTime;
			}
			if (this._trapInDir[2] != null)
			{
				this._trapInDir[2].lastOnTime += Time.deltaTime;
				this._trapInDir[2].lastOffTime += Time.deltaTime;
			}
			return;
		}
		// Keeps the previous frame's result so a change can be detected after the new hit test.
		bool playerIsInRange = this._playerIsInRange;
		this.adjustTrap(this._trapInDir[1], 1);
		this.adjustTrap(this._trapInDir[2], 2);
		if (!this._pauseLock)
		{
			this.hitItemsInRange();
			// Energy info is shown when the player has just left the beams, or when the player was
			// in range on the previous frame and energy rounds to 0.
			if ((playerIsInRange && !this._playerIsInRange) || (playerIsInRange && Mathf.RoundToInt(GameGlobalVariables.LevelStats.ENERGY) == 0))
			{
				this._bulletMaker.checkAndShowEnergyInfo(true, false);
			}
		}
	}

	private void OnDestroy()
	{
		this._soundControl.Clean();
		this._soundControl = null;
	}

	/// <summary>
	/// Timing state of one direction: on time, off time and initial delay in seconds, painArea as
	/// the cell distance to the neighbour, the times of the last switch on and off, and state,
	/// which is true while the beam is on.
	/// </summary>
	private class TrapStruct
	{
		public float onTime;
		public float offTime;
		public float initDelay;
		public int painArea;
		public float lastOnTime;
		public float lastOffTime;
		public bool state;
	}

	private struct Int2
	{
		public int x;
		public int y;
	}
}
