// Stand-in for the OpenIAB billing plug-in and its store: no store here, so every purchase answers unpaid.
using System;
using System.Collections.Generic;

public static class OpenIABEventManager
{
	public static event Action<OnePF.Purchase> purchaseSucceededEvent;
	public static event Action<int, string> purchaseFailedEvent;

	internal static void Answer(OnePF.Purchase purchase, string error)
	{
		if (purchase != null)
			purchaseSucceededEvent?.Invoke(purchase);
		else
			purchaseFailedEvent?.Invoke(6, error);
	}
}

namespace OnePF
{
	public class Purchase
	{
		public string Sku { get; internal set; }
	}

	public class Options
	{
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public static class OpenIAB
	{
		static readonly Dictionary<string, string> skus = new Dictionary<string, string>();
		static Options options;
		/// <summary>Only a test's own call may make the store answer paid.</summary>
		internal static bool paid;

		public static void mapSku(string sku, string storeName, string storeSku)
		{
			// storeSku is dropped and only the store name is kept; OpenIAB maps the sku to that
			// store-specific id.
			skus[sku] = storeName;
		}

		public static void init(Options o)
		{
			options = o;
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (options == null || !skus.ContainsKey(sku))
				OpenIABEventManager.Answer(null, "Billing is not set up for " + sku);
			else if (!paid)
				OpenIABEventManager.Answer(null, "Purchase not paid: " + sku);
			else
				OpenIABEventManager.Answer(new Purchase { Sku = sku }, null);
		}
	}
}
