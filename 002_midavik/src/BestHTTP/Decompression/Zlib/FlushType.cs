	/*
	 * Enumerates five flush settings, None through Finish, for the zlib code.
	 */
	namespace BestHTTP.Decompression.Zlib
{
	public enum FlushType {
		None,
		Partial,
		Sync,
		Full,
		Finish
	}
}
