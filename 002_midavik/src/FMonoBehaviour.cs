/*
 * Base behaviour that combines pause tracking, a string-keyed event dispatcher, sound playback
 * delegated to a CAudible, and pool membership. Listeners are stored per event name as
 * EventFunctionBind entries. Dispatch walks a copy of the list, and removal nulls a binding's
 * delegate so copies already being walked skip it. The prefab enum, assigned by the pooler
 * callbacks, decides whether removeSelf hands the object back to GameObjectFactory or destroys it.
 * resetState and initStart are the hooks the default pooler callbacks call on hide and on use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FMonoBehaviour : FMonoPausable, IAudible, IPoolable
{
    /// <summary>
    /// Maps an event name to its bindings. Adding the same delegate twice stores two bindings, and
    /// it is then invoked once per binding.
    /// </summary>
    private Dictionary<string, List<EventFunctionBind>> _eventContainer = new Dictionary<string, List<EventFunctionBind>>();

    public delegate void EventFunc(CustomEvent eventName);

    protected PrefabEnum _prefabEnum = PrefabEnum.NONE;
    protected CAudible _audibleObject = new CAudible();

    #region FMonoBehaviour are able to dispatch custom events
    //attach event to specific notify
    public void addEventListener(string eventName, EventFunc func)
    {
        if(_eventContainer.ContainsKey(eventName))
        {
            _eventContainer[eventName].Add( new EventFunctionBind(eventName, func));
        }
        else
        {
            List<EventFunctionBind> lBindEvents = new List<EventFunctionBind>();
            lBindEvents.Add( new EventFunctionBind(eventName, func));
            _eventContainer.Add(eventName, lBindEvents);        
        }

    }

    public void dispatchEvent(string s)
    {
        if (!_eventContainer.ContainsKey(s))
            return;

        // Walks a copy so listeners that add or remove bindings during dispatch do not change the
        // list being iterated. Bindings removed meanwhile are skipped because clean nulls their
        // delegate.
        List<EventFunctionBind> eventFuncs = new List<EventFunctionBind>(_eventContainer[s]);

        for (int i = 0; i < eventFuncs.Count; i ++)
        {
            if (eventFuncs[i].Equals(s))
            {
                // This overload sends each listener a new CustomEvent built from the name alone.
                eventFuncs[i].invokeCustomMethod();
            }
        }
    }

    /// <summary>
    /// Counts event names, not bindings. For example, two names with 3 and 1 listeners give 2 here
    /// and 4 from countAddedEvents.
    /// </summary>
    public int size()
    {
        return (_eventContainer == null ? 0 : _eventContainer.Count);
    }

    public int countAddedEvents()
    {
        Dictionary<string, List<EventFunctionBind>>.KeyCollection lKeys = _eventContainer.Keys;
        int lResult = 0;
        foreach(string key in lKeys)
        {
            if (_eventContainer[key] == null)
                continue;
            lResult += _eventContainer[key].Count;               
        }
        return lResult;
    }

    public void dispatchEvent(CustomEvent s)
    {
        if (!_eventContainer.ContainsKey(s.getName()))
            return;


        List<EventFunctionBind> eventFuncs = new List<EventFunctionBind>(_eventContainer[s.getName()]);
        
        for (int i = 0; i < eventFuncs.Count; i ++)
        {
            if (eventFuncs[i].Equals(s.getName()))
            {
                eventFuncs[i].invokeCustomMethod(s);
            }
        }
    }

    public void removeEventListeners()
    {
        //erase listeners - setup default dictionary
        _eventContainer = new Dictionary<string, List<EventFunctionBind>>();
    }
    
    public void removeEventListener(string eventName, EventFunc func)
    {
        if (!_eventContainer.ContainsKey(eventName))
            return;
        
        List<EventFunctionBind> lFuncArray = _eventContainer[eventName];
        
        for (int i = 0; i < lFuncArray.Count; i ++)
        {
            // Matches both name and delegate, so every binding of that delegate under the name is
            // removed. RemoveAt(i--) steps the index back so the element shifted into slot i is
            // still checked.
            if (lFuncArray[i].containFuncAndEventName(eventName, func))
            {
                lFuncArray[i].clean();
                lFuncArray.RemoveAt(i--);
            }
        }

        // Dropping the emptied name keeps size and the ContainsKey checks from reporting it.
        if (lFuncArray.Count == 0)
        {
            _eventContainer.Remove(eventName);
        }
    }

    #endregion

    /// <summary>
    /// You can put code here instead of Awake, Start etc.
    /// /// </summary>
    public virtual void initStart(){}

    /// <summary>
    /// You can override this meethod and initialize your coroutines methods here if you want.
    /// /// </summary>
    public virtual IEnumerator initStartCoroutine()
    {
        yield return new WaitForEndOfFrame();
        initStart();
    }
    public virtual void resetState()
    {
        resetPauseParams();
    }

    //        pooled section
    public virtual void assignPrefabEnum(PrefabEnum pPrefabEnum)
    {
        _prefabEnum = pPrefabEnum;
    }

    public virtual void blockPooling()
    {
        _prefabEnum = PrefabEnum.BLOCKED;
    }

    public virtual PrefabEnum getPrefabEnum()
    {
        return _prefabEnum;
    }

    public virtual bool isPooled()
    {
        // Any value other than NONE counts as pooled, BLOCKED included.
        return (_prefabEnum == PrefabEnum.NONE ? false : true);
    }

    public virtual void removeSelf()
    {
        // With a prefab enum, coroutines are stopped and the object is handed to
        // GameObjectFactory. If no pool is registered for that enum, putOffGameObject returns and
        // the object stays as it is. Only NONE leads to Destroy.
        if (_prefabEnum != PrefabEnum.NONE)
        {
            cleanBeforeAdditingToPooler();
            GameObjectFactory.putOffGameObject(_prefabEnum, gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public virtual void cleanBeforeAdditingToPooler()
    {
        StopAllCoroutines();
    }
    public virtual void removeSelfAfterDelay(float pDelay)
    {
        StartCoroutine("removeSelfAfterDelayCoroutine", pDelay);
    }

    private IEnumerator removeSelfAfterDelayCoroutine(float pDelay)
    {
        // Waits out the current frame and then pDelay seconds. A request with 2 seconds therefore
        // removes the object at least 2 seconds plus the rest of that frame later.
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(pDelay);
        removeSelf();
    }

    #region IAudible implementation

    public virtual void assignSoundControl(ISoundControl lSC)
    {
        _audibleObject.assignSoundControl(lSC);
    }

    [Obsolete("Use playSound method with struct param instead!")]
    public virtual bool playSound(string soundType, int pForceSoundIndex = -1, bool loop = false, bool pGenerateNewAudioSource = false, bool pOmitWhenAlreadyPlaying = false, bool pCreateStandaloneGO = false)
    {
        return _audibleObject.playSound(soundType, pForceSoundIndex, loop, pGenerateNewAudioSource, pOmitWhenAlreadyPlaying, pCreateStandaloneGO);
    }

    public virtual bool playSound(SoundParams pSoundParams)
    {
        return _audibleObject.playSound(pSoundParams);
    }

    public virtual bool playSoundIncludingDelay(SoundParams pSoundParams, float pFraction)
    {
        return _audibleObject.playSoundIncludingDelay(pSoundParams, pFraction);
    }

    #endregion

    /// <summary>
    /// Pairs one delegate with its event name. Equals compares only against a string naming the
    /// event, and GetHashCode stays reference-based.
    /// </summary>
    protected internal class EventFunctionBind
    {
        string _eventName;
        public EventFunc _func;
        
        public EventFunctionBind(string eventName, EventFunc func)
        {
            _func = func;
            _eventName = eventName;
        }
        
        public override bool Equals ( object param )
        {
            // Any non-string argument, including another binding, compares unequal.
            if (param is string && _eventName == (string)param)
                return true;
            
            return false;
        }
        
        public override int GetHashCode()
        {
            return base.GetHashCode ();
        }
        
        public void invokeCustomMethod(CustomEvent e)
        {
            if (_func == null)
                return;
            _func(e);
        }

        public void invokeCustomMethod()
        {
            if (_func == null)
                return;
            _func(new CustomEvent(_eventName));
        }
        
        public bool containFuncAndEventName(string eventName, EventFunc func)
        {
            if (_eventName != eventName|| _func != func)
            {
                return false;
            }
            return true;
        }
        
        public void clean()
        {
            // Nulling the delegate turns both invoke methods into no-ops for any list copy still
            // holding this binding.
            _func = null;
        }
    }
}
