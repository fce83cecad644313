/*
 * Sells three crystal packs through the Android billing plugin. Init shows placeholder labels and
 * adds an IAPPurchaseInit component, whose callback fills in prices for the products the store
 * returns and maps each of those buttons to its SKU. A buy click starts a purchase, and a
 * successful purchase is then consumed. Only the consume callback credits crystals, syncs the
 * database, dispatches crystalsPurchaseDone and swaps this popup for a result popup. The purchase
 * subscription lasts until Clean, while the consume subscription is removed on its first callback.
 */
using System.Collections;
using System.Collections.Generic;
using midavik;
using UnityEngine;

public class PopupBuyCrystalsController : SimpleScreen {
    private UIButton _btnBuy1;
    private UIButton _btnBuy2;
    private UIButton _btnBuy3;
    private UILabel _btnBuyLabel1;
    private UILabel _btnBuyLabel2;
    private UILabel _btnBuyLabel3;
    private UIButton _btnClose;
    private Hashtable _productBtns;
    private int _count;
    private AndroidInventory _allProducts;

    /// <summary>
    /// Crystals credited per pack; OnProcessingConsumeProduct maps the three SKUs to these values.
    /// </summary>
    public static int CrystalsInPackage1 = 5000;
    public static int CrystalsInPackage2 = 12000;
    public static int CrystalsInPackage3 = 20000;

    public override void Init(GameObject view, ScreenData data) {
        base.Init(view, data);

        _count = 0;
        _productBtns = new Hashtable();

        string root = "MainWelririx/img" + Garravel.UIResourcesQualityController.Instance.CurrentLevelPostfix;
        view.transform.GetComponent<UITexture>().mainTexture = Resources.Load(root + "/Popup-Add-Crystals-BG03") as Texture2D;

        User u = Facade.InstanceFacade.data.User;

        _btnBuy1 = view.transform.FindChild("buy1").GetComponent<UIButton>();
        _btnBuyLabel1 = _btnBuy1.transform.FindChild("Label").GetComponent<UILabel>();
        _btnBuy2 = view.transform.FindChild("buy2").GetComponent<UIButton>();
        _btnBuyLabel2 = _btnBuy2.transform.FindChild("Label").GetComponent<UILabel>();
        _btnBuy3 = view.transform.FindChild("buy3").GetComponent<UIButton>();
        _btnBuyLabel3 = _btnBuy3.transform.FindChild("Label").GetComponent<UILabel>();

        _btnClose = view.transform.FindChild("close").GetComponent<UIButton>();

        EventDelegate.Add(_btnClose.onClick, onClick);

        _btnBuyLabel1.text = "LOADING...";
        _btnBuyLabel2.text = "LOADING...";
        _btnBuyLabel3.text = "LOADING...";

        // The labels stay at LOADING... until onPurchaseInit runs.
        IAPPurchaseInit iapInit = this.gameObject.AddComponent<IAPPurchaseInit>();
        iapInit.init(this.onPurchaseInit);
    }

    private void onPurchaseInit(string error, AndroidInventory allProducts) {
        bool flag = false, init;
        // This exact string signals success; any other value is shown uppercased on all three
        // buttons.
        if (error == "PRODUCTLIST RECEIVED") {
            init = initializeProduct("lprechargemobilecrystalpack1", _btnBuy1, _btnBuyLabel1, allProducts);
            if (!flag && init) {
                flag = true;
            }

            init = initializeProduct("lprechargemobilecrystalpack2", _btnBuy2, _btnBuyLabel2, allProducts);
            if (!flag && init) {
                flag = true;
            }

            init = initializeProduct("lprechargemobilecrystalpack3", _btnBuy3, _btnBuyLabel3, allProducts);
            if (!flag && init) {
                flag = true;
            }

            // Subscribes to purchase results only when at least one product is available; when
            // none is available, no buy button is wired either.
            if (flag) {
                AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
            }

            // Kept so the purchase handler can look up price details for analytics.
            _allProducts = allProducts;
        } else {
            _btnBuyLabel1.text = error.ToUpper();
            _btnBuyLabel2.text = error.ToUpper();
            _btnBuyLabel3.text = error.ToUpper();
        }
    }

    private bool initializeProduct(string productName, UIButton btn, UILabel label, AndroidInventory allProducts) {
        GoogleProductTemplate t = allProducts.GetProductDetails(productName);
        if (t == null) {
            label.text = "Not available.".ToUpper();
            return false;
        } else {
            // Only products the store returned get a click handler; unavailable products show NOT
            // AVAILABLE. and do nothing when pressed.
            EventDelegate.Add(btn.onClick, onClick);
            label.text = "ADD NOW FOR " + t.price;
            _productBtns[btn] = productName;
            return true;
        }
    }

