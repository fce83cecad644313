/*
 * Carries an event name and an ordered list of payload objects that EventDispatcher hands to
 * listeners.
 */
using System.Collections.Generic;

public class CustomEvent
{
	private string _eventName;
	private List<object> _data = new List<object>();
	
	public CustomEvent(string eventName)
	{
		_eventName = eventName;
	}
	
	public CustomEvent (string pEventName , List<object> pObjects)
	{
		_eventName = pEventName;
		// Keeps the caller's list itself, so later changes to that list show up here.
		_data = pObjects;
	}
	
	public void eraseData()
	{
		_data = new List<object>();	
	}
	
	public string getName()
	{
		return _eventName;
	}
	
	public void addData(object obj)
	{
		_data.Add(obj);
	}
	
	public List<object> getData()
	{
		return _data;
	}
	
	public object getDataAt(int index)
	{
		if(index < _data.Count)
		{
			return _data[index];	
		}
		return null;
	}
}
