/*
 * Stores one level of a 2D tile grid as parallel jagged arrays indexed [x][y]. These hold an
 * integer grid, one occupying IInteractiveObject per cell, per-cell ghost lists and per-cell
 * trigger registrations. The fillInteractiveObject overloads are the main write path and keep each
 * object's taken-field cache in step with the grid. When a cell gains or loses an occupant, they
 * fire the stand or leave hooks of trigger entries whose layer mask matches the occupant's
 * GameObject layer, and they notify every object registered on that cell. The constructor sizes
 * all arrays through setSize, and getAStar returns null until initAstar has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/**
 * Beschreibt das Bodenlevel
 **/

public class GroundLevel : EventDispatcher
{
    /// <summary>
    /// Public integer grid indexed [x][y] and written through fillLevelGrid; unRegister resets an
    /// object's cells to 0.
    /// </summary>
    public int[][] levelGrid;
    private IAStar _aStar;

    private int _level;
    private Int2 _size;
    private IInteractiveObject[][] _interactiveObjects;
    private List<IInteractiveObject>[][] _interactiveGhostObjects;
    /// <summary>
    /// Per-cell trigger registrations; each entry pairs an object with the layer mask that fires
    /// it.
    /// </summary>
    private List<TriggeringField>[][] _triggeringAreas;

    /**
    * Konstruktor
    * @param int x-Größe
    * @param int y-Größe
    * @return Level
    */
    public GroundLevel(Int2 pSize, int pLevel)
    {
        _level = pLevel;
        setSize(pSize);
    }

    /// <summary>
    /// Returns a fresh array copied from the object's taken-field cache. It returns null when the
    /// GameObject is null or has no MBInteractiveObject.
    /// </summary>
    public Int3[] getAllTakenFields(GameObject gObjectParam)
    {
        if (gObjectParam == null)
            return null;

        MBInteractiveObject io = gObjectParam.GetComponent<MBInteractiveObject>();

        if (io == null)
            return null;

        IInteractiveObject obj = io.interactiveObject;
        return obj.getCachedTakenArea().ToArray();
    }

    /// <summary>
    /// True if any trigger entry on the cell holds an object of type T. A cell that was never
    /// registered holds null and gives false, and layer masks are not considered here.
    /// </summary>
    public bool isInteractiveObjectOnTriggeringArea<T>(Int2 pPos) where T : IInteractiveObject
    {
        if (_triggeringAreas[pPos.x][pPos.y] == null || _triggeringAreas[pPos.x][pPos.y].Count == 0)
            return false;

        List<TriggeringField> fields = _triggeringAreas[pPos.x][pPos.y];

        foreach (TriggeringField field in fields)
        {
            if (field.registeredObject is T)
                return true;
        }

        return false;
    }

    /// <summary>
    /// pLayer is a bitmask, not a layer index: the default 1 &lt;&lt; 8 = 256 matches only
    /// GameObjects on layer 8. Each cell's list is created on first use. Registering the same
    /// object twice adds two entries, so its hooks then fire twice.
    /// </summary>
    public void addInteractiveObjectToTriggeringArea(IInteractiveObject lInteractiveObject, Int2[] pArea, int pLayer = (1 << 8) /*8 = new interactive Object, 9 Player, 10-31 Monster*/)
    {
        foreach (Int2 t in pArea)
        {
            if (_triggeringAreas[t.x][t.y] == null)
                _triggeringAreas[t.x][t.y] = new List<TriggeringField>();

            _triggeringAreas[t.x][t.y].Add(new TriggeringField(lInteractiveObject, pLayer));
        }
    }

    /// <summary>
    /// Same as the Int2 overload, taking the x and y components of each Int3 as the cell.
    /// </summary>
    public void addInteractiveObjectToTriggeringArea(IInteractiveObject lInteractiveObject, Int3[] pArea, int pLayer = (1 << 8) /*8 = new interactive Object, 9 Player, 10-31 Monster*/)
    {
        foreach (Int3 t in pArea)
        {
            if (_triggeringAreas[t.x][t.y] == null)
                _triggeringAreas[t.x][t.y] = new List<TriggeringField>();

            _triggeringAreas[t.x][t.y].Add(new TriggeringField(lInteractiveObject, pLayer));
        }
    }

