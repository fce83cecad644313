/*
 * Spreads a level's fixed loot budget over the objects carrying this component and drops it as
 * they are destroyed. setDrop stores per-type totals in static fields, and Awake counts the
 * components. The first Start to pass its checks calls balanceDrop once, splitting each total into
 * an array of chunk sizes in the static _amountOfDrop list. Each component hooks its destroy
 * control's on_kill_event. handleDestroy picks a type that still has chunks, may skip by chance,
 * and one create method spawns the item and removes one chunk. Because all of this state is
 * static, resetDrop and setDrop have to run before the level's first Start balances the budget.
 */
using FAssert;
using System.Collections.Generic;
using UnityEngine;

public class DropComponent : MonoBehaviour
{
    /// <summary>
    /// Static switch shared by all instances. When it is false, new components destroy themselves
    /// in Awake. Start clears it when no components are counted, and resetDrop does not restore it.
    /// </summary>
    public static bool isEnabled = true;


    /// <summary>
    /// These constants index _amountOfDrop. balanceDrop adds the arrays in the same order: energy
    /// score, tournament point, crystal, swarmbots, tablets.
    /// </summary>
    private const int _AMOUNT_OF_DROP_ENERGY_SCORE = 0;
    private const int _AMOUNT_OF_DROP_TOURNAMENT_POINT = 1;
    private const int _AMOUNT_OF_DROP_CRYSTAL = 2;
    private const int _AMOUNT_OF_DROP_SWARBOTS = 3;
    private const int _AMOUNT_OF_TABLETS = 4;

    /// <summary>
    /// Declared in the same order as the index constants, so handleDestroy can cast a stored index
    /// straight to DropType.
    /// </summary>
    private enum DropType
    {
        ENERGY_SCRORE,
        TOURNAMENT_POINT,
        CRYSTAL_DROP,
        SWARMBOT,
        TABLET
    }
    

    /// <summary>
    /// Lets only the first Start after resetDrop run balanceDrop.
    /// </summary>
    private static bool _justOnceBalance = true;
    /// <summary>
    /// Per-type totals from setDrop. balanceDrop counts them down as it moves units into chunk
    /// arrays.
    /// </summary>
    private static int _amountOfEnergyScore;
    private static int _amountOfTournamentPoint;
    private static int _amountOfCrystal;
    private static int _amountOfSwarmbots;
    private static int _amountOfTablets;


    /// <summary>
    /// Set by setDropBugmine. The object then drops a bugmine on destruction, outside the shared
    /// budget and without touching the chunk arrays.
    /// </summary>
    private bool _omitDropBalance = false;
    private bool _iAmDestroyed = false;
    /// <summary>
    /// Guards createSwarmBot so one component spawns at most one bugmine, whichever path calls it.
    /// </summary>
    private bool _hasBugmineAlreadyBeenDropped;

    /// <summary>
    /// Incremented in Awake, and decremented by setDropBugmine and by each destroyed object that
    /// still had a drop type available.
    /// </summary>
    private static int _amountOfComponentsOnLevel;
    /// <summary>
    /// Holds one array of chunk sizes per drop type. Each drop removes one entry from its type's
    /// array.
    /// </summary>
    private static List<int[]> _amountOfDrop;

    public GameObject hybridTrapInstant;
    
    public static void setDrop(int pAmountofEnergyScore, int pAmountOfTournamentPoint, int pAmountOfCrystal,
                               int pAmountOfSwarmbots, int pAmountOfTablets)
    {
        _amountOfEnergyScore = pAmountofEnergyScore;
        _amountOfTournamentPoint = pAmountOfTournamentPoint;
        _amountOfCrystal = pAmountOfCrystal;
        _amountOfSwarmbots = pAmountOfSwarmbots;
        _amountOfTablets = pAmountOfTablets;
    }

    public void setDropBugmine()
    {
        // The bugmine object leaves the shared count, so the budget is split among the remaining
        // objects.
        _amountOfComponentsOnLevel--;
        _omitDropBalance = true;
    }

