/*
 * Keeps the level's triggers, each with map cells and actions, and opens a TriggerWindow component
 * when the player steps on a matching cell or a door changes state. initTriggerController must run
 * first, because it builds the trigger list that the lookups, bindObjectsToAction and the checks
 * read. checkTriggerArea is the main path: it skips repeated cells, hands control to open windows
 * while objectives are active or checking is locked, and otherwise opens at most one window.
 * Closing a window drops its trigger, queues repeatable ones until the player leaves their area,
 * and runs the check again. The briefing methods hold the lock until the briefing closes.
 */
using System.Collections.Generic;

using UnityEngine;
using Draretra;

public class TriggerController: FMonoBehaviour
{
    /// <summary>
    /// Event type dispatched before a trigger window opens, with the trigger's id as its only data.
    /// </summary>
    public const string NEW_TRIGGER = "new_trigger";

    /// <summary>
    /// While true, checkTriggerArea opens no new triggers and only passes the old and new cells to
    /// the open windows.
    /// </summary>
    [HideInInspector]
    public bool lockTriggerChecking;
	
	public TriggeringMessageActions triggeringActionMessage00;
	
	private List<Trigger> _triggers;

    /// <summary>
    /// List of triggered contents
    /// </summary>
    public List<Trigger> _triggersInQueue;

    /// <summary>
    /// Windows currently open, one per opened trigger; an entry is removed when that window raises
    /// its close event.
    /// </summary>
    private List<TriggerWindow> _triggerWindow = new List<TriggerWindow>();
    private int _lastWindowId = 800;
    [HideInInspector]
    public List<string> avatarTexturesToLoad;
    /// <summary>
    /// The last cell checked, as x, z and level.
    /// </summary>
    private int[] _lastCheckedPosition;
    private Briefing _briefing;
    private static TriggerController _instance;
    
    /// <summary>
    /// The instance is found lazily on the object named "TriggerObject" and then cached.
    /// </summary>
    public static TriggerController getInstance()
    {
        if(_instance == null)
        {
            _instance = Main.FindGameObject("TriggerObject").GetComponent<TriggerController>();
        }
        return _instance;
    }

    private void Start()
    {
        // The -1 x and z make the first checkTriggerArea call run instead of matching the stored
        // cell.
        _lastCheckedPosition = new int[]{-1, -1, 0};
        _triggersInQueue = new List<Trigger>();
        GameGlobalVariables.MenuElements.TRIGGER_WINDOW_IS_ON = false;
    }

	/// <summary>
	/// Returns the first action of type T with the given name, scanning triggers in list order and
	/// then each trigger's actions. It returns null if there is no match, and needs _triggers to
	/// exist already.
	/// </summary>
	public T getActionByName<T>(string pActionName) where T : TriggerAction
	{
		int numberOfActions = 0;
		for(int i = 0; i < _triggers.Count; i++)
		{
			numberOfActions = _triggers[i].getActions().Length;
			for(int a = 0; a < numberOfActions; a++)
			{
				if( !(_triggers[i].getAction(a) is T) ) continue;
				
				if (_triggers[i].getAction(a).actionName == pActionName)
				{
					return (T)_triggers[i].getAction(a);
				}
			}
		}
		// Triggers that are open or waiting in _triggersInQueue are not in _triggers, so their
		// actions are not found here.
		return null;
	}


    public bool triggerOfIDExists(int pId)
    {
        for(int i = 0; i < _triggers.Count; i++)
        {
            if(_triggers[i].id == pId)
            {
                return true;
            }
        }
        return false;
    }

    public void releaseBriefingLock()
    {
        lockTriggerChecking = false;
    }

    public void createBriefing()
    {
        lockTriggerChecking = true;
        _briefing = Briefing.getInstance();
    }

    public void startBriefing()
    {
        SoundControl.getInstance().streamSoundController.perform();
        // With no briefing, the close handler runs at once so that the lock is released and the
        // area check still happens.
        if(_briefing == null) { handleCloseBriefingPreview(null); return; }
        _briefing.isVisible(true);
        _briefing.addEventListener("on_close", handleCloseBriefingPreview);
    }
    