    /// <summary>
    /// Removes every entry for the object on each listed cell. RemoveAt(i--) steps back so the
    /// element that slid into slot i is checked as well. For example, with entries [A, A, B] and A
    /// removed, i goes 0, -1, 0, and the second A is caught.
    /// </summary>
    public void removeInteractiveObjectToTriggeringArea(IInteractiveObject lInteractiveObject, Int2[] pArea)
    {
        foreach (Int2 field in pArea)
        {
            if (_triggeringAreas[field.x][field.y] == null)
                continue;

            List<TriggeringField> fields = _triggeringAreas[field.x][field.y];

            for (int i = 0; i < fields.Count; i++)
            {
                if (fields[i].registeredObject == lInteractiveObject)
                    fields.RemoveAt(i--);
            }
        }
    }

    /// <summary>
    /// pLayer is a GameObject layer index, turned into a one-bit mask and ANDed with each entry's
    /// mask. For example, a GameObject on layer 9 gives 1 &lt;&lt; 9 = 512. An entry with mask 256
    /// is skipped, while one with 768 (layers 8 and 9) fires.
    /// </summary>
    private void checkTriggeringAreas(Int2 pPos, int pLayer, bool pItIsLeavingField)
    {
        int layer = 1 << pLayer;

        if (_triggeringAreas[pPos.x][pPos.y] != null)
        {
            List<TriggeringField> _fields = _triggeringAreas[pPos.x][pPos.y];

            foreach (TriggeringField _field in _fields)
            {
                if ((_field.triggeredLayer & layer) == 0)
                    continue;

                if (!pItIsLeavingField)
                {
                    _field.registeredObject.triggerActionOnStandOnField();
                }
                else
                {
                    _field.registeredObject.triggerActionOnLeaveField();
                }
            }
        }
    }

    private struct TriggeringField
    {
        public IInteractiveObject registeredObject;
        public int triggeredLayer;

        public TriggeringField(IInteractiveObject pInteractiveObject, int pLayer)
        {
            registeredObject = pInteractiveObject;
            triggeredLayer = pLayer;
        }
    }

    /**
	* Gibt die Levelnummer zurück
	* 
	* @private
	*/
    public int getLevel()
    {
        return _level;
    }

    /// <summary>
    /// Creates a new AStar bound to this level on every call, replacing any earlier instance.
    /// </summary>
    public void initAstar()
    {
        _aStar = new AStar();
        _aStar.init(this);
    }

    public IAStar getAStar()
    {
        return _aStar;
    }

    /**
     * Gibt die Größe des Spielfeldes zurück
     * @private
     */
    public Int2 getSize()
    {
        return _size;
    }

    /**
     * 
     * @param pX
     * @param pY
     * @return
     */
    public int getLevelGridValueAtPosition(int pX, int pY)
    {
        return levelGrid[pX][pY];
    }

    /**
     * Gibt das InteractiveObject Object zu der jeweiligen X,Y Koordinate zurück
     * @param pX int X Koordinate
	* @param pY int Y Koordinate
     * @return InteractiveObject
     */
    public GameObject getGameObject(int pX, int pY)
    {
        // The only bounds-checked getter: an out-of-range or empty cell gives null, while the
        // other getters index the arrays directly.
        if (pX < 0 || pY < 0 || _interactiveObjects.Length <= pX || _interactiveObjects[pX].Length <= pY || _interactiveObjects[pX][pY] == null)
            return null;

        return _interactiveObjects[pX][pY].getGameObject();
    }

    public IInteractiveObject getInteractiveObject(int pX, int pY)
    {
        return _interactiveObjects[pX][pY];
    }

    public IInteractiveObject getInteractiveObject(int[] pPos)
    {
        if (pPos == null || pPos.Length < 2)
        {
            return null;
        }

        // Reads pPos[0] as x and pPos[1] as y; any further entries are ignored.
        return _interactiveObjects[pPos[0]][pPos[1]];
    }

