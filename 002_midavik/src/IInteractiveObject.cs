/*
 * Base for objects placed on a GroundLevel grid. It holds id, type, default rotation and the
 * GameObject, and links itself into the GameObject's MBInteractiveObject. It keeps caches of the
 * cells it occupies and the cells where it is registered as a ghost. GroundLevel writes the
 * occupied-cell cache through addField and removeField while filling cells, and unRegister walks
 * that cache back through GroundLevel to clear them. Subclasses override the empty virtual hooks
 * for triggers, scripting and init, and can register one projectile impact behaviour per type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/**
 * Interface to identify the IInteractiveObject
 */
public class IInteractiveObject : EventDispatcher
{
    public enum AStarInternalType
    {
        PLAYER = 0,
        ENEMY,
        NPC,
        TRIGGER_GROUND,
        UNWALKABLE,
    }

    /// <summary>
    /// Warum denkst du ist der Player in den Nachbarschaftsanforderungen bei der Monsteraktivierung so toleranz ?
    ///
    /// Wenn der Monster genau im nächsten Nachbarschaftsfeld wäre, dann kannst oder musst du diagonal angreifen
    /// Wenn er im darauffolgenden steht, dann kannst du mit einem Schritt zu ihm gelangen
    /// WOLWEISS was das dann bedeutet ?
    /// das kannst du dir jetzt selber ausrechnen :) .....
    /// </summary>
    public const int SCRIPTABLE_REF_ID_DEFAULT = 0;
    public static readonly float _MIN_ACTIVATE_CELL_DISTANCE = 1.9f;

    /// <summary>
    /// _scriptableRefID starts at 0, the value of SCRIPTABLE_REF_ID_DEFAULT, until a ref_id is
    /// assigned.
    /// </summary>
    protected int _id, _scriptableRefID, _type;
    protected GameObject _gameObject;
    protected MBInteractiveObject _mbInteractiveObject;
    protected GroundLevel _groundLevel;
    protected GridControl _gridControl;
    protected int rotation;
    protected List<Int3> _cachedTakenFields;
    protected List<Int3> _cachedTakenGhostsFields;
    /// <summary>
    /// Remembers the last level seen, so getLevel can still answer after onDestroy clears
    /// _groundLevel.
    /// </summary>
    private int _myLastLevel;

    protected List<Collider> _colliders;

    protected AStarInternalType _astarInternaltype;
    protected VulnerabilityOnSkills _vulnerabilityOnSkills;
    protected Dictionary<int, BaseImpactProjectileBehaviour> _projectileImpactbehaviour;
    protected bool _autoMoveEnabled;

    /// <summary>
    /// ... ich verwende von diesem IO nur die OP Version :)
    /// </summary>
    public bool containsRegisteredOnRunCallback;

    /// <summary>
    /// ... ich verwende von diesem IO nur die OP Version :)
    /// </summary>
    public System.Action onRunCallback;

    /// <summary>
    /// pGameObject must not be null, since GetComponent is called on it. All caches are created
    /// before the component lookup. Without an MBInteractiveObject the constructor returns early
    /// and _mbInteractiveObject stays null.
    /// </summary>
    public IInteractiveObject(int pId, int pType, int pRotation, GameObject pGameObject)
    {
        _projectileImpactbehaviour = new Dictionary<int,BaseImpactProjectileBehaviour>();
        _vulnerabilityOnSkills = new VulnerabilityOnSkills();
        _gridControl = GridControl.getInstance();
        _cachedTakenFields = new List<Int3>();
        _cachedTakenGhostsFields = new List<Int3>();
        rotation = pRotation;
        _id = pId;
        _type = pType;
        _gameObject = pGameObject;

        // The object belongs to me...
        MBInteractiveObject _mbIo = _gameObject.GetComponent<MBInteractiveObject>();

        if (_mbIo == null)
        {
            return;
        }

        _mbIo.interactiveObject = this; //link itself to the MB Component for reflections

        _mbInteractiveObject = _mbIo;
    }

    public bool isAutoMoveEnabled()
    {
        return _autoMoveEnabled;
    }

    /// <summary>
    /// Only a ref_id that parses as an int is stored and registered with
    /// ScriptableTriggerController; a missing or non-numeric value changes nothing.
    /// </summary>
    public void assingRefId(Dictionary<string, string> pAttributes)
    {
        if (!pAttributes.ContainsKey("ref_id"))
            return;

        int refID = 0;
        if (Int32.TryParse(pAttributes["ref_id"], out refID))
        {
            _scriptableRefID = refID;
            ScriptableTriggerController.getInstance().appendInteractiveObject(_scriptableRefID, this);
        }
    }

