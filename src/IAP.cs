/*
 * Sells and grants in-app products through Google Play billing via the Prime31 plugin, in both the
 * menu and the game scene. Start resets the shared purchase state and initialises billing, and the
 * plugin's events then drive a chain. When billing is supported, the scene's SKUs are queried. A
 * successful query fills the price labels and marks purchases as available. A click stores a
 * product number and SKU and starts a purchase. On success, a consumable is consumed and its hints
 * or charges are granted once consumption succeeds, while a non-consumable is granted at once.
 * Rewards are written to GameProgress, and restore reuses the inventory query with a flag.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Prime31;

public class IAP : MonoBehaviour
{
	/// <summary>
	/// Set in the Inspector for the menu scene; in the game scene Start replaces it by looking up
	/// the object named GameProgress.
	/// </summary>
	public GameProgress m_gameProgressScript;
	public SpinsManager m_spinsManagerScript;

	/// <summary>
	/// Set by TryRestorePurchase so the next successful inventory query also grants owned
	/// non-consumables; that query clears it whether it succeeds or fails.
	/// </summary>
	private bool m_restoreBtnClicked = false;

	/// <summary>
	/// SKU of the purchase in flight; consumption after a failed purchase and the no-ads button
	/// both act on whatever value was stored last.
	/// </summary>
	public string m_skuToPurchase = string.Empty;

	// IAP Products (ConsumibleProduit)
	public List<Text> m_txtHintsPriceIAPMenu;
	/// <summary>
	/// Indexed 0 to 3 for charge_5, charge_10, charge_15 and charge_30, so it needs at least four
	/// entries; the hints list is laid out the same way for hints_3 to hints_30.
	/// </summary>
	public List<Text> m_txtChargePriceIAPMenu;
	public Text m_txtNoAdsPriceIAPMenu;
	public Text m_txtStarterPackIAPMenu;
	
	/// <summary>
	/// Price labels used only in the game scene, for hints_5 and charge_6.
	/// </summary>
	public Text m_txtHintsPriceIAPGame;
	public Text m_txtChargePriceIAPGame;

	/// <summary>
	/// Product number of the last click: 1 to 5 are hints, 11 to 15 charges, 21 and 22 the two
	/// non-consumables. The purchase and consume callbacks read it, so they assume the purchase
	/// completing is the one last clicked.
	/// </summary>
	private int m_productNumToPurchase;

	public MenuIngame m_menuIngameScript;
	public StoreScreen m_storeScreenScript;
	
	private string publicKey = @"YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
	
	/// <summary>
	/// SKUs queried in the menu scene; each one returned gets its price label through
	/// SetPriceUIMenu.
	/// </summary>
	private string[] skus_menu = new string[] { "hints_3", "hints_6", "hints_15", "hints_30" //hints
												,"charge_5", "charge_10", "charge_15", "charge_30" //charge
												,"no_ads_10_spins"
												,"starter_pack" };

	private string[] skus_game = new string[] { "hints_5", "charge_6" };

	/// <summary>
	/// Queried on restore; the restore branch of the inventory handler acts only on these two
	/// products.
	/// </summary>
	private string[] skus_restore = new string[] { "no_ads_10_spins"
													, "starter_pack" };

	/// <summary>
	/// Static, so every IAP instance shares it; the click handlers start a purchase only while it
	/// is 3.
	/// </summary>
	public static int m_buyCapacity = 0; //0: not available               1: checking                2: unavailable                3:available

	public GameObject m_btnStarterPack_GO;
	public GameObject m_starterPackPage_GO;

	// Use this for initialization
	void Start () 
	{
		// Reset on each Start because the static value would otherwise carry over from the
		// previous scene.
		m_buyCapacity = 0;

		if (Application.loadedLevelName == "game") { //Game
			m_gameProgressScript = GameObject.Find ("GameProgress").GetComponent<GameProgress> ();
		} else { //Menu
			// In the menu, an already owned starter pack (flag 1) hides its button and page.
			if (m_gameProgressScript.GetIAPStarterPack () == 1) { //Destroy start pack
				DestroyStarterPackGOs ();
			}
		}

		// Start IAB logic
		GoogleIAB.init(publicKey);
	}

	#region Subsribe Events

	/// <summary>
	/// Unity calls OnEnable before Start, so the handlers are attached before GoogleIAB.init can
	/// raise billing events.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	/// <summary>
	/// Detaches the same handlers, since the plugin's events are static and would otherwise keep
	/// calling a disabled or destroyed component.
	/// </summary>
	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	#endregion

	#region UnityIAB publicinterface methods

	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
		
		// Get available products
		// Make a call to UnityIAB to get all the inventory (this is the recommended usage of the API)
		// NOTE that We pass the list of SKUs that we expect.  This is required.  You will get invalid sku events back for skus that you don't expect.
		m_buyCapacity = 1;
		// The game scene only has labels for hints_5 and charge_6, so each scene queries its own
		// SKU list.
		if (Application.loadedLevelName == "menu") { //Menu
			GoogleIAB.queryInventory (skus_menu);
		} else { //Game
			GoogleIAB.queryInventory (skus_game);
		}
	}

	/// <summary>
	/// Maps a returned SKU to its menu label and shows the currency code with whole units of the
	/// price, the fraction dropped by integer division: 4,990,000 micros in USD becomes "USD 4".
	/// SKUs not listed are ignored.
	/// </summary>
	void SetPriceUIMenu(GoogleSkuInfo skusInfo)
	{
		if("hints_3" == skusInfo.productId)
		{
			m_txtHintsPriceIAPMenu[0].text = skusInfo.priceCurrencyCode + " " + (skusInfo.priceAmountMicros / 1000000).ToString();
		}
		else if("hints_6" == skusInfo.productId)
		{
			m_txtHintsPriceIAPMenu[1].text = skusInfo.priceCurrencyCode + " " + (skusInfo.priceAmountMicros / 1000000).ToString();
		}
		else if("hints_15" == skusInfo.productId)
		{
			m_txtHintsPriceIAPMenu[2].text = skusInfo.priceCurrencyCode + " " + (skusInfo.priceAmountMicros / 1000000).ToString();
		}
		else if("hints_30" == skusInfo.productId)
		{
			m_txtHintsPriceIAPMenu[3].text = skusInfo.priceCurrencyCode + " " + (skusInfo.priceAmountMicros / 1000000).ToString();
		}
		else if("charge_5" == skusInfo.productId)
		{
			m_txtChargePriceIAPMenu[0].text = skusInfo.priceCurrencyCode + " " + (skusInfo.priceAmountMicros / 1000000).ToString();
		}
		else if("charge_10" == skusInfo.productId)
		{
			m_txtChargePriceIAPMenu[1].text = skusInfo.priceCurrencyCode + " " + (skusInfo.priceAmountMicros / 1000000).ToString();
		}
		else if("charge_15" == skusInfo.productId)
		{
			m_txtChargePriceIAPMenu[2].text = skusInfo.priceCurrencyCode + " " + (skusInfo.priceAmountMicros / 1000000).ToString();
		}
		else if("charge_30" == skusInfo.productId)
		{
			m_txtChargePriceIAPMenu[3].text = skusInfo.priceCurrencyCode + " " + (skusInfo.priceAmountMicros / 1000000).ToString();
		}
		else if("no_ads_10_spins" == skusInfo.productId)
		{
			m_txtNoAdsPriceIAPMenu.text = skusInfo.priceCurrencyCode + " " + (skusInfo.priceAmountMicros / 1000000).ToString();
		}
		else if("starter_pack" == skusInfo.productId)
		{
			m_txtStarterPackIAPMenu.text = skusInfo.priceCurrencyCode + " " + (skusInfo.priceAmountMicros / 1000000).ToString();
		}
	}

	/// <summary>
	/// Game-scene counterpart of SetPriceUIMenu with the same formatting and truncation.
	/// </summary>
	void SetPriceUIGame(GoogleSkuInfo skusInfo)
	{
		if("hints_5" == skusInfo.productId)
		{
			m_txtHintsPriceIAPGame.text = skusInfo.priceCurrencyCode + " " + (skusInfo.priceAmountMicros / 1000000).ToString();
		}
		else if("charge_6" == skusInfo.productId)
		{
			m_txtChargePriceIAPGame.text = skusInfo.priceCurrencyCode + " " + (skusInfo.priceAmountMicros / 1000000).ToString();
		}
	}

	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
		// Back to 0, which keeps every purchase click returning early.
		m_buyCapacity = 0;
	}
	
	/// <summary>
	/// Marks purchases as available, then updates the scene's price labels from the returned SKU
	/// list; when the query came from TryRestorePurchase, it also grants each purchased
	/// non-consumable that GameProgress does not yet flag as owned.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		m_buyCapacity = 3;

		foreach (GoogleSkuInfo item in skus) 
		{
			if (Application.loadedLevelName == "menu") { //Menu
				SetPriceUIMenu (item);
			} else { //Game
				SetPriceUIGame (item);
			}
		}

		if (m_restoreBtnClicked)
		{
			m_restoreBtnClicked = false;
			bool isFound = false;
			foreach (GooglePurchase item in purchases) 
			{
				// The GetIAP checks stop a restore from granting rewards twice, for example 10
				// extra spins again.
				if(item.productId == "no_ads_10_spins" 
				   && item.purchaseState == GooglePurchase.GooglePurchaseState.Purchased
				   && m_gameProgressScript.GetIAPNoAds() == 0)
				{
					isFound = true;
					PurchaseIApNoAds();
					Debug.Log("Purchase restored : " + item.productId);
				}
				if(item.productId == "starter_pack" 
				   && item.purchaseState == GooglePurchase.GooglePurchaseState.Purchased
				   && m_gameProgressScript.GetIAPStarterPack() == 0)
				{
					isFound = true;
					PurchaseStarterpack();
					Debug.Log("Purchase restored : " + item.productId);
				}
			}
			if(!isFound)
			{
				Debug.Log("No purchase found!");
			}
		}
		
	}
	
	/// <summary>
	/// 2 blocks purchases just as 0 does; clearing the flag stops a later, unrelated query from
	/// being treated as a restore.
	/// </summary>
	void queryInventoryFailedEvent( string error )
	{
		m_buyCapacity = 2;
		m_restoreBtnClicked = false;
	}

	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
	}

	/// <summary>
	/// Sets the no-ads flag and adds 10 spins; the store screen is updated only in the menu scene.
	/// </summary>
	void PurchaseIApNoAds()
	{
		m_gameProgressScript.SetIAPNoAds (1);
		m_gameProgressScript.AddSpinsLeftBy (10);

		if (Application.loadedLevelName == "menu") {
			m_storeScreenScript.OnClickMonetNoAds ();
		}
	}

	/// <summary>
	/// Grants 3 hints, 3 battery charges and 10 spins, sets the owned flag and hides the starter
	/// pack button and page.
	/// </summary>
	void PurchaseStarterpack()
	{
		m_gameProgressScript.SetIAPStarterpack (1);
		m_gameProgressScript.AddHintsLeftBy (3);
		m_gameProgressScript.AddBatteryChargerBy (3);
		m_gameProgressScript.AddSpinsLeftBy (10);

		DestroyStarterPackGOs ();
	}

	/// <summary>
	/// Fires for every successful purchase whatever the product; the purchase argument is not read,
	/// so PurchaseSuccess relies on the stored product number.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		// determine which product was purchased and react accordingly
		PurchaseSuccess ();
		PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID", true);
	}

	/// <summary>
	/// Consumables (1 to 20) are not rewarded here: they are consumed first and granted in
	/// consumePurchaseSucceededEvent. Non-consumables are granted immediately, but only in the menu
	/// scene.
	/// </summary>
	void PurchaseSuccess()
	{
		if (m_productNumToPurchase >= 1 && m_productNumToPurchase <= 20) { //Consumable items
			GoogleIAB.consumeProduct(m_skuToPurchase);
		} else if (m_productNumToPurchase == 21) { //NoAds
			if (Application.loadedLevelName == "menu") {
				PurchaseIApNoAds ();
			}
		} else if (m_productNumToPurchase == 22) { //StarterPack
			if (Application.loadedLevelName == "menu") {
				PurchaseStarterpack ();
			}
		}
	}
	
	void purchaseFailedEvent( string error, int response )
	{
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );
		// On response code 7 for a consumable, consumption of the stored SKU is attempted, and a
		// successful consume then grants the reward as usual.
		if (response == 7 && m_productNumToPurchase >= 1 && m_productNumToPurchase <= 20) {
			GoogleIAB.consumeProduct (m_skuToPurchase);
		}
	}

	/// <summary>
	/// Units granted per consumable product number: 1 to 4 give 3, 6, 15 and 30 hints, 5 gives 5;
	/// 11 to 14 give 5, 10, 15 and 30 charges, 15 gives 6; any other number gives 0.
	/// </summary>
	int GetProductAmount(int productNum)
	{
		int amount = 0;

		switch (productNum) {
		case 1:
			amount = 3;
			break;
		case 2:
			amount = 6;
			break;
		case 3:
			amount = 15;
			break;
		case 4:
			amount = 30;
			break;
		case 5:
			amount = 5;
			break;
		case 11:
			amount = 5;
			break;
		case 12:
			amount = 10;
			break;
		case 13:
			amount = 15;
			break;
		case 14:
			amount = 30;
			break;
		case 15:
			amount = 6;
			break;
		}

		return amount;
	}
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		// Example: product 12 gives amount 10, falls in the 11 to 20 range and adds 10 battery
		// charges.
		int amount = GetProductAmount (m_productNumToPurchase);
		// Every number up to 10 counts as hints, so numbers absent from GetProductAmount add 0
		// hints.
		if (m_productNumToPurchase <= 10) {
			m_gameProgressScript.AddHintsLeftBy (amount);
			// The in-game hint and charger displays are refreshed only in the game scene.
			if (Application.loadedLevelName == "game") {
				m_menuIngameScript.UpdateHintsDisplay (m_gameProgressScript.GetHintsLeft ());
			}
		} else if (m_productNumToPurchase >= 11 && m_productNumToPurchase <= 20) {//Charge
			m_gameProgressScript.AddBatteryChargerBy (amount);
			if (Application.loadedLevelName == "game") {
				m_menuIngameScript.UpdateChargerDisplay (m_gameProgressScript.GetBatteryCharger ());
			}
		}
	}
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}

	/// <summary>
	/// Deactivates rather than destroys, so both objects stay in the scene, hidden.
	/// </summary>
	void DestroyStarterPackGOs()
	{
		m_btnStarterPack_GO.SetActive (false);
		m_starterPackPage_GO.SetActive (false);
	}
	
	#endregion
	
	/// <summary>
	/// Buys whatever SKU is currently stored in m_skuToPurchase; it sets neither that SKU nor the
	/// product number itself.
	/// </summary>
	public void OnClickNoAds()
	{
		AudioManagerMenu.Instance.PlayBtnClick ();
		if (!InternetChecker.m_isAvailable) {
			return;
		}
		if (m_buyCapacity != 3) {
			return;
		}

		GoogleIAB.purchaseProduct( m_skuToPurchase );
	}

	/// <summary>
	/// Skips the query when both non-consumables are already owned locally; otherwise flags the
	/// next inventory result as a restore.
	/// </summary>
	public void TryRestorePurchase()
	{
		if(m_gameProgressScript.GetIAPNoAds() == 1 && m_gameProgressScript.GetIAPStarterPack() == 1)
		{
			return;
		}
		
		m_restoreBtnClicked = true;
		GoogleIAB.queryInventory( skus_restore );
	}

	/// <summary>
	/// Maps the product numbers used by GetProductAmount and PurchaseSuccess to SKUs; numbers not
	/// listed leave the ID empty.
	/// </summary>
	string GetProductID(int productNum)
	{
		string productId = string.Empty;
		
		switch (productNum) {
			case 1: //3 hints
				productId = "hints_3";
				break;
			case 2: //6 hints
				productId = "hints_6";
				break;
			case 3: //15 hints
				productId = "hints_15";
				break;
			case 4: //30 hints
				productId = "hints_30";
				break;
			case 5: //5 bonus hints
				productId = "hints_5";
				break;
			case 11: //5 charges
				productId = "charge_5";
				break;
			case 12: //10 charges
				productId = "charge_10";
				break;
			case 13: //15 charges
				productId = "charge_15";
				break;
			case 14: //30 charges
				productId = "charge_30";
				break;
			case 15: //6 bonus charges
				productId = "charge_6";
				break;
			case 21: //Non consumable
				productId = "no_ads_10_spins";
				break;
			case 22: //Non consumable
				productId = "starter_pack";
				break;
			default:
				break;
		}
		return productId;
	}

	/// <summary>
	/// Stores the product number before checking connectivity and billing state, so it changes even
	/// when no purchase starts; the SKU is set only once both checks pass.
	/// </summary>
	public void OnClickProduct(int productNum)
	{
		if (Application.loadedLevelName == "menu") { //Menu
			AudioManagerMenu.Instance.PlayBtnClick ();
		}
		m_productNumToPurchase = productNum;
		if (!InternetChecker.m_isAvailable) {
			return;
		}
		if (m_buyCapacity != 3) {
			return;
		}
		m_skuToPurchase = GetProductID (productNum);

		GoogleIAB.purchaseProduct (m_skuToPurchase);
	}
}
