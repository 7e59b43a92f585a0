// Stand-in for the Soomla store's purchase types: paying with the market (billing) or with a virtual item.
namespace Soomla.Store
{
    public abstract class PurchaseType
    {
        /// <summary>
        /// Takes the price; false when it is not paid.
        /// </summary>
        internal abstract bool Pay();
    }

    public class PurchaseWithMarket : PurchaseType
    {
        public string ProductId;
        public double Price;

        public PurchaseWithMarket(string productId, double price)
        {
            ProductId = productId;
            Price = price;
        }

        internal override bool Pay()
        {
            return MarketBilling.Purchase(ProductId);
        }
    }

    public class PurchaseWithVirtualItem : PurchaseType
    {
        public string TargetItemId;
        public int Amount;

        public PurchaseWithVirtualItem(string targetItemId, int amount)
        {
            TargetItemId = targetItemId;
            Amount = amount;
        }

        internal override bool Pay()
        {
            if (StoreInventory.GetItemBalance(TargetItemId) < Amount)
            {
                return false;
            }
            StoreInventory.ChangeBalance(TargetItemId, -Amount);
            return true;
        }
    }
}
