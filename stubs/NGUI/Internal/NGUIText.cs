// Stand-in for NGUI 3.x (Tasharen Entertainment): NGUIText, of which the game uses the label
// alignment. Written from its callers; not the NGUI source.

public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
		Justified,
	}
}
