// Stand-in for NGUI 3.x (Tasharen Entertainment): EventDelegate, the delegate list entry that
// buttons, sliders and tweens execute. Written from the game's calls; not the NGUI source.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// One entry of an NGUI event list: either a callback whose target is a MonoBehaviour (kept as
/// target + method name and called by reflection, so a destroyed target is skipped) or a raw
/// delegate (lambdas, static methods).
/// </summary>
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;

	/// <summary>Removed from its list after it has run once.</summary>
	public bool oneShot = false;

	Callback mCachedCallback;
	bool mRawDelegate = false;
	MethodInfo mMethod;

	public EventDelegate () { }
	public EventDelegate (Callback call) { Set(call); }
	public EventDelegate (MonoBehaviour target, string methodName) { Set(target, methodName); }

	public MonoBehaviour target { get { return mTarget; } }
	public string methodName { get { return mMethodName; } }

	/// <summary>True while there is something to call (a live target or a raw delegate).</summary>
	public bool isValid
	{
		get
		{
			if (mRawDelegate) return mCachedCallback != null;
			return mTarget != null && !string.IsNullOrEmpty(mMethodName);
		}
	}

	/// <summary>Valid and its target, if any, is enabled and active.</summary>
	public bool isEnabled
	{
		get
		{
			if (mRawDelegate) return mCachedCallback != null;
			if (mTarget == null) return false;
			return mTarget.enabled && mTarget.gameObject.activeInHierarchy;
		}
	}

	void Set (Callback call)
	{
		Clear();
		if (call == null) return;
		mTarget = call.Target as MonoBehaviour;
		if (mTarget == null)
		{
			mRawDelegate = true;
			mCachedCallback = call;
			mMethodName = null;
		}
		else
		{
			mMethodName = call.Method.Name;
			mMethod = call.Method;
		}
	}

	public void Set (MonoBehaviour target, string methodName)
	{
		Clear();
		mTarget = target;
		mMethodName = methodName;
	}

	public void Clear ()
	{
		mTarget = null;
		mMethodName = null;
		mRawDelegate = false;
		mCachedCallback = null;
		mMethod = null;
	}

	/// <summary>Calls the delegate; false if there was nothing to call.</summary>
	public bool Execute ()
	{
		if (mRawDelegate)
		{
			if (mCachedCallback == null) return false;
			mCachedCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		if (mMethod == null)
		{
			for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
				mMethod = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public |
					BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (mMethod == null)
			{
				Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
				return false;
			}
		}
		try
		{
			mMethod.Invoke(mTarget, null);
		}
		catch (TargetInvocationException ex)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
		}
		return true;
	}

	public override bool Equals (object obj)
	{
		if (obj == null) return !isValid;

		Callback callback = obj as Callback;
		if (callback != null)
		{
			if (mRawDelegate) return callback.Equals(mCachedCallback);
			MonoBehaviour mb = callback.Target as MonoBehaviour;
			return mTarget == mb && string.Equals(mMethodName, callback.Method.Name);
		}

		EventDelegate del = obj as EventDelegate;
		if (del != null)
		{
			if (mRawDelegate || del.mRawDelegate)
				return mRawDelegate == del.mRawDelegate && Equals(mCachedCallback, del.mCachedCallback);
			return mTarget == del.mTarget && string.Equals(mMethodName, del.mMethodName);
		}
		return false;
	}

	static int s_Hash = "EventDelegate".GetHashCode();
	public override int GetHashCode () { return s_Hash; }

	public override string ToString ()
	{
		if (mRawDelegate) return mCachedCallback == null ? null : mCachedCallback.Method.Name;
		if (mTarget == null) return null;
		return mTarget.GetType().Name + "/" + mMethodName;
	}

	/// <summary>
	/// Runs each delegate of the list in order. A delegate may change the list while it runs;
	/// one-shot delegates leave the list after their call. An exception is logged and the rest
	/// still run, as NGUI does in a player build.
	/// </summary>
	static public void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try
				{
					del.Execute();
				}
				catch (Exception ex)
				{
					Debug.LogError(ex.ToString());
				}
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot)
				{
					list.RemoveAt(i);
					continue;
				}
			}
			++i;
		}
	}

	static public bool IsValid (List<EventDelegate> list)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del != null && del.isValid) return true;
		}
		return false;
	}

	static public EventDelegate Set (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	static public void Set (List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	static public EventDelegate Add (List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	/// <summary>Adds the callback unless the list holds it already (then that entry is returned).</summary>
	static public EventDelegate Add (List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		for (int i = 0, imax = list.Count; i < imax; ++i)
		{
			EventDelegate del = list[i];
			if (del != null && del.Equals(callback)) return del;
		}
		EventDelegate ed = new EventDelegate(callback);
		ed.oneShot = oneShot;
		list.Add(ed);
		return ed;
	}

	static public void Add (List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev.oneShot); }

	static public void Add (List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null) return;
		for (int i = 0, imax = list.Count; i < imax; ++i)
		{
			EventDelegate del = list[i];
			if (del != null && del.Equals(ev)) return;
		}
		EventDelegate copy = new EventDelegate();
		copy.mTarget = ev.mTarget;
		copy.mMethodName = ev.mMethodName;
		copy.mRawDelegate = ev.mRawDelegate;
		copy.mCachedCallback = ev.mCachedCallback;
		copy.mMethod = ev.mMethod;
		copy.oneShot = oneShot;
		list.Add(copy);
	}

	static public bool Remove (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0, imax = list.Count; i < imax; ++i)
		{
			EventDelegate del = list[i];
			if (del != null && del.Equals(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	static public bool Remove (List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null) return false;
		for (int i = 0, imax = list.Count; i < imax; ++i)
		{
			EventDelegate del = list[i];
			if (del != null && del.Equals(ev))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
