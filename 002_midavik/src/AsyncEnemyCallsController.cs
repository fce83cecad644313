using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Singleton scheduler that spreads enemy sight and path-finding calls over frames; get it only
/// through getInstance, which adds it to the Main object.
/// </summary>
public class AsyncEnemyCallsController : FMonoBehaviour
{
    #region CustomEvent
    public delegate void EnemyPathFindingFunc();
    public delegate void EnemyLosFunc();
    #endregion

    #region EnemyStructures
    /// <summary>
    /// Binds one enemy's sight and path callbacks. Lists find entries by value equality, so remove
    /// and contains only match a copy with the same field values.
    /// </summary>
    public struct BinderLosAndPathFindingFunc
    {
        public BinderLosAndPathFindingFunc(EnemyPathFindingFunc pPathFindingFunc, EnemyLosFunc pLosFunc, GameObject pRootGameObject) {
            robotRootGameObject = pRootGameObject;
            distanceToPlayer = 0;
            frameOfLastUpdate = 0;
            enemyPathFindingFunc = pPathFindingFunc;
            enemyLosFunc = pLosFunc;
        }

        public float distanceToPlayer;
        public int frameOfLastUpdate;
        public GameObject robotRootGameObject;
        public EnemyPathFindingFunc enemyPathFindingFunc;
        public EnemyLosFunc enemyLosFunc;
    }
    #endregion

    private static AsyncEnemyCallsController _instance = null;

    /// <summary>
    /// Round-robin list: each frame runs about log2(Count) of these entries in turn.
    /// </summary>
    private List<BinderLosAndPathFindingFunc> _pathFindingFuncList = null;
    /// <summary>
    /// Priority list: all of these run each frame until 20 ms is spent, then the next frame picks
    /// up where this one stopped.
    /// </summary>
    private List<BinderLosAndPathFindingFunc> _pathFindingFuncPriority = null;
    /// <summary>
    /// Entries are added with the normal list but only removed here; nothing in the shown code
    /// reads this list.
    /// </summary>
    private List<BinderLosAndPathFindingFunc> _enemyLosUpdate = null;

    /// <summary> Maximum number of hyrids call updates on a single frame </summary>
    private int _maxUpdatingHybridsOnOneFrame;
    /// <summary> Number of currently updating hybrid functions on a single frame </summary>
    private int _funcCounter;

    private int _lastUpdatedIndexInPriority = 0;


    public static AsyncEnemyCallsController getInstance() {
        if (_instance == null) {
            // Created lazily and disabled until initAStarEnemyController's coroutine turns Update
            // on.
            _instance = Main.getInstance().gameObject.AddComponent<AsyncEnemyCallsController>();
            _instance.initPrivateVariables();

            // bye bye. we only need one update function here
            _instance.enabled = false;
        }
        return _instance;
    }

    void OnDestroy() {
        _pathFindingFuncList.Clear();
        _pathFindingFuncPriority.Clear();
        _pathFindingFuncList = null;
        _pathFindingFuncPriority = null;
    }

    void initPrivateVariables() {
        _pathFindingFuncPriority = new List<BinderLosAndPathFindingFunc>();
        _pathFindingFuncList = new List<BinderLosAndPathFindingFunc>();
        _enemyLosUpdate = new List<BinderLosAndPathFindingFunc>();
    }

    /// <param name="pFirstReapt"> The delay brefore first invoke </param>
    /// <param name="pTimeRepeating"> The delay before repeating invoking </param>
    public void initAStarEnemyController(float pFirstReapt, float pTimeRepeating) { /// @Depricated. All needed parameters are constants
        // reset dynamic data
        _funcCounter = 0;

        // Waits about two frames so the lists can be filled before Update starts calling into
        // them.
        StartCoroutine("removeLock");
    }

    IEnumerator removeLock() { // just for case: to prevent initialization if function-array is not filled, yet
        // Uses the current frame's deltaTime, so the wait in seconds changes with the frame rate.
        yield return new WaitForSeconds(Time.deltaTime * 2);
        enabled = true;
    }

    void updateFunc() {
        // Steps the counter first, so with 3 entries and a counter of 2 the next call runs index
        // 0. Callers must make sure Count is above zero or the modulo divides by zero.
        _funcCounter = ++_funcCounter % _pathFindingFuncList.Count;

        _pathFindingFuncList[_funcCounter].enemyLosFunc();
        _pathFindingFuncList[_funcCounter].enemyPathFindingFunc();
    }

