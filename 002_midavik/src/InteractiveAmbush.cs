using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a pooled list of enemy robots, one at a time, once the player enters the ambush area or a
/// script triggers it; it fires at most once per level.
/// </summary>
public class InteractiveAmbush : IInteractiveObject
{
    /// <summary>
    /// One entry per robot to spawn, with hybrid ids repeated by quantity, so its length is the
    /// total robot count.
    /// </summary>
    private int[] _ambushHybrids;
    private FTimer _respawnTimer;
    private LevelGridControl _levelGridControl;
    private int _respawnCounter;
    private bool _alreadyActivated;
    private Int3 _respawnPosition;
    private FTimer _FDebugTimer;
    private Int2[] _waypoints;
    private Int2[] _ambushArea;
    private Int2[] _respawnArea;
    private int _dir;
    private Dictionary<int, FPool<GameObject>> _robotsPool;

    /// <summary>
    /// Frame of the last spawn, used to keep at least three frames between spawns.
    /// </summary>
    private int _lastRespawnFrame;

    /*
	 * POOLING WITH OTHERS FUNCTIONS IS SOMETHING TRICKY. PLEASE BE AWARE OF ME
	 */

    public InteractiveAmbush(int pId, int pType, int pRotation, GameObject pGameObject,
        Dictionary<string, string> pEncodedData)
        : base(pId, pType, pRotation, pGameObject)
    {
        // One pool per distinct hybrid id, filled up front so spawning never has to instantiate.
        _robotsPool = new Dictionary<int, FPool<GameObject>>();

        _ambushArea = parseAmbushArea(pEncodedData["ambush_area"]);
        _respawnPosition = new Int3(
            int.Parse(pEncodedData["pos_x"]),
            int.Parse(pEncodedData["pos_y"]),
            int.Parse(pEncodedData["pos_z"]));

        // Waypoints must be parsed before the direction is set, since the direction is read from
        // the second waypoint.
        _waypoints = InteractiveEnemy.parseWaypoints(pEncodedData["Way"]);

        _alreadyActivated = false;
        _levelGridControl = LevelGridControl.getInstance();
        _ambushHybrids = parseHybrids(pEncodedData["ambush_hybrids"], true);
        // Needs _ambushHybrids and _levelGridControl set first; every robot is created here,
        // hidden, before the map is filled.
        createPoolerWithHybrids();

        setDirectionAccordingToFirstWaypoint();

        //if there is no definition of ambush_area_respawn it shoud be in one tile
        if (pEncodedData.ContainsKey("ambush_area_respawn"))
        {
            setRespawnArea(parseAmbushArea(pEncodedData["ambush_area_respawn"]));
        }
        else
        {
            // Without an explicit respawn area, robots spawn only on the ambush's own tile.
            setRespawnArea(new Int2[] { new Int2(_respawnPosition.x, _respawnPosition.z) });
        }

        /*
		 * Because of its design, on each level It need to be created a little before map initialization
		 * but ofter GameObjects are added to gameControlGrid because they are free then:
		 */

        _levelGridControl.addEventListener("interactive_objects_added_to_map_event",freeInitPosition);

        // The count covers all robots, including those whose prefab failed to load and which were
        // never pooled.
        Main.getInstance().addRobotsRespawnedDuringGame(_ambushHybrids.Length);

        assingRefId(pEncodedData);
    }

    private void createPoolerWithHybrids()
    {
        GameObject lNewRobot = null;
        GameObject lPrefab = null;
        for (int i = 0; i < _ambushHybrids.Length; i++)
        {
            // Duplicate ids share one pool; each pool's capacity is the total robot count, which
            // is enough for any single id.
            if (!_robotsPool.ContainsKey(_ambushHybrids[i]))
            {
                _robotsPool.Add(
                    _ambushHybrids[i], new FPool<GameObject>
                        (onEmptyRobotsPooler, onHideRobotsPooler, _ambushHybrids.Length)
                );
            }
            lPrefab = ExternalAssetRepository.getPrefab(_ambushHybrids[i]);
            if (lPrefab == null)
            {
                Debug.LogError("createPoolerOnHybrids lPrefab is null! ");
                // A missing prefab leaves that id without a pooled robot, so a later spawn of it
                // gets whatever the empty pool callback returns (null here).
                continue;
            }

            //createObject provides assignment to the LevelGridControl buffer
            lNewRobot =
                _levelGridControl.createObject(_ambushHybrids[i], 0, 0, 0, 0, false, null, true, null);

            // Sound control is started while the robot is still active, before it is hidden.
            lNewRobot.GetComponent<RobotSoundControl>().customStart();
            lNewRobot.SetActive(false);
            _robotsPool[_ambushHybrids[i]].addElement(lNewRobot);
        }
    }

    private GameObject onEmptyRobotsPooler()
    {
        //THIS SHOULD'T BE CALLED
	Debug.LogException(new ArgumentException("onEmptyRobotsPooler <- it cant be called, if you see it, it means that robots pre-instantiating is not working properly in InteractiveAmbush"));

	return null;        
    }

