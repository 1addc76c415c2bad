/*
 * Declares the five coin packs, each a store item id with the coin amount it credits. The same
 * objects are handed to the store in a fixed order by GetCurrencyPacks.
 */
using Soomla.Store;

/// <summary>
/// The store's assets: the five coin packs that the Coins pop-up sells.
/// </summary>
public class GoldCoinsAssets : IStoreAssets {

	public static VirtualCurrencyPack TwoHund_PACK = new VirtualCurrencyPack ("coins_200", 200);
	public static VirtualCurrencyPack FourHun_PACK = new VirtualCurrencyPack ("coins_420", 420);
	public static VirtualCurrencyPack OneThou_PACK = new VirtualCurrencyPack ("coins_1085", 1085);
	public static VirtualCurrencyPack TwoThou_PACK = new VirtualCurrencyPack ("coins_2350", 2350);
	public static VirtualCurrencyPack SevenThou_PACK = new VirtualCurrencyPack ("coins_7150", 7150);

	public VirtualCurrencyPack[] GetCurrencyPacks () {
		// A new array on each call holding the shared static pack objects.
		return new VirtualCurrencyPack[] {TwoHund_PACK, FourHun_PACK, OneThou_PACK, TwoThou_PACK, SevenThou_PACK};
	}
}
