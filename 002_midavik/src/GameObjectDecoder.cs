/*
 * Turns one record's positional string fields into a dictionary keyed by field names. The numeric
 * object category picks the list of names, and for several categories so does pMultileveling;
 * field i is stored under name i. Fields beyond the name list are dropped, and names with no field
 * are left out, except in category 13, which fills them with empty strings. Category 11 also joins
 * its trailing fields into "door_trigger_pos". The category is always stored under "it", so an
 * unlisted category returns a dictionary holding only that entry.
 */
using System.Collections.Generic;

public static class GameObjectDecoder
{
	/// <summary>
	/// For any listed category, a null fields array throws at fields.Length; for an unlisted
	/// category fields is never read.
	/// </summary>
	public static Dictionary<string, string> getDecodeDBObject(string[] fields, int objectCategory, bool pMultileveling = false)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		switch (objectCategory)
		{
		case 15:
		{
			string[] keys = new string[9] { "ID", "pos_x", "pos_z", "pos_y", "Way", "simple_element_additional_parameter_01", "simple_element_additional_parameter_02", "simple_element_additional_parameter_03", "ref_id" };
			// This copy loop is repeated in every case: it stops at the shorter of the two arrays.
			// For example, 11 fields against 9 names store 9 entries, while 3 fields store only
			// "ID", "pos_x" and "pos_z".
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			break;
		}
		case 13:
		{
			string[] keys = new string[19]
			{
				"ID",
				"pos_x",
				"pos_z",
				"pos_y",
				"rotation",
				"trap_data",
				"simple_element_additional_parameter_01",
				"simple_element_additional_parameter_02",
				"simple_element_additional_parameter_03",
				"simple_element_additional_parameter_04",
				"simple_element_additional_parameter_05",
				"simple_element_additional_parameter_06",
				"simple_element_additional_parameter_07",
				"simple_element_additional_parameter_08",
				"simple_element_additional_parameter_09",
				"simple_element_additional_parameter_10",
				"simple_element_additional_parameter_11",
				"simple_element_additional_parameter_12",
				"ref_id"
			};
			// Without multileveling the record carries no position or "ref_id" fields, so
			// "rotation" is read from index 1 instead of index 4.
			if (!pMultileveling)
			{
				keys = new string[15]
				{
					"ID",
					"rotation",
					"trap_data",
					"simple_element_additional_parameter_01",
					"simple_element_additional_parameter_02",
					"simple_element_additional_parameter_03",
					"simple_element_additional_parameter_04",
					"simple_element_additional_parameter_05",
					"simple_element_additional_parameter_06",
					"simple_element_additional_parameter_07",
					"simple_element_additional_parameter_08",
					"simple_element_additional_parameter_09",
					"simple_element_additional_parameter_10",
					"simple_element_additional_parameter_11",
					"simple_element_additional_parameter_12"
				};
			}
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			// At this point Count equals the number of names already filled, because every stored
			// name is distinct. For example, 5 fields against the 15-name list set names 5 to 14
			// to empty strings, so every name in the chosen list is present.
			for (int k = dictionary.Count; k < keys.Length; k++)
			{
				dictionary[keys[k]] = string.Empty;
			}
			break;
		}
		case 0:
		{
			// Index 2 maps to parameter_04, and parameters 01 to 03 follow at indexes 3, 4 and 6,
			// so the field order here does not follow the number order.
			string[] keys = new string[7] { "ID", "rotation", "simple_element_additional_parameter_04", "simple_element_additional_parameter_01", "simple_element_additional_parameter_02", "Thunder", "simple_element_additional_parameter_03" };
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			break;
		}
		case 1:
		{
			string[] keys = new string[9] { "ID", "pos_x", "pos_z", "pos_y", "rotation", "Way", "enemy_group_id", "enemy_is_group_leader", "ref_id" };
			// The short list keeps "rotation", "Way" and "enemy_group_id" but drops
			// "enemy_is_group_leader", so a leader flag is never decoded without multileveling.
			if (!pMultileveling)
			{
				keys = new string[4] { "ID", "rotation", "Way", "enemy_group_id" };
			}
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			break;
		}
		case 2:
		{
			// This category has a single layout: position comes after "rotation" and does not
			// depend on pMultileveling.
			string[] keys = new string[8] { "ID", "rotation", "pos_x", "pos_z", "pos_y", "collider_enabled", "rotation_x", "rotation_z" };
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			break;
		}
		case 3:
		{
			string[] keys = new string[2] { "ID", "rotation" };
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			break;
		}
		case 4:
		{
			string[] keys = new string[6] { "ID", "pos_x", "pos_z", "pos_y", "rotation", "ref_id" };
			if (!pMultileveling)
			{
				keys = new string[2] { "ID", "rotation" };
			}
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			break;
		}
		case 5:
		{
			string[] keys = new string[4] { "ID", "pos_x", "pos_z", "pos_y" };
			if (!pMultileveling)
			{
				keys = new string[1] { "ID" };
			}
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			break;
		}
		case 6:
		{
			string[] keys = new string[10] { "ID", "pos_x", "pos_z", "pos_y", "rotation", "simple_element_additional_parameter_01", "simple_element_additional_parameter_02", "simple_element_additional_parameter_03", "simple_element_additional_parameter_04", "ref_id" };
			if (!pMultileveling)
			{
				keys = new string[2] { "ID", "rotation" };
			}
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			break;
		}
		case 7:
		{
			// The last key contains spaces, and callers must look it up with exactly this
			// spelling.
			string[] keys = new string[4] { "ID", "rotation", "Extraction_point", "Stars need to level" };
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			break;
		}
		case 8:
		{
			string[] keys = new string[4] { "ID", "pos_x", "pos_z", "pos_y" };
			if (!pMultileveling)
			{
				keys = new string[1] { "ID" };
			}
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			break;
		}
		case 10:
		{
			string[] keys = new string[10] { "ID", "trigger_name", "trigger_desc", "trigger_type", "triggers_position", "trigger_actions", "trigger_time", "trigger_fact_door_context", "door_trigger_pos", "trigger_is_triggered_once" };
			if (!pMultileveling)
			{
				keys = new string[10] { "ID", "trigger_name", "trigger_desc", "trigger_type", "triggers_position", "trigger_actions", "trigger_time", "trigger_fact_door_context", "door_trigger_pos", "trigger_is_triggered_once" };
			}
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			break;
		}
		case 11:
		{
			string[] keys = new string[6] { "ID", "pos_x", "pos_z", "pos_y", "rotation", "ref_id" };
			if (!pMultileveling)
			{
				keys = new string[2] { "ID", "rotation" };
			}
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			string doorTriggerPos = string.Empty;
			// The trigger positions start right after the named fields: at index 6 with the
			// six-name list, or at index 2 with the two-name list.
			int startIndex = (pMultileveling ? 6 : 2);
			// Joining stops at the first empty field or at the end of the array. Each piece gets a
			// trailing '|'. For example, the fields "7", "90", "1", "2", "" without multileveling
			// give "1|2|". If no fields remain, the value is an empty string.
			for (int index = startIndex; index < fields.Length && fields[index].Length != 0; index++)
			{
				doorTriggerPos += fields[index];
				doorTriggerPos += '|';
			}
			dictionary["door_trigger_pos"] = doorTriggerPos;
			break;
		}
		case 12:
		{
			string[] keys = new string[7] { "ID", "pos_x", "pos_z", "pos_y", "rotation", "Way", "ref_id" };
			if (!pMultileveling)
			{
				keys = new string[3] { "ID", "rotation", "Way" };
			}
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			break;
		}
		case 14:
		{
			string[] keys = new string[10] { "ID", "pos_x", "pos_z", "pos_y", "rotation", "Way", "ambush_hybrids", "ambush_area", "ambush_area_respawn", "ref_id" };
			for (int i = 0; i < fields.Length; i++)
			{
				if (keys.Length <= i)
				{
					break;
				}
				dictionary[keys[i]] = fields[i];
			}
			break;
		}
		}
		// None of the name lists contains "it", so Add cannot meet a duplicate key here.
		dictionary.Add("it", objectCategory.ToString());
		return dictionary;
	}
}
