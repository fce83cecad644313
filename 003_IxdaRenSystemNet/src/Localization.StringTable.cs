namespace Localization {
	/// <summary>
	/// The library's table of hidden strings. Its content is not part of this source and stays
	/// hidden: no entry is decoded or written out here, so every entry gives no text. With no text
	/// the type looked up by Bridge.ExceptionExtensions is not found, and that class then leaves
	/// the message and inner exception of the wrapping exceptions as they were built.
	/// </summary>
	internal static class StringTable {
		internal static string GetText000() {
			return string.Empty;
		}
		internal static string GetText001() {
			return string.Empty;
		}
		internal static string GetText002() {
			return string.Empty;
		}
	}
}
