/*
 * Wraps a lift. A static table keyed by object id gives the animation name, the child path to the
 * hook for other objects, and optional idle and up animation names, all passed into a LiftLogic.
 * The constructor decodes cell slot and activator positions from dot-separated strings. The
 * overridden trigger, scripting and impact methods all forward to LiftLogic.
 */
using UnityEngine;
using System.Collections.Generic;

/// <inheritdoc />
public class InteractiveLift : IInteractiveObject
{
    private LiftLogic _liftLogic;
    /// <summary>
    /// Shared by all lifts and built on the first construction. An id missing from it makes the
    /// dictionary lookup throw KeyNotFoundException.
    /// </summary>
    private static Dictionary<int, LiftData> _staticliftData;

    /// <inheritdoc />
    public InteractiveLift(int pId, int pType, int pRotation, GameObject pGameObject, bool pDefaultState, string pEncActivators, string pEncCellSlots, string pEncCellSlotActivators) :
                           base(pId, pType, pRotation, pGameObject)
    {
        if (_staticliftData == null)
        {
            initStaticLiftData();
        }

        // getAnimName and getHookForOtherObjects read the static table, so it has to exist before
        // this call.
        _liftLogic = new LiftLogic(pId, pType, pRotation, pGameObject, getAnimation(pId), getHookForOtherObjects(pId),
                                   this, getAnimName(pId), pDefaultState, pEncActivators);

        _liftLogic.setSpecificAnim(_staticliftData[pId]);
        _liftLogic.initCellSlotData(createInt3ArrayFromString(pEncCellSlots), createInt3ArrayFromString(pEncCellSlotActivators));
    }

    /// <inheritdoc />
    public override void initScripts(Dictionary<string, string> pData, Int3 pPos, bool pMultilevelingEnabled)
    {
        fillRefID(pData);
        assingRefId(pData);
    }

    /// <summary>
    /// Searches deep in to the Childs of an gameobject for a component
    /// </summary>
    public T getComponentInChild<T>(GameObject pGameObject, string[] pPath) where T : Component
    {
        // The path is walked one child name at a time from the object's transform. A missing step
        // returns null, and an empty path returns the component on the object itself.
        if (pGameObject == null)
        {
            return null;
        }

        Transform t = pGameObject.transform;

        for (int i = 0; i < pPath.Length; i++)
        {
            if (t.Find(pPath[i]) == null)
            {
                return null;
            }

            t = t.Find(pPath[i]);
        }

        return t.gameObject.GetComponent<T>();
    }

    private static void initStaticLiftData()
    {
        _staticliftData = new Dictionary<int, LiftData>();

        // Ids 943, 944, 1039 and 1078 leave the idle and up names empty through the default
        // arguments, while 1040 and 1079 give all six values.
        _staticliftData.Add(943, new LiftData
                            ("lift_1_interactive01",
                             new string[] { "wall_lift_1_interactive", "lift_1_interactive", "Bone010" },
                             new string[] { "wall_lift_1_interactive", "lift_1_interactive" }));

        _staticliftData.Add(944, new LiftData
                            ("lift_2",
                             new string[] { "lift_2_interactive", "Bone001", "Bone004", "Bone005", "Bone003" },
                             new string[] { "lift_2_interactive" }));

        _staticliftData.Add(1039, new LiftData
                            ("lift_1_interactive",
                             new string[] { "outlands_interactive", "lift_outlands_interactive", "Bone003" },
                             new string[] { "outlands_interactive", "lift_outlands_interactive" }));

        _staticliftData.Add(1078, new LiftData
                            ("lift_1_interactive",
                             new string[] { "outlands_interactive", "lift_outlands_interactive", "Bone003" },
                             new string[] { "outlands_interactive", "lift_outlands_interactive" }));

        _staticliftData.Add(1040, new LiftData
                            ("lift_2_interactive_down",
                             new string[] { "lift_2_outlands_Interactive", "lift_2_outlands_Interactive", "Bone009" },
                             new string[]{"lift_2_outlands_Interactive", "lift_2_outlands_Interactive"},
                             "lift_2_interactive_up_idle", "lift_2_interactive_down_idle2", "lift_2_interactive_up"));

        _staticliftData.Add(1079, new LiftData
                            ("lift_2_interactive_down",
                             new string[] { "lift_2_outlands_Interactive", "lift_2_outlands_Interactive", "Bone009" },
                             new string[]{"lift_2_outlands_Interactive", "lift_2_outlands_Interactive"},
                             "lift_2_interactive_up_idle", "lift_2_interactive_down_idle2", "lift_2_interactive_up"));
    }

