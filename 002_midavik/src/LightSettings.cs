/*
 * Holds lighting presets as plain serializable data, builds them from a JSON string and applies
 * them to Unity's global RenderSettings and a sun light. parseFromString turns one named preset,
 * or a whole serialized object, into a LightSettingsJSON. copy duplicates such an object, and
 * LightSettingsParser.adjustSettings pushes its values into the scene. ColorJSON stores a color as
 * four floats so that it can be written to and read from JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// Channels use the same float ranges as UnityEngine.Color; both setColor overloads copy the
/// values, so no object is shared with the source.
/// </summary>
[Serializable]
public class ColorJSON
{
    public float r;
    public float g;
    public float b;
    public float a;

    /// <summary>
    /// Alpha also starts at 0, so a color that is never set is fully transparent black.
    /// </summary>
    public ColorJSON()
    {
        r = 0.0f;
        g = 0.0f;
        b = 0.0f;
        a = 0.0f;
    }

    public void setColor(Color pColor)
    {
        r = pColor.r;
        g = pColor.g;
        b = pColor.b;
        a = pColor.a;
    }

    public void setColor(ColorJSON pColor)
    {
        r = pColor.r;
        g = pColor.g;
        b = pColor.b;
        a = pColor.a;
    }

    public Color toColor()
    {
        Color c = new Color(r,g,b,a);
        return c;
    }
}

[Serializable]
public class LightSettingsJSON
{
    public string name;
// FOG
    public bool fog;
    /// <summary>
    /// Read by adjustSettings: 0 is linear, 1 exponential and 2 exponential squared; any other
    /// value leaves Unity's current fog mode unchanged.
    /// </summary>
    public int fogMode;
    public float fogDensity;
    public float linearFogStart;
    public float linearFogEnd;
// COLOR
    public ColorJSON ambientColor;
    public ColorJSON fogColor;
    public ColorJSON lightColor;
// SUN
    public float intensity;
    public Vector3Json sun_pos;
    public Vector3Json sun_eulerRot;

    public LightSettingsJSON()
    {
        fogMode = 0;
        sun_pos = Vector3.zero;
        sun_eulerRot = Vector3.zero;
        name = "empty";
        intensity = 0.5f;
        ambientColor = new ColorJSON();
        fogColor = new ColorJSON();
        lightColor = new ColorJSON();
        fogDensity = 1f;
        linearFogStart = 11f;
        linearFogEnd = 30f;
    }

    /// <summary>
    /// With an empty pPresetName, the first entry that has a "value" string is deserialized whole
    /// by JsonFx and returned as it is. Otherwise the entry whose key equals pPresetName is read
    /// field by field from flat dotted keys such as "fogColor.r". Returns null when a required
    /// color or vector group is incomplete or when any cast or parse throws. Returns a default
    /// instance when no entry matches.
    /// </summary>
    public static LightSettingsJSON parseFromString(string pLightSettings, string pPresetName)
    {
        LightJson o = JSCallControl.getInstance().deserializeJSON<LightJson>(pLightSettings, "error (round->load): invalid Light settings");
        LightSettingsJSON lightSetJSON = new LightSettingsJSON();

        try {
            // Each entry's value must be a Dictionary<string, object>; any other type throws an
            // InvalidCastException, which the catch below turns into null.
            foreach (DictionaryEntry light in o.light) {
                Dictionary<string,object> lightSetting = (Dictionary<string, object>)light.Value;


                if (pPresetName.Length == 0) {
                    if (lightSetting.ContainsKey("value")) {
                        return JsonReader.Deserialize<LightSettingsJSON>((string)lightSetting["value"]);
                    }
                }
                else if ((String)light.Key == pPresetName){
                    // Scalar keys are optional: a missing one keeps the constructor default, so a
                    // preset without "linearFogEnd" still ends linear fog at 30.
                    if (lightSetting.ContainsKey("fog")) {
                        // The stored value must already be a boxed bool; a string such as "true"
                        // fails the cast, and the method returns null.
                        lightSetJSON.fog = Boolean.Parse(((bool)lightSetting["fog"]).ToString());
                     }

                    if (lightSetting.ContainsKey("fogMode")) {
                        lightSetJSON.fogMode = Int32.Parse(lightSetting["fogMode"].ToString());
                    }

                    if (lightSetting.ContainsKey("fogDensity")) {
                        // NumberStyles.Any with no format provider parses under the current
                        // culture, so the decimal separator the text must use follows that
                        // culture.
                        lightSetJSON.fogDensity = float.Parse(lightSetting["fogDensity"].ToString(), NumberStyles.Any);
                    }

                    if (lightSetting.ContainsKey("linearFogStart")) {
                        lightSetJSON.linearFogStart = float.Parse(lightSetting["linearFogStart"].ToString(), NumberStyles.Any);
                    }

                    if (lightSetting.ContainsKey("linearFogEnd")) {
                        lightSetJSON.linearFogEnd = float.Parse(lightSetting["linearFogEnd"].ToString(), NumberStyles.Any);
                    }

                    if (lightSetting.ContainsKey("intensity")) {
                        lightSetJSON.intensity = float.Parse(lightSetting["intensity"].ToString(), NumberStyles.Any);
                    }

                    // Unlike the scalars, each color needs all four channels; if "ambientColor.a"
                    // alone is missing, the whole preset is rejected with null.
                    if ( lightSetting.ContainsKey("ambientColor.a") 
                      && lightSetting.ContainsKey("ambientColor.r") 
                      && lightSetting.ContainsKey("ambientColor.g")
                      && lightSetting.ContainsKey("ambientColor.b")) {
                        lightSetJSON.ambientColor = new ColorJSON();
                        lightSetJSON.ambientColor.a = float.Parse(lightSetting["ambientColor.a"].ToString(), NumberStyles.Any);
                        lightSetJSON.ambientColor.r = float.Parse(lightSetting["ambientColor.r"].ToString(), NumberStyles.Any);
                        lightSetJSON.ambientColor.g = float.Parse(lightSetting["ambientColor.g"].ToString(), NumberStyles.Any);
                        lightSetJSON.ambientColor.b = float.Parse(lightSetting["ambientColor.b"].ToString(), NumberStyles.Any);
                    } else
                        return null;

                    if ( lightSetting.ContainsKey("fogColor.a") 
                      && lightSetting.ContainsKey("fogColor.r") 
                      && lightSetting.ContainsKey("fogColor.g")
                      && lightSetting.ContainsKey("fogColor.b"))
                    {
                        lightSetJSON.fogColor = new ColorJSON();
                        lightSetJSON.fogColor.a = float.Parse(lightSetting["fogColor.a"].ToString(), NumberStyles.Any);
                        lightSetJSON.fogColor.r = float.Parse(lightSetting["fogColor.r"].ToString(), NumberStyles.Any);
                        lightSetJSON.fogColor.g = float.Parse(lightSetting["fogColor.g"].ToString(), NumberStyles.Any);
                        lightSetJSON.fogColor.b = float.Parse(lightSetting["fogColor.b"].ToString(), NumberStyles.Any);
                    } else
                        return null;

                    if ( lightSetting.ContainsKey("lightColor.a") 
                      && lightSetting.ContainsKey("lightColor.r") 
                      && lightSetting.ContainsKey("lightColor.g")
                      && lightSetting.ContainsKey("lightColor.b"))
                    {
                        lightSetJSON.lightColor = new ColorJSON();
                        lightSetJSON.lightColor.a = float.Parse(lightSetting["lightColor.a"].ToString(), NumberStyles.Any);
                        lightSetJSON.lightColor.r = float.Parse(lightSetting["lightColor.r"].ToString(), NumberStyles.Any);
                        lightSetJSON.lightColor.g = float.Parse(lightSetting["lightColor.g"].ToString(), NumberStyles.Any);
                        lightSetJSON.lightColor.b = float.Parse(lightSetting["lightColor.b"].ToString(), NumberStyles.Any);
                    } else
                        return null;

                    // Vectors follow the same rule, with x, y and z all required.
                    if ( lightSetting.ContainsKey("sun_eulerRot.x") 
                      && lightSetting.ContainsKey("sun_eulerRot.y") 
                      && lightSetting.ContainsKey("sun_eulerRot.z")) {
                        lightSetJSON.sun_eulerRot = new Vector3Json();
                        lightSetJSON.sun_eulerRot.x = float.Parse(lightSetting["sun_eulerRot.x"].ToString(), NumberStyles.Any);
                        lightSetJSON.sun_eulerRot.y = float.Parse(lightSetting["sun_eulerRot.y"].ToString(), NumberStyles.Any);
                        lightSetJSON.sun_eulerRot.z = float.Parse(lightSetting["sun_eulerRot.z"].ToString(), NumberStyles.Any);
                    } else
                        return null;

                    if ( lightSetting.ContainsKey("sun_pos.x") 
                      && lightSetting.ContainsKey("sun_pos.y") 
                      && lightSetting.ContainsKey("sun_pos.z")) {
                        lightSetJSON.sun_pos = new Vector3Json();
                        lightSetJSON.sun_pos.x = float.Parse(lightSetting["sun_pos.x"].ToString(), NumberStyles.Any);
                        lightSetJSON.sun_pos.y = float.Parse(lightSetting["sun_pos.y"].ToString(), NumberStyles.Any);
                        lightSetJSON.sun_pos.z = float.Parse(lightSetting["sun_pos.z"].ToString(), NumberStyles.Any);
                    } else
                        return null;

                    break;
                }
            }
        }
        catch (Exception)
        {
            // Any exception, including a NullReferenceException when o or o.light is null or a
            // malformed number, yields null rather than a partly filled result.
            return null;
        }
        // Reached after the matching preset is read, or when nothing matched, in which case only
        // constructor defaults are set; name is not assigned on this path, so it stays "empty"
        // either way.
        return lightSetJSON;

    }

    /// <summary>
    /// Builds a new instance whose colors are fresh ColorJSON objects filled through setColor, and
    /// whose sun vectors come from Vector3Json.copy, so editing a copied color leaves the source
    /// untouched.
    /// </summary>
    public LightSettingsJSON copy()
    {
        LightSettingsJSON cpy = new LightSettingsJSON();

        cpy.sun_eulerRot = this.sun_eulerRot.copy();
        cpy.sun_pos = this.sun_pos.copy(); 

        cpy.name = this.name;
        cpy.intensity = this.intensity;
        cpy.fog = this.fog;

        cpy.ambientColor = new ColorJSON();
        cpy.ambientColor.setColor(this.ambientColor);

        cpy.fogColor = new ColorJSON();
        cpy.fogColor.setColor(this.fogColor);

        cpy.lightColor = new ColorJSON();
        cpy.lightColor.setColor(this.lightColor);

        cpy.fogDensity = this.fogDensity;
        cpy.linearFogStart = this.linearFogStart;
        cpy.linearFogEnd = this.linearFogEnd;
        return cpy;
    }
}



public static class LightSettingsParser
{
    public static LightSettingsJSON lightSettings;
    /// <summary>
    /// Does nothing for null. Otherwise it expects non-null color and sun vector fields, as the
    /// constructor provides. It also needs a "SunRoot" object with a child "Sun" that carries a
    /// Light, since each lookup result is dereferenced directly.
    /// </summary>
    public static void adjustSettings(LightSettingsJSON pSettings)
    {
        if (pSettings == null)
            return;

        /* Fog */
        RenderSettings.fog = pSettings.fog;
        RenderSettings.fogColor = pSettings.fogColor.toColor();

        // Maps the stored integer to Unity's FogMode; 2 gives ExponentialSquared, while 5 matches
        // no case and keeps the previous mode.
        switch (pSettings.fogMode) {
        case 0:
            RenderSettings.fogMode = FogMode.Linear;
            break;
        case 1:
            RenderSettings.fogMode = FogMode.Exponential;
            break;
        case 2:
            RenderSettings.fogMode = FogMode.ExponentialSquared;
            break;
        }
        // Density and the linear start and end distances are all written whatever the mode; Unity
        // uses density for the exponential modes and the start/end pair only for Linear.
        RenderSettings.fogDensity = pSettings.fogDensity;

        RenderSettings.fogStartDistance = pSettings.linearFogStart;
        RenderSettings.fogEndDistance = pSettings.linearFogEnd;

        /* Ambient light */
        RenderSettings.ambientLight = pSettings.ambientColor.toColor();

        /* Sun */
        GameObject sunRoot = Main.FindGameObject("SunRoot");
        GameObject sun;
        sun = sunRoot.transform.Find("Sun").gameObject;
        sun.transform.position = pSettings.sun_pos.ToVector3();
        // Quaternion.Euler takes degrees, so a stored (50, -30, 0) becomes 50 degrees about X and
        // -30 about Y.
        sun.transform.rotation = Quaternion.Euler(pSettings.sun_eulerRot.ToVector3());

        Light sunLight = sun.GetComponent<Light>();

        sunLight.color = pSettings.lightColor.toColor();
        sunLight.intensity = pSettings.intensity;
        // Shadow strength is fixed at half and is not taken from the preset.
        sunLight.shadowStrength = 0.5f;

        // Runs last so that its fog override wins: whatever pSettings.fog held, fog is disabled
        // after this call.
        mobileAdjustment();
    }

    private static void mobileAdjustment(){
        RenderSettings.fog = false;
    }
}
