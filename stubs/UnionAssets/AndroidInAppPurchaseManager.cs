// Stand-in for Stan's Assets' in-app billing (AndroidInAppPurchaseManager, BillingResult, AndroidInventory,
// GoogleProductTemplate, GooglePurchaseTemplate). There is no store here: each call answers on the next
// frame through the game's events with Google Play's "billing unavailable" result, so nothing is ever paid.
// Only a test may open a store with products and a purchase, through the ForTests methods.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleProductTemplate
{
	public string SKU;
	public string price;
	public string priceAmountMicros;
	public string priceCurrencyCode;
	public string title;
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string orderId;
}

public class BillingResult
{
	// Google Play billing response codes.
	public const int BILLING_RESPONSE_RESULT_OK = 0;
	public const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;
	public const int BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE = 3;
	public const int BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED = 8;

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public int response { get; private set; }
	public string message { get; private set; }
	public GooglePurchaseTemplate purchase { get; private set; }

	public bool isSuccess
	{
		get { return response == BILLING_RESPONSE_RESULT_OK; }
	}
}

public class AndroidInventory
{
	private readonly List<GoogleProductTemplate> _products = new List<GoogleProductTemplate>();
	private readonly List<GooglePurchaseTemplate> _purchases = new List<GooglePurchaseTemplate>();

	public List<GoogleProductTemplate> products
	{
		get { return _products; }
	}

	internal List<GooglePurchaseTemplate> purchases
	{
		get { return _purchases; }
	}

	public bool IsProductPurchased(string SKU)
	{
		return _purchases.Exists(p => p.SKU == SKU);
	}

	/// <summary>
	/// The product with this SKU, or null when the store has none.
	/// </summary>
	public GoogleProductTemplate GetProductDetails(string SKU)
	{
		return _products.Find(p => p.SKU == SKU);
	}
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	private const string UNAVAILABLE = "Billing service unavailable on device";

	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;

	// What a test has put in the store (empty and closed otherwise).
	private static bool storeOpenForTests;
	private static readonly List<GoogleProductTemplate> productsForTests = new List<GoogleProductTemplate>();
	private static readonly List<string> ownedForTests = new List<string>();
	private static readonly List<string> payableForTests = new List<string>();

	private AndroidInventory _inventory = new AndroidInventory();
	private bool connected;

	static AndroidInAppPurchaseManager()
	{
		Engine.Resetting += () =>
		{
			ActionBillingSetupFinished = null;
			ActionRetrieveProducsFinished = null;
			ActionProductPurchased = null;
			ActionProductConsumed = null;
			storeOpenForTests = false;
			productsForTests.Clear();
			ownedForTests.Clear();
			payableForTests.Clear();
		};
	}

	/// <summary>
	/// For tests only: opens the store with these products.
	/// </summary>
	public static void OpenStoreForTests(params GoogleProductTemplate[] products)
	{
		storeOpenForTests = true;
		productsForTests.AddRange(products);
	}

	/// <summary>
	/// For tests only: the player already owns this product (bought before, not yet consumed).
	/// </summary>
	public static void OwnProductForTests(string SKU)
	{
		ownedForTests.Add(SKU);
	}

	/// <summary>
	/// For tests only: a purchase of this product goes through instead of being cancelled.
	/// </summary>
	public static void PayForTests(string SKU)
	{
		payableForTests.Add(SKU);
	}

	public AndroidInventory inventory
	{
		get { return _inventory; }
	}

	public void loadStore()
	{
		AnswerNextFrame(() =>
		{
			connected = storeOpenForTests;
			Raise(ActionBillingSetupFinished, connected ? Ok("Setup successful.") : Unavailable());
		});
	}

	public void retrieveProducDetails()
	{
		AnswerNextFrame(() =>
		{
			if (connected)
			{
				_inventory = new AndroidInventory();
				_inventory.products.AddRange(productsForTests);
				foreach (string sku in ownedForTests)
				{
					_inventory.purchases.Add(new GooglePurchaseTemplate { SKU = sku, orderId = "test-order-" + sku });
				}
			}
			Raise(ActionRetrieveProducsFinished, connected ? Ok("Inventory refresh successful.") : Unavailable());
		});
	}

	public void purchase(string SKU)
	{
		AnswerNextFrame(() =>
		{
			if (!connected)
			{
				Raise(ActionProductPurchased, Unavailable());
			}
			else if (!payableForTests.Contains(SKU))
			{
				Raise(ActionProductPurchased, new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_USER_CANCELED, "User canceled."));
			}
			else
			{
				payableForTests.Remove(SKU);
				ownedForTests.Add(SKU);
				GooglePurchaseTemplate bought = new GooglePurchaseTemplate { SKU = SKU, orderId = "test-order-" + SKU };
				_inventory.purchases.Add(bought);
				Raise(ActionProductPurchased, new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "Success", bought));
			}
		});
	}

	public void consume(string SKU)
	{
		AnswerNextFrame(() =>
		{
			GooglePurchaseTemplate owned = _inventory.purchases.Find(p => p.SKU == SKU);
			if (!connected)
			{
				Raise(ActionProductConsumed, Unavailable());
			}
			else if (owned == null)
			{
				Raise(ActionProductConsumed, new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED, "Item not owned."));
			}
			else
			{
				_inventory.purchases.Remove(owned);
				ownedForTests.Remove(SKU);
				Raise(ActionProductConsumed, new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "Successful consume of sku " + SKU, owned));
			}
		});
	}

	private static BillingResult Ok(string message)
	{
		return new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, message);
	}

	private static BillingResult Unavailable()
	{
		return new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE, UNAVAILABLE);
	}

	private static void Raise(Action<BillingResult> handlers, BillingResult result)
	{
		if (handlers != null)
		{
			handlers(result);
		}
	}
}
