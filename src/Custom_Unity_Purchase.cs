/*
 * Registers the inspector product list for the selected ACCOUNT_NAME with Unity IAP, then binds
 * the store products back onto those entries so their localized prices fill the UI texts. Buys go
 * from a PROUDCT_NAME to that entry's bundleID and the store controller. ProcessPurchase validates
 * the receipt, maps the store id back to a PROUDCT_NAME for Game_Manager and may send a
 * Custom_AppFlyer event. The controller and extension provider are static and are set only in
 * OnInitialized. Start must run first because it fills _ACTIVE_PRODUCTS_LISTS, which every other
 * method walks.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Custom_Unity_Purchase : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Start sets this only while it is still unset, so the first instance to start keeps it.
	/// </summary>
	public static Custom_Unity_Purchase instance;

	[Serializable]
	public class PROUDCT{

		[TitleAttribute("PRODUCT", "", TitleAlignments.Centered)]
		public string Title;

		public ACCOUNT _accountName;
		public PROUDCT_NAME _productName;
		public PROUDCT_TYPE _productType;
		public string bundleID;
		[HideInInspector]
		public Product inAppProduct;
		public Text localizeText;
		public Text popup_localizeText;
	}

	public ACCOUNT ACCOUNT_NAME;

	public enum ACCOUNT {
		LORVORIX, LION
	}

	[TitleAttribute("iOS Prodcuts List", "", TitleAlignments.Centered)]
	public PROUDCT[] ios_Products;
	/// <summary>
	/// This is the same array object as ios_Products, not a copy, so the space stripping in Start
	/// edits the inspector entries themselves.
	/// </summary>
	PROUDCT[] _ACTIVE_PRODUCTS_LISTS;

	public enum PROUDCT_NAME {
		REMOVE_AD, COIN_9K, COIN_20K, COIN_50K, COIN_110K, COIN_250K, COIN_550K, COIN_1250K,
		HOLIDAY_SPEICAL, STARTER_KIT, NICE_PACK, MEGA_PACK, EPIC_PACK
	}

	public enum PROUDCT_TYPE
	{
		CONSUMABLE, NON_CONSUMABLE
	}

	/// <summary>
	/// Both stay null until OnInitialized, and IsInitialized needs both of them.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	IStoreCallback callback;

	[HideInInspector]
	public InAppProduct[] InAppProductArray;

	void Start() {

		if (!instance) {

			instance = this;
		}

		_ACTIVE_PRODUCTS_LISTS = ios_Products;

		// Spaces are stripped before any registration or lookup, so an entry typed as "abc def" is
		// registered and matched as "abcdef".
		for (int i = 0; i < _ACTIVE_PRODUCTS_LISTS.Length; i++) {

			_ACTIVE_PRODUCTS_LISTS[i].bundleID = _ACTIVE_PRODUCTS_LISTS[i].bundleID.Replace (" ", string.Empty);
		}

		// If an earlier instance already initialized the static controller, this instance
		// registers nothing and its inAppProduct fields stay unbound.
		if (IsInitialized())
			return;

		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance());

		for (int i = 0; i < _ACTIVE_PRODUCTS_LISTS.Length; i++) {

			if (_ACTIVE_PRODUCTS_LISTS [i]._accountName == ACCOUNT_NAME) {

				// Any type other than CONSUMABLE is registered as NonConsumable.
				if (_ACTIVE_PRODUCTS_LISTS [i]._productType == PROUDCT_TYPE.CONSUMABLE) {

					builder.AddProduct (_ACTIVE_PRODUCTS_LISTS [i].bundleID, ProductType.Consumable);

				} else {

					builder.AddProduct (_ACTIVE_PRODUCTS_LISTS [i].bundleID, ProductType.NonConsumable);
				}
			}
		}

		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// The first entry that matches both the name and the active account is bought; with no match,
	/// nothing happens.
	/// </summary>
	public void Buy_InApp_Product (PROUDCT_NAME name){

		for (int i = 0; i < _ACTIVE_PRODUCTS_LISTS.Length; i++) {

			if (_ACTIVE_PRODUCTS_LISTS [i]._productName == name && _ACTIVE_PRODUCTS_LISTS [i]._accountName == ACCOUNT_NAME) {

				BuyProductID (_ACTIVE_PRODUCTS_LISTS [i].bundleID);
				break;
			}
		}
	}

	public void UpdateLocalizePrices()
	{
		for (int i = 0; i < _ACTIVE_PRODUCTS_LISTS.Length; i++) {

			// Only entries bound in OnInitialized are touched, and an empty price string leaves
			// the label's current text.
			if (_ACTIVE_PRODUCTS_LISTS [i]._accountName == ACCOUNT_NAME && _ACTIVE_PRODUCTS_LISTS [i].inAppProduct != null) {

				if (_ACTIVE_PRODUCTS_LISTS [i].localizeText != null &&
				    _ACTIVE_PRODUCTS_LISTS [i].inAppProduct.metadata.localizedPriceString != string.Empty) {

					_ACTIVE_PRODUCTS_LISTS [i].localizeText.text = _ACTIVE_PRODUCTS_LISTS [i].inAppProduct.metadata.localizedPriceString;
				}

				if (_ACTIVE_PRODUCTS_LISTS [i].popup_localizeText != null &&
				    _ACTIVE_PRODUCTS_LISTS [i].inAppProduct.metadata.localizedPriceString != string.Empty) {

					_ACTIVE_PRODUCTS_LISTS [i].popup_localizeText.text = _ACTIVE_PRODUCTS_LISTS [i].inAppProduct.metadata.localizedPriceString;
				}
			}
		}
	}

	public void BuyProductsNonConsumable() {

		BuyProductID (Custom_ID.purchase_removeadID_Android);

	}

	public void RestoreProduct() {

		RestorePurchases ();
	}

	/// <summary>
	/// This has no break, unlike Buy_InApp_Product, so several entries with the same id and account
	/// each notify Game_Manager.
	/// </summary>
	void ProductPurchased(string productID)
	{
		for (int i = 0; i < _ACTIVE_PRODUCTS_LISTS.Length; i++) {

			if (_ACTIVE_PRODUCTS_LISTS [i].bundleID == productID && _ACTIVE_PRODUCTS_LISTS [i]._accountName == ACCOUNT_NAME) {

				Game_Manager.instance.OnInAppSuccessfull (_ACTIVE_PRODUCTS_LISTS [i]._productName);
			}
		}
	}

	private bool IsInitialized() {
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	/// <summary>
	/// Both failure paths only log, and nothing is reported back to the caller.
	/// </summary>
	void BuyProductID(string productId) {

		if (!IsInitialized ()) {
			Debug.Log ("BuyProductID FAIL. Not initialized.");
			return;
		}

		Product product = m_StoreController.products.WithID (productId);

		if (product != null && product.availableToPurchase) {

			Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
			m_StoreController.InitiatePurchase (product);

		} else {

			Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
		}
	}

	void RestorePurchases() {

		if (!IsInitialized()) {
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Restore runs only through the Apple extension on iOS and macOS players; other platforms
		// only log.
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer) {

			Debug.Log ("RestorePurchases started ...");

			MNP.ShowPreloader ("", "");

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();

			// The callback hides the preloader and reports success to Game_Manager whatever the
			// result flag is.
			apple.RestoreTransactions (result => {

				MNP.HidePreloader ();

				Game_Manager.instance.OnRestoreSuccessfull ();

				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});

		} else {

			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {

		var Is_Receipt = true;

		// Receipts are checked locally against the tangle data and Application.identifier. Only
		// IAPSecurityException marks a receipt invalid; any other exception leaves this method.
		CrossPlatformValidator validator = new CrossPlatformValidator (GooglePlayTangle.Data (), 
			                                   AppleTangle.Data (), Application.identifier);
		try {

			IPurchaseReceipt[] validatedReceipts = validator.Validate(e.purchasedProduct.receipt);

			Debug.Log ("Receipt is valid. Contents:");

			foreach (IPurchaseReceipt validatedReceipt in validatedReceipts) {

				Debug.Log (validatedReceipt.productID);
				Debug.Log (validatedReceipt.purchaseDate);
				Debug.Log (validatedReceipt.transactionID);
			}

		} catch (IAPSecurityException) {

			Debug.Log ("Invalid receipt, not unlocking content");
			Is_Receipt = false;

		}

		if (Is_Receipt) {

			// The storeSpecificId is matched against bundleID, while BuyProductID looks products
			// up by definition.id, so an entry resolves only where the two equal its bundleID.
			ProductPurchased(e.purchasedProduct.definition.storeSpecificId);

			var product  = e.purchasedProduct.metadata;

			// The analytics event is sent only when Game_Manager.isFromRealPurchase is set;
			// OnPurchaseFailed clears that flag.
			if (Game_Manager.isFromRealPurchase) {

				Custom_AppFlyer.instance.AF_PurchaseEvent (product.localizedPrice.ToString (), product.isoCurrencyCode, 
					e.purchasedProduct.definition.id, e.purchasedProduct.transactionID, e.purchasedProduct.receipt);
			}

		} else {

			MNPopup p = new MNPopup ("Invalid Purchase", "");
			p.AddAction ("OK", () => {  });

			p.AddDismissListener (()=> {});
			p.Show ();
		}

		// Complete is returned for valid and invalid receipts alike, so the store treats every
		// transaction as finished.
		return PurchaseProcessingResult.Complete;
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {

		Debug.Log ("OnInitialized: PASS");

		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;

		// Each store product is bound to every active-account entry with the same id, which takes
		// products × entries comparisons before the price labels are refreshed.
		for (int i = 0; i < m_StoreController.products.all.Length; i++) {
			
			for (int j = 0; j < _ACTIVE_PRODUCTS_LISTS.Length; j++) {

				if (_ACTIVE_PRODUCTS_LISTS [j].bundleID == m_StoreController.products.all [i].definition.id &&
				    _ACTIVE_PRODUCTS_LISTS [j]._accountName == ACCOUNT_NAME) {

					_ACTIVE_PRODUCTS_LISTS [j].inAppProduct = m_StoreController.products.all [i];
				}
			}
		}

		UpdateLocalizePrices ();
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {

		Game_Manager.isFromRealPurchase = false;

		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}

	public void OnInitializeFailed(InitializationFailureReason error) {

		// Only a log is written: the controller stays null, so later buys and restores stop at the
		// not-initialized check.
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
	}
}
