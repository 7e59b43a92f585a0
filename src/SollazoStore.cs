/*
 * Declares the store catalogue for Soomla: one Platinum currency, three packs that grant it, two
 * single-use goods and four lifetime upgrades priced in Platinum, and one category listing the
 * goods. Item IDs are public constants, so other code and the catalogue objects share the same
 * strings. The IStoreAssets methods return new arrays built from these static objects on each
 * call.
 */
using System;
using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// Holds no instance state; all assets are static fields, so every instance returns the same
/// objects.
/// </summary>
public class SollazoStore : IStoreAssets
{

    /* Virtual Currencies */
    public const string PLATINUM_CURRENCY_ITEM_ID = "currency_platinum";

    /* Currency Packs */
    public const string ONEHUNDPLATINUM_PACK_PRODUCT_ID = "100_platinum";
    public const string TWOHUNDTWENTYFIVEPLATINUM_PACK_PRODUCT_ID = "225_platinum";
    public const string FIVEHUNDPLATINUM_PACK_PRODUCT_ID  = "500_platinum";
    public const string ONEHUNDTWENTYFIVEPLATINUM_PACK_PRODUCT_ID = "android.test.canceled";
    public const string THREEHUNDPLATINUM_PACK_PRODUCT_ID = "android.test.purchased";
    public const string SEVENHUNDFIFTYPLATINUM_PACK_PRODUCT_ID = "750_pack";

    /* Virtual Goods */
    public const string ENERGYSHIELD_ITEM_ID = "energy_shield";
    public const string REBUILD_ITEM_ID = "rebuild";

    /* Lifetime Virtual Goods */
    public const string JUMP_CORE = "jump_core";
    public const string DASH_CORE = "dash_core";
    public const string CLIMB_CORE = "climb_core";
    public const string BARRIER_CORE = "barrier_core";

    /** VIRTUAL CURRENCY **/

    public static VirtualCurrency PLATINUM_CURRENCY = new VirtualCurrency(
        "Platinum",
        "Plat",
        SollazoStore.PLATINUM_CURRENCY_ITEM_ID
        );
    
    

    /** VIRTUAL CURRENCY PACKS **/

    public static VirtualCurrencyPack ONEHUNDPLATINUM_PACK = new VirtualCurrencyPack( 
        "100 Platinum",
        "100 Plat",
        SollazoStore.ONEHUNDPLATINUM_PACK_PRODUCT_ID,
        100,
        SollazoStore.PLATINUM_CURRENCY_ITEM_ID,
        new PurchaseWithMarket(ONEHUNDPLATINUM_PACK_PRODUCT_ID, .99)
        );
    
     /// <summary>
     /// Each pack credits its amount of PLATINUM_CURRENCY_ITEM_ID once the market purchase of its
     /// product ID succeeds; here that is 225 Platinum for a market price of 1.99, against 100
     /// Platinum for 0.99.
     /// </summary>
     public static VirtualCurrencyPack TWOHUNDTWENTYFIVEPLATINUM_PACK = new VirtualCurrencyPack( 
        "225 Platinum",
        "225 Plat",
        SollazoStore.TWOHUNDTWENTYFIVEPLATINUM_PACK_PRODUCT_ID,
        225,
        SollazoStore.PLATINUM_CURRENCY_ITEM_ID,
        new PurchaseWithMarket(TWOHUNDTWENTYFIVEPLATINUM_PACK_PRODUCT_ID, 1.99)
    );

     /// <summary>
     /// 500 Platinum at 3.99 comes to about 125 Platinum per unit of price, against about 101 for
     /// the 100 pack and 113 for the 225 pack.
     /// </summary>
     public static VirtualCurrencyPack FIVEHUNDPLATINUM_PACK = new VirtualCurrencyPack( 
        "500 Platinum",
        "500 Plat",
        SollazoStore.FIVEHUNDPLATINUM_PACK_PRODUCT_ID,
        500,
        SollazoStore.PLATINUM_CURRENCY_ITEM_ID,
        new PurchaseWithMarket(FIVEHUNDPLATINUM_PACK_PRODUCT_ID, 3.99)
    );

