using System;
using System.Collections.Generic;
using UnityEngine;

namespace Garravel
{
	/// <summary>
	/// Runs actions after a delay, on the frame loop; each action carries a tag so that its owner
	/// can cancel everything it scheduled. The object is made on first use and kept across scenes;
	/// during shutdown Instance gives null.
	/// </summary>
	public class Scheduler : MonoBehaviour
	{
		private class Entry
		{
			public Action action;
			public float time;
			public object tag;
		}

		private static Scheduler instance;
		private static bool applicationExists;

		private List<Entry> _entries = new List<Entry>();

		public static Scheduler Instance
		{
			get
			{
				if (instance == null && !applicationExists)
				{
					instance = FindObjectOfType<Scheduler>();
					if (instance == null)
					{
						GameObject schedulerObject = new GameObject("Garravel Scheduler", typeof(Scheduler));
						instance = schedulerObject.GetComponent<Scheduler>();
						DontDestroyOnLoad(schedulerObject);
					}
				}
				return instance;
			}
		}

		/// <summary>
		/// Makes sure the scheduler exists before it is needed.
		/// </summary>
		public void Required()
		{
		}

		public void Schedule(Action action, float delay, object tag)
		{
			Entry entry = new Entry();
			entry.action = action;
			entry.time = Time.time + delay;
			entry.tag = tag;
			_entries.Add(entry);
		}

		public void UnscheduleAllForTag(object tag)
		{
			_entries.RemoveAll(delegate(Entry e) { return Equals(e.tag, tag); });
		}

		private void Update()
		{
			float now = Time.time;
			// Due entries are taken out first, so an action may schedule or cancel others.
			List<Entry> due = _entries.FindAll(delegate(Entry e) { return e.time <= now; });
			if (due.Count == 0)
			{
				return;
			}
			_entries.RemoveAll(delegate(Entry e) { return e.time <= now; });
			foreach (Entry entry in due)
			{
				entry.action();
			}
		}

		private void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}

		private void OnApplicationQuit()
		{
			applicationExists = true;
		}
	}
}