    public static void resetDrop()
    {
        _justOnceBalance = true;
        _amountOfComponentsOnLevel = 0;
        _amountOfEnergyScore = 0;
        _amountOfCrystal = 0;
        _amountOfTournamentPoint = 0;
        _amountOfSwarmbots = 0;
        _amountOfTablets = 0;
    }

    void Awake()
    {
        if (!isEnabled)
        {
            Destroy(this);
            return;
        }
            

        _amountOfComponentsOnLevel++;
    }

    // Use this for initialization
    void Start()
    {
        if (!isEnabled)
            return;

        // Bugmine objects only need the kill listener. They skip the count check and never trigger
        // balancing.
        if (_omitDropBalance)
        {
            addDestroyListeners();
            return;
        }
        
        if (!isEnabled)
        {
            Destroy(this);
            return;
        }

        // With no counted objects there is nothing to spread the budget over, so the whole drop
        // system is switched off.
        if (_amountOfComponentsOnLevel <= 0)
        {
            isEnabled = false;
            Destroy(this);
            return;
        }

        addDestroyListeners();

        if (_justOnceBalance)
        {
            _justOnceBalance = false;
            balanceDrop();
        }
    }

    /// <summary>
    /// Splits each total into chunks. While the totals sum to more than the object count, each pass
    /// moves one unit of every nonzero type into that type's first chunk. The first chunk then
    /// takes one more unit, and each unit left over becomes a chunk of 1. Example with 2 objects,
    /// energy 3 and crystal 1: the first pass gives energy [1] and crystal [1] and leaves a sum of
    /// 2, so the loop stops. Energy's first chunk grows to [2] and the last unit adds a chunk,
    /// giving [2,1], while crystal stays [1]. Every unit of the totals ends up in some chunk. If
    /// the totals never exceed the object count, every chunk is 1.
    /// </summary>
    private void balanceDrop()
    {
        _amountOfDrop = new List<int[]>();

        int _sum = _amountOfEnergyScore + 
            _amountOfTournamentPoint +
            _amountOfCrystal +
            _amountOfSwarmbots + _amountOfTablets;

        List<int> _scoreTimes = new List<int>();
        List<int> _tournamentPoints = new List<int>();
        List<int> _crystalTimes = new List<int>();
        List<int> _swarmbots = new List<int>();
        List<int> _tablets = new List<int>();


        // Because every type with units left moves one unit per pass, types with larger totals
        // keep feeding their first chunk after smaller ones run out.
        while (_sum > _amountOfComponentsOnLevel)
        {
            if (_amountOfEnergyScore > 0)
            {
                if (_scoreTimes.Count == 0)
                    _scoreTimes.Add(1);
                else
                    _scoreTimes[0]++;

                _amountOfEnergyScore--;
            }

            if (_amountOfTournamentPoint > 0)
            {
                if (_tournamentPoints.Count == 0)
                    _tournamentPoints.Add(1);
                else
                    _tournamentPoints[0]++;

                _amountOfTournamentPoint--;
            }

            if (_amountOfTablets > 0)
            {
                if (_tablets.Count == 0)
                    _tablets.Add(1);
                else
                    _tablets[0]++;

                _amountOfTablets--;
            }

            if (_amountOfCrystal > 0)
            {
                if (_crystalTimes.Count == 0)
                    _crystalTimes.Add(1);
                else
                    _crystalTimes[0]++;

                _amountOfCrystal--;
            }

            if (_amountOfSwarmbots > 0)
            {
                if (_swarmbots.Count == 0)
                    _swarmbots.Add(1);
                else
                    _swarmbots[0]++;

                _amountOfSwarmbots--;
            }

            _sum = _amountOfEnergyScore + _amountOfTournamentPoint +
                _amountOfCrystal +
                _amountOfSwarmbots + _amountOfTablets;
        }

        // The first entry takes one more unit from the remainder, so the entry count stays within
        // the number of objects, before the rest are added as entries of 1.
        if (_scoreTimes.Count != 0 && _amountOfEnergyScore > 0)
        {
            _amountOfEnergyScore--;
            _scoreTimes[0]++;
        }

        if (_tournamentPoints.Count != 0 && _amountOfTournamentPoint > 0)
        {
            _amountOfTournamentPoint--;
            _tournamentPoints[0]++;
        }

        if (_crystalTimes.Count != 0 && _amountOfCrystal > 0)
        {
            _amountOfCrystal--;
            _crystalTimes[0]++;
        }

        if (_swarmbots.Count != 0 && _amountOfSwarmbots > 0)
        {
            _amountOfSwarmbots--;
            _swarmbots[0]++;
        }

        if (_tablets.Count != 0 && _amountOfTablets > 0)
        {
            _amountOfTablets--;
            _tablets[0]++;
        }

        // The arrays must be added in exactly this order, because the _AMOUNT_OF_ constants are
        // used as positions in the list.
        while (_amountOfEnergyScore-- > 0)
            _scoreTimes.Add(1);
        _amountOfDrop.Add(_scoreTimes.ToArray());

        while (_amountOfTournamentPoint-- > 0)
            _tournamentPoints.Add(1);
        _amountOfDrop.Add(_tournamentPoints.ToArray());

        while (_amountOfCrystal-- > 0)
            _crystalTimes.Add(1);
        _amountOfDrop.Add(_crystalTimes.ToArray());

        while (_amountOfSwarmbots-- > 0)
            _swarmbots.Add(1);
        _amountOfDrop.Add(_swarmbots.ToArray());

        while (_amountOfTablets-- > 0)
            _tablets.Add(1);
        _amountOfDrop.Add(_tablets.ToArray());

    }