    void updateFuncPriority() {
        if (_pathFindingFuncPriority.Count == 0)
            return;

        float timer = 0;
        float timeStamp = Time.realtimeSinceStartup;

        // Resumes at the saved index. Wrapping with modulo keeps the index in range after entries
        // were removed, so an index of 5 with 3 entries starts at 2.
        for (int i = _lastUpdatedIndexInPriority % _pathFindingFuncPriority.Count; i < _pathFindingFuncPriority.Count; i++) {
            // Reads the time spent before this entry's calls, so the entry that crosses 20 ms
            // still runs fully and the break only comes on the next pass.
            timer = Time.realtimeSinceStartup - timeStamp;

            _pathFindingFuncPriority[i].enemyLosFunc();
            _pathFindingFuncPriority[i].enemyPathFindingFunc();

            _lastUpdatedIndexInPriority = i;

            if (timer > 0.02f /* 0.02s == 20ms, so we target 50 FPS */) {
                break;
            }
        }

        // Moves past the last entry that ran, so the next frame starts with the one after it. At
        // the end of the list it wraps round through the modulo above.
        _lastUpdatedIndexInPriority++;
    }

    /// pFunc is an instance of structure. we expect adding pFunc a first time
    public void addFuncPriority(BinderLosAndPathFindingFunc pFunc) {
        // Returns early on a duplicate, so repeated calls do not run an enemy twice per frame.
        if (_pathFindingFuncPriority.Contains(pFunc)) {
            return;
        }

        _pathFindingFuncPriority.Add(pFunc);
        // Moving an entry into priority takes it out of the round-robin list so it is not updated
        // twice.
        removeFunc(pFunc);
        adjustMaxCalls();
    }

    void adjustMaxCalls() {
        if (null == _pathFindingFuncList)
            return;

        int pFuncCount = _pathFindingFuncList.Count;

        if (0 == pFuncCount) {
            _maxUpdatingHybridsOnOneFrame = 0;
            return;
        }

        if (1 == pFuncCount) {
            _maxUpdatingHybridsOnOneFrame = 1;
            return;
        }

        // Logarithmic budget: 8 entries give 3 calls a frame and 100 give 6, so the per-frame cost
        // grows slowly with the enemy count.
        _maxUpdatingHybridsOnOneFrame = (int)Mathf.Log(pFuncCount, 2);
    }

    public void clean(BinderLosAndPathFindingFunc pFunc) {
        removeFuncPriority(pFunc);
        removeFunc(pFunc);
    }

    // pFunc can be not added already to list. we excpect only removing.
    //  so nothing happend. programm also will execute right way
    public void removeFuncPriority(BinderLosAndPathFindingFunc pFunc) {
        if ((null == _pathFindingFuncPriority) || (_pathFindingFuncPriority.Contains(pFunc) == false)) {
            return;
        }

        _pathFindingFuncPriority.Remove(pFunc);

        // Demoting goes back to the round-robin list, so one enemy always lives in exactly one of
        // the two lists.
        addFunc(pFunc);
        adjustMaxCalls();
    }

    /// pFunc is an instance of structure. we expect adding pFunc a first time
    public void addFunc(BinderLosAndPathFindingFunc pFunc) {
        _pathFindingFuncList.Add(pFunc);
        _enemyLosUpdate.Add(pFunc);
        adjustMaxCalls();
    }

    // pFunc can be not added already to list. we excpect only removing.
    //  so nothing happend. programm also will execute right way
    public void removeFunc(BinderLosAndPathFindingFunc pFunc) {
        _enemyLosUpdate.Remove(pFunc);

        if (null == _pathFindingFuncList)
            return;

        _pathFindingFuncList.Remove(pFunc);
        // Pulls the counter back when it ends up past the new end of the list, so updateFunc's
        // increment does not skip an entry.
        if (_funcCounter != 0) {
            if (_funcCounter >= _pathFindingFuncList.Count) {
                _funcCounter--;
            }
        }
        adjustMaxCalls();
    }

    void Update()  {
        if ((null != _pathFindingFuncPriority) && (_pathFindingFuncPriority.Count != 0)) {
            updateFuncPriority();
        }

        if (_pathFindingFuncList.Count == 0)
            return;

        // Runs a fixed number of round-robin steps; with fewer entries than steps, some entries
        // update more than once a frame.
        for (int i = 0; i < _maxUpdatingHybridsOnOneFrame; i++) {
            updateFunc();
        }
    }
}
