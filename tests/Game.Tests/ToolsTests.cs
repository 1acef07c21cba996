using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// The developer tools: the Cheater's first start and its options in play, and the DataChecker scene's price
/// bands, data errors and goal writing.
/// </summary>
public class ToolsTests : GameTest
{
    // ---- Cheater ----

    [Fact]
    public void CheatersFirstStartGrantsItsAmountsOnceAndUnlocksTheLevels()
    {
        // Started in Map01: the Cheater's first start also refreshes the level scene's top bar, which reads
        // CommonDataManager.
        GameHost.Start("Map01", true);

        Assert.NotNull(GameHost.Find("Cheater(Clone)").GetComponent<FPSCounter>());
        Assert.Equal(100000, SaveManager.GetCoinCount());
        Assert.Equal(100, SaveManager.GetDiamondCount());
        Assert.Equal(10, SaveManager.GetExperienceLevel());
        Assert.All(SaveManager.GetLevelUnlockInfo("Map01").LevelStars, stars => Assert.True(stars >= 1));
        Assert.Equal(40, SaveManager.GetProgressInfo().CompletedLevelCounts[0]);
        // MinItemUpgradeStars 1: every item and slot at upgrade 2.
        Assert.All(SaveManager.GetMapUpgradeInfo("Map01").UpgradeValues.Values, value => Assert.Equal(2, value));

        // Kept across a scene load (the main menu, 1.5 s after its back button); a second program start on the same save
        // grants nothing more.
        GameHost.Tap("Level/UI/MenuSystem/MainMenu(LevelMenu)/BackButton");
        GameHost.Wait(2);
        Cheater cheater = GameHost.Find("Cheater(Clone)").GetComponent<Cheater>();
        Assert.True(Cheater.IsActive);
        Assert.Empty(PlayerLoop.Errors);

        // A second tool loaded while this one lives removes itself and leaves this one active.
        UnityEngine.Object.Instantiate(Resources.Load<Cheater>("Prefabs/Utils/Cheater"));
        GameHost.Wait(1);
        Assert.Single(GameHost.Roots(), root => root.GetComponent<Cheater>() != null);
        Assert.True(Cheater.IsActive);
        Assert.Same(cheater, Cheater.Instance);
        GameHost.Start("MainMenu", true);
        Assert.Equal(100000, SaveManager.GetCoinCount());
        Assert.Equal(100, SaveManager.GetDiamondCount());
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void CheaterOptionsActInPlay()
    {
        // Level 1 has a star now, yet the tutorial runs; stations unlocked after level 2 stay locked.
        GameHost.Start("MainMenu", true);
        PlayLevel(1);
        Assert.True(GamePlayController.Instance.TutorialManager.IsTutorialActive);
        Assert.True(GameHost.Find("Level/GamePlay/Kitchen/DonerStation/Lock").activeSelf);

        // Fewer customers: the third of level 1's five customers (at 20 s) is the last one.
        GameHost.Start("MainMenu", true);
        Cheater.Instance.CheaterOptions.EnableTutorial = false;
        Cheater.Instance.CheaterOptions.EnableLessCustomer = true;
        PlayLevel(1);
        GameHost.Wait(25);
        Assert.False(GamePlayController.Instance.TutorialManager.IsTutorialActive);
        Assert.True(GamePlayController.Instance.NoCustomerLeft);
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void EarnMoreMakesATipTenfoldOnceTheLastOfThreeCustomersCame()
    {
        // Level 3 has no tutorial; by 25 s its third customer has come, the last one with EnableLessCustomer.
        GameHost.Start("MainMenu", true, true);
        PlayLevel(3);
        UnityEngine.Random.InitState(5);
        GameHost.Wait(25);
        Assert.True(GamePlayController.Instance.NoCustomerLeft);

        GameHost.Tap("Level/GamePlay/Kitchen/BaklavaStation/BaklavaTray");
        GameHost.Wait(1);
        string customer = CustomerWith("Baklava 2");
        GameHost.Drag("Level/GamePlay/Kitchen/BaklavaStation/BaklavaPlaces/Slot2/Place/Baklava 2(Clone)/Item", customer + "/Cell");
        GameHost.Wait(1);
        GameHost.Tap(GameHost.PathOf(TipOf(customer).gameObject));
        // Baklava 14 at upgrade 2 and its tip 7, each 10x.
        Assert.Equal(210, GamePlayController.Instance.TotalEarnings);
        Assert.Equal(70, GamePlayController.Instance.TipEarnings);
        Assert.Empty(PlayerLoop.Errors);
    }

    static void PlayLevel(int level)
    {
        GameHost.Tap("Canvas/MenuSystem/MapsMenu/Map01");
        GameHost.Wait(1);
        GameHost.Tap("Level/UI/MenuSystem/MainMenu(LevelMenu)/Level" + level);
    }

    // ---- DataChecker ----

    [Fact]
    public void DataCheckerShowsTheBandsOfALevel()
    {
        GameHost.Start("DataChecker");

        GameHost.Tap("DataChecker/NextLevel");
        // Map01 level 2 (six customers): FirstDetail sum 75 at upgrade 1, tip 0.25, miss 0.25, goal 45.
        Assert.Equal(new[] { "75", "94", "113", "57", "71", "85", "45", "59", "72" }, Prices());
        Assert.Equal("2", TextAt("DataChecker/LevelText"));
        Assert.Equal("6", TextAt("DataChecker/CustomerText"));
        Assert.False(GameHost.Find("DataChecker/WarningText").activeSelf);
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void SelectingAnotherUpgradeLevelShowsItsBands()
    {
        GameHost.Start("DataChecker");

        // Map01 level 1 at upgrade 4: FirstDetail sum 84 (54 at upgrade 1); the goal bands stay.
        Assert.Equal("selected entry 3 of DataChecker/UpgradeDropdown", GameHost.Execute("select DataChecker/UpgradeDropdown 3"));
        Assert.Equal(new[] { "84", "105", "126", "63", "79", "95", "35", "46", "56" }, Prices());
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void CheckTheDataLogsTheErrorsOfALevel()
    {
        GameHost.Start("DataChecker");
        GameHost.Tap("DataChecker/NextLevel");
        // The map's last level: CheckTheData walks every level of the dropdown.
        LevelInfo level = Resources.Load<LevelInfoList>("Data/Map01/LevelInfoList").LevelList[7];
        level.CustomerDatas[0].AcceptedItems[0].NewItemTypesEnum = new[] { FoodTypeData.Create(FoodType_Part1.BurnablePlate, FoodType_Part2._0) }.ToList();
        level.CustomerDatas[1].CustomerCreationTime = 0.5f;

        string output = Capture(() => GameHost.Tap("DataChecker/CheckTheData"));
        Assert.Contains("Error: Only Plate Ordered. Map01 - Level08 - Customer01 => FoodTypes - BurnablePlate_0", output);
        Assert.Contains("Error: Level08 - Customer02 has error of NON-INCREASING Customer Time.", output);
        // The selection comes back.
        Assert.Equal("2", TextAt("DataChecker/LevelText"));
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void ChangeAllOfTheGoalsWritesOnlyWithTheWriteDataToggleOn()
    {
        GameHost.Start("DataChecker");

        string output = Capture(() => GameHost.Tap("DataChecker/ChangeAllOfTheGoals"));
        Assert.Contains("Level01 Goal: 35 - New Goal: 30.", output);
        Assert.DoesNotContain("Min:", output);

        // On: each new goal is offered to the data and, below the level's worst border, refused.
        GameHost.Tap("DataChecker/WriteDataToggle");
        output = Capture(() => GameHost.Tap("DataChecker/ChangeAllOfTheGoals"));
        Assert.Contains("Min: 32 Max: 84 - New Goal: 30.", output);
        Assert.Equal("35", Prices()[6]);
        Assert.Empty(PlayerLoop.Errors);
    }

    static string[] Prices()
    {
        string[] names = { "Worst", "Average", "Best", "WorstMiss", "AverageMiss", "BestMiss", "Goal", "SecondStar", "ThirdStar" };
        return names.Select(n => TextAt("DataChecker/Prices/" + n)).ToArray();
    }
}
