/*
 * Turns touch reports into three per-button actions: begin, end and cancel. Other components on
 * the same object subscribe to these actions. Callers report touches through onTouchBegan and
 * onTouchEnded, and both are ignored while this button is disabled or the shared static lock is
 * set. Subclasses react by overriding the virtual begin, end and cancel handlers, which Awake
 * subscribes.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(BoxCollider))]
public class MTButton : MonoBehaviour {
	public Action<GameObject> onTapBegin;
	public Action<GameObject> onTapEnd;
	public Action<GameObject> onTapCancel;
	
	/// <summary>
	/// Static, so setting it blocks every button at once.
	/// </summary>
	private static bool mLockButtons = false;
	public static bool LockButtons{
		set{mLockButtons = value;}
		get{return mLockButtons;}
	}
	
	public TextMesh label;
	public string labelText = string.Empty;
	
	private bool mEnabled = true;
	public bool Enabled {
		get { return mEnabled ; }
		set { mEnabled = value; }
	}
	
	
	public bool isLocked(){
		return mEnabled == false || mLockButtons == true;
	}
		
	void Awake(){
		// The no-op handlers are subscribed first so the actions are non-null, because the touch
		// methods invoke them without a null check.
		preinitDelegates ();
		initLabels();
	}
	
	protected void initLabels(){
		if(label != null && labelText != string.Empty){
			label.text = labelText;
		}
	}
	
	void OnDestroy(){
		destroyDelegates ();
	}
	
	public void onTouchBegan(){
		if (isLocked()) return;
		onTapBegin(gameObject);
	}
	
	public void onTouchEnded(bool buttonHit){
		if (isLocked()) return;		
		
		if(buttonHit){
			onTapEnd(gameObject);
		}
		else{
			onTapCancel(gameObject);
		}						
	}
	
	#region DELEGATES
	protected virtual void preinitDelegates(){
		onTapBegin += begin;
		onTapEnd += end;
		onTapCancel += cancel;
	}
	
	protected virtual void destroyDelegates(){
		onTapBegin = null;
		onTapEnd = null;
		onTapCancel = null;
	}
	
	
	protected virtual void begin(GameObject button){}
	protected virtual void end(GameObject button){}
	protected virtual void cancel(GameObject button){}
	#endregion
}
