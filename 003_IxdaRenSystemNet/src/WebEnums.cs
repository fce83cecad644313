namespace IxdaRen.System.Net {
	// The library's own web enums, converted to and from the framework's by number, so each member
	// keeps the framework's value.

	public enum WebExceptionStatus : int {
		Success = 0,
		NameResolutionFailure = 1,
		ConnectFailure = 2,
		ReceiveFailure = 3,
		SendFailure = 4,
		RequestCanceled = 6,
		ProtocolError = 7,
		ConnectionClosed = 8,
		Timeout = 14,
		UnknownError = 16,
	}

	public enum DecompressionMethods : int {
		None = 0,
		GZip = 1,
		Deflate = 2,
	}
}