    /** VIRTUAL GOODS **/

    public static VirtualGood ENERGYSHIELD_GOOD = new SingleUseVG(
        "Energy Shield", 
        "Keep Nuclear Teddy running",
        SollazoStore.ENERGYSHIELD_ITEM_ID,
        new PurchaseWithVirtualItem(SollazoStore.PLATINUM_CURRENCY_ITEM_ID, 25)
    );

    /// <summary>
    /// Single-use goods can be bought again and again and are held as a balance; each costs 25
    /// Platinum, so one 100 pack buys four.
    /// </summary>
    public static VirtualGood REBUILD_GOOD = new SingleUseVG(
        "Rebuild", 
        "Restore stats to full",
        SollazoStore.REBUILD_ITEM_ID,
        new PurchaseWithVirtualItem(SollazoStore.PLATINUM_CURRENCY_ITEM_ID, 25)
    );

    /** VIRTUAL CATEGORIES **/

    public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
        "General", new List<string>( new string[] { ENERGYSHIELD_ITEM_ID, REBUILD_ITEM_ID, CLIMB_CORE, DASH_CORE, JUMP_CORE, BARRIER_CORE})
    );

    /** LifeTime VG **/

    public static VirtualGood JUMP_CORE_LTVG = new LifetimeVG( 
        "Double Jump", // name
        "Jump twice in a row", // description
        SollazoStore.JUMP_CORE, //item ID
        new PurchaseWithVirtualItem(SollazoStore.PLATINUM_CURRENCY_ITEM_ID, 100) // cost to Buy
    );
    /// <summary>
    /// Lifetime goods are bought once and kept; each of the four costs 100 Platinum, the amount in
    /// one 100 pack.
    /// </summary>
    public static VirtualGood CLIMB_CORE_LTVG = new LifetimeVG( 
        "Wall Climb", // name
        "Jump up walls", // description
        SollazoStore.CLIMB_CORE, //item ID
        new PurchaseWithVirtualItem(SollazoStore.PLATINUM_CURRENCY_ITEM_ID, 100) // cost to Buy
    );
    public static VirtualGood DASH_CORE_LTVG = new LifetimeVG( 
        "Air Dash", // name
        "Dash in the air with speed", // description
        SollazoStore.DASH_CORE, //item ID
        new PurchaseWithVirtualItem(SollazoStore.PLATINUM_CURRENCY_ITEM_ID, 100) // cost to Buy
    );
    public static VirtualGood BARRIER_CORE_LTVG = new LifetimeVG( 
        "Power Barrier", // name
        "Prevents some damage", // description
        SollazoStore.BARRIER_CORE, //item ID
        new PurchaseWithVirtualItem(SollazoStore.PLATINUM_CURRENCY_ITEM_ID, 100) // cost to Buy
    );

    /** IStoreAssets implementation **/
    public int GetVersion() {
        // Version of this catalogue as reported to the store, which uses it to tell that the asset
        // definitions changed.
        return 4;
    }

    public VirtualCurrency[] GetCurrencies() {
        return new VirtualCurrency[]{PLATINUM_CURRENCY};
    }

    public VirtualGood[] GetGoods() {
        // Lists the same six goods, in the same order, as GENERAL_CATEGORY; a good added here
        // stays out of the category unless its ID is also added there.
        return new VirtualGood[] {ENERGYSHIELD_GOOD, REBUILD_GOOD, CLIMB_CORE_LTVG, DASH_CORE_LTVG, JUMP_CORE_LTVG, BARRIER_CORE_LTVG};
    }

    public VirtualCurrencyPack[] GetCurrencyPacks() {
        // A new array is built on each call, but it holds the shared static pack objects.
        return new VirtualCurrencyPack[]{ONEHUNDPLATINUM_PACK, TWOHUNDTWENTYFIVEPLATINUM_PACK, FIVEHUNDPLATINUM_PACK};
    }

    public VirtualCategory[] GetCategories() {
        return new VirtualCategory[]{GENERAL_CATEGORY};
    }
}
