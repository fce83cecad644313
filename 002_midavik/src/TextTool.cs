/*
 * GUI text helpers: comma digit grouping, and IMGUI labels drawn with a one-pixel shadow above or
 * with a four-direction outline.
 */
using UnityEngine;

public static class TextTool {
	public static string keepDotFormat(int pNumber) {
		string lString = pNumber.ToString();
		
		if (lString.Length > 3) {
			string lStringTmp = lString;
			lString = string.Empty;
			for (int i = 0; i < lStringTmp.Length; i++) {
				
				lString += lStringTmp[i];
				
				// The character at i has Length - i - 1 characters after it, and a comma follows
				// when that count is a nonzero multiple of three. For example, 1234567 becomes
				// "1,234,567". Strings of three characters or fewer are returned unchanged.
				if (((lStringTmp.Length - i - 1) % 3) == 0 && (lStringTmp.Length - i - 1) != 0) {
					
					lString += ",";
					
				}
				
			}
		}
		
		return lString;
	}

	public static void labelWithUpperShadow(Rect pPos, string pText, GUIStyle pStyle, Color pShadowColor, Color pTextColor) {
		Color prevColor = GUI.color;

		GUI.color = pShadowColor;
		// The shadow is drawn one pixel higher first, then the text at the original position over
		// it, and finally GUI.color is restored.
		pPos.y --;
		GUI.Label(pPos, pText, pStyle);
		pPos.y ++;

		GUI.color = pTextColor;
		GUI.Label(pPos, pText, pStyle);

		GUI.color = prevColor;
	}
	
	/// <summary>
	/// Applies the same grouping as the int overload to the given string as it stands.
	/// </summary>
	public static string keepDotFormat(string pNumber) {
		string lString = pNumber;

		if (lString.Length > 3) {
			string lStringTmp = lString;
			lString = string.Empty;
			for (int i = 0; i < lStringTmp.Length; i++) {

				lString += lStringTmp[i];

				if (((lStringTmp.Length - i - 1) % 3) == 0 && (lStringTmp.Length - i - 1) != 0) {

					lString += ",";
				}
			}
		}
		return lString;
	}

	public static void drawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor) {
		var backup = style;
		
		// Four copies in outColor, offset one pixel left, right, up and down, form the outline
		// before the text is drawn at the original position in inColor.
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		
		position.x+=2;
		GUI.Label(position, text, style);
		
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		
		position.y+=2;
		GUI.Label(position, text, style);
		
		position.y--;
		style.normal.textColor = inColor;
		
		GUI.Label(position, text, style);

		style = backup;
	}
}
