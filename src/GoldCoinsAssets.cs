using Soomla.Store;

/// <summary>
/// The store's assets: the five coin packs that the Coins pop-up sells.
/// </summary>
public class GoldCoinsAssets : IStoreAssets {

	public const string COINS_ITEM_ID = "gold_coins";

	public static VirtualCurrencyPack TwoHund_PACK = new VirtualCurrencyPack ("200 Coins", "Pack of 200 coins", "coins_200", 200, COINS_ITEM_ID);
	public static VirtualCurrencyPack FourHun_PACK = new VirtualCurrencyPack ("420 Coins", "Pack of 420 coins", "coins_420", 420, COINS_ITEM_ID);
	public static VirtualCurrencyPack OneThou_PACK = new VirtualCurrencyPack ("1085 Coins", "Pack of 1085 coins", "coins_1085", 1085, COINS_ITEM_ID);
	public static VirtualCurrencyPack TwoThou_PACK = new VirtualCurrencyPack ("2350 Coins", "Pack of 2350 coins", "coins_2350", 2350, COINS_ITEM_ID);
	public static VirtualCurrencyPack SevenThou_PACK = new VirtualCurrencyPack ("7150 Coins", "Pack of 7150 coins", "coins_7150", 7150, COINS_ITEM_ID);

	public VirtualCurrencyPack[] GetCurrencyPacks () {
		return new VirtualCurrencyPack[] {TwoHund_PACK, FourHun_PACK, OneThou_PACK, TwoThou_PACK, SevenThou_PACK};
	}
}
