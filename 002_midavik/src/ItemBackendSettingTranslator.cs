/// <summary>
/// Maps a backend item key to a new effect with no next link, and returns null for unknown keys.
/// </summary>
public static class ItemBackendSettingTranslator {
	public static IItemEffect getItemEffect(string pString) {
		switch(pString) {
		case "player.item.flamingshoes":
			return new ItemFlamingShoes(null);
		case "player.item.flamingshoulders":
			return new ItemFlamingShoulders(null);
		default: return null;
		}
	}
}
