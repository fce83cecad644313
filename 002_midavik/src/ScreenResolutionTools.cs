using UnityEngine;

/// <summary>
/// Class for resizing objects on the screen for different devices
/// </summary>
public class ScreenResolutionTools
{	
	private static float DPI_COEFF;
	private static GUIStyle _defaultGUIStyle;
	private static bool _isInitted;

	private static readonly float DEFAULT_IPAD_SD_DPI = 132f;
	private static readonly float MIN_DPI = DEFAULT_IPAD_SD_DPI;

	public static void initScreenResolutionValues()
	{
		ScreenResolutionTools._isInitted = true;
		// Screen.dpi can be 0 when the device does not report it; clamping to at least 132 keeps
		// the coefficient at 1 or more, e.g. 264 dpi gives 2.0.
		ScreenResolutionTools.DPI_COEFF = ((Screen.dpi < ScreenResolutionTools.MIN_DPI) ? ScreenResolutionTools.MIN_DPI : Screen.dpi) / ScreenResolutionTools.DEFAULT_IPAD_SD_DPI;
		ScreenResolutionTools._defaultGUIStyle = new GUIStyle();
		// The coefficient is rounded before scaling, so font size comes in steps of 12, e.g. 1.6
		// gives 24.
		ScreenResolutionTools._defaultGUIStyle.fontSize = Mathf.RoundToInt(DPI_COEFF) * 12;
		ScreenResolutionTools._defaultGUIStyle.normal.textColor = Color.white;
	}

	public static GUIStyle getDefaultIPADGUIStyle()
	{
		// Either getter initialises on first use, so Screen.dpi is read only once.
		if (!ScreenResolutionTools._isInitted)
		{
			ScreenResolutionTools.initScreenResolutionValues();
		}
		return ScreenResolutionTools._defaultGUIStyle;
	}

	/// <summary>
	/// This coeff is based on ipad 132 dpi.
	/// </summary>
	/// <returns>Multiplier between iPad 132 dpi and current.</returns>
	public static float getDPICoeff()
	{
		if (!ScreenResolutionTools._isInitted)
		{
			ScreenResolutionTools.initScreenResolutionValues();
		}
		return ScreenResolutionTools.DPI_COEFF;
	}
}
