/// <summary>
/// Connection values for local test runs (FacebookMockup); no token is set here.
/// </summary>
public static class LocalConnectionSettings
{
	public const string PROVIDER_TOKEN = "";
}
