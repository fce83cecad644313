/*
 * Pairs a URL with an optional local name, which defaults to empty.
 */
using FAssert;

public class LoadingEntry
{
	public string url;
	public string localName;
	


	public LoadingEntry (string url, string localName = "")
	{
		this.localName = localName;
		this.url = url;
	}
}
