// Stand-in for the Soomla store: SoomlaStore (initialising from IStoreAssets), StoreInfo (the items it
// holds) and StoreInventory (balances kept in Soomla's KeyValueStorage, and buying).
using System.Collections.Generic;

namespace Soomla.Store
{
    /// <summary>
    /// Initialize replaces StoreInfo's lists with copies of the asset arrays. BuyItem looks an id
    /// up among goods, then packs (an unknown id throws), and checks CanBuy before Pay so a refused
    /// item is not charged. Balances are kept as invariant-culture integer strings under "balance."
    /// plus the id.
    /// </summary>
    public static class SoomlaStore
    {
        public static bool Initialized { get; private set; }

        public static void Initialize(IStoreAssets storeAssets)
        {
            StoreInfo.Currencies = new List<VirtualCurrency>(storeAssets.GetCurrencies());
            StoreInfo.Goods = new List<VirtualGood>(storeAssets.GetGoods());
            StoreInfo.CurrencyPacks = new List<VirtualCurrencyPack>(storeAssets.GetCurrencyPacks());
            StoreInfo.Categories = new List<VirtualCategory>(storeAssets.GetCategories());
            Initialized = true;
        }
    }

    public static class StoreInfo
    {
        public static List<VirtualCurrency> Currencies = new List<VirtualCurrency>();
        public static List<VirtualGood> Goods = new List<VirtualGood>();
        public static List<VirtualCurrencyPack> CurrencyPacks = new List<VirtualCurrencyPack>();
        public static List<VirtualCategory> Categories = new List<VirtualCategory>();

        internal static PurchasableVirtualItem GetPurchasable(string itemId)
        {
            foreach (VirtualGood good in Goods)
            {
                if (good.ItemId == itemId)
                {
                    return good;
                }
            }
            foreach (VirtualCurrencyPack pack in CurrencyPacks)
            {
                if (pack.ItemId == itemId)
                {
                    return pack;
                }
            }
            throw new KeyNotFoundException("Soomla: no purchasable item '" + itemId + "'");
        }
    }

    public static class StoreInventory
    {
        /// <summary>
        /// Pays the item's price and gives it (a pack gives its currency); nothing is given if it isn't paid.
        /// </summary>
        public static void BuyItem(string itemId)
        {
            PurchasableVirtualItem item = StoreInfo.GetPurchasable(itemId);
            if (item.CanBuy() && item.PurchaseType.Pay())
            {
                item.Give();
            }
        }

        public static void GiveItem(string itemId, int amount)
        {
            ChangeBalance(itemId, amount);
        }

        public static int GetItemBalance(string itemId)
        {
            string value = KeyValueStorage.GetValue(BalanceKey(itemId));
            return value == null ? 0 : int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static void ChangeBalance(string itemId, int amount)
        {
            int balance = GetItemBalance(itemId) + amount;
            KeyValueStorage.SetValue(BalanceKey(itemId), balance.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        private static string BalanceKey(string itemId)
        {
            return "balance." + itemId;
        }
    }
}
