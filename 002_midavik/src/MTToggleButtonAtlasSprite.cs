/*
 * Swaps the atlas sprite's idle, tap and disable meshes between two sets whenever the required
 * MTToggleButton changes selection, then redraws the idle state.
 */
using UnityEngine;

[RequireComponent(typeof(MTToggleButton))]

public class MTToggleButtonAtlasSprite : MTButtonAtlasSprite 
{
	protected MTToggleButton toggleButton = null;
	
	private Mesh unselecdedIdleMesh = null;
	private Mesh unselecdedTapMesh = null;
	private Mesh unselecdedDisableMesh = null;
	
	public Mesh selectedIdleMesh = null;
	public Mesh selectedTapMesh = null;
	public Mesh selectedDisableMesh = null;
	
	void Start()
	{
		// The meshes in the base fields at Start are kept as the unselected set; an onChange
		// before Start would restore null meshes.
		unselecdedIdleMesh = idleMesh;
		unselecdedTapMesh  = tapMesh;
		unselecdedDisableMesh  = disableMesh;
	}
	
	override protected void initButtonController() 
	{
		base.initButtonController();
		toggleButton = button as MTToggleButton;
	}

	override protected void initButtonDelegates()
	{
		base.initButtonDelegates();
		// Relies on initButtonController having already set toggleButton; the cast gives null if
		// button is not an MTToggleButton.
		toggleButton.onChange += onChange; 
		toggleButton.onSelect += onSelect;
		toggleButton.onUnselect += onUnselect;
	}
	
	override protected void onTap(GameObject button)
	{
		base.onTap(button);
	}

	private void onChange(GameObject button)
	{
		if(toggleButton.selected == true)
		{
			idleMesh = selectedIdleMesh;
			tapMesh = selectedTapMesh;
			disableMesh = selectedDisableMesh; 
		}
		else
		{
			idleMesh = unselecdedIdleMesh;
			tapMesh = unselecdedTapMesh;
			disableMesh = unselecdedDisableMesh; 
		}
		onIdle(button);
	}
	
	private void onUnselect(GameObject button)
	{
	}
	
	private void onSelect(GameObject button)
	{
	}

	override public bool isDisable { get { return base.isDisable; } set { base.isDisable = value; } }
	
	

}