    /// <summary>
    /// Uses an IDestroyObjectControl first and falls back to OnFireDestroyControl. With neither,
    /// handleDestroy is never called for this object.
    /// </summary>
    private void addDestroyListeners()
    {
        IDestroyObjectControl idoc = gameObject.GetComponent<IDestroyObjectControl>();
        if (idoc != null)
        {
            idoc.addEventListener("on_kill_event", handleDestroy);
        }
        else
        {
            OnFireDestroyControl ofdc = gameObject.GetComponent<OnFireDestroyControl>();
            if (ofdc)
            {
                ofdc.addEventListener("on_kill_event", handleDestroy);
            }
        }
    }

    /// <summary>
    /// Removes the handler from whichever of the two controls exist, even though the add step
    /// registered on only one of them.
    /// </summary>
    private void cleanEventListeners()
    {
        IDestroyObjectControl idoc = gameObject.GetComponent<IDestroyObjectControl>();
        OnFireDestroyControl ofdc = gameObject.GetComponent<OnFireDestroyControl>();

        if (idoc != null)
        {
            idoc.removeEventListener("on_kill_event", handleDestroy);
        }
        if (ofdc != null)
        {
            ofdc.removeEventListener("on_kill_event", handleDestroy);
        }
    }
	
		/// <summary>
		/// Spawns this object's bugmine now and clears the flag. A later handleDestroy then takes
		/// the budget path, and createSwarmBot's guard blocks a second bugmine.
		/// </summary>
		public void dropBugmineIfItShould ()
	{
		if (_omitDropBalance) {
			createSwarmBot (gameObject.transform.position);
			_omitDropBalance = false;
		}
	}
	
