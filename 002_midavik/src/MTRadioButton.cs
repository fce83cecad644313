/*
 * Toggle button that belongs to a named group. Selecting one member deselects the other selected
 * members of the same group through a static action shared by all instances.
 */
using System;
using UnityEngine;

public class MTRadioButton : MTToggleButton {
	private static Action<string, MTRadioButton> groupElementSelected;	
	public string groupName;
	
	void Awake(){
		groupElementSelected += OnGroupElementSelected;
		preinitDelegates();
	}
	
	public void OnGroupElementSelected(string groupName, MTRadioButton button){
		if(groupName != this.groupName) return;
		if(button == this) return;		
		if(mSelected){
			mSelected = false;
			invalidateCurrentState();	
		}
	}
	
	protected override void end(GameObject button){				
		// Tapping a button that is already selected does nothing, so a tap cannot leave the group
		// empty.
		if(!mSelected)
		{
			base.end(button);
			groupElementSelected(groupName, this);
		}
	}
	
	protected override void destroyDelegates(){
		base.destroyDelegates();
		groupElementSelected -= OnGroupElementSelected;
	}
}
