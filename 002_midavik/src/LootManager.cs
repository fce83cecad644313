/*
 * Parses one loot entry from three strings into a range, a type and an amount span. LootInfo holds
 * an array of such entries.
 */
using UnityEngine;
using System;

public class LootDetailedInfo {
	
	public int range;
	public string type;
	public int amount;
	public int amountMax;
	
	public Int2 amountRange;
	
	/// <summary>
	/// "*" for range counts as 1, and any other unparsable range becomes 1784.
	/// </summary>
	public LootDetailedInfo(string pRange, string pType, string pAmount)
	{

		if (pRange == "*") {
			pRange = "1";
		}


		if (int.TryParse (pRange, out range) == false) {
			range = 1784;
		}
		
		type = pType;

		// "2-5" gives amount 2 and amountMax 5, while "3" gives 3 and 3. An unparsable maximum
		// falls back to 1.
		string[] lAmounts = pAmount.Split (new string[] {"-"}, StringSplitOptions.RemoveEmptyEntries );


		if (int.TryParse(lAmounts[0], out amount) == false) {
			amount = 1;
		}
		if ((lAmounts.Length > 1) && (lAmounts[1].Length > 0)) {
			if (int.TryParse(lAmounts[1], out amountMax) == false) {
				amountMax = 1;
			}
		} else {
			amountMax = amount;
		}
		amountRange = new Int2 (amount, amountMax);
	}

}

/// <summary>
/// Holds the parsed loot entries for one source in dropInfo.
/// </summary>
public class LootInfo {
	public LootDetailedInfo[] dropInfo;

	public LootInfo() {
	}

}
