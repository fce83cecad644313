/*
 * Sets up a ground trigger: standing on or leaving its cell turns its GroundTrigerControl on or
 * off. initScripts rewrites the ref_id and door_trigger_pos entries in a copy of the data,
 * registers the trigger area and subscribes to the map-loaded event. The event handler then parses
 * door_trigger_pos into groups of numbers. It hands them to a GroundTrigerControl or an
 * EnergyCollectorControl, chosen by the object's ID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <inheritdoc />
public class InteractiveGroundTrigger : IInteractiveObject
{
    private Dictionary<string, string> _initData;
    private bool _multilevelingEnabled;
    private GroundTrigerControl _triggerControl;

    /// <inheritdoc />
    public InteractiveGroundTrigger(int pId, int pType, int pRotation, GameObject pGameObject) : base(pId, pType, pRotation, pGameObject)
    {
        _astarInternaltype = AStarInternalType.TRIGGER_GROUND;

        registerSpecificProjectileImpactBehaviour(new WindDestroyImmedietlyImpactProjectBehaviour(pGameObject), ProjectileImpactBehaviourType.WIND);

        _triggerControl = pGameObject.GetComponent<GroundTrigerControl>();

        // Only objects that have a GroundTrigerControl are unregistered, one frame later.
        if (_triggerControl != null)
        {
            FTimer.createNextFrameTimer(unRegister);
        }
    }

    /// <inheritdoc />
    public override void triggerActionOnLeaveField()
    {
        _triggerControl.turnOnOffTrigger(false);
    }

    /// <inheritdoc />
    public override void triggerActionOnStandOnField()
    {
        _triggerControl.turnOnOffTrigger(true);
    }

    /// <inheritdoc />
    public override void initScripts(Dictionary<string, string> pData, Int3 pPos, bool pMultilevelingEnabled)
    {
        string refId = "0";

        if (pData.ContainsKey("ref_id"))
        {
            // Works on a copy so the changes below leave the caller's dictionary untouched.
            pData = new Dictionary<string, string>(pData);
            refId = pData["ref_id"];

            if (refId.Contains("s")) //====="s"  calls an activator, so trim the "s";
            {
                // Substring(1) drops the first character, e.g. "s12" becomes "12".
                pData["ref_id"] = refId.Substring(1);
            }
            else
            {
                // Without "s", the ref id is put in front as the first door position entry, e.g.
                // ref_id "5" and "3|4" give "5|3|4", and ref_id becomes "0".
                pData["door_trigger_pos"] = refId + "|" + pData["door_trigger_pos"];
                pData["ref_id"] = "0";
            }
        }

        // The trigger area is the first taken-area cell, using its x and z.
        Int2 offsetToOriginPos = new Int2(getCachedTakenArea()[0].x, getCachedTakenArea()[0].z);

        if (_triggerControl != null)
        {
            _groundLevel.addInteractiveObjectToTriggeringArea(this, new Int2[] { offsetToOriginPos }, -16385);
        }

        _multilevelingEnabled = pMultilevelingEnabled;

        var go = getGameObject();
        var iD = int.Parse(pData["ID"]);

        if (System.Array.IndexOf(PropertiesController.IDS_TRIGGER_GROUNDS_ONLY_FOR_LAYERS, iD) != -1)
        {
            LevelGridControl.addGlowEffect(go);
        }

        _initData = pData;

        // Door targets are parsed in initAfterLoadingAllInteractiveObjects once this event fires.
        LevelGridControl.getInstance().addEventListener("interactive_objects_added_to_map_event", initAfterLoadingAllInteractiveObjects);
    }

    /// <summary>
    /// Here we init after loading the map, because in some situation the object is loaded before the Object which will be referenced.
    /// </summary>
    private void initAfterLoadingAllInteractiveObjects(CustomEvent e)
    {
        // Unsubscribes first so the parsing runs only once.
        LevelGridControl.getInstance().removeEventListener("interactive_objects_added_to_map_event", initAfterLoadingAllInteractiveObjects);

        int refId1 = -1;
        int refId2 = -1;

        var go = getGameObject();
        string[] data = _initData["door_trigger_pos"].Split(new[] { '|' });


        if (data.Length == 0)
        {
            return;
        }

        var propertie = new List<int[]>();

        // Each group is a ref id, a second value and, with multileveling, a third. For example,
        // "5|3|4" gives [5, 3, 0] with step 2, with the lone "4" dropped as an incomplete group.
        // With step 3 it gives [5, 3, 4].
        int step = _multilevelingEnabled ? 3 : 2;

        for (int i = 0; i < data.Length; i += step)
        {
            // An empty first entry skips the whole group.
            if (data[i].Length == 0)
            {
                continue;
            }

            if ((i + step - 1) >= data.Length)
            {
                break;
            }

            refId1 = int.Parse(data[i]);

            // A first value of -1 ends the list, and later groups are ignored.
            if (refId1 == -1)
            {
                break;
            }

            refId2 = int.Parse(data[i + 1]);

            propertie.Add(new int[] { refId1, refId2, _multilevelingEnabled ? int.Parse(data[i + 2]) : 0 });
        }

        int[][] pos = propertie.ToArray();

        // The target component is picked by which ID list contains the object's ID; if neither
        // list does, nothing is set.
        if (System.Array.IndexOf(PropertiesController.IDS_TRIGGER_GROUNDS_ONLY_FOR_LAYERS, int.Parse(_initData["ID"])) != -1)
        {
            go.GetComponent<GroundTrigerControl>().setTheTargetDoor(pos);
        }
        else if (System.Array.IndexOf(PropertiesController.IDS_ENERGY_COLLECTORS_ONLY_FOR_LAYERS, int.Parse(_initData["ID"])) != -1)
        {
            go.GetComponent<EnergyCollectorControl>().setTheTargetDoor(pos);
        }
    }
}
