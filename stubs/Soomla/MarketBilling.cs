// Stand-in for the market's billing service behind Soomla's PurchaseWithMarket. No money changes hands
// here: a purchase answers not paid, unless a test has called MarkPaid for that product id first.
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class MarketBilling
    {
        private static readonly List<string> paid = new List<string>();

        /// <summary>
        /// For tests only: the next market purchase of productId answers paid (once per call).
        /// </summary>
        public static void MarkPaid(string productId)
        {
            paid.Add(productId);
        }

        internal static bool Purchase(string productId)
        {
            return paid.Remove(productId);
        }
    }
}
