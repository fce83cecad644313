/*
 * Button that flips a selected flag on each completed tap and reports the new state through
 * onSelect or onUnselect, then onChange. The selected property reports only real changes.
 */
using System;
using UnityEngine;

public class MTToggleButton : MTButton {
	public Action<GameObject> onSelect;	
	public Action<GameObject> onUnselect;
	public Action<GameObject> onChange;
	
	protected bool mSelected;
	
	public bool selected{
		set{
			if(mSelected != value){
				mSelected = value;
				invalidateCurrentState();
			}
		}
		get{return mSelected;}
	}
	
	
	
	protected override void preinitDelegates(){
		base.preinitDelegates();
		
		onSelect += selectButton;
		onUnselect += unselecButton;
		onChange += changed;
		
	}
	
	protected override void destroyDelegates(){
		base.destroyDelegates();
		onSelect = null;
		onUnselect = null;
		onChange = null;
	}
		
	protected virtual void selectButton(GameObject button){}
	protected virtual void unselecButton(GameObject button){}
	protected virtual void changed(GameObject button){}
	
	protected override void end(GameObject button){
		// The flag flips before the notifications, so their handlers read the new state.
		mSelected = !mSelected;		
		invalidateCurrentState();
		base.end(button);
	}
	
	/// <summary>
	/// The actions are invoked without null checks. preinitDelegates subscribes no-op handlers so
	/// they stay non-null until destroyDelegates clears them.
	/// </summary>
	protected void invalidateCurrentState(){
		if(mSelected){
			onSelect(gameObject);
		}
		else{			
			onUnselect(gameObject);
		}
		onChange(gameObject);	
	}
}
