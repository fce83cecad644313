/*
 * Sets up the scene's sun light and fog for the current environment. A lighting setup parsed by
 * LightSettingsParser takes priority. Otherwise GameGlobalVariables.TYPE_OF_LIGHT selects one of
 * six fixed presets. Each preset finds the Sun child under SunRoot, places and rotates it, and
 * configures its directional Light. It also copies the chosen intensity into a shared global.
 */
using UnityEngine;

public class EnvironmentSettings {
	

	public const string UNIFORM_EFFECT_NAME = "_effect";

	/// <summary>
	/// Returns right after applying the parsed settings when they exist. Otherwise TYPE_OF_LIGHT
	/// values 0 to 5 pick a preset, and any other value leaves the lights untouched.
	/// </summary>
	public static void adjustLightsToCurrentSettings() {
		
		if(LightSettingsParser.lightSettings != null){
			LightSettingsParser.adjustSettings(LightSettingsParser.lightSettings);
			return;
		}

		switch (GameGlobalVariables.TYPE_OF_LIGHT) {
		case 0:
			outland_01();
			
			break;
			
		case 1:
			driedOcean_01();			
			
			break;

		case 2:
			outland_colorHarmony();			
			
			break;
			
		case 3:
			outland_darkerMood();			
			
			break;

		case 4:
			outland_darkMood();	
			
			break;

		case 5:
			outland_night();
			
			break;
		}
	}
	
	/// <summary>
	/// The only preset that does not switch fog off directly; it does so through mobileAdjustment
	/// at the end.
	/// </summary>
	public static void outland_01() {
		
		GameObject lSun;
		
		GameObject lSunRoot;
		lSunRoot = Main.FindGameObject("SunRoot");
		
		// Transform.Find returns null when SunRoot has no child named Sun, and the .gameObject
		// access then throws.
		lSun = lSunRoot.transform.Find("Sun").gameObject;
		
		lSun.transform.position = new Vector3(0, 0, 0);
		lSun.transform.rotation = Quaternion.Euler(new Vector3(44, 50, 90));
		
		Light lLightScript;
		lLightScript = lSun.GetComponent<Light>();
		lLightScript.type = LightType.Directional;
		lLightScript.color = new Color(1f, 0.8392157f, 0.5372549f, 1f);
		lLightScript.intensity = 0.55f;
		// Records the intensity actually applied in the shared global, so it matches the light.
		GameGlobalVariables.EnviroLights.SUN_LIGHT_INTENSITY = lLightScript.intensity;
		lLightScript.shadows = LightShadows.Hard;
		lLightScript.shadowStrength = 0.5f;
		lLightScript.shadowBias = 0.05f;
		// ForcePixel makes Unity always light with this light per pixel, never per vertex.
		lLightScript.renderMode = LightRenderMode.ForcePixel;
		
		mobileAdjustment();
	}

	/// <summary>
	/// Turns fog off. It is called by the first two presets.
	/// </summary>
	private static void mobileAdjustment() {

		RenderSettings.fog = false;
	}

	public static void driedOcean_01() {
		
		RenderSettings.fog = false;

		GameObject lSun;
		
		GameObject lSunRoot;
		lSunRoot = Main.FindGameObject("SunRoot");
		
		lSun = lSunRoot.transform.Find("Sun").gameObject;
		
		lSun.transform.position = new Vector3(5.27f, 19.4f, -8.63f);
		lSun.transform.rotation = Quaternion.Euler(new Vector3(48.62f, 42.99f, 20.09f));
		
		Light lLightScript;
		lLightScript = lSun.GetComponent<Light>();
        lLightScript.type = LightType.Directional;
		// Colour channels are given on a 0 to 255 scale and divided by 255, for example 245/255 ≈
		// 0.961.
		lLightScript.color = new Color(245/255f, 163/255f, 206/255f, 1);
		lLightScript.intensity = 0.58f;
		GameGlobalVariables.EnviroLights.SUN_LIGHT_INTENSITY = lLightScript.intensity;
		lLightScript.shadows = LightShadows.Hard;
		lLightScript.shadowStrength = 0.435f;
		lLightScript.shadowBias = 0.05f;
		lLightScript.renderMode = LightRenderMode.ForcePixel;
		
		mobileAdjustment();
	}