    /// <summary>
    /// When no ref_id exists, copies the highest-numbered additional parameter present (01 to 04)
    /// into it. For example, with keys 01 and 03 present, ref_id takes the value of 03. The
    /// caller's dictionary is modified in place.
    /// </summary>
    protected void fillRefID(Dictionary<string, string> pData)
    {
        if (pData.ContainsKey("ref_id"))
            return;

        string paramterFieldSource = "simple_element_additional_parameter_01";
        if (pData.ContainsKey("simple_element_additional_parameter_02"))
            paramterFieldSource = "simple_element_additional_parameter_02";
        if (pData.ContainsKey("simple_element_additional_parameter_03"))
            paramterFieldSource = "simple_element_additional_parameter_03";
        if (pData.ContainsKey("simple_element_additional_parameter_04"))
            paramterFieldSource = "simple_element_additional_parameter_04";

        if (!pData.ContainsKey("ref_id") && pData.ContainsKey(paramterFieldSource))
            pData.Add("ref_id", pData[paramterFieldSource]);
    }

    public BaseImpactProjectileBehaviour getProjectileImpactBehaviour(ProjectileImpactBehaviourType pType)
    {
        if (!_projectileImpactbehaviour.ContainsKey((int)pType))
            return null;
        return _projectileImpactbehaviour[(int)pType];
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so each ProjectileImpactBehaviourType can be
    /// registered once.
    /// </summary>
    public void registerSpecificProjectileImpactBehaviour(BaseImpactProjectileBehaviour pBehaviour, ProjectileImpactBehaviourType pRegisterType)
    {
        _projectileImpactbehaviour.Add((int)pRegisterType, pBehaviour);
    }

    public bool isVulnerableOnSkill(WeaponModes pSkillNr)
    {
        return _vulnerabilityOnSkills.isVulnerableOnSkill(pSkillNr);
    }

    public AStarInternalType getAStarInternalType()
    {
        return _astarInternaltype;
    }

    public void setDefaultRotation(int pRotation)
    {
        rotation = pRotation;
    }

    public int getDefaultRotation()
    {
        return rotation;
    }

    /// <summary>
    /// The taken-field list works as an insertion-ordered set: duplicate adds and removals of
    /// absent fields are ignored.
    /// </summary>
    public void addField(Int3 pField)
    {
        if (_cachedTakenFields.Contains(pField))
            return;

        _cachedTakenFields.Add(pField);
    }

    public void addGhostField(Int3 pField)
    {
        if (_cachedTakenGhostsFields.Contains(pField))
            return;

        _cachedTakenGhostsFields.Add(pField);
    }

    public void removeField(Int3 pField)
    {
        if (!_cachedTakenFields.Contains(pField))
            return;

        _cachedTakenFields.Remove(pField);
    }

    public void removeGhostField(Int3 pField)
    {
        if (!_cachedTakenGhostsFields.Contains(pField))
            return;

        _cachedTakenGhostsFields.Remove(pField);
    }

    public List<Int3> getCachedTakenArea()
    {
        return _cachedTakenFields;
    }

    public List<Int3> getCachedTakenGhostsArea()
    {
        return _cachedTakenGhostsFields;
    }

    /// <summary>
    /// Returns the first field added, or a default Int3 when nothing is cached.
    /// </summary>
    public Int3 getCachedTakenFirstField()
    {
        if (_cachedTakenFields.Count == 0)
            return new Int3();

        return _cachedTakenFields[0];
    }

    public virtual void triggerActionOnStandOnField()
    {
    }

    public virtual void triggerActionOnLeaveField()
    {
    }

    /**
     * Gibt die Zeichnung an der jeweiligen Stelle im Array auf NULL
     * Entfernt das Ojekt von diesem Punkt im Array
     * 
     * @see #fillLevelGrid()
     */
    public void unRegister()
    {
        if (_cachedTakenFields == null || _cachedTakenFields.Count == 0 || _groundLevel == null)
            return;

        // A copy is iterated because clearing each cell through GroundLevel calls removeField on
        // the occupant, which can shrink _cachedTakenFields during the loop. Each cell's levelGrid
        // value is also reset to 0, with x and z taken as the cell coordinates.
        Int3[] _disablingField = _cachedTakenFields.ToArray();

        for (int i = 0; i < _disablingField.Length; i++)
        {
            _groundLevel.fillLevelGrid(_disablingField[i].x, _disablingField[i].z, 0);
            _groundLevel.fillInteractiveObject(_disablingField[i].x, _disablingField[i].z, null);
        }

        // Replacing the list leaves the cache empty whatever the loop removed.
        _cachedTakenFields = new List<Int3>();
    }

    public void unRegisterGhostObject()
    {
        if (_cachedTakenGhostsFields == null || _cachedTakenGhostsFields.Count == 0)
            return;

        // Removes this object from each cached ghost cell; the ghost-field cache itself is kept,
        // and _groundLevel must be set.
        Int3[] _disablingField = _cachedTakenGhostsFields.ToArray();

        for (int i = 0; i < _disablingField.Length; i++)
        {
            _groundLevel.removeInteractiveGhostObject(_disablingField[i].x, _disablingField[i].z, this.getGameObject());
        }
    }

    public void turnOnColliders(bool pTurnOn)
    {
        // Colliders are collected from the whole hierarchy once, on the first call; colliders
        // added later are not toggled.
        if (_colliders == null)
            _colliders = new List<Collider>(_gameObject.GetComponentsInChildren<Collider>());

        foreach (Collider coll in _colliders)
            coll.enabled = pTurnOn;
    }

    virtual protected void assignThisGameObjectToGridControlTarget()
    {
        _gridControl.target = _gameObject;
    }

    virtual protected void removeThisGameObjectFromGridControlTarget()
    {
        // Clears the grid-control target only when it points at this object, leaving another
        // object's target alone.
        if (_gridControl.target != null && _gridControl.target == _gameObject)
        {
            _gridControl.target = null;
        }
    }

    virtual public void init()
    {
    }

    virtual public void playerStandOnThisObject(int[] pPos)
    {
    }

    public Int3 getTakenArea()
    {
        Vector3 _parentPos = _gameObject.transform.position;

        // Rounds world x and z to the nearest cell and appends the level; for example, position
        // (3.6, 0, 2.4) gives (4, 2, level). A ground level must be set.
        return new Int3(Mathf.RoundToInt(_parentPos.x), Mathf.RoundToInt(_parentPos.z), _groundLevel.getLevel());
    }

    virtual public void initScripts(Dictionary<string, string> pData, Int3 pPos, bool pMultilevelingEnabled)
    {
    }

    public void setGroundLevel(GroundLevel pGroundLevel)
    {
        // Called by GroundLevel when the object is placed; passing null keeps the previous level
        // in _myLastLevel.
        _groundLevel = pGroundLevel;

        if (_groundLevel != null)
            _myLastLevel = _groundLevel.getLevel();
    }

    public int getLevel()
    {
        if (_groundLevel == null)
            return _myLastLevel;

        _myLastLevel = _groundLevel.getLevel();

        return _myLastLevel;
    }

    public GameObject getGameObject()
    {
        return _gameObject;
    }

    virtual public void clear()
    {
    }

    public void onDestroy()
    {
        // Drops the component and ground-level links so getLevel falls back to _myLastLevel, then
        // destroys the GameObject.
        _mbInteractiveObject = null;
        _groundLevel = null;

        if (_gameObject != null)
            UnityEngine.GameObject.Destroy(_gameObject);
    }

    public int getId()
    {
        return _id;
    }

    virtual public void scriptableTriggerOnActivate()
    {
    }

    virtual public void scriptableTriggerOnDeactivate()
    {
    }

    public virtual void onObjectImpactingArea(Int2 pPos, IInteractiveObject pIO, bool pIsLeaving)
    {
    }

    public int getScriptableRefID()
    {
        return _scriptableRefID;
    }

    public void setScriptableRefID(int pRefID)
    {
        _scriptableRefID = pRefID;
    }

    public void registerOnTile(Int2 pPos)
    {
        // Does nothing until a ground level is set. GroundLevel.fillInteractiveObject is what sets
        // it, so the first placement has to go through GroundLevel.
        if (_groundLevel != null)
            _groundLevel.fillInteractiveObject(this, pPos.x, pPos.y);
    }

    public void registerOnTile(int pX, int pZ)
    {
        if (_groundLevel != null)
            _groundLevel.fillInteractiveObject(this, pX, pZ);
    }

    public void registerOnTileAsGhost(Int2 pPos)
    {
        // Ghost registration adds to the cell's ghost list without touching the main occupant or
        // firing triggers, and it also needs a ground level to be set.
        if (_groundLevel != null)
            _groundLevel.fillInteractiveGhostObject(pPos.x, pPos.y, _gameObject);
    }

    public void registerOnTileAsGhost(int pX, int pZ)
    {
        if (_groundLevel != null)
            _groundLevel.fillInteractiveGhostObject(pX, pZ, _gameObject);
    }
}
