/*
 * Routes named events to callbacks: a dictionary maps each name to a list of binds, each pairing
 * the name with one delegate. dispatchEvent calls a name's listeners in registration order, and
 * removeEventListener drops matching binds and deletes the name once its list is empty.
 */
using System;
using System.Collections.Generic;

public class EventDispatcher
{
	public delegate void EventFunc(CustomEvent eventName);
	
	private Dictionary<string, List<EventFunctionBind>> _eventContainer = new Dictionary<string, List<EventFunctionBind>>();
		
	public EventDispatcher ()
	{	
	}

	public void addEventListener(string eventName, EventFunc func)
	{
		if (_eventContainer.ContainsKey(eventName)) 
		{
			// Duplicates are kept, so adding the same delegate twice makes it fire twice per
			// dispatch.
			_eventContainer[eventName].Add (new EventFunctionBind (eventName, func));
		} 
		else 
		{	
			List<EventFunctionBind> evt = new List<EventFunctionBind>();
			evt.Add(new EventFunctionBind(eventName ,func));
			_eventContainer.Add(eventName , evt);
		}
	}
	
	public int eventContainerCount()
	{
		return _eventContainer == null ? 0 : _eventContainer.Count;
	}
	
	public void dispatchEvent(string s)
	{
		if(!_eventContainer.ContainsKey(s))
			return;
		
		// Iterates over a copy so listeners that add or remove listeners while being called do not
		// shift this loop.
		List<EventFunctionBind> evtb = new List<EventFunctionBind>(_eventContainer[s]);

		for(int i = 0; i < evtb.Count; i++)
		{
			if(evtb[i].Equals(s))
			{
				// Each listener gets its own fresh CustomEvent carrying only the name and no data.
				evtb[i].invokeCustomMethod();
			}
		}
	}
	
	public void dispatchEvent(CustomEvent s)
	{
		if(!_eventContainer.ContainsKey(s.getName()))
			return;
		
		List<EventFunctionBind> evtb = new List<EventFunctionBind>(_eventContainer[s.getName()]);

		for(int i = 0; i < evtb.Count; i++)
		{
			if(evtb[i].Equals(s.getName()))
			{
				// Every listener gets the same instance, so data one listener adds is visible to
				// those after it.
				evtb[i].invokeCustomMethod(s);
			}
		}
	}
	
	public void removeEventListeners()
	{
		_eventContainer = new Dictionary<string, List<EventFunctionBind>>();
	}
	
	public void removeEventListener(string eventName, EventFunc func)
	{
		if(!_eventContainer.ContainsKey(eventName))
		{
			return;
		}
		
		List<EventFunctionBind> evtbl = _eventContainer[eventName];
		
		for(int i = 0; i < evtbl.Count; i++)
		{
			if(evtbl[i].containFuncAndEventName(eventName, func))
			{
				// Nulling the delegate stops it running even from a copy that a dispatch is
				// already iterating.
				evtbl[i].clean();
				// Post-decrement makes the next pass recheck the element that slid into this slot.
				evtbl.RemoveAt(i--);
			}
		}

		if(evtbl.Count == 0)
		{
			_eventContainer.Remove(eventName);
		}
	}

	protected internal class EventFunctionBind
	{
		private readonly string _eventName;
		public EventFunc _func;
		
		public EventFunctionBind (string eventName, EventFunc func)
		{
			_func = func;
			_eventName = eventName;
		}

		public override bool Equals (object param)
		{			
			if (param is string && _eventName == (string)param)
				return true;
						
			return false;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public void invokeCustomMethod(CustomEvent e)
		{
			if(_func == null)
				return;
			_func(e);
		}
		
		public void invokeCustomMethod()
		{
			if(_func == null)
				return;
			_func(new CustomEvent(_eventName));
		}
		
		public bool containFuncAndEventName(string eventName, EventFunc func)
		{
			if(_eventName != eventName || _func != func)
				return false;
			
			return true;
		}
		
		public void clean()
		{
			_func = null;
		}
	}
}
