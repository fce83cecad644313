	namespace BestHTTP.Authentication
{
	/// <summary>
	/// Unknown is 0 and therefore the default when no type is set.
	/// </summary>
	public enum AuthenticationTypes
	{
		/// <summary>
		/// Unknown or unset authentication type.
		/// </summary>
		Unknown,

		/// <summary>
		/// Should be a base64 encoded pair of username and password. The user of this library must encode teh credentials into a base64 encoded string.
		/// </summary>
		Basic,

		/// <summary>
		/// The Client implementation in this library will try to do a digest auth. First establish a connection then you must try to reuse that connection for later requests.
		/// </summary>
		Digest
	}
}
