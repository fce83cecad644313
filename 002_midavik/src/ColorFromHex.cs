using UnityEngine;
using System.Globalization;

/// <summary>
/// Colours written as hex strings "RRGGBB" (or "RRGGBBAA"), with or without a leading '#'.
/// </summary>
public static class ColorFromHex
{
	public static Color HexToColor(string hex)
	{
		hex = hex.TrimStart('#');

		byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
		byte a = 255;
		if (hex.Length >= 8)
		{
			a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
		}

		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}
}
