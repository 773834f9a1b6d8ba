/*
 * Checks the menu upgrade items. A click charges the current price, raises the level, updates the
 * labels and saved constant, and is refused when coins are short. The level survives a restart. A
 * second test checks the price sequence and the point at which the push and rating prompts appear.
 */
using UnityEngine;
using Xunit;

public class UpgradeTests
{
    [Fact]
    public void Upgrade_Click_ChargesRaisesLevelSavesAndRefusesWhenShort()
    {
        TestGame.Launch();
        Player.Run(3f);
        Item fuel = TestGame.Find<Item>("Item_Fuel");
        Assert.True(Doozy_Manager.instance.mainMenu.rd_UpgradeTutorial.gameObject.activeSelf);

        // 30 starting coins minus the level-1 price of 20 leaves 10. The item shows LVL 2 and the
        // next price of 45.
        fuel.Upgrade_Click();
        Player.Run(1f);
        Assert.Equal("<sprite=0>10", Doozy_Manager.instance.mainMenu.lbl_coinCount.text);
        Assert.Equal("LVL 2", fuel.lbl_LevelNumber.text);
        Assert.Equal("<sprite=0>45", fuel.lbl_Price.text);
        Assert.Equal(2f, XML_CONSTANTS.instance.VARIABLE.local_fuel_Capacity);
        Assert.False(Doozy_Manager.instance.mainMenu.rd_UpgradeTutorial.gameObject.activeSelf);

        // 10 coins are less than 45, so this click changes nothing.
        fuel.Upgrade_Click();
        Player.Run(1f);
        Assert.Equal(10f, Inventory_Manager.coinCount);
        Assert.Equal("LVL 2", fuel.lbl_LevelNumber.text);

        TestGame.Restart();
        Player.Run(1f);
        Assert.Equal("LVL 2", TestGame.Find<Item>("Item_Fuel").lbl_LevelNumber.text);
        Assert.Equal("LVL 1", TestGame.Find<Item>("Item_Speed").lbl_LevelNumber.text);
        Assert.Equal(10f, Inventory_Manager.coinCount);
    }

    [Fact]
    public void Upgrade_Click_PricesFollowTheFormulaAndPromptsComeAtThirdAndFifteenth()
    {
        TestGame.Launch(() => EncryptedPlayerPrefs.SetFloat("coinCount", 5000));
        Player.Run(3f);
        // 20 * (1 + 0.5 * (level - 1))^2 for levels 2 to 6.
        float[] prices = { 45, 80, 125, 180, 245 };
        float coins = 5000;
        int count = 0;
        for (int level = 0; level < prices.Length; level++)
        {
            foreach (string name in new[] { "Item_Fuel", "Item_Speed", "Item_Coin" })
            {
                Item item = TestGame.Find<Item>(name);
                // The cost is read before the click, because the click raises it; the expected
                // balance subtracts the price actually paid.
                coins -= item.currentCost;
                item.Upgrade_Click();
                count++;
                Assert.Equal(prices[level], item.currentCost);
                Assert.Equal(coins, Inventory_Manager.coinCount);
                Player.Run(1.1f);
                // Five rounds of three items make 15 clicks. Push registration starts at the third
                // click, and the rating window opens only on the last one.
                Assert.Equal(count >= 3, Custom_PushNotification.instance.registered);
                Assert.Equal(count >= 15, Custom_Android_Rating.instace.rd_window.gameObject.activeSelf);
            }
        }
        // After five upgrades the coin item is at level 6, and the saved coin factor follows it.
        Assert.Equal(6f, XML_CONSTANTS.instance.VARIABLE.local_coin_factor);
    }
}
