/*
 * A Unity component that keeps references to the SSAO and bloom effects of a main camera and a
 * prepare camera, and applies Unity's quality level through one entry point. Start reapplies the
 * level that is already active, and OnDestroy drops the effect references. Other code reaches the
 * component through getInstance, which looks it up on the main game object.
 */
using UnityEngine;

public class AdditionalQualitySettings : MonoBehaviour {

	public SSAOEffect mainCameraSSAOEffect;
	public SSAOEffect prepareCameraSSAOEffect;

	public BloomAndLensFlares mainCameraBloomAndLensFlares;
	public BloomAndLensFlares prepareCameraBloomAndLensFlares;


	private static AdditionalQualitySettings _meInstance;

	/// <summary>
	/// Looks up the component on the main game object the first time it is called, then returns
	/// that cached reference on every later call.
	/// </summary>
	public static AdditionalQualitySettings getInstance() {
	/// <summary>Provides a singleton instance of this class</summary>
		if (_meInstance == null) { 
			_meInstance = Main.GetMainGameObject().GetComponent<AdditionalQualitySettings>(); 
		}
		return _meInstance;
	}

	void Start () {
		// Pushes the current level through setQualityLevel so that its camera lookups run once at
		// startup.
		setQualityLevel(QualitySettings.GetQualityLevel());
	}

	void OnDestroy() {
		mainCameraSSAOEffect = null;
		prepareCameraSSAOEffect = null;
		mainCameraBloomAndLensFlares = null; 
		prepareCameraBloomAndLensFlares = null; 
	}

	public void turnOnOffSSAO(bool isOn, bool justOpositeChanage = false) {

	}

	public void turnOnOffShadows(bool isOn) {

	}



	public void turnOnOffBloom(bool isOn, bool justOpositeChanage = false) {

	}
	
	
	public void setQualityLevel(int qualityLevelNumber) {
		// Passing true makes Unity also apply the expensive changes of the level, not just the
		// cheap ones.
		QualitySettings.SetQualityLevel(qualityLevelNumber, true);

		Transform lEffect;
		lEffect = CameraSelection.getMainCamera ().transform.Find ("_effect");

		Camera lCam;
		lCam = Main.FindGameObject("Camera/_camInternal").camera;
		// Stops here if the internal camera object is missing.
		FAssert.Assert.isNotNull(lCam);
	}
	
	public int getCurrentQualityLevel() {
		return QualitySettings.GetQualityLevel();
	}
}
