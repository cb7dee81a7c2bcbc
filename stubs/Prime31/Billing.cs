// Stand-in for the Android billing plug-in (not the real plug-in): billing is supported, the
// inventory holds only what a test's own call recorded, and a purchase fails unpaid unless a
// test's own call paid it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased, Canceled, Refunded }
		public string productId;
		public GooglePurchaseState purchaseState;
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public string priceCurrencyCode;
		public long priceAmountMicros;
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void InventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { queryInventorySucceededEvent?.Invoke(p, s); }
		internal static void PurchaseSucceeded(GooglePurchase p) { purchaseSucceededEvent?.Invoke(p); }
		internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
		internal static void ConsumeSucceeded(GooglePurchase p) { consumePurchaseSucceededEvent?.Invoke(p); }
		internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}

	public static class GoogleIAB
	{
		/// <summary>The store's answer when the item is owned already.</summary>
		public const int ITEM_ALREADY_OWNED = 7;
		const int USER_CANCELED = 1;

		static readonly HashSet<string> s_owned = new HashSet<string>();
		static readonly HashSet<string> s_paid = new HashSet<string>();
		static readonly Dictionary<string, GoogleSkuInfo> s_skus = new Dictionary<string, GoogleSkuInfo>();

		/// <summary>Test control: the store knows this product's price.</summary>
		public static void RecordSku(string productId, string currencyCode, long priceAmountMicros)
		{
			s_skus[productId] = new GoogleSkuInfo { productId = productId, priceCurrencyCode = currencyCode, priceAmountMicros = priceAmountMicros };
		}

		/// <summary>Test control: the player owns this product already.</summary>
		public static void RecordOwned(string productId) { s_owned.Add(productId); }

		/// <summary>Test control: the player's next purchase of this product is paid.</summary>
		public static void RecordPaid(string productId) { s_paid.Add(productId); }

		public static bool IsOwned(string productId) { return s_owned.Contains(productId); }

		public static void Reset()
		{
			s_owned.Clear();
			s_paid.Clear();
			s_skus.Clear();
		}

		public static void init(string publicKey)
		{
			Console.WriteLine("[billing] init");
			GoogleIABManager.BillingSupported();
		}

		public static void queryInventory(string[] skus)
		{
			Console.WriteLine("[billing] query inventory: " + string.Join(", ", skus));
			List<GooglePurchase> purchases = skus.Where(s_owned.Contains)
				.Select(id => new GooglePurchase { productId = id, purchaseState = GooglePurchase.GooglePurchaseState.Purchased }).ToList();
			List<GoogleSkuInfo> details = skus.Where(s_skus.ContainsKey).Select(id => s_skus[id]).ToList();
			GoogleIABManager.InventorySucceeded(purchases, details);
		}

		public static void purchaseProduct(string sku)
		{
			Console.WriteLine("[billing] purchase " + sku);
			if (s_owned.Contains(sku))
			{
				GoogleIABManager.PurchaseFailed("Item already owned", ITEM_ALREADY_OWNED);
			}
			else if (s_paid.Remove(sku))
			{
				s_owned.Add(sku);
				GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
			}
			else
			{
				GoogleIABManager.PurchaseFailed("Not paid", USER_CANCELED);
			}
		}

		public static void consumeProduct(string sku)
		{
			Console.WriteLine("[billing] consume " + sku);
			if (s_owned.Remove(sku))
				GoogleIABManager.ConsumeSucceeded(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
			else
				GoogleIABManager.ConsumeFailed("Item not owned");
		}
	}
}