    public void onClick() { // event triggers
        UIButton e = UIButton.current;

        if (e == _btnClose) {
            // close
            Facade.PlaySound(new PlaySoundDescription("Button-Close", new FPlaySoundDescription("main.sfx", 1)));
            closePopup();
            return;
        }

        // Any other button reaching this point is a buy button wired in initializeProduct, so
        // _productBtns holds its SKU.
        Facade.PlaySound(new PlaySoundDescription("add-crystals", new FPlaySoundDescription("main.sfx", 1)));
        toggleLoader();
        SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(_productBtns[e] as string);
    }

    private void OnProductPurchased(BillingResult result) {
        if (result.isSuccess) {
            // Consumption starts first, and the crystals arrive later through the consume
            // callback.
            OnProcessingPurchasedProduct(result.purchase);

            Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
			// tracking purchased sku to Google Analytics
			var tr_id = result.purchase.orderId;
			var ga_store = "Google InApp Purchase - LPRecharge";
			var gTemplate = _allProducts.GetProductDetails(result.purchase.SKU);
			var ga_price = 0f;
			var ga_currency = string.Empty;
			var ga_tax = 0f;
			var ga_shipping = 0f;
			var nameSplit = "";
			if (gTemplate != null) {
				// priceAmountMicros is the price times one million, so "4990000" gives 4.99;
				// without product details the price stays 0 and the currency stays empty.
				ga_price = float.Parse(gTemplate.priceAmountMicros) / 1000000f;
				ga_currency = gTemplate.priceCurrencyCode;
				nameSplit = gTemplate.title;
			}
			var ga_item_name = "Crystal Package";

			SA_Singleton<AndroidGoogleAnalytics>.instance.CreateEcommerce(tr_id, ga_store, (ga_price), ga_tax, ga_shipping, ga_currency, nameSplit, nameSplit, result.purchase.SKU, ga_item_name, ga_price, 1);

		} else {
			// On failure, the loader is toggled back and this popup is replaced by a simple popup
			// showing the billing message.
			toggleLoader();
			Hashtable data = new Hashtable();
            data.Add("title", "ATTENTION");
            data.Add("content", result.message);
            closePopup();
            openPopup(new ScreenData(Screens.SIMPLE_POPUP, data));
        }
    }

    private void purchaseCancelledEvent(string error) {
        toggleLoader();
    }

    private void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
        switch (purchase.SKU) {
            case "lprechargemobilecrystalpack1":
            case "lprechargemobilecrystalpack2":
            case "lprechargemobilecrystalpack3":
            // Subscribes before consuming so the result is caught; other SKUs are ignored and earn
            // nothing.
            AndroidInAppPurchaseManager.ActionProductConsumed += OnProcessingConsumeProduct;
                    SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(purchase.SKU);
                break;
        }
    }

    private void OnProcessingConsumeProduct(BillingResult result) {
        // Removed on the first callback, so each subscription handles only one consume.
        AndroidInAppPurchaseManager.ActionProductConsumed -= OnProcessingConsumeProduct;
        Hashtable data = new Hashtable();

        if (result.isSuccess) {
            GooglePurchaseTemplate purchase = result.purchase;
            toggleLoader();

            int poorsInPackage = 0;
            if (purchase.SKU == "lprechargemobilecrystalpack1") {
                poorsInPackage = CrystalsInPackage1;
            } else if (purchase.SKU == "lprechargemobilecrystalpack2") {
                poorsInPackage = CrystalsInPackage2;
            } else if (purchase.SKU == "lprechargemobilecrystalpack3") {
                poorsInPackage = CrystalsInPackage3;
            }

            // For example, pack2 adds 12000 crystals and an unknown SKU adds 0; the balance is
            // changed and synced before crystalsPurchaseDone is dispatched.
            Facade.InstanceFacade.data.dataProvider.Users.alterCrystals(Facade.InstanceFacade.data.User._id, poorsInPackage);
            SQLite.Instance.syncDBs();
            CustomEvent evt = new CustomEvent("crystalsPurchaseDone");
			GameGlobalEventDispatcher.Instance.dispatchEvent(evt);

            data.Add("title", "SUCCESSFUL");
            data.Add("content", "The crystals have been added to your account.");
        }

        // Runs on both success and failure; only success adds the title and content.
        closePopup();
        openPopup(new ScreenData(Screens.SIMPLE_POPUP, data));
    }

    public override void Clean() {
        EventDelegate.Remove(_btnBuy1.onClick, onClick);
        _btnBuy1 = null;

        EventDelegate.Remove(_btnBuy2.onClick, onClick);
        _btnBuy2 = null;

        EventDelegate.Remove(_btnBuy3.onClick, onClick);
        _btnBuy3 = null;

        EventDelegate.Remove(_btnClose.onClick, onClick);
        _btnClose = null;

        _productBtns = null;

        // Removing a handler that was never added does nothing, so this also covers the case where
        // no product was available.
        AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;

        _allProducts = null;

        base.Clean();
    }
}