	/// <summary>
	/// This preset and the next three share the same sun position and rotation. They differ only in
	/// colour and intensity.
	/// </summary>
	public static void outland_colorHarmony() {
		
		RenderSettings.fog = false;

		GameObject lSun;
		
		GameObject lSunRoot;
		lSunRoot = Main.FindGameObject("SunRoot");
		
		lSun = lSunRoot.transform.Find("Sun").gameObject;
		
		lSun.transform.position = new Vector3(-1.9f, 0, 9f);
		lSun.transform.rotation = Quaternion.Euler(new Vector3(44, 50, 90));
		
		Light lLightScript;
		lLightScript = lSun.GetComponent<Light>();
        lLightScript.type = LightType.Directional;
		lLightScript.color = new Color(232/255f, 151/255f, 76/255f, 1);
		lLightScript.intensity = 0.61f;
		GameGlobalVariables.EnviroLights.SUN_LIGHT_INTENSITY = lLightScript.intensity;
		lLightScript.shadows = LightShadows.Hard;
		lLightScript.shadowStrength = 0.5f;
		lLightScript.shadowBias = 0.05f;
		lLightScript.renderMode = LightRenderMode.ForcePixel;
	}

	public static void outland_darkerMood() {
		
		RenderSettings.fog = false;

		GameObject lSun;
		
		GameObject lSunRoot;
		lSunRoot = Main.FindGameObject("SunRoot");
		
		lSun = lSunRoot.transform.Find("Sun").gameObject;
		
		lSun.transform.position = new Vector3(-1.9f, 0, 9f);
		lSun.transform.rotation = Quaternion.Euler(new Vector3(44, 50, 90));
		
		Light lLightScript;
		lLightScript = lSun.GetComponent<Light>();
        lLightScript.type = LightType.Directional;
		lLightScript.color = new Color(222/255f, 96/255f, 48/255f, 1);
		lLightScript.intensity = 0.74f;
		GameGlobalVariables.EnviroLights.SUN_LIGHT_INTENSITY = lLightScript.intensity;
		lLightScript.shadows = LightShadows.Hard;
		lLightScript.shadowStrength = 0.5f;
		lLightScript.shadowBias = 0.05f;
		lLightScript.renderMode = LightRenderMode.ForcePixel;
	}

	public static void outland_darkMood() {
		
		RenderSettings.fog = false;

		GameObject lSun;
		
		GameObject lSunRoot;
		lSunRoot = Main.FindGameObject("SunRoot");
		
		lSun = lSunRoot.transform.Find("Sun").gameObject;
		
		lSun.transform.position = new Vector3(-1.9f, 0, 9f);
		lSun.transform.rotation = Quaternion.Euler(new Vector3(44, 50, 90));
		
		Light lLightScript;
		lLightScript = lSun.GetComponent<Light>();
        lLightScript.type = LightType.Directional;
		lLightScript.color = new Color(221/255f, 137/255f, 71/255f, 1);
		lLightScript.intensity = 0.7f;
		GameGlobalVariables.EnviroLights.SUN_LIGHT_INTENSITY = lLightScript.intensity;
		lLightScript.shadows = LightShadows.Hard;
		lLightScript.shadowStrength = 0.5f;
		lLightScript.shadowBias = 0.05f;
		lLightScript.renderMode = LightRenderMode.ForcePixel;
	}

	/// <summary>
	/// Blue-leaning colour (71, 101, 221 out of 255) with 0.44 intensity, the lowest of the six
	/// presets.
	/// </summary>
	public static void outland_night() {
		
		RenderSettings.fog = false;

		GameObject lSun;
		
		GameObject lSunRoot;
		lSunRoot = Main.FindGameObject("SunRoot");
		
		lSun = lSunRoot.transform.Find("Sun").gameObject;
		
		lSun.transform.position = new Vector3(-1.9f, 0, 9f);
		lSun.transform.rotation = Quaternion.Euler(new Vector3(44, 50, 90));
		
		Light lLightScript;
		lLightScript = lSun.GetComponent<Light>();
        lLightScript.type = LightType.Directional;
		lLightScript.color = new Color(71/255f, 101/255f, 221/255f, 1);
		lLightScript.intensity = 0.44f;
		GameGlobalVariables.EnviroLights.SUN_LIGHT_INTENSITY = lLightScript.intensity;
		lLightScript.shadows = LightShadows.Hard;
		lLightScript.shadowStrength = 0.5f;
		lLightScript.shadowBias = 0.05f;
		lLightScript.renderMode = LightRenderMode.ForcePixel;
	}


	public static void e_dustStormWithSparks() {

	}
	
	/// <summary>
	/// Acts only at quality level 2 and ignores a null effect. It can only activate an effect,
	/// never deactivate one.
	/// </summary>
	private static void activeOrInactiveEffect(GameObject pEffect) {
		if (QualitySettings.GetQualityLevel() != 2) {
			return;
		}
		
		if (pEffect == null) {
			return;
		}
		
		pEffect.SetActive(true);
	}
	
	public static void e_snow() {

	}
	
	public static void e_dustStorm() {

	}
	
	public static void e_snowWithWind() {

	}
}
