using System.Collections.Generic;

namespace midavik
{
	/// <summary>
	/// The missions of the sectors (Maps).
	/// </summary>
	public interface IMaps
	{
		List<Map> getBySectorId(string sector_id);
		Map getByMapId(string map_id);
		int numRows(string condition, string conditionvalue);
		void update(object[] json);
	}
}
