/*
 * Formats an energy amount as fixed-width digits with comma groups and a unit, switching from kWh
 * to MWh, GWh or TWh as the value grows.
 */
using System;

public class WhConverter {
	public static string Convert(long val, int leadingZeros = 9){
		string type = " kWh";
		
		// check if passed val is big enough for being represented as MWh, GWh or even TWh
		if (val > 999999999 && val < 1000000000000) {type = " MWh";val = (int)Math.Ceiling(val/1000.0f);}
		else if (val >= 1000000000000 && val < 1000000000000000) {type = " GWh";val = (int)Math.Ceiling(val/1000000.0f);}
		else if (val >= 1000000000000000) {type = " TWh";val = (int)Math.Ceiling(val/1000000000.0f);}
		
		// For example, 1,234,567,890 becomes MWh 1,234,568, which is then padded to 001234568.
		string result = LeadNull(val, leadingZeros);

		result = AddSeperator(result, ",", 3) + type;
		return result;
	}
	public static string AddSeperator(string text, string seperator, int characterCount){
		string result = string.Empty;
		
		int count = characterCount;
		// Cuts groups of three from the right: 001234568 gives ,568 and then ,234,568, and the
		// leftover 001 is prepended below.
		for (;count < text.Length;count += characterCount) {
			result = seperator + text.Substring(text.Length - count, characterCount) + result;
		}
		
		result = text.Substring(0, characterCount - (count - text.Length)) + result;
		return result;
	}
	
	public static string LeadNull(long val, int leadingZeros){
		string result = string.Empty;
		// Adds exactly leadingZeros zeros and then keeps the rightmost leadingZeros digits, so
		// 12345 with 3 yields 345. A value of 0 turns padding off.
		int i = leadingZeros - 1;
		while(i-- >= 0) result += "0";
		
		string text = result + val.ToString();
		
		if (leadingZeros > 0)
		{
			text = text.Substring(text.Length - leadingZeros, leadingZeros);
		}
		
		return text;
	}

}