    public List<IInteractiveObject> getInteractiveGhostObjects(int pX, int pY)
    {
        return _interactiveGhostObjects[pX][pY];
    }

    public void fillLevelGrid(int pX, int pY, int pID)
    {
        levelGrid[pX][pY] = pID;
    }

    /// <summary>
    /// pMultiplePos holds offsets relative to pAbsPos. For example, offset (1,2) with pAbsPos
    /// (10,5) writes cell [11][7].
    /// </summary>
    public void fillLevelGrid(Int3[] pMultiplePos, int pID, Int2 pAbsPos)
    {
        for (int i = pMultiplePos.Length, j = 0; j < i; j++)
        {
            levelGrid[pMultiplePos[j].x + pAbsPos.x][pMultiplePos[j].y + pAbsPos.y] = pID;
        }
    }

    public void fillInteractiveObject(IInteractiveObject pInteractiveObject, Int3[] pMultiplePos, Int2 pAbsPos)
    {
        for (int i = pMultiplePos.Length, j = 0; j < i; j++)
        {
            fillInteractiveObject(pInteractiveObject, pMultiplePos[j].x + pAbsPos.x, pMultiplePos[j].y + pAbsPos.y);
        }
    }

    /// <summary>
    /// Resolves the GameObject to its IInteractiveObject. A null GameObject, or one without
    /// MBInteractiveObject, clears the cell through the null branch of the main overload.
    /// </summary>
    public void fillInteractiveObject(int pX, int pY, GameObject gameObject)
    {
        MBInteractiveObject iObj = null;
        if (gameObject != null)
            iObj = gameObject.GetComponent<MBInteractiveObject>();

        IInteractiveObject io = null;
        if (iObj != null)
            io = iObj.interactiveObject;

        fillInteractiveObject(io, pX, pY);
    }

    /// <summary>
    /// Unlike checkTriggeringAreas, this notifies every registered object on the cell without a
    /// layer test, passing along the object that arrived or left.
    /// </summary>
    private void informTriggerAreaAboutNewObject(Int2 pPos, IInteractiveObject pIO, bool pIsLeaving)
    {
        if (pIO == null)
            return;

        List<TriggeringField> triggerFields = _triggeringAreas[pPos.x][pPos.y];

        if (triggerFields == null)
            return;

        foreach (TriggeringField field in triggerFields)
        {
            field.registeredObject.onObjectImpactingArea(pPos, pIO, pIsLeaving);
        }

    }

    public void fillInteractiveObject(IInteractiveObject pInteractionObject, int pX, int pY)
    {
        // Cache keys are built as Int3(x, level, y), and unRegister reads the x and z components
        // back as the grid cell.
        Int3 _field = new Int3(pX, _level, pY);
        Int2 _fieldTriggerArea = new Int2(pX, pY);

        IInteractiveObject otherObject = null;
        // The previous occupant loses this field from its cache whether the cell is being cleared
        // or overwritten.
        if (_interactiveObjects[pX][pY] != null)
        {
            otherObject = _interactiveObjects[pX][pY];

            _interactiveObjects[pX][pY].removeField(_field);
        }

        // Clearing fires leave hooks using the old occupant's layer; if that occupant has no
        // GameObject, nothing is notified.
        if (pInteractionObject == null)
        {
            if (_interactiveObjects[pX][pY] != null)
            {
                GameObject go = _interactiveObjects[pX][pY].getGameObject();

                if (go != null)
                {
                    checkTriggeringAreas(_fieldTriggerArea, go.layer, true); //ich verlasse handelnd ein Feld
                    informTriggerAreaAboutNewObject(_fieldTriggerArea, otherObject, true);
                }
            }

            _interactiveObjects[pX][pY] = null;
        }
        else
        {
            // Overwriting an occupant fires no leave hooks for it; only the stand hooks for the
            // new object run. Setting the ground level here is what lets the object's own
            // registerOnTile calls work afterwards.
            IInteractiveObject io = (IInteractiveObject) pInteractionObject;

            if (io != null)
            {
                io.setGroundLevel(this);
                io.addField(_field);
            }

            _interactiveObjects[pX][pY] = io;

            GameObject go = pInteractionObject.getGameObject();

            if (go != null)
            {
                checkTriggeringAreas(_fieldTriggerArea, go.layer, false);
                informTriggerAreaAboutNewObject(_fieldTriggerArea, pInteractionObject, false);
            }

        }
    }