    private void onHideRobotsPooler(GameObject pRobot)
    {
        //no actions is needed
    }

    /// <summary>
    /// Rotation must be calculated for first way point only
    /// </summary>
    private void setDirectionAccordingToFirstWaypoint()
    {
        // With fewer than two waypoints _dir stays 0.
        if (_waypoints.Length < 2)
        {
            return;
        }
        Int2 lTargetInt2 = _waypoints[1];
        float lAngle1 = FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(
            _gameObject.transform.position,
            new Vector3(lTargetInt2.x, 0, lTargetInt2.y),
            true);
        // Turns the look-at angle into a quarter-turn index 0 to 3; for example 90 degrees becomes
        // (360 - 90 + 90) / 90 = 4, and 4 % 4 = 0.
        lAngle1 = 360f - lAngle1;
        lAngle1 += 90f;
        lAngle1 /= 90f;

        _dir = Mathf.RoundToInt(lAngle1) % 4;
    }


    /// <summary>
    /// This func set area in which robots will be trying to respawn
    /// </summary>
    /// <param name="pRespawnArea"></param>
    private void setRespawnArea(Int2[] pRespawnArea)
    {
        _respawnArea = pRespawnArea;
    }


    /// <summary>
    /// Simply parsing data comming from the editor.
    /// </summary>
    private Int2[] parseAmbushArea(string pEncodedArea)
    {
        //">" is delim for vertices
        string[] lEncodedAreas = pEncodedArea.Split(new string[] { ">" }, StringSplitOptions.RemoveEmptyEntries);
        //"." is delim for (x,y)
        string[] lEncodedPair = null;
        List<Int2> lDecodedInt2s = new List<Int2>();
        Int2 lDecodedInt2;
        // Pairs look like "x.y" split by ">"; parsing stops at the first pair missing a
        // coordinate, and (0,0) pairs are dropped, so tile (0,0) can never be part of an area.
        foreach (string evolto in lEncodedAreas)
        {
            lEncodedPair = evolto.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            if (lEncodedPair.Length < 2)
            { //quite for opt
                break;
            }
            lDecodedInt2 = new Int2(int.Parse(lEncodedPair[0]), int.Parse(lEncodedPair[1]));
            if (lDecodedInt2.x == 0 && lDecodedInt2.y == 0)
            {
                continue;
            }
            lDecodedInt2s.Add(lDecodedInt2);
        }
        return lDecodedInt2s.ToArray();
    }


    /// <summary>
    /// Entries look like "id.quantity" split by "&gt;"; for example "5.2&gt;7.1" gives [5, 5, 7]. A
    /// quantity of zero or below adds nothing, and parsing stops at the first short entry. The flag
    /// parameter is never read.
    /// </summary>
    public static int[] parseHybrids(string pEncodedHybrids, bool pTakeInAccountMultiValues = false)
    {
        //">" is delim for vertices
        string[] lEncHybridsDesc = pEncodedHybrids.Split(new string[] { ">" }, StringSplitOptions.RemoveEmptyEntries);
        //"." is delim for (x,y)
        string[] ldataparr = null;
        int lHybridId = -1;
        int lQuantity = 0;
        List<int> lDecodedHybrids = new List<int>();
        foreach (string lEncHybridDesc in lEncHybridsDesc)
        {
            ldataparr = lEncHybridDesc.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            if (ldataparr.Length < 2)
            { //quite for opt
                break;
            }
            lHybridId = int.Parse(ldataparr[0]);
            lQuantity = int.Parse(ldataparr[1]);
            for (int j = 0; j < lQuantity; j++)
            {
                lDecodedHybrids.Add(lHybridId);
            }
        }
        return lDecodedHybrids.ToArray();
    }

    /// <summary>
    /// Returns the first free tile of the respawn area in array order, or the spawn position when
    /// all are taken, which the caller then checks for being taken too.
    /// </summary>
    private Int2 findEmptyRespawnPoint()
    {
        GroundLevel groundLevel = _levelGridControl.getGroundLevel(_respawnPosition.y);
        for (int f = 0; f < _respawnArea.Length; f++)
        {
            if (groundLevel.getInteractiveObject(_respawnArea[f].x, _respawnArea[f].y) == null)
            {
                return _respawnArea[f];
            }
        }

        //this is not supposed to happen, but if robots covered area by themselfs
        return new Int2(_respawnPosition.x, _respawnPosition.z);
    }

