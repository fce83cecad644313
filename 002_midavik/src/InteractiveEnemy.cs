/*
 * Sets up an enemy robot in two phases. The constructor puts the object on layer 14, marks it as
 * an A* enemy, subscribes to Main's show and hide collider events, registers with Main and
 * attaches projectile impact behaviours. Later, initScripts reads the level data and calls
 * initInternalScripts. That call tags the object and configures its patrol path and sound
 * components. InteractiveAmbush also calls it directly for each pooled robot it respawns. The
 * static parseWaypoints decodes the "Way" string for both callers.
 */
using System.Collections.Generic;
using UnityEngine;

// Description of InteractiveEnemy.
public class InteractiveEnemy : IInteractiveObject
{
    private ColliderFDebugger _FDebugCollider;

    public InteractiveEnemy(int pId, int pType, int pRotation, GameObject pGameObject, bool pAddAsEnemy = true,
        bool lOmitItAsEnemy = false)
        : base(pId, pType, pRotation, pGameObject)
    {
        pGameObject.layer = 14;

        _astarInternaltype = AStarInternalType.ENEMY;
        Main lMain = Main.getInstance();
        // The subscriptions are made before the early return below, so even objects that are not
        // treated as enemies react to the collider debug events.
        lMain.addEventListener("show_all_colliders", showAllColliders);
        lMain.addEventListener("hide_all_colliders", hideAllColliders);
        // In this case, only the earth impact behaviour is registered and the object is never
        // added to Main's enemy lists.
        if (lOmitItAsEnemy)
        {
            registerSpecificProjectileImpactBehaviour(new EarthRobotImpactProjectileBehaviour(pGameObject),
                ProjectileImpactBehaviourType.EARTH);
            return;
        }

        if (pAddAsEnemy)
        {
            lMain.addEnemyOnLevel(_gameObject);
        }
        else
        {
            // The alternative registration also receives the prefab id, which the full
            // registration above does not.
            lMain.addEnemyOnLevelOnlyInArrays(_gameObject, pId);
        }

        registerSpecificProjectileImpactBehaviour(new WaterRobotImpactProjectileBehaviour(pGameObject),
            ProjectileImpactBehaviourType.WATER);
        registerSpecificProjectileImpactBehaviour(new WindRobotImpactProjectileBehaviour(pGameObject),
            ProjectileImpactBehaviourType.WIND);
        registerSpecificProjectileImpactBehaviour(new EarthRobotImpactProjectileBehaviour(pGameObject),
            ProjectileImpactBehaviourType.EARTH);
    }

    /// <summary>
    /// Passes null because no event triggered the call; the static debug flag decides whether
    /// anything is shown.
    /// </summary>
    public void showColliders()
    {
        if (IRobotControl._FDebug_CAPSULE_COLLIDERS)
        {
            showAllColliders(null);
        }
    }

    private void showAllColliders(CustomEvent e)
    {
        // Only one ColliderFDebugger is ever attached. The hide handler cleans it up and clears
        // the field, so a later show attaches a fresh one.
        if (_FDebugCollider == null)
        {
            _FDebugCollider = _gameObject.AddComponent<ColliderFDebugger>();
            _FDebugCollider.SetFDebugCollider();
        }
    }

    private void hideAllColliders(CustomEvent e)
    {
        if (_FDebugCollider != null)
        {
            _FDebugCollider.clean();
            _FDebugCollider = null;
        }
    }

    /// <summary>
    /// Points are separated by '&gt;' and coordinates by ','. For example, "3,4&gt;5,6" gives
    /// [(3,4),(5,6)]. A string with no '&gt;' at all, such as "3,4", gives an empty array. Each
    /// segment must hold two integers, since empty segments are not removed before parsing.
    /// </summary>
    public static Int2[] parseWaypoints(string pWaypoints)
    {
        string[] lWaysEncoded = pWaypoints.Split(new char[] { '>' });
        string[] lDecodedPair;
        List<Int2> lWaysDecoded = new List<Int2>();
        if (lWaysEncoded.Length != 1)
        {
            for (int i = 0; i < lWaysEncoded.Length; i++)
            {
                lDecodedPair = lWaysEncoded[i].Split(new char[] { ',' });
                lWaysDecoded.Add(new Int2(int.Parse(lDecodedPair[0]), int.Parse(lDecodedPair[1])));
            }
        }
        return lWaysDecoded.ToArray();
    }