    private void handleCloseBriefingPreview(CustomEvent e)
    {
        if(_briefing != null)
        {
            // Destroy takes effect at the end of the frame in Unity, so the isVisible call below
            // still reaches a live component.
            Destroy(_briefing.gameObject);
            _briefing.isVisible(false);
        }
        lockTriggerChecking = false;
        GameGlobalVariables.AFTER_PREPARE_POPUP = true;
        Vector3 pos = PlayerAnimationControl.getInstance().transform.position;
        // The lock is now off, so this check can open a trigger on the cell where the player
        // stands.
        checkTriggerArea(MathTools.getRoundedInt(pos.x), MathTools.getRoundedInt(pos.z), GridControl.getInstance().playerPosition[2]);
    }
    
    
    public void initTriggerController(List<Dictionary<string, string>> triggers, bool pMultilevelingEnabled)
    {
        if(this.avatarTexturesToLoad == null)
        {
            this.avatarTexturesToLoad = new List<string>();
        }
        // Ids follow the order of the input and skip null entries without using up a number. For
        // example, the input [a, null, b] gives ids 0 and 1.
        _triggers = new List<Trigger>();
        Trigger trgTrigger;
        List<string> avatarToLoad = new List<string>();
        int triggerId = 0;
        foreach(Dictionary<string, string> bhvTrigger in triggers)
        {
            if(bhvTrigger == null) continue;

            trgTrigger = new Trigger(bhvTrigger, pMultilevelingEnabled);
            trgTrigger.id = triggerId++;
            _triggers.Add(trgTrigger);
            
            avatarToLoad = trgTrigger.getAvatarsToLoad();
            foreach(string url in avatarToLoad)
            {
                // Only URLs the repository does not hold yet are listed. The list itself is not
                // searched before adding.
                if(!ExternalAssetRepository.containsTriggerPopupTexture(url))
                {
                    this.avatarTexturesToLoad.Add(url);
                }
            }
        }
    }
    
    public void bindObjectsToAction(List<GroundLevel> pGroundLevels)
    {
        TriggerAction[] actions = null;
        foreach(Trigger trigger in _triggers)
        {
            actions = trigger.getActions();
            foreach(TriggerAction ta in actions)
            {
                // Messages and facts are linked to objects on the ground levels. Other action
                // types are left alone.
                if(ta is ActionMessage) { ((ActionMessage)ta).initObjectsOnGlowingFields(pGroundLevels); }
                if(ta is ActionFact) { ((ActionFact)ta).initWhenAssetsExist(pGroundLevels); }
            }
        }
    }
	
	public void removeTrigger(Trigger pTrigger)
	{
		for(int i = 0; i < _triggers.Count; i++)
		{
			if(_triggers[i] == pTrigger)
			{
				// Only the first matching entry is removed.
				_triggers.RemoveAt(i);
				break;
			}
		}
	}
    
    public void resetController()
    {
        // The level entry is kept. Resetting x and z lets the next check run even if the player
        // has not moved, unless that cell really is at -1.
        this._lastCheckedPosition[0] = -1;
        this._lastCheckedPosition[1] = -1;
    }

    /// <summary>
    /// Opens a window for the first trigger that has this cell and whose only action is a
    /// scriptable trigger, then stops. Open windows are not consulted here.
    /// </summary>
    private void checkIfThereIsScriptableTriggerOnThisField(int pPosX, int pPosZ, int pY)
    {
        bool needExit = false;
        foreach(Trigger trigger in _triggers)
        {
            if(trigger._area == null) { continue; }
            foreach(int[] area in trigger._area)
            {
                if(area[0] == pPosX && area[1] == pPosZ && area[2] == pY
                   && trigger.getActions().Length == 1 && trigger.getAction(0) is ActionRunScriptableTrigger)
                {
                    openTriggerWindow(trigger);
                    needExit = true;
                    break;
                }
                if(needExit) break;
            }
            if(needExit) break;
        }
    }
    
