/*
 * Picks loot items by weighting item levels around a base level derived from the map number. Both
 * methods read a spread config whose keys like "i-2" carry level offsets and whose values are
 * weights, then add each offset to mapnr / 3. getLootItem scales the weights by rarity multipliers
 * and rolls one level, while getPossibleLootItems clamps the levels and asks the provider for
 * every item that could drop.
 */
using UnityEngine;
using midavik;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using System;

public class LootDistributor
{
	private const int MAX_ITEM_LEVEL = 15;
	private const int MIN_ITEM_LEVEL = 1;

	public static midavik.Item getLootItem(string loot_config_name, int mapnr, string gender)
	{
		IDataProvider provider = Facade.InstanceFacade.data.dataProvider;
		midavik.Config item_spread_config = provider.Configs.getByKey(loot_config_name, "{ \"i-2\":5, \"i-1\":20, \"i-0\":50, \"i+1\":20, \"i+2\":5 }");
		var item_spread = JsonReader.Deserialize<Dictionary<string, float>>(item_spread_config.value);

		
		midavik.Config rarity_config = provider.Configs.getByKey("rarity", "{ \"i5\": 0.5}");
		var rarity_spread = JsonReader.Deserialize<Dictionary<string, float>>(rarity_config.value);
		
		// mapnr / 3 is integer division, so mapnr 7 gives base level 2, and the default spread
		// then yields levels 0 to 4 weighted 5, 20, 50, 20, 5.
		int item_level = Mathf.FloorToInt(mapnr / 3);
		Dictionary<int, float> item_levels = new Dictionary<int, float>();
		foreach (var e in item_spread)
		{
			// Substring(1) drops the leading letter, leaving a signed offset such as "-2" or "+1";
			// offsets must map to distinct levels because Add rejects a repeated key.
			int i = int.Parse (e.Key.Substring(1)) + item_level;
			float spr = e.Value;

			if(rarity_spread.ContainsKey("i" + i)) spr *= rarity_spread["i" + i];

			item_levels.Add(i, spr);
		}
		
		var total = item_levels.Sum(v => v.Value);
		var roll  = UnityEngine.Random.value * total;
		int chosen_level = -1;
		// Cumulative walk: with total 100 and roll 30, level 0 (5) and level 1 (20) reduce roll to
		// 5, so level 2 (50) is chosen.
		foreach (KeyValuePair<int, float> pair in item_levels)
		{
			if (pair.Value >= roll)
			{
				chosen_level = pair.Key;
				break;
			}

			roll -= pair.Value;
		}
		
		// A level below 1, or no match at all (-1), falls back to 1; no upper bound is applied
		// here.
		if(chosen_level < 1) chosen_level = 1;
		return provider.Items.getRandomItemByItemLevel(chosen_level, gender);
	}
	
	public static List<midavik.Item> getPossibleLootItems(string loot_config_name, int mapnr, string gender)
	{
		IDataProvider provider = Facade.InstanceFacade.data.dataProvider;
		midavik.Config item_spread_config = provider.Configs.getByKey(loot_config_name, "{ \"i-2\":5, \"i-1\":20, \"i-0\":50, \"i+1\":20, \"i+2\":5 }");
		var item_spread = JsonReader.Deserialize<Dictionary<string, float>>(item_spread_config.value);
		
		int item_level = Mathf.FloorToInt(mapnr / 3);
		Dictionary<int, float> item_levels = new Dictionary<int, float>();
		foreach (var e in item_spread)
		{
			int i = int.Parse (e.Key.Substring(1)) + item_level;
			// Clamps levels to 1..15; offsets that collapse onto the same level after clamping are
			// kept once, with the first weight.
			i = Mathf.Min(Mathf.Max(1, i), MAX_ITEM_LEVEL);
			float spr = e.Value;
			if(!item_levels.ContainsKey(i)) item_levels.Add(i, spr);
		}	
		return provider.Items.getAllItemsByItemLevels(item_levels.Keys.ToArray(), gender).ToList();
	}
}
