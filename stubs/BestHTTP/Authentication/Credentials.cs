// Stand-in for BestHTTP's Authentication.Credentials: the user name and password that HTTPRequest sends
// as basic auth.
namespace BestHTTP.Authentication
{
	public sealed class Credentials
	{
		public string UserName { get; private set; }
		public string Password { get; private set; }

		public Credentials(string userName, string password)
		{
			this.UserName = userName;
			this.Password = password;
		}
	}
}
