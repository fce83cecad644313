	namespace BestHTTP
{
	/// <summary>
	/// Describes the current state of a connection.
	/// </summary>
	internal enum HTTPConnectionStates
	{
		/// <summary>
		/// Initial is 0 and therefore the default state.
		/// </summary>
		Initial,
		Processing,
		Redirected,
		Upgraded,
		WaitForProtocolShutdown,
		WaitForRecycle,
		Free,
		Closed
	}
}
