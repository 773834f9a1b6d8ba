/*
 * Checks the in-app store: the product list, that nothing is granted without payment or with a
 * failing receipt, and what each product grants through Game_Manager.OnInAppSuccessfull. It also
 * checks which products grant only once and how owned packs grey out their shop buttons.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using P = Custom_Unity_Purchase.PROUDCT_NAME;

public class PurchaseTests
{
    [Fact]
    public void Store_ListsTheProductsAndGrantsNothingUnpaidOrWithAnInvalidReceipt()
    {
        TestGame.Launch();
        Player.Run(1f);
        Custom_Unity_Purchase store = Custom_Unity_Purchase.instance;
        Assert.Equal(13, store.ios_Products.Length);
        Assert.All(store.ios_Products, p => Assert.Equal(p.bundleID, p.inAppProduct.definition.id));

        // Buying without a completed payment must leave the 30 starting coins, the ads and the
        // popups as they were.
        store.Buy_InApp_Product(P.COIN_9K);
        store.BuyProductsNonConsumable();
        Player.Run(1f);
        Assert.Equal(30f, Inventory_Manager.coinCount);
        Assert.False(Game_Manager.isRemoveAd);
        Assert.Empty(MNPopup.open);

        // A simulated paid purchase is acknowledged as Complete, yet it shows Invalid Purchase and
        // grants neither coins nor the pack flag.
        Assert.Equal(PurchaseProcessingResult.Complete, UnityPurchasing.SimulatePaidPurchaseForTests("bitcoin.coin_9k"));
        Assert.Equal("Invalid Purchase", Assert.Single(MNPopup.open).title);
        Assert.Equal(30f, Inventory_Manager.coinCount);
        Assert.False(Game_Manager.is9K_Pack);

        MNPopup.Press("OK");
        store.RestoreProduct();
        Assert.Empty(MNPopup.open);
        Assert.False(MNP.preloaderShown);
    }

    [Fact]
    public void OnInAppSuccessfull_GrantsEachProductsCoinsVehiclesAndAdRemovalOnce()
    {
        TestGame.Launch();
        Player.Run(1f);
        Grant(P.COIN_9K, 9000, false);
        Assert.True(Game_Manager.is9K_Pack);
        Grant(P.COIN_20K, 20000, false);
        Grant(P.COIN_50K, 50000, false);
        Grant(P.COIN_110K, 110000, false);
        Grant(P.COIN_250K, 250000, false);
        Grant(P.COIN_550K, 550000, false);
        Grant(P.COIN_1250K, 1250000, false);
        // Coin packs grant again on every purchase. The starter kit and the bundles grant their
        // coins and vehicles only the first time.
        Grant(P.COIN_9K, 9000, false);
        Grant(P.STARTER_KIT, 4000, false, 46, 26);
        Grant(P.STARTER_KIT, 0, false);
        Grant(P.REMOVE_AD, 0, true);
        Assert.False(Doozy_Manager.instance.shop.btn_RemoveAD.interactable);

        string[] packs = { "Holiday", "Nice", "Mega", "Epic" };
        P[] names = { P.HOLIDAY_SPEICAL, P.NICE_PACK, P.MEGA_PACK, P.EPIC_PACK };
        float[] coins = { 100000, 6600, 14900, 30000 };
        int[][] vehicles = { new[] { 72 }, new[] { 6, 48, 11 }, new[] { 22, 70, 24, 41 }, new[] { 49, 19, 37, 53, 35, 61 } };
        for (int i = 0; i < names.Length; i++)
        {
            TestGame.Launch();
            Player.Run(1f);
            Game_Manager.isFromRealPurchase = true;
            Grant(names[i], coins[i], true, vehicles[i]);
            Assert.Contains(Characters_cls.ScurrentSelected, vehicles[i]);
            Assert.False(Game_Manager.isFromRealPurchase);
            Grant(names[i], 0, true);
            // Each bundle's button is found by reflection as the SHOP field btn_ plus its short
            // name. It must be disabled once owned, while the starter kit's button stays enabled.
            Button button = (Button)typeof(Doozy_Manager.SHOP).GetField("btn_" + packs[i]).GetValue(Doozy_Manager.instance.shop);
            Assert.False(button.interactable);
            Assert.True(Doozy_Manager.instance.shop.btn_Starter.interactable);
        }
    }

    [Fact]
    public void OwnedPacks_AreGreyedAtStart()
    {
        // Mega ownership is seeded in plain PlayerPrefs and ad removal in EncryptedPlayerPrefs.
        // Owned packs are expected to dim to alpha 0.25.
        TestGame.Launch(() => { PlayerPrefs.SetInt("isMegaPackInapp", 1); EncryptedPlayerPrefs.SetInt("isRemoveAd", 1); });
        Player.Run(1f);
        Doozy_Manager.SHOP shop = Doozy_Manager.instance.shop;
        Assert.False(shop.btn_Mega.interactable);
        Assert.Equal(0.25f, shop.btn_Mega_CGroup.alpha);
        Assert.False(shop.btn_RemoveAD.interactable);
        Assert.True(shop.btn_Nice.interactable);
        Assert.Equal(1f, shop.btn_Nice_CGroup.alpha);
    }

    /// <summary>
    /// Grants a product, then checks its exact coin gain, the ad-removal flag afterwards, and that
    /// every listed vehicle index is marked 1 in ScS.
    /// </summary>
    static void Grant(P product, float coins, bool removesAd, params int[] vehicles)
    {
        float before = Inventory_Manager.coinCount;
        Game_Manager.instance.OnInAppSuccessfull(product);
        Assert.Equal(before + coins, Inventory_Manager.coinCount);
        Assert.Equal(removesAd, Game_Manager.isRemoveAd);
        Assert.All(vehicles, v => Assert.Equal(1, Characters_cls.instance.ScS[v]));
    }
}