    private string getAnimName(int pId)
    {
        return _staticliftData[pId].animName;
    }

    private Animation getAnimation(int pId)
    {
        // Returns the first Animation on the object or its children, whatever the id.
        return _gameObject.GetComponentInChildren<Animation>();
    }

    private Transform getHookForOtherObjects(int pId)
    {
        return getComponentInChild<Transform>(_gameObject, _staticliftData[pId].liftHook);
    }

    /// <summary>
    /// Splits on "." with empty entries dropped and reads consecutive triples, discarding a
    /// trailing incomplete triple. For example, "1.2.3.4.5" gives one Int3 (1, 2, 3) and "" gives
    /// an empty array. A non-numeric entry makes int.Parse throw.
    /// </summary>
    private Int3[] createInt3ArrayFromString(string pEncData)
    {
        var positions = new List<Int3>();
        string[] pos = pEncData.Split(new string[] { "." }, System.StringSplitOptions.RemoveEmptyEntries);
        Int3 p;

        for (int i = 0, l = pos.Length; i < l; i += 3)
        {
            if ((i + (2)) >= l)
            {
                break;
            }

            p = new Int3(int.Parse(pos[i]), int.Parse(pos[i + 1]), int.Parse(pos[i + 2]));

            positions.Add(p);
        }

        return positions.ToArray();
    }

    /// <inheritdoc />
    public override void triggerActionOnStandOnField()
    {
        _liftLogic.checkPlayerPos();
    }

    public void alignLiftingPlatformToLevel(int pYLevel)
    {
        // Passes true when the given level differs from the lift's own level, e.g. an activator on
        // level 2 and a lift on level 1.
        _liftLogic.lift(pYLevel != getLevel(), false);
    }

    /// <inheritdoc />
    public override void init()
    {
        _liftLogic.init();
    }

    /// <inheritdoc />
    public override void scriptableTriggerOnActivate()
    {
        _liftLogic.lift(true, false);
    }

    /// <inheritdoc />
    public override void scriptableTriggerOnDeactivate()
    {
        // Deactivation calls the same method as activation, with false as the first argument.
        _liftLogic.lift(false, false);
    }

    /// <inheritdoc />
    public override void onObjectImpactingArea(Int2 pPos, IInteractiveObject pIO, bool pIsLeaving)
    {
        _liftLogic.onObjectImpactingArea(pPos, pIO, pIsLeaving);
    }

    /// <summary>
    /// Lift settings per id; upIdleName, downIdleName and animNameUp are empty unless they are
    /// given.
    /// </summary>
    public struct LiftData
    {
        public string animName;
        public string[] liftHook;
        public string[] anim;
        public string upIdleName;
        public string downIdleName;
        public string animNameUp;

        public LiftData(string pAnimNameDefault, string[] pLiftHook, string[] pAnim, string pUpIdleName = "", string pDownIdleName = "",
                        string pAnimNameUp = "")
        {
            animName = pAnimNameDefault;
            liftHook = pLiftHook;
            anim = pAnim;
            upIdleName = pUpIdleName;
            downIdleName = pDownIdleName;
            animNameUp = pAnimNameUp;
        }
    }
}