    public void handleDestroy(CustomEvent e)
    {
        // Each object is handled at most once, even if the kill event fires again.
        if (_iAmDestroyed == true)
            return;

        _iAmDestroyed = true;
	
		// A bugmine object spawns its mine and unhooks itself without changing the object count or
		// the chunk arrays.
		if (_omitDropBalance) {
			createSwarmBot (gameObject.transform.position);
            cleanEventListeners();
			return;
		}
        
        // A non-empty event payload means a swarmbot drop. In that case only the swarmbot array is
        // considered.
        bool _swarmBotIsDropping = e.getData().Count > 0;
        List<int> _types = new List<int>();

        if (!_swarmBotIsDropping)
        {
            if(_amountOfDrop[_AMOUNT_OF_DROP_TOURNAMENT_POINT].Length > 0)
                _types.Add(_AMOUNT_OF_DROP_TOURNAMENT_POINT);

            if (_amountOfDrop[_AMOUNT_OF_DROP_ENERGY_SCORE].Length > 0)
                _types.Add(_AMOUNT_OF_DROP_ENERGY_SCORE);
            
            if (_amountOfDrop[_AMOUNT_OF_DROP_CRYSTAL].Length > 0)
                _types.Add(_AMOUNT_OF_DROP_CRYSTAL);

            if (_amountOfDrop[_AMOUNT_OF_DROP_SWARBOTS].Length > 0)
                _types.Add(_AMOUNT_OF_DROP_SWARBOTS);

            if (_amountOfDrop[_AMOUNT_OF_TABLETS].Length > 0)
                _types.Add(_AMOUNT_OF_TABLETS);
        }
        else if (_amountOfDrop[_AMOUNT_OF_DROP_SWARBOTS].Length > 0)
        {
            _types.Add(_AMOUNT_OF_DROP_SWARBOTS);
        }

        //no drop left
        if (_types.Count == 0)
            return;

        // Listeners are removed and the object is uncounted only when some type still has chunks.
        // Otherwise the early return above leaves both in place.
        cleanEventListeners();

        _amountOfComponentsOnLevel --;

        int count = _amountOfDrop[_AMOUNT_OF_DROP_TOURNAMENT_POINT].Length +
            _amountOfDrop[_AMOUNT_OF_DROP_ENERGY_SCORE].Length +
                _amountOfDrop[_AMOUNT_OF_DROP_CRYSTAL].Length +
                    _amountOfDrop[_AMOUNT_OF_DROP_SWARBOTS].Length +
                        _amountOfDrop[_AMOUNT_OF_TABLETS].Length;

        // When objects outnumber the remaining chunks, the drop only happens if the inner
        // Random.Range returns 0. The object has already been uncounted, so a skipped object drops
        // nothing later. For example, with 10 objects and 3 chunks, r % 5 gives a bound from 0 to
        // 4, and a bound of 4 lets the drop through one time in four.
        if (_amountOfComponentsOnLevel > count)
        {
            if (Random.Range(0, Random.Range(0, 100000) %
                (_amountOfComponentsOnLevel/2)) != 0)
            {
                return;
            }
        }

        if (!_swarmBotIsDropping)
        {
            // Picks one of the types that still has chunks. The stored values are the index
            // constants, which line up with DropType.
            DropType _type = (DropType)(_types[Random.Range(0, 10000) % _types.Count]);
            createEnergyScore(gameObject.transform.position, _type);
        }
        else
        {
            createSwarmBot(gameObject.transform.position);
        }
    }

    /// <summary>
    /// Sends the chosen type to the overload that spawns it and consumes one chunk of that type.
    /// </summary>
    private void createEnergyScore(Vector3 pPos, DropType pType)
    {
        switch (pType)
        {
            case DropType.ENERGY_SCRORE:
                createEnergyScore(pPos);
                break;
            case DropType.TOURNAMENT_POINT:
                createTournamentPoint(pPos);
                break;
            case DropType.CRYSTAL_DROP:
                createCrystalDrop(pPos);
                break;
            case DropType.SWARMBOT:
                createSwarmBot(pPos);
                break;
            case DropType.TABLET:
                createTablet(pPos);
                break;
        }
	}

    /// <summary>
    /// Spawns the bugmine on the ground level of this object's interactive component. A budgeted
    /// drop then removes one swarmbot chunk, while a bugmine-only object returns before touching
    /// the arrays.
    /// </summary>
    private void createSwarmBot(Vector3 pPos)
    {
        if (_hasBugmineAlreadyBeenDropped) return;
        _hasBugmineAlreadyBeenDropped = true;
        MBInteractiveObject _mbio = gameObject.GetComponent<MBInteractiveObject>();
        GroundLevel _level = LevelGridControl.getInstance().getGroundLevel(_mbio.getLevel());
        hybridTrapInstant = GameObjectFactory.getGameObject(PrefabEnum.BUGMINE, true, pPos, Quaternion.identity);
        if (hybridTrapInstant != null)
        {
            hybridTrapInstant.GetComponent<MBInteractiveObject>().interactiveObject.setGroundLevel(_level);
        }
        else
        {
            Debug.Log("error: bugmine is null");
            return;
        }

        if (_omitDropBalance)
            return;

        int _index = Random.Range(0, _amountOfDrop[_AMOUNT_OF_DROP_SWARBOTS].Length - 1);
        List<int> _tmp = new List<int>(_amountOfDrop[_AMOUNT_OF_DROP_SWARBOTS]);
        _tmp.RemoveAt(_index);
        _amountOfDrop[_AMOUNT_OF_DROP_SWARBOTS] = _tmp.ToArray();
    }

