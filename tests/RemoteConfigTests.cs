/*
 * Checks that a remote-config file named by the FIREBASE_REMOTE_CONFIG variable overrides the
 * shipped constants, and that an absent file leaves them alone. LaunchWithConfig writes the file
 * into the fresh test folder before the scene loads. It then pumps frames until the time scale
 * reads 1.5 or three seconds pass, so each test reads values only after they have been applied.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class RemoteConfigTests
{
    // The fetch ends on a worker thread and the values are applied on a later frame.
    static void LaunchWithConfig(string lines)
    {
        // This runs as Launch's before callback, after the statics are reset and before GamePlay
        // loads, so the variable is already set when the game starts its fetch.
        TestGame.Launch(() =>
        {
            string file = Path.Combine(TestGame.Folder, "remote.txt");
            // With null no file is written, but the variable still points at the path; this is the
            // missing-file case.
            if (lines != null)
                File.WriteAllText(file, lines);
            Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG", file);
        });
        Stopwatch watch = Stopwatch.StartNew();
        // A time scale of 1.5 signals that the file was applied. The 3000 ms cap ends the loop
        // when it never does, as in the missing-file test.
        while (watch.ElapsedMilliseconds < 3000 && Time.timeScale != 1.5f)
            Player.Frame();
        Player.Run(0.5f);
    }

    static string Price(string item)
    {
        return TestGame.Find<Item>(item).lbl_Price.text;
    }

    [Fact]
    public void RemoteConfig_FileValuesReachTheGameAndExport()
    {
        LaunchWithConfig("UPGRADE_FUEL_STARTING_COST=50\nLEVEL_BASE=777\nTIMESCALE=1.5\n");
        Assert.Equal(1.5f, Time.timeScale);
        Assert.Equal("<sprite=0>50", Price("Item_Fuel"));
        // Speed keeps its shipped price of 20, so only the named key changed.
        Assert.Equal("<sprite=0>20", Price("Item_Speed"));
        Inventory_Manager.instance.CalculateLevelTarget();
        Assert.Equal(777f, Inventory_Manager.instance.nextLevelCoinTarget);

        XML_CONSTANTS.instance.Export();
        // Export writes under Application.dataPath, so the file is deleted after reading to keep
        // runs from leaving output behind.
        string path = Path.Combine(Application.dataPath, "XML", "Export", "carRushDemo_XML_CONSTANTS_Android.xml");
        XML_CONSTANTS.CONSTATNS exported = XMLOp.Deserialize<XML_CONSTANTS.CONSTATNS>(path);
        File.Delete(path);
        Assert.Equal(777f, exported.LEVEL_BASE);
        Assert.Equal(50f, exported.upgrades[0].STARTING_COST);
        Assert.Equal(73, exported.characters.Length);
    }

    [Fact]
    public void RemoteConfig_MissingFileKeepsTheShippedValues()
    {
        LaunchWithConfig(null);
        // 1.1 is the shipped scale; the wait loop ran its full three seconds here.
        Assert.Equal(1.1f, Time.timeScale);
        Assert.Equal("<sprite=0>20", Price("Item_Fuel"));
        Assert.Equal(100f, XML_CONSTANTS.instance.VARIABLE.LEVEL_BASE);
    }
}