    /// <summary>
    /// Runs every frame on the update timer until every robot has spawned.
    /// </summary>
    private void trackAndRespawnHybrids()
    {
        //check if someone else got allready out..
        if (_ambushHybrids.Length <= _respawnCounter)
        {
            closeRespawn();
            return;
        }

        // Abs also covers a frame counter that is lower than the stored frame.
        if (Mathf.Abs(Time.frameCount - _lastRespawnFrame) < 3)
        {
            return;
        }
        _lastRespawnFrame = Time.frameCount;

        GroundLevel lCurrentGroundLevel = _levelGridControl.getGroundLevel(_respawnPosition.y);
        int lNextRespawnedHybrid = _ambushHybrids[_respawnCounter];
        Int2 emptyRespawnPoint = findEmptyRespawnPoint();
        // Only the fallback spawn position can be taken here; the spawn is put off to a later
        // frame instead of stacking robots on one tile.
        if (lCurrentGroundLevel.getInteractiveObject(emptyRespawnPoint.x, emptyRespawnPoint.y) != null)
        {
            //wait until will be free
            return;
        }

        // Incremented before spawning, so the first robot sees 1 and becomes the patrol leader.
        _respawnCounter++;

        GameObject lNewRobot = _levelGridControl.createObject(
            lNextRespawnedHybrid,
            emptyRespawnPoint.x,
            emptyRespawnPoint.y,
            _respawnPosition.y,
            _dir,
            false,
            null,
            true,
            _robotsPool[lNextRespawnedHybrid].getElement()
        );

        // Marks the tile as taken at once, so the next spawn's free-tile search skips it.
        lCurrentGroundLevel.fillInteractiveObject(emptyRespawnPoint.x, emptyRespawnPoint.y, lNewRobot);
        lCurrentGroundLevel.fillLevelGrid(emptyRespawnPoint.x, emptyRespawnPoint.y, lNextRespawnedHybrid);

        lNewRobot.SetActive(true);

        int lPatrolGroupId = -1;
        IRobotControl lRobotIControl = lNewRobot.GetComponent<IRobotControl>();
        lRobotIControl.patrolGroupId = lPatrolGroupId;
        lRobotIControl.initPatrolInfo();

        InteractiveEnemy lNewRobotScripts =
            ((InteractiveEnemy)lNewRobot.GetComponent<MBInteractiveObject>().interactiveObject);
        bool lIsLeader = (_respawnCounter == 1) ? true : false;
        lNewRobotScripts.initInternalScripts(lNextRespawnedHybrid, _dir, lIsLeader, _waypoints,
            new Int3(emptyRespawnPoint.x, emptyRespawnPoint.y, _respawnPosition.y), true);
        lRobotIControl.playerInView = true;
        // The negated name is kept as it stands; false marks this robot as spawned from an ambush.
        lRobotIControl.isntRespawnedFromAmbush = false;
        RobotControl lRobotControl = lNewRobot.GetComponent<RobotControl>();
        if (lRobotControl != null)
        {
            lRobotControl.myUpdateAfterBrifing = true;
        }
        else
        {
            //this is FlyingRobot
            //do nothing, we need to wait till the robot is on the ground in "updateRealTime" to start moving
        }
    }

    //method to call when _ambushHybrids.Length === _respawnCounter
    private void closeRespawn()
    {
        if (_respawnTimer != null)
        {
            // Destroying the timer stops further calls, but _respawnTimer stays non-null, so
            // ambushActivate cannot restart the spawning.
            FTimer.destroyTimer(ref _respawnTimer);
        }
    }

    /// <summary>
    /// We can clean init position because gameControlGrid will overwrite its own states in "fillInteractiveObject".
    /// </summary>
    /// <param name="e"></param>
    public void freeInitPosition(CustomEvent e)
    {
        // FAQ: why exists e argument but there is no using of this parameter
        // Because of engine contract - each EventFunc must have exact one CustomEvent parameter

        if (e != null)
        {
            // Listens for one event only; a direct call with null keeps the listener in place.
            _levelGridControl.removeEventListener("interactive_objects_added_to_map_event",freeInitPosition);
        }

        GroundLevel groundLevel = _levelGridControl.getGroundLevel(_respawnPosition.y);
        // Clears the ambush's own tile so it does not block movement or spawning.
        groundLevel.fillInteractiveObject(_respawnPosition.x, _respawnPosition.z, null);
        groundLevel.fillLevelGrid(_respawnPosition.x, _respawnPosition.z, 0);

        //adding trigger for folowing tiles
        groundLevel.addInteractiveObjectToTriggeringArea(this, _ambushArea, 256 /*254 + 2*/);
    }

    public override void triggerActionOnStandOnField()
    {
        ambushActivate();
    }

    public void ambushActivate()
    {
        // Both the stand-on trigger and the script triggers come here, and only the first call
        // counts.
        if (_alreadyActivated)
        {
            return;
        }
        _alreadyActivated = true;
        //  during the game respawn process should be started only once 
        if (_respawnTimer != null)
        {
            return;
        }
        // there is nothing to respawn
        if (_ambushHybrids.Length == 0)
        {
            return;
        }

        //respawn logic
        _respawnCounter = 0;
        _respawnTimer = FTimer.createUpdateTimer(trackAndRespawnHybrids);
    }

    public override void scriptableTriggerOnActivate()
    {
        ambushActivate();
    }

    public override void scriptableTriggerOnDeactivate()
    {
        // Deactivating a script trigger also starts the ambush.
        scriptableTriggerOnActivate();
    }
}
