/// <summary>
/// Represents avatar size choices as query-string fragments: four fixed type values, a 100x100
/// default and custom width/height pairs, each giving its fragment through ToString.
/// </summary>
public sealed class AvatarType {
	private readonly string name;
	/**
	 * Profile photo dimensions are 100x100 pixels
	 */
	public static readonly AvatarType DEFAULT = custom(100, 100);

	public static readonly AvatarType SQUARE = new AvatarType("type=square");

	public static readonly AvatarType SMALL = new AvatarType("type=small");

	public static readonly AvatarType NORMAL = new AvatarType("type=normal");

	public static readonly AvatarType LARGE = new AvatarType("type=large");

	private AvatarType(string name) {
		this.name = name;
	}

	/// <summary>
	/// Builds the fragment from the numbers as given, with no range check; custom(48, 32) yields
	/// "width=48&amp;height=32".
	/// </summary>
	public static AvatarType custom(int width, int height) {
		return new AvatarType("width=" + width + "&height=" + height);
	}

	public override string ToString() {
		return name;
	}
}
