using System.Collections.Generic;

namespace midavik
{
	/// <summary>
	/// The item catalogue and the items a user owns (Items).
	/// </summary>
	public interface IItems
	{
		List<Item> getForCategory(string category, string gender, string primary_attr_order);
		List<Item> getForUser(string user_id, bool onlyActive = false, string category = null, string order = null);
		Item getRandomItemByItemLevel(int level, string gender);
		List<Item> getAllItemsByItemLevels(int[] levels, string gender);
		void update(object[] json);
	}
}
