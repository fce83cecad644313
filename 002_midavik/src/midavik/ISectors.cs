using System.Collections.Generic;

namespace midavik
{
	/// <summary>
	/// The sectors of the world map (Sectors).
	/// </summary>
	public interface ISectors
	{
		List<Sector> getAll();
		Sector getBySectorId(string sector_id);
		int getTotalStarsOnSector(string sector_id);
		void update(object[] json);
	}
}
