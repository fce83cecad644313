	/*
	 * Defines the protocol kinds and HTTP request methods the library distinguishes.
	 */
	namespace BestHTTP
{
	internal enum SupportedProtocols
	{
		HTTP,
		WebSocket
	}

	public enum HTTPMethods
	{
		Get, Head, Post, Put, Delete, Patch
	}
}