    /// <summary>
    /// Adds the object to the cell's ghost list without replacing the occupant or firing triggers.
    /// The GameObject must carry an MBInteractiveObject. Both the cell list and the object's
    /// ghost-field cache skip duplicates.
    /// </summary>
    public void fillInteractiveGhostObject(int pX, int pY, GameObject gameObject)
    {
        Int3 _field = new Int3(pX, _level, pY);
        List<IInteractiveObject> _cachedGhostObjects = null;

        if (_interactiveGhostObjects[pX][pY] != null)
        {
            _cachedGhostObjects = _interactiveGhostObjects[pX][pY];
        }
        else
        {
            return;
        }

        if (gameObject != null)
        {
            IInteractiveObject io = gameObject.GetComponent<MBInteractiveObject>().interactiveObject;

            if (!_cachedGhostObjects.Contains(io))
            {
                _cachedGhostObjects.Add(io);
            }

            io.addGhostField(_field);
        }
    }

    /// <summary>
    /// Entfernt ein GameObjekt wieder aus der Ghostliste
    /// </summary>
    /// <param name="pX"></param>
    /// <param name="pY"></param>
    /// <param name="gameObject"></param>
    public void removeInteractiveGhostObject(int pX, int pY, GameObject gameObject)
    {
        // Removes the object from the cell's ghost list only; its own ghost-field cache is left
        // unchanged.
        IInteractiveObject ioNoGhost = gameObject.GetComponent<MBInteractiveObject>().interactiveObject;
        List<IInteractiveObject> _cachedGhostObjects = _interactiveGhostObjects[pX][pY];
        _cachedGhostObjects.Remove(ioNoGhost);
    }

    /**
     * Entfernt das InteractiveObject von dem jeweiligen Punkt im Array
     * @param pX int X Koordinate
     * @param pY int Y Koordinate
     * @return void
     */
    public void removeInteractiveObject(int pX, int pY)
    {
        // Clears the slot directly. Unlike fillInteractiveObject with null, the old occupant keeps
        // this field in its cache and no triggers fire.
        _interactiveObjects[pX][pY] = null;
    }

    public bool isEmptyInteractiveField(int pX, int pY)
    {
        return _interactiveObjects[pX][pY] == null;
    }

    /// <summary>
    /// Ghost lists are created for every cell up front, trigger lists stay null until their first
    /// registration, and levelGrid starts as zeros.
    /// </summary>
    private void setSize(Int2 pSize)
    {
        _size = pSize;

        _interactiveObjects = new IInteractiveObject[pSize.x][];
        _interactiveGhostObjects = new List<IInteractiveObject>[pSize.x][];
        _triggeringAreas = new List<TriggeringField>[pSize.x][];

        levelGrid = new int[pSize.x][];

        for (int i = 0; i < pSize.x; i++)
        {
            _interactiveObjects[i] = new IInteractiveObject[pSize.y];
            _interactiveGhostObjects[i] = new List<IInteractiveObject>[pSize.y];

            for (int j = 0; j < _interactiveGhostObjects[i].Length; j++)
            {
                _interactiveGhostObjects[i][j] = new List<IInteractiveObject>();
            }

            levelGrid[i] = new int[pSize.y];
            _triggeringAreas[i] = new List<TriggeringField>[pSize.y];
        }
    }

    /// <summary>
    /// An object covering several cells is visited once per cell, so its onDestroy runs that many
    /// times.
    /// </summary>
    public void onDestroy()
    {
        for (int i = 0; i < _size.x; i++)
        {
            for (int j = 0; j < _size.y; j++)
            {
                if (_interactiveObjects[i][j] != null)
                {
                    _interactiveObjects[i][j].onDestroy();
                }
            }
        }
    }
}
