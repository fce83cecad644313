/*
 * Shows a pulsing icon on the grid and is reached through a lazily cached singleton. Each frame
 * Update eases the scale toward a large or small size and reverses near either end. setTexture
 * recolors the material, sets the height above the map and swaps the texture. Awake must run
 * before setTexture, because setTexture uses the cached transform.
 */
using UnityEngine;

public class ContextGridIconControl: MonoBehaviour{
	public const string NO_SIGN = "nosign";
	public const string WALK = "walk";
	private float _timeToPingPongAnimation = 0.05f;
	private static float START_POSITION_Y = 0.12f; //place over the map
	private Transform _myTransform;
	private Material _myMaterial;
	private float _minScaleSize = 0.5f;
	private float _maxScaleSize = 1.7f;
	private bool _goUp = true;
	
	public Texture2D noSignTexture2D;
	public Texture2D crossHairTexture2D;
	public Texture2D walkTexture2D;
	public Texture2D grabTexture2D;
	public Texture2D rescueTexture2D;
	
	private static ContextGridIconControl _meInstance;
	
	/// <summary>
	/// The first call looks up the component on the grid light's plane child, and later calls
	/// return the cached reference.
	/// </summary>
	public static ContextGridIconControl getInstance(){
		if(_meInstance == null){
			_meInstance = Main.FindGameObject("GridLight").transform.Find("Grid_light_plane_mesh").GetComponent<ContextGridIconControl>();
		}
		return _meInstance;
	}
	
	void Awake(){
		// Reading renderer.material gives this renderer its own material instance, so later color
		// and texture changes affect only this icon.
		_myMaterial = renderer.material;
		_myTransform = GetComponent<Transform>();
	}
	
	void Update(){
		
		// Lerp only approaches its target and never reaches it, so direction flips at 0.7 and 1.5,
		// which are 0.2 inside the 0.5 and 1.7 targets.
		if(_myTransform.localScale.x <=_minScaleSize+0.2f){
			_goUp = true;
		} else if(_myTransform.localScale.x >=_maxScaleSize-0.2f){
			_goUp = false;
		}
		
		// The lerp factor is 0.05 * 70 * deltaTime = 3.5 * deltaTime, which is about 0.058 per
		// frame at 60 fps.
		_myTransform.localScale = Vector3.Lerp(_myTransform.localScale,_goUp?new Vector3(_maxScaleSize,_maxScaleSize,_maxScaleSize):new Vector3(_minScaleSize,_minScaleSize,_minScaleSize), _timeToPingPongAnimation * Time.deltaTime*70);
	}
	
	
	public void setTexture(string textureType, Color colorToSet, float positionYAdd = 0f){
		if(_myMaterial == null){
			_myMaterial = renderer.material;
		}
		_myMaterial.color = colorToSet;
		_myTransform.position = new Vector3(_myTransform.position.x,START_POSITION_Y+positionYAdd,_myTransform.position.z);
		// Only NO_SIGN and WALK are handled; any other type string keeps the current texture,
		// though color and height still change.
		switch(textureType){
			case NO_SIGN:
				_myMaterial.mainTexture = null;
			break;
			case WALK:	
				_myMaterial.mainTexture = walkTexture2D;
			break;
		}
	}
	
	
}
