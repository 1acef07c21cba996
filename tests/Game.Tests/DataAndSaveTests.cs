/*
 * Tests the save layer and the game's data classes directly, without menus: balances and
 * SaveManager.Init across restarts, DataManager's defaults and loaded progress, FoodTypeData's
 * text and equality, and the two achievement update strategies with AchievementManager's saving. A
 * restart is simulated by PlayerLoop.Reset and new components, while the save folder from GameTest
 * stays, so whatever was saved before the reset must be read back after it. The helpers build the
 * components that Init and the achievement manager work with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Saved progress, the map's data and the achievement rules, through the game's own classes.
/// </summary>
public class DataAndSaveTests : GameTest
{
    // ---- Saved progress ----

    [Fact]
    public void SpendingMoreThanTheBalanceChangesNothing()
    {
        SaveManager.AddCoins(100);
        SaveManager.AddDiamonds(5);

        // Asking for more than the balance is refused as a whole, not clamped: 150 of 100 coins
        // leaves 100.
        SaveManager.DecreaseCoins(150);
        SaveManager.DecreaseDiamonds(6);
        Assert.Equal(100, SaveManager.GetCoinCount());
        Assert.Equal(5, SaveManager.GetDiamondCount());

        // Spending exactly the balance is allowed and reaches 0.
        SaveManager.DecreaseCoins(100);
        SaveManager.DecreaseDiamonds(5);
        Assert.Equal(0, SaveManager.GetCoinCount());
        Assert.Equal(0, SaveManager.GetDiamondCount());
    }

    // ---- SaveManager.Init ----

    [Fact]
    public void ASecondInitKeepsThePlayersValues()
    {
        NewCommonVariables();
        SaveManager.Init();
        // Records the current version, so the second Init does not take the update path that the
        // next test triggers.
        SaveManager.UpdateVersion();
        string deviceId = SaveManager.GetDeviceID();
        // 0 and 20 differ from the defaults, so a reset by Init would show here.
        SaveManager.SetAudioEffectVolume(0);
        SaveManager.SetMusicVolume(20);
        SaveManager.SetExperienceLevel(7);
        SaveManager.SaveIsMapPurchased("Map01", false);
        SaveManager.SaveFortuneCoinValue(5);

        // Simulates a restart; a new CommonVariables is made before Init, and its IsFirstOpen must
        // then be false.
        PlayerLoop.Reset();
        CommonVariables common = NewCommonVariables();
        SaveManager.Init();

        Assert.Equal(0f, SaveManager.GetAudioEffectVolume());
        Assert.Equal(20f, SaveManager.GetMusicVolume());
        Assert.Equal(7, SaveManager.GetExperienceLevel());
        Assert.Equal(deviceId, SaveManager.GetDeviceID());
        Assert.False(SaveManager.GetIsMapPurchased("Map01"));
        Assert.False(common.IsFirstOpen);
        Assert.Equal(5f, SaveManager.GetFortuneCoinValue());
    }

    [Fact]
    public void InitAfterAnUpdateResetsTheFortuneCoinValueOnly()
    {
        NewCommonVariables();
        SaveManager.Init();
        // An older version string makes the next Init see an update, which sets the fortune coin
        // value back to -3000.
        SaveManager.SetVersion("0.0.1");
        SaveManager.SaveFortuneCoinValue(5);

        PlayerLoop.Reset();
        NewCommonVariables();
        SaveManager.Init();

        Assert.Equal(-3000f, SaveManager.GetFortuneCoinValue());
    }

    // ---- DataManager ----

    [Fact]
    public void DataManagerBuildsDefaultsForAFreshSave()
    {
        DataManager data = new DataManager();
        // 1 selects the data saved under "Map01", as the next test shows.
        data.SetTheData(1);

        // One upgrade key per item food type and per slot type, each starting at level 1.
        IEnumerable<string> keys = data.ItemInfoList.ItemInfos.Select(i => i.ItemFoodType.ToString())
            .Concat(data.SlotInfoList.SlotInfos.Select(s => s.SlotType.ToString()));
        Assert.Equal(keys.OrderBy(k => k), data.UpgradeInfo.UpgradeValues.Keys.OrderBy(k => k));
        Assert.All(data.UpgradeInfo.UpgradeValues.Values, v => Assert.Equal(1, v));

        // The defaults are not saved until something changes them.
        Assert.Null(SaveManager.GetLevelUnlockInfo("Map01"));
        Assert.Null(SaveManager.GetMapUpgradeInfo("Map01"));
    }

    [Fact]
    public void DataManagerReadsSavedProgress()
    {
        // Stars 3, 3 and 2 on levels 0 to 2 leave level 3 as the first one without stars, the
        // value GetLastUnlockedLevelId returns.
        SaveManager.SaveLevelUnlockInfo("Map01", new LevelUnlockInfo(8) { LevelStars = new[] { 3, 3, 2, 0, 0, 0, 0, 0 } });
        SaveManager.SaveMapInfo("Map01", "main", new MapInfo(8) { TotalStarCount = 8, CompletedLevelCount = 3 });
        SaveManager.SaveMapUpgradeInfo("Map01", UpgradesWithFood0At(3));

        DataManager data = new DataManager();
        data.SetTheData(1);

        Assert.Equal(3, data.GetLastUnlockedLevelId());
        Assert.Equal(8, data.MapInfo.TotalStarCount);
        Assert.Equal(3, data.MapInfo.CompletedLevelCount);
        Assert.Equal(3, data.UpgradeInfo.UpgradeValues["Food_0"]);

        // Every level starred: the last level stays the furthest one.
        data.LevelUnlockInfo.LevelStars = Enumerable.Repeat(1, 8).ToArray();
        Assert.Equal(7, data.GetLastUnlockedLevelId());

        // ChangeUpgradeInfo picks up an upgrade saved after the load.
        SaveManager.SaveMapUpgradeInfo("Map01", UpgradesWithFood0At(4));
        data.ChangeUpgradeInfo(1);
        Assert.Equal(4, data.UpgradeInfo.UpgradeValues["Food_0"]);
    }

    // ---- FoodTypeData ----

    [Fact]
    public void FoodTypeDataRoundTripsThroughItsText()
    {
        // The default value is Garbage_0.
        Assert.Equal("Garbage_0", default(FoodTypeData).ToString());
        Assert.Equal("Food_0", FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._0).ToString());
        foreach (FoodTypeData food in AllFoodTypes())
        {
            // Parsing each value's own text gives back the same value, so the Garbage fallback is
            // never used.
            Assert.Equal(food, FoodTypeData.Parse(food.ToString(), FoodType_Part1.Garbage));
        }
    }

    [Theory]
    [InlineData("TapBoard_0", FoodType_Part1.Food)]
    [InlineData("Plate", FoodType_Part1.Garbage)]
    [InlineData("Food_9", FoodType_Part1.Garbage)]
    public void ASlotNameParsesToTheFallback(string name, FoodType_Part1 fallback)
    {
        // A name that matches no pair, such as a slot name or Food_9, gives the fallback part with
        // _0.
        Assert.Equal(FoodTypeData.Create(fallback, FoodType_Part2._0), FoodTypeData.Parse(name, fallback));
    }

    [Fact]
    public void FoodTypeDataWorksAsADictionaryKey()
    {
        Dictionary<FoodTypeData, string> names = AllFoodTypes().ToDictionary(f => f, f => f.ToString());
        // 64 distinct keys mean that equality and hashing tell apart every one of the 8 × 8 pairs.
        Assert.Equal(8 * 8, names.Count);
        Assert.Equal("Drink_1", names[FoodTypeData.Create(FoodType_Part1.Drink, FoodType_Part2._1)]);
        Assert.True(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1) != FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._2));
        Assert.False(FoodTypeData.Create(FoodType_Part1.Food, FoodType_Part2._1).Equals((object)FoodType_Part1.Food));
    }

    // ---- Achievements ----

    [Fact]
    public void AnIncrementalAchievementAddsUpToItsGoal()
    {
        // Incremental: each update adds the value under its key; an update without the key adds
        // nothing.
        Achievement served = new Achievement { key = "served", requiredValue = 10, strategy = UpdateStrategy.Strategy.INCREMENTAL };

        served.UpdateStatus(new Dictionary<string, int> { { "served", 4 } });
        served.UpdateStatus(new Dictionary<string, int> { { "served", 3 }, { "tap", 50 } });
        served.UpdateStatus(new Dictionary<string, int> { { "tap", 50 } });
        Assert.Equal(7, served.currentValue);
        Assert.False(served.IsAchieved());

        // 7 + 8 = 15 is capped at the goal of 10.
        served.UpdateStatus(new Dictionary<string, int> { { "served", 8 } });
        Assert.Equal(10, served.currentValue);
        Assert.True(served.IsAchieved());
    }

    [Fact]
    public void ANonIncrementalAchievementKeepsTheHighestValue()
    {
        Achievement levels = new Achievement { key = "completedlevels", requiredValue = 10, strategy = UpdateStrategy.Strategy.NONINCREMENTAL };

        // Non-incremental: a lower value (3 after 4) is ignored, and 12 is capped at 10.
        levels.UpdateStatus(new Dictionary<string, int> { { "completedlevels", 4 } });
        levels.UpdateStatus(new Dictionary<string, int> { { "completedlevels", 3 } });
        Assert.Equal(4, levels.currentValue);

        levels.UpdateStatus(new Dictionary<string, int> { { "completedlevels", 12 } });
        Assert.Equal(10, levels.currentValue);
        Assert.True(levels.IsAchieved());
    }

    [Fact]
    public void AnAccomplishedAchievementIsReportedOnceAndKeptAfterAReload()
    {
        AchievementManager manager = NewAchievementManager();
        Dictionary<string, int> status = new Dictionary<string, int> { { "served", 30 }, { "completedlevels", 4 } };

        // Serving 30 completes served_25 and 4 levels complete completedlevels_4; the second
        // identical update reports nothing, because both are already accomplished.
        string[] first = manager.UpdateAchievements(status).Select(a => a.id).ToArray();
        Assert.Equal(new[] { "map01_completedlevels_4", "map01_served_25" }, first.OrderBy(id => id));
        Assert.Empty(manager.UpdateAchievements(status));
        manager.SaveAchievements();

        PlayerLoop.Reset();
        manager = NewAchievementManager();

        Assert.Equal(Achievement.Status.ACCOMPLISHED, Find(manager, "map01_served_25").status);
        Achievement served100 = Find(manager, "map01_served_100");
        // The not yet reached served_100 counted both updates of 30, 30 + 30 = 60, and kept that
        // across the reload.
        Assert.Equal(60, served100.currentValue);
        // 60 + 40 = 100 reaches the goal exactly.
        manager.UpdateAchievements(new Dictionary<string, int> { { "served", 40 } });
        Assert.Equal(100, served100.currentValue);
        Assert.Equal(Achievement.Status.ACCOMPLISHED, served100.status);
    }

    [Fact]
    public void StoredAchievementsAreMatchedToTheCurrentList()
    {
        Achievement stored = new Achievement { id = "map01_served_25", currentValue = 7 };
        Achievement removed = new Achievement { id = "map01_gone", currentValue = 3 };
        // Saves a list that mixes an id from the current list with one that is not in it, under
        // "map01".
        SaveManager.SaveAchievements("map01", StringSerializer.SerializeObject(AchievementContainer.Create(new[] { removed, stored })));

        AchievementManager manager = NewAchievementManager();

        // After loading, the ids equal the default list: the unknown entry is dropped and none is
        // missing.
        Assert.Equal(manager.defaultAchievementList.achievements.Select(a => a.id).OrderBy(id => id),
            manager.GetAchievements().Select(a => a.id).OrderBy(id => id));
    }

    // ---- Helpers ----

    private static CommonVariables NewCommonVariables()
    {
        return new GameObject("CommonVariables").AddComponent<CommonVariables>();
    }

    private static AchievementManager NewAchievementManager()
    {
        AchievementManager manager = new GameObject("AchievementManager").AddComponent<AchievementManager>();
        // Loads Map01's achievement list; a stored list saved under "map01" is matched against it.
        manager.SetAchievementlist(Resources.Load<AchievementList>("Data/Map01/AchievementList"));
        return manager;
    }

    private static Achievement Find(AchievementManager manager, string id)
    {
        return manager.GetAchievements().Single(a => a.id == id);
    }

    private static UpgradeInfo UpgradesWithFood0At(int level)
    {
        UpgradeInfo upgrades = new UpgradeInfo(1, 1);
        upgrades.UpgradeValues["Food_0"] = level;
        return upgrades;
    }

    private static IEnumerable<FoodTypeData> AllFoodTypes()
    {
        // Every combination of the two enums, used for the round trip and the 8 × 8 key count.
        foreach (FoodType_Part1 part1 in Enum.GetValues(typeof(FoodType_Part1)))
        {
            foreach (FoodType_Part2 part2 in Enum.GetValues(typeof(FoodType_Part2)))
            {
                yield return FoodTypeData.Create(part1, part2);
            }
        }
    }
}
