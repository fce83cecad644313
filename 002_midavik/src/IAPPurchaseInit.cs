/*
 * Connects to Android billing, consumes any owned crystal packs, credits their crystals and
 * reports a status string with the inventory. The flow is a chain of one-shot event handlers: init
 * starts loadStore, OnBillingConnected requests product details, OnRetriveProductsFinised queues
 * the owned packs and consumes them, and OnProcessingConsumeProduct credits each one. On success
 * the callback receives ERROR_NONE with the inventory; on failure it receives another ERROR_
 * constant with null. The component then destroys itself, and OnDestroy stops the activity
 * indicator.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPPurchaseInit : MonoBehaviour {

    public const string CRYSTAL_PACK_1 = "ixtetecmobilecrystalpack1";
    public const string CRYSTAL_PACK_2 = "ixtetecmobilecrystalpack2";
    public const string CRYSTAL_PACK_3 = "ixtetecmobilecrystalpack3";
    public static string REMOVE_AD = "IxteTecMobileRemoveAd";

    public const string ERROR_BILLING_CONNECTION = "BILLING CONNECTION FAILED";
    public const string ERROR_PRODUCTLIST = "INTERNET CONNECTION REQUIRED";
    public const string ERROR_NONE = "PRODUCTLIST RECEIVED";
    public const string ERROR_UNAVILABLE = "INAPPPURCHASES UNAVAILABLE";
    public const string ERROR_PRODUCT_DETAILS = "PRODUCTS COULD NOT BE LOADED";
    public const string ERROR_PRODUCT_CONSUME = "PRODUCT COULD NOT BE CONSUMED";
    System.Action<string, AndroidInventory> _onInitialized;
    /// <summary>
    /// Holds the SKUs still waiting for a consume result; the final success callback fires when the
    /// list empties.
    /// </summary>
    List<string> pendingPurchases;

    public void init(System.Action<string, AndroidInventory> onInitialized)
    {
        pendingPurchases = new List<string>();
        bool Billing_Supported = true;
        _onInitialized = onInitialized;

        if(!Billing_Supported) {
            _onInitialized(ERROR_UNAVILABLE, null);
            OnDestroy();
            return;
        }
        
        Handheld.StartActivityIndicator();

        // The handler is subscribed before loadStore, so it is already attached when billing setup
        // reports back.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();
    }
    void OnBillingConnected(BillingResult result)
    {
        // Each handler detaches itself first, so later events from the shared manager don't reach
        // this component again.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        
        
        if (result.isSuccess) {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
            SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
        } else {
            _onInitialized(ERROR_BILLING_CONNECTION, null);
            Destroy(this);
            return;
        }
    }

    void OnRetriveProductsFinised(BillingResult result) {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;
        
        
        foreach (GoogleProductTemplate p in SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products) {
        }
        
        if(result.isSuccess) {
        } else {
            _onInitialized(ERROR_PRODUCT_DETAILS, null);
            Destroy(this);
            return;
            
        }
        
        // Only the three crystal-pack SKUs are checked and queued; no other product is consumed
        // here.
        if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(CRYSTAL_PACK_1)) {
            pendingPurchases.Add(CRYSTAL_PACK_1);
        }
        if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(CRYSTAL_PACK_2)) {
            pendingPurchases.Add(CRYSTAL_PACK_2);
        }
        if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(CRYSTAL_PACK_3)) {
            pendingPurchases.Add(CRYSTAL_PACK_3);
        }
        // With nothing owned, initialization finishes at once with the inventory.
        if (pendingPurchases.Count > 0) {
            AndroidInAppPurchaseManager.ActionProductConsumed += OnProcessingConsumeProduct;
            foreach (string _s in pendingPurchases)
            {            
                SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(_s);
            }
        } else {
            _onInitialized(ERROR_NONE, SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory);
            Destroy(this);
        }

    }
    /// <summary>
    /// One event arrives per consume call. The handler stays attached until the list empties or a
    /// consume fails, and a failure ends the whole run, leaving the remaining SKUs unprocessed.
    /// </summary>
    void OnProcessingConsumeProduct(BillingResult result) {
        if(!result.isSuccess) {
            AndroidInAppPurchaseManager.ActionProductConsumed -= OnProcessingConsumeProduct;
            _onInitialized(ERROR_PRODUCT_CONSUME, null);
            Destroy(this);
        } else {
	        GooglePurchaseTemplate purchase = result.purchase;
	        int crystals = 0;
	        // An SKU that isn't one of the three packs leaves crystals at 0, and that 0 is what
	        // gets passed to alterCrystals.
	        if (purchase.SKU == CRYSTAL_PACK_1) crystals = PopupBuyCrystalsController.CrystalsInPackage1;
	        else if (purchase.SKU == CRYSTAL_PACK_2) crystals = PopupBuyCrystalsController.CrystalsInPackage2;
	        else if (purchase.SKU == CRYSTAL_PACK_3) crystals = PopupBuyCrystalsController.CrystalsInPackage3;
	
	        Facade.InstanceFacade.data.dataProvider.Users.alterCrystals(Facade.InstanceFacade.data.User._id, crystals);
            // The crystal change is synced to the database before the SKU is removed from the
            // pending list.
            SQLite.Instance.syncDBs();

            pendingPurchases.Remove(purchase.SKU);
            if (pendingPurchases.Count == 0)
            {
                AndroidInAppPurchaseManager.ActionProductConsumed -= OnProcessingConsumeProduct;
                _onInitialized(ERROR_NONE, SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory);
                Destroy(this);
            }
        }



    }
    /// <summary>
    /// Runs on every Destroy(this) path, stopping the activity indicator started in init and
    /// dropping the callback.
    /// </summary>
    void OnDestroy() {
        Handheld.StopActivityIndicator();
        _onInitialized = null;
    }



}