    /// <summary>
    /// Init of the internal state without a way to check if enemy is properly created after XML xport.
    /// </summary>
    public void initInternalScripts(int pId, int pRotation, bool pIsGroupLeader, Int2[] pWayPoints, Int3 pPos,
        bool pMultilevelingEnabled)
    {
        GameObject lObject = getGameObject();

        int ID = pId;
        lObject.tag = "Enemy";
        //Prepare robot logic
        bool isPatrolLeader = pIsGroupLeader;

        //if object is found, then roll the robotcontrol component
        RobotControl robotControl = lObject.GetComponent<RobotControl>();
        // A RobotControl component is added when absent, so every object that passes through here
        // carries one.
        if (robotControl == null)
        {
            robotControl = lObject.AddComponent<RobotControl>();
        }

        IRobotControl lRobotControl = lObject.GetComponent<IRobotControl>();
        // Uses Unity's object truth test, which is false when the component is missing. The path
        // is sized to the waypoint count first, then each node is written by index.
        if (lRobotControl)
        {
            lRobotControl.isPatrolLeader = isPatrolLeader;
            lRobotControl.initPatrolInfo();
            //send path to robotcontrol
            lRobotControl.initDynamicPath(pWayPoints.Length);
            for (int i = 0; i < pWayPoints.Length; i++)
            {
                lRobotControl.setDynamicPathNode(i, pWayPoints[i].x, pWayPoints[i].y);
            }
            //init robot sounds
            lRobotControl.initId();
            lRobotControl.setTheSettingsInRobotControl();
        }
        else
        {
            Debug.LogError("Missing IRobotControl component for object.name='" + lObject.name + "'.");
        }


        //if robot can react on wind destroy
        if (LevelGridControl.cheackIfMayReciveWindReact(ID))
        {
            Transform lSounds = lObject.transform.Find("Sounds");
            // The Sounds child is created only when none exists, so initialising the same object
            // again does not add a second one.
            if (lSounds == null)
            {
                GameObject obj = GameObjectFactory.InstantiateWithDebug(LevelGridControl.soundsPrefab, lObject.transform.position, lObject.transform.rotation) as GameObject;
                obj.name = "Sounds";
                obj.transform.parent = lObject.transform;
            }
        }
        //else do nothing and skip

        RobotSoundControl lSoundControl = lObject.GetComponent<RobotSoundControl>();
        if (lSoundControl)
        {
            lSoundControl.myID = ID;
            lSoundControl.customStart();
        }
        else
        {
            Debug.LogError("Missing RobotSoundControl component for object.name='" + lObject.name + "'.");
        }
    }

    /*
	 * only the below method is externally called,
	 * do not change its declaration
	 * */
    public override void initScripts(
        Dictionary<string, string> pData,
        Int3 pPos,
        bool pMultilevelingEnabled)
    {
        assingRefId(pData);

        int ID = int.Parse(pData["ID"]);
        int lRotation = int.Parse(pData["rotation"]);
        bool lPatrolLeader = false;
        if (pMultilevelingEnabled)
        {
            if (pData.ContainsKey("enemy_is_group_leader"))
            {
                // The leader flag is read only when multileveling is enabled and the key exists;
                // only the exact value "1" counts as true.
                lPatrolLeader = (pData["enemy_is_group_leader"] == "1");
            }
        }
        Int2[] lWaypoints = parseWaypoints(pData["Way"]);
        // An empty result, which includes a single unseparated point, is replaced by one waypoint
        // built from pPos.x and pPos.y. This ensures the robot still receives a path.
        if (lWaypoints.Length == 0)
        { //If enemy has no waypoints, then let put him on the map as he has NO waypoint inside him, so he affects the map.
            lWaypoints = new Int2[1] { new Int2(pPos.x, pPos.y) };
        }
        initInternalScripts(ID, lRotation, lPatrolLeader, lWaypoints, pPos, pMultilevelingEnabled);
    }

    /// <summary>
    /// Maps selected prefab ids to a vertical pivot offset. Ids not listed return Vector3.zero.
    /// </summary>
    private Vector3 GetFxPivot(int prefabID)
    {
        switch (prefabID)
        {
            case 19: return new Vector3(0f, 0.7f, 0f);
            case 637:
            case 638:
            case 639:
            case 679:
            case 681:
            case 85:
            case 499:
            case 990:
            case 1010:
            case 1014: return new Vector3(0f, 0.6f, 0f);
            case 640:
            case 946: return new Vector3(0f, 0.65f, 0f);
            case 945:
            case 938: return new Vector3(0f, 0.45f, 0f);
            default:
                {
                    return Vector3.zero;
                }
        }
    }
}