    public void checkTriggerArea(int x, int z, int pY)
    {
        // Repeated calls for the same cell do nothing. x, z and the level are all stored here.
        if(this._lastCheckedPosition[0] == x && this._lastCheckedPosition[1] == z && this._lastCheckedPosition[2] == pY)
        {
            return;
        }
        int prevX = this._lastCheckedPosition[0];
        int prevZ = this._lastCheckedPosition[1];
        int prevY = this._lastCheckedPosition[2];
        this._lastCheckedPosition[0] = x;
        this._lastCheckedPosition[1] = z;
        this._lastCheckedPosition[2] = pY;

        int posX = x;
        int posZ = z;
        
        bool alreadyTriggered = false;

        // While any open window still has an objective, only scriptable triggers are checked, and
        // the queue below is not drained.
        for(int i = 0; i < _triggerWindow.Count; i++)
        {
            if(_triggerWindow[i].containsAtLeastOneObjective())
            {
                checkIfThereIsScriptableTriggerOnThisField(posX, posZ, pY);
                return;
            }
        }

        if(lockTriggerChecking)
        {
            bool doTheCheck;
            foreach(TriggerWindow tw in _triggerWindow)
            {
                doTheCheck = true;
                // Each window first gets the cell being left. Only if that call returns false does
                // it get the new cell, with the flag set to true.
                doTheCheck = tw.checkField(new int[]{prevX, prevZ, prevY}, false);
                
                this._lastCheckedPosition[0] = x;
                this._lastCheckedPosition[1] = z;
                
                if(!doTheCheck) { tw.checkField(new int[]{x, z, pY}, true); }
            }
            return;
        }
        
        if(_triggers == null) { return; }
        
        alreadyTriggered = false;
        
        // The first trigger with this cell decides the result. Its window opens unless an open
        // window already holds it, and the method then returns without draining the queue.
        foreach(Trigger trigger in _triggers)
        {
            alreadyTriggered = false;
            if(trigger._area == null) { continue; }
            foreach(int[] area in trigger._area)
            {
                if(area[0] == posX && area[1] == posZ && area[2] == pY)
                {
                    
                    foreach(TriggerWindow tw in _triggerWindow)
                    {
                        if(tw.containTrigger(trigger))
                        {
                            alreadyTriggered = true;
                            break;
                        }
                    }
                    
                    if(!alreadyTriggered)
                        openTriggerWindow(trigger);
                    
                    return;
                }
                if(alreadyTriggered) { break; }
            }
            if(lockTriggerChecking) { break; }
        }
        
        Trigger trig;
        // A queued trigger returns to _triggers once the player is on a cell outside its area. For
        // example, with area (3,4,0), closing it at (3,4,0) keeps it queued, and stepping to
        // (3,5,0) restores it. The RemoveAt(x1--) call keeps the index on the next entry.
        for(int x1 = 0; x1 < this._triggersInQueue.Count; x1++)
        {
            trig = this._triggersInQueue[x1];
            alreadyTriggered = false;
            foreach(int[] area in trig._area)
            {
                if(area[0] == posX && area[1] == posZ && area[2] == pY)
                {
                    alreadyTriggered = true;
                    break;
                }
            }
            if(!alreadyTriggered)
            {
                this._triggers.Add(trig);
                this._triggersInQueue.RemoveAt(x1--);
            }
        }
    }

    public void checkTriggerDoor(GameObject door, bool currentState)
    {
        if(_triggers == null) { return; }

        // The door cell comes from truncating its position, so 2.7 becomes 2, while the player
        // checks round instead.
        int[] position = new int[]{(int)door.transform.position.x, (int)door.transform.position.z, door.GetComponent<MBInteractiveObject>().getLevel()};
        foreach(Trigger trigger in _triggers)
        {
            // The trigger gets the opposite of currentState. Every matching trigger opens its own
            // window, even one that is already open.
            if(trigger.isTriggeredFromDoorAndState(position, !currentState))
            {
                openTriggerWindow(trigger);
            }
        }
    }

    private void openTriggerWindow(Trigger triggerParam)
    {
        // Listeners are told about the trigger before its window exists.
        CustomEvent ce = new CustomEvent(TriggerController.NEW_TRIGGER);
        ce.addData(triggerParam.id);
        dispatchEvent(ce);
        
        // Each window is a new component on this object, so several can be open at the same time.
        TriggerWindow trgWindow = this.gameObject.AddComponent<TriggerWindow>();
        
        this._triggerWindow.Add(trgWindow);
        // Window ids start above 800, so the first open window gets 801. Each new window gets the
        // next id, so ids do not repeat after windows close.
        trgWindow.setIdWindow(++_lastWindowId);
        trgWindow.setTrigger(triggerParam);
        trgWindow.isVisible(true);
        trgWindow.addEventListener("close_trigger_window", closeTriggerWindow);
    }
    
    private void closeTriggerWindow(CustomEvent e)
    {
        // The close event carries the window first and then its trigger.
        TriggerWindow trgWindow = e.getData()[0] as TriggerWindow;
        Trigger trigger = e.getData()[1] as Trigger;
        // Repeatable triggers are queued for checkTriggerArea to restore. One-time triggers lose
        // the listener and never return to _triggers.
        if(!trigger.isTriggeredOnce)
        {
            this._triggersInQueue.Add(trigger);
        } else {
            trgWindow.removeEventListener("close_trigger_window", closeTriggerWindow);
        }
        
        _triggerWindow.Remove(trgWindow);
        _triggers.Remove(trigger);
        
        Transform player = GridControl.getInstance().player;
        // This check returns at once if the player's rounded cell equals the stored last cell.
        checkTriggerArea(MathTools.getRoundedInt(player.position.x),
                         MathTools.getRoundedInt(player.position.z), GridControl.getInstance().playerPosition[2]);
    }
}