    private void createEnergyScore(Vector3 pPos)
    {
        MBInteractiveObject _interactiveComponent = gameObject.GetComponent<MBInteractiveObject>();
        Assert.isNotNull(_interactiveComponent);
        // The level falls back to 0 when the component or its interactive object is missing.
        int level = 0;
        if (_interactiveComponent != null && _interactiveComponent.interactiveObject != null)
        {
            level = _interactiveComponent.interactiveObject.getLevel();
        }

        int _index = Random.Range(0, _amountOfDrop[_AMOUNT_OF_DROP_ENERGY_SCORE].Length - 1);
        List<int> _tmp = new List<int>(_amountOfDrop[_AMOUNT_OF_DROP_ENERGY_SCORE]);

        // The loot value is the chunk size times DropItemEnergyScore.SCORE_ONE_POINT, so a chunk
        // of 2 gives twice one point's value.
        LootControl.getInstance().generateLootInMyPosition(transform.position, level, (_tmp[_index] *DropItemEnergyScore.SCORE_ONE_POINT), false);
        _tmp.RemoveAt(_index);
        _amountOfDrop[_AMOUNT_OF_DROP_ENERGY_SCORE] = _tmp.ToArray();

        // Counts energy drops in the shared statistics.
        JSCallControl.statistics.dropStastistics.energy++;
    }

    private void createTournamentPoint(Vector3 pPos)
    {
        GameObject _gameObject = GameObjectFactory.getGameObject(PrefabEnum.DROP_ITEM_TOURNAMENT_POINT, true, pPos);
        List<int> _tmp = new List<int>(_amountOfDrop[_AMOUNT_OF_DROP_TOURNAMENT_POINT]);
        int _index = Random.Range(0, _amountOfDrop[_AMOUNT_OF_DROP_TOURNAMENT_POINT].Length - 1);
        DropItemTournamentPoint _dipt = _gameObject.GetComponent<DropItemTournamentPoint>();
        // The tournament item receives the chunk size unchanged.
        _dipt.setTournamentPoints(_tmp[_index]);
        _tmp.RemoveAt(_index);
        _amountOfDrop[_AMOUNT_OF_DROP_TOURNAMENT_POINT] = _tmp.ToArray();
    }

    private void createTablet(Vector3 pPos)
    {
        GameObject _gameObject = GameObjectFactory.getGameObject(PrefabEnum.DROP_ITEM_TABLETS, true, pPos);
        List<int> _tmp = new List<int>(_amountOfDrop[_AMOUNT_OF_TABLETS]);
        int _index = Random.Range(0, _amountOfDrop[_AMOUNT_OF_TABLETS].Length - 1);
        // Removes one tablet chunk so the tablet array shrinks by one entry.
        _tmp.RemoveAt(_index);
        _amountOfDrop[_AMOUNT_OF_TABLETS] = _tmp.ToArray();
    }
	
    private void createCrystalDrop(Vector3 pPos)
    {
        GameObject _gameObject = GameObjectFactory.getGameObject(PrefabEnum.DROP_ITEM_CRYSTAL_POINT, true, pPos);
        List<int> _tmp = new List<int>(_amountOfDrop[_AMOUNT_OF_DROP_CRYSTAL]);
        int _index = Random.Range(0, _amountOfDrop[_AMOUNT_OF_DROP_CRYSTAL].Length - 1);
        // The crystal item receives the chunk size multiplied by DropItemCrystal.MULTIPLIER.
        _gameObject.GetComponent<DropItemCrystal>().setCrystals(_tmp[_index] * DropItemCrystal.MULTIPLIER);
        _tmp.RemoveAt(_index);
        _amountOfDrop[_AMOUNT_OF_DROP_CRYSTAL] = _tmp.ToArray();
    }

}
