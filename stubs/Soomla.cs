// Stand-in for the Soomla store plug-in (Soomla.Store), a billing service, so plain and unpaid:
// BuyItem prints the request and pays nothing. Only a test's own call sets pays; then BuyItem raises
// OnMarketPurchase with the pack whose ItemId matches and the payload.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store {

	public class PurchasableVirtualItem {
		public string ItemId;
		public PurchasableVirtualItem (string itemId) { ItemId = itemId; }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem {
		public int CurrencyAmount;
		public VirtualCurrencyPack (string itemId, int currencyAmount) : base (itemId) { CurrencyAmount = currencyAmount; }
	}

	public interface IStoreAssets { VirtualCurrencyPack[] GetCurrencyPacks (); }

	public static class StoreEvents {
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
	}

	public static class SoomlaStore {
		internal static IStoreAssets assets;
		public static void Initialize (IStoreAssets storeAssets) { assets = storeAssets; }
	}

	public static class StoreInventory {
		public static bool pays;
		public static void BuyItem (string itemId, string payload) {
			Engine.Print ("store: buy " + itemId + " (" + payload + ")");
			if (SoomlaStore.assets == null) { Debug.LogError ("store: not initialized"); return; }
			if (!pays) { Engine.Print ("store: not paid"); return; }
			foreach (VirtualCurrencyPack p in SoomlaStore.assets.GetCurrencyPacks ())
				if (p.ItemId == itemId) StoreEvents.OnMarketPurchase (p, payload, new Dictionary<string, string> ());
		}
	}
}
