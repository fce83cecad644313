/*
 * Shows button state by swapping the mesh on this object's MeshFilter: the tap mesh on press, the
 * idle mesh on release or cancel, and an optional disabled mesh. It subscribes to the sibling
 * button's actions once. That happens the first time Awake or OnEnable finds both the idle and the
 * tap mesh assigned.
 */
using UnityEngine;

[RequireComponent(typeof(MTButton))]
public class MTButtonAtlasSprite : MonoBehaviour {
	protected MTButton button;
	
	public Mesh idleMesh;
	public Mesh tapMesh;
	public Mesh disableMesh;
	
	private bool _isDisable;
	private MeshFilter _buttonMeshFilter;
	
	void Awake(){
		setButton();
	}
	
	void OnDestroy(){
		button = null;
		idleMesh = null;
		tapMesh = null;
		_buttonMeshFilter = null;		
	}
	
	void OnEnable () {
		setButton();	
	}
	
	/// <summary>
	/// The null check makes setup run once. If either mesh is missing nothing subscribes, and the
	/// next Awake or OnEnable tries again. Ending with isDisable = false shows the idle mesh when a
	/// disabled mesh exists.
	/// </summary>
	protected void setButton(){
		if(button == null && idleMesh != null && tapMesh != null){
			initButtonController();
			_buttonMeshFilter = gameObject.GetComponent<MeshFilter>();			
			initButtonDelegates();
			isDisable = false;
		}
	}
	
	protected virtual void initButtonDelegates(){
		button.onTapBegin+=onTap;
		button.onTapEnd+=onIdle;
		button.onTapCancel+=onCancel;		
	}
	
	protected virtual void initButtonController(){
		button = gameObject.GetComponent<MTButton>();
	}
	
	protected virtual void onTap(GameObject button){		
		if(_isDisable) return;
		_buttonMeshFilter.mesh = tapMesh;
		_buttonMeshFilter.mesh.RecalculateBounds();
	}
	
	protected virtual void onCancel(GameObject button){
		if(_isDisable) return;
		_buttonMeshFilter.mesh = idleMesh;
		_buttonMeshFilter.mesh.RecalculateBounds();
	}
	
	protected virtual void onIdle(GameObject button){
		if(_isDisable) return;
		_buttonMeshFilter.mesh = idleMesh;
		_buttonMeshFilter.mesh.RecalculateBounds();
	}
	
	/// <summary>
	/// Without a disabled mesh only the flag changes, so the current mesh stays while the tap
	/// handlers ignore input.
	/// </summary>
	public virtual bool isDisable{
		set{
			_isDisable = value;
			if(disableMesh!=null){
				if(_isDisable){
					_buttonMeshFilter.mesh = disableMesh;
				}
				else{
					_buttonMeshFilter.mesh = idleMesh;
				}
				_buttonMeshFilter.mesh.RecalculateBounds();
			}
		}
		get{
			return _isDisable;
		}
	}
}
