// Stand-in for Stan's Assets' AndroidGoogleAnalytics: no analytics service is reached here, so screen views
// and e-commerce hits are dropped.
using UnityEngine;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	public void SendView(string appScreen)
	{
	}

	public void CreateEcommerce(string transactionId, string affiliation, float revenue, float tax, float shipping, string currencyCode,
		string productName, string productVariation, string SKU, string category, float price, int quantity)
	{
	}
}
