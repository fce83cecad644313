/*
 * Queues events that have at least one handler and delivers them in arrival order from Update,
 * calling the handlers registered for the event name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MTEventManager : Singleton<MTEventManager> 
{
	private Queue _eventsQueue = new Queue();
	private Dictionary<string, Action<IEvent>> _events = new Dictionary<string, Action<IEvent>>();
	
	public bool isLimitQueueProcesing = false;
	public float queueProcessTime = 0;
	
	private void Update () 
	{
		float timeout = 0;
		
		while(_eventsQueue.Count > 0)
		{
			// The budget counts deltaTime once per handled event, not elapsed time: with
			// queueProcessTime 0.05 and deltaTime 0.02 the counter reads 0.02, 0.04, 0.06, so
			// three events run and the rest wait for the next frame.
			if(isLimitQueueProcesing == true && timeout > queueProcessTime)
			{
				return;
			}
			IEvent evt = _eventsQueue.Dequeue() as IEvent;
			string name = evt.GetName();
			if(_events.ContainsKey(name) == true)
			{	
				_events[name](evt);
			}
			if(isLimitQueueProcesing == true)
			{
				timeout += Time.deltaTime;
			}
		}
		
	}
	
	private void OnDestroy () 
	{
		_eventsQueue.Clear();
		_eventsQueue = null;
		_events.Clear();
		_events = null;
	}
	
	public bool AddHandler(string eventName, Action<IEvent> handler)
	{
		if(eventName == null || handler == null) return false;
		if(_events.ContainsKey(eventName) == false)
		{
			_events.Add(eventName, null);
		}
		_events[eventName]+=handler;
		
		return true;
	}
	
	public bool RemoveHandler(string eventName, Action<IEvent> handler)
	{
		if(_events.ContainsKey(eventName) == true)
		{
			_events[eventName] -= handler;
			if(_events[eventName] == null)
			{
				_events.Remove(eventName);
			}
		}
		return false;
	}
	
	public void DispatchEvent(IEvent evt)
	{
		string name = evt.GetName();
		// Events with no handler at dispatch time are dropped, not queued.
		if(_events.ContainsKey(name) == true)
		{
			this._eventsQueue.Enqueue(evt);
		}
	}
}
