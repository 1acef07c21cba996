/*
 * These tests drive the level scene as a player does, through GameHost taps, drags, Escape presses
 * and timed waits, and then check screen texts, GameStateManager's state and what SaveManager
 * reads back, sometimes after a fresh GameHost.Start to show what was saved. Most tests begin with
 * StartLevel or an upgrade menu reached by playing a level out unserved, and they end by asserting
 * that PlayerLoop recorded no errors. Serving always goes through Serve, which waits for a
 * customer who ordered the item, drops it on that customer and taps the tip. Screen changes go
 * through WaitForScreen, which polls until the named screen is current and then runs one more
 * second.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level scene's menus driven as a player does: the results of a finished level and what it saves, the back key
/// in each game state, claiming an achievement, the level-up popup, and the upgrade menu with its effect in play.
/// Levels are started with the levels before them starred, so no tutorial runs.
/// </summary>
public class MenusAndUpgradesTests : GameTest
{
    /// <summary>
    /// Boxes is built on Results, so each results info box is reached as Results plus
    /// VerticalContainer/HorizontalContainer/ and the box name.
    /// </summary>
    const string Results = Menus + "RestartMenu/RestartWindow/";
    const string Boxes = Results + "VerticalContainer/HorizontalContainer/";
    const string Upgrade = Menus + "UpgradeMenuHolder/UpgradeMenu/";

    // ---- Level end ----

    [Fact]
    public void AFinishedLevelShowsItsResultsAndSavesStarsCoinsAndMapTotalsForTheNextStart()
    {
        // The numbers after the level go to StartLevel as its stars arguments, the same params
        // array that OpenUpgradeMenuAfterLevel passes on.
        StartLevel(1, 1);
        TapStations("PlateStation/PlateStack", "MeatballStation/MeatballBox", "AyranStation/AyranMachine");
        // Seven seconds let the tapped stations finish their items, so the first ServePlate and
        // Serve calls have a ready meatball, plate and ayran to drag.
        GameHost.Wait(7f);
        ServePlate();
        Serve(Ayran, "Ayran 1");
        // The second round taps the plate and meatball stations again; the second ayran comes from
        // the earlier ayran tap, reached through SecondAyran.
        TapStations("PlateStation/PlateStack", "MeatballStation/MeatballBox");
        GameHost.Wait(15f);
        ServePlate();
        Serve(SecondAyran, "Ayran 1");
        // The extra five seconds after the results screen appears run before any result text is
        // read.
        WaitForScreen("RestartMenu");
        GameHost.Wait(5f);

        // Level 1: goal 35, stars at 35 / 46 / 56. Two plates (12) and two ayrans (6), each tipped half; one lost.
        Assert.Equal("36", TextAt(Boxes + "EarnTipContainer/InfoBoxEarnings/ValueText"));
        // The tips add up as two plates tipped 6 each plus two ayrans tipped 3 each: 2 × 6 + 2 × 3
        // = 18.
        Assert.Equal("18", TextAt(Boxes + "EarnTipContainer/InfoBoxTips/ValueText"));
        // The total is earnings 36 plus tips 18, so 54 passes the 35 and 46 star marks but not 56,
        // which is why two stars are lit below.
        Assert.Equal("54", TextAt(Boxes + "TotalContainer/InfoBoxTotal/ValueText"));
        Assert.Equal("4", TextAt(Boxes + "InfoBoxCustomers/ServedCustomer/CustomerText"));
        Assert.Equal("1", TextAt(Boxes + "InfoBoxCustomers/LostCustomer/CustomerText"));
        Assert.Equal("Level 1 Completed!", TextAt(Results + "VerticalContainer/RedRibbon/Text"));
        Assert.Equal(new[] { true, true, false }, LitStars());
        Assert.True(GameHost.Find(Results + "NextButton").GetComponent<Button>().interactable);
        Assert.Equal(GameState.GameIsFinished, GameStateManager.Instance.CurrentGameState);
        Assert.Empty(PlayerLoop.Errors);

        // The level menu shows the new stars and opens level 2.
        GameHost.Tap(Results + "BackButton");
        GameHost.Wait(1f);
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(1, 3)
            .Select(i => GameHost.Find(Menus + "MainMenu(LevelMenu)/Level1/StarGroup/Star" + i + "/StarActive").activeSelf));
        GameHost.Tap(Menus + "MainMenu(LevelMenu)/Level2");
        // LastPlayedLevelID counts from zero, so tapping Level2 gives 1, Level1 gives 0, and a
        // fresh save still reads -1 before any level starts.
        Assert.Equal(1, GamePlayController.Instance.LastPlayedLevelID);

        // A restart of the program reads the better star count, the coins and the rebuilt map totals.
        GameHost.Start("MainMenu");
        Assert.Equal("54", TextAt("Canvas/TopMenu/ButtonHolder/CoinContainerButton/CoinText"));
        // The saved stars keep the better count, 2, for level 1, and the other seven Map01 levels
        // stay at 0.
        Assert.Equal(new[] { 2, 0, 0, 0, 0, 0, 0, 0 }, SaveManager.GetLevelUnlockInfo("Map01").LevelStars);
        MapInfo map = SaveManager.GetMapInfo("Map01", "main");
        // The map totals come from this single run: 4 customers served, 54 earned, 1 level
        // completed and 2 stars.
        Assert.Equal(new[] { 4, 54, 1, 2 }, new[] { map.TotalServedCustomers, map.EarnedMoney, map.CompletedLevelCount, map.TotalStarCount });
        // The four entries add up to the eight Map01 levels, with the 1 at index 2, where level 1
        // now has two stars.
        Assert.Equal(new[] { 7, 0, 1, 0 }, map.StarCountForLevels);
        Assert.Equal(1, SaveManager.GetProgressInfo().CompletedLevelCounts[0]);
        Assert.Equal(2, SaveManager.GetProgressInfo().TotalStarCounts[0]);
    }

    [Fact]
    public void AFreshSaveStartsOnlyTheFirstLevel()
    {
        // With nothing starred, only Level1 opens; the tap on Level3 leaves the level menu in
        // place and sets no level.
        GameHost.Start("Map01");
        GameHost.Wait(1f);
        GameHost.Tap(Menus + "MainMenu(LevelMenu)/Level3");
        GameHost.Wait(1f);
        Assert.Equal("MainMenu(LevelMenu)", GameHost.CurrentScreen().name);
        Assert.Equal(-1, GamePlayController.Instance.LastPlayedLevelID);
        GameHost.Tap(Menus + "MainMenu(LevelMenu)/Level1");
        Assert.Equal(0, GamePlayController.Instance.LastPlayedLevelID);
    }

    [Fact]
    public void AFailedLevelDarkensTheRibbonLightsNoStarAndKeepsTheSavedStars()
    {
        // Level 1 is started with 2 saved stars and nothing is served, so it ends below its goal
        // of 35.
        StartLevel(1, 2);
        WaitForScreen("RestartMenu");
        GameHost.Wait(5f);

        Assert.Equal("Level 1 Failed!", TextAt(Results + "VerticalContainer/RedRibbon/Text"));
        Assert.Equal(new[] { false, false, false }, LitStars());
        // The failure shows only through the ribbon's colour, which is no longer white.
        Assert.NotEqual(Color.white, GameHost.Find(Results + "VerticalContainer/RedRibbon").GetComponent<Image>().color);
        LevelUnlockInfo saved = SaveManager.GetLevelUnlockInfo("Map01");
        Assert.Equal(2, saved.LevelStars[0]);
        // The failed run still counts one play for level 1, while its saved stars stay at the 2
        // passed in.
        Assert.Equal(1, saved.PlayCountForStar[0]);
        Assert.Equal(0, SaveManager.GetMapInfo("Map01", "main").CompletedLevelCount);
        Assert.Empty(PlayerLoop.Errors);
    }

    // ---- Back key ----

    [Fact]
    public void TheBackKeyActsInEveryGameState()
    {
        // With 99 experience points saved, the first tip of 3 in this run crosses the threshold of
        // 100 and brings up the level-up popup.
        SaveStars(1);
        SaveManager.SetExperiencePoints(99);
        GameHost.Start("MainMenu");

        // Main menu: the quit popup, then back to the maps.
        Back();
        Assert.Equal("QuitPopupMenu", GameHost.CurrentScreen().name);
        Back();
        Assert.Equal("MapsMenu", GameHost.CurrentScreen().name);
        Assert.Equal(GameState.InMainMenu, GameStateManager.Instance.CurrentGameState);

        // The level menu as the only screen: back to the main menu scene.
        GameHost.Tap("Canvas/MenuSystem/MapsMenu/Map01");
        GameHost.Wait(1f);
        Assert.Equal(GameState.InGameMenu, GameStateManager.Instance.CurrentGameState);
        // The longer three-second wait covers the load of the main menu scene, which is checked
        // next.
        Back(3f);
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        // In game: pause (time stops), then resume.
        GameHost.Tap("Canvas/MenuSystem/MapsMenu/Map01");
        GameHost.Wait(1f);
        GameHost.Tap(Menus + "MainMenu(LevelMenu)/Level1");
        GameHost.Wait(1f);
        Assert.Equal(GameState.InGame, GameStateManager.Instance.CurrentGameState);
        Back();
        Assert.Equal("PauseMenu", GameHost.CurrentScreen().name);
        Assert.Equal(GameState.Paused, GameStateManager.Instance.CurrentGameState);
        // Pausing sets Time.timeScale to 0, and resuming sets it back to 1.
        Assert.Equal(0f, Time.timeScale);
        Back();
        Assert.Equal("GameMenu", GameHost.CurrentScreen().name);
        Assert.Equal(1f, Time.timeScale);

        // A tip that passes the experience threshold: the level ends on the level-up popup.
        TapStations("AyranStation/AyranMachine");
        GameHost.Wait(6f);
        Serve(Ayran, "Ayran 1");
        WaitForScreen("LevelUpPopupMenu");
        Assert.Equal(GameState.LevelPopUpMenu, GameStateManager.Instance.CurrentGameState);

        // Back on the popup ends the level without the reward; back on the results returns to the level menu.
        Back(5f);
        Assert.Equal("RestartMenu", GameHost.CurrentScreen().name);
        // The coins are only the level's 9 (ayran 6 plus tip 3), and no diamonds were added, so
        // Escape skipped the popup's reward.
        Assert.Equal(9, SaveManager.GetCoinCount());
        Assert.Equal(0, SaveManager.GetDiamondCount());
        // A second Escape on the results goes back to the level menu and returns the state to
        // InGameMenu.
        Back();
        Assert.Equal("MainMenu(LevelMenu)", GameHost.CurrentScreen().name);
        Assert.Equal(GameState.InGameMenu, GameStateManager.Instance.CurrentGameState);
        Assert.Empty(PlayerLoop.Errors);
    }

    // ---- Level-up popup and achievements ----

    [Fact]
    public void TheLevelUpPopupPaysItsRewardAndLeadsToTheResults()
    {
        SaveManager.SetExperiencePoints(99);
        StartLevel(1, 1);
        TapStations("AyranStation/AyranMachine");
        GameHost.Wait(6f);
        Serve(Ayran, "Ayran 1");
        // The ayran's tip of 3 takes the 99 points to 102; passing 100 gives experience level 2
        // with 2 points left over.
        Assert.Equal(2, SaveManager.GetExperienceLevel());
        Assert.Equal(2, SaveManager.GetExperiencePoints());
        WaitForScreen("LevelUpPopupMenu");
        Assert.Equal("100", TextAt(Menus + "LevelUpPopupMenu/Window/CoinText"));
        Assert.Equal("5", TextAt(Menus + "LevelUpPopupMenu/Window/DiamondText"));

        GameHost.Tap(Menus + "LevelUpPopupMenu/Window/ContinueButton");
        WaitForScreen("RestartMenu");
        GameHost.Wait(5f);

        // Reward 100 + 5, plus the level's 9 (ayran 6, tip 3).
        Assert.Equal(109, SaveManager.GetCoinCount());
        Assert.Equal(5, SaveManager.GetDiamondCount());
        Assert.Equal("5", TextAt("Level/UI/TopMenu/ButtonHolder/DiamondContainerButton/DiamondText"));
        // After Continue, LevelUpInGame is false again.
        Assert.False(GamePlayController.Instance.LevelUpInGame);
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void ClaimingAnAccomplishedAchievementPaysItsRewardOnce()
    {
        // The row saved with stat 1 is the one that shows in ClaimContainer with a 50-coin reward,
        // and the stat 0 row shows in AchievementContainer.
        SaveManager.SaveAchievements("map01", "{\"data\":[{\"id\":\"map01_nonserved_10\",\"val\":10,\"stat\":1},{\"id\":\"map01_served_25\",\"val\":3,\"stat\":0}]}");
        GameHost.Start("Map01");
        GameHost.Wait(1f);
        OpenAchievements();
        string claimRow = Menus + "AchievementsPopup/Window/ClaimContainer/AchievementRow(Clone)";
        Assert.Equal("50", TextAt(claimRow + "/CoinArea/CoinText"));

        // A row not yet accomplished pays nothing.
        GameHost.Tap(Menus + "AchievementsPopup/Window/AchievementContainer/AchievementRow(Clone)/ClaimButton");
        Assert.Equal(0, SaveManager.GetCoinCount());

        GameHost.Tap(claimRow + "/ClaimButton");
        Assert.Equal(50, SaveManager.GetCoinCount());
        // A claim takes its row out of the claim list at once, before any restart.
        Assert.Null(GameHost.Find(claimRow));
        GameHost.Tap(Menus + "AchievementsPopup/Window/CloseButton");
        GameHost.Wait(1f);

        // After a restart the claimed achievement is offered no more.
        GameHost.Start("Map01");
        GameHost.Wait(1f);
        OpenAchievements();
        // After a restart the claim list is empty, the achievement reads CLAIMED, and the coins
        // are still 50, so the reward was paid only once.
        Assert.Equal(0, GameHost.Find(Menus + "AchievementsPopup/Window/ClaimContainer").transform.childCount);
        Assert.Equal(Achievement.Status.CLAIMED, Object.FindObjectOfType<AchievementManager>().GetAchievements()
            .Single(a => a.id == "map01_nonserved_10").status);
        Assert.Equal(50, SaveManager.GetCoinCount());
        Assert.Empty(PlayerLoop.Errors);
    }

    // ---- Upgrades ----

    [Fact]
    public void APaidUpgradeRaisesTheLevelTakesThePriceIsSavedAndShowsInTheNextLevel()
    {
        // The unserved level adds no coins, so the 50 left after the purchase is 200 − 150.
        SaveManager.AddCoins(200);
        OpenUpgradeMenuAfterLevel(1, 1, 1);
        string button = UpgradeButton("Plate");
        GameHost.Tap(button);
        Assert.Equal("2", TextAt(Upgrade + "UpgradeWindow/InfoBox/UpgradeInfoArea/InfoGroup1/Current/Value"));
        Assert.Equal("150", TextAt(Upgrade + "UpgradeWindow/InfoBox/ButtonHolder/UpgradeButton/PriceInfoArea/CoinPrice/Value"));

        GameHost.Tap(Upgrade + "UpgradeWindow/InfoBox/ButtonHolder/UpgradeButton");
        GameHost.Wait(1f);

        // Plate counter 1 -> 2: 150 coins, places 2 -> 3; the next step costs 400 coins and 2 diamonds.
        Assert.Equal(50, SaveManager.GetCoinCount());
        Assert.Equal(2, SaveManager.GetMapUpgradeInfo("Map01").UpgradeValues["Plate"]);
        MapInfo map = SaveManager.GetMapInfo("Map01", "main");
        Assert.Equal(new[] { 1, 150, 0 }, new[] { map.UpgradedSlotCount, map.SpentCoinsToSlotUpgrade, map.UpgradedItemCount });
        // Substring(1) drops the first character of the slot text, and the rest must read 3.
        Assert.Equal("3", TextAt(Upgrade + "UpgradeWindow/InfoBox/Horizontal/SlotNumberText").Substring(1));
        Assert.Equal("400", TextAt(Upgrade + "UpgradeWindow/InfoBox/ButtonHolder/UpgradeButton/PriceInfoArea/CoinPrice/Value"));
        Assert.True(GameHost.Find(button + "/StarGroup/Star1/StarActive").activeSelf);
        Assert.Equal("50", TextAt("Level/UI/TopMenu/ButtonHolder/CoinContainerButton/CoinText"));
        // The purchase also raises the plate upgrade achievement's current value to 1.
        Assert.Equal(1, Object.FindObjectOfType<AchievementManager>().GetAchievements().Single(a => a.id == "map01_upgrade_Plate").currentValue);

        // The next level (2), from the level menu, has three plate places, and three taps on the stack fill them.
        GameHost.Tap(Upgrade + "BackButton");
        GameHost.Wait(1f);
        GameHost.Tap(Menus + "MainMenu(LevelMenu)/Level2");
        GameHost.Wait(1f);
        Assert.Equal("GameMenu", GameHost.CurrentScreen().name);
        Assert.Equal(1, GamePlayController.Instance.LastPlayedLevelID);
        // Of the four plate slots, Slot1 is inactive and Slot2 to Slot4 are active, which makes
        // three places.
        Assert.Equal(new[] { false, true, true, true }, PlatePlaces());
        // Four taps on the stack still leave only three PlateCells, because the fourth tap finds
        // no free place.
        TapStations("PlateStation/PlateStack", "PlateStation/PlateStack", "PlateStation/PlateStack", "PlateStation/PlateStack");
        Assert.Equal(3, GameHost.Find(Kitchen + "PlateStation/PlateCounter").GetComponentsInChildren<PlateCell>().Length);
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void AnUnpaidUpgradeShowsTheMatchingPopupAndChangesNothing()
    {
        // Seeding meatball level 3 and plate level 2 makes the next steps cost 600 coins, and 400
        // coins plus 2 diamonds.
        UpgradeInfo upgrades = new UpgradeInfo(1, 1);
        upgrades.UpgradeValues["Food_0"] = 3;
        upgrades.UpgradeValues["Plate"] = 2;
        SaveManager.SaveMapUpgradeInfo("Map01", upgrades);
        SaveManager.AddCoins(450);
        OpenUpgradeMenuAfterLevel(1, 1);

        // Meatball 3 -> 4 costs 600 coins: the coin popup.
        GameHost.Tap(UpgradeButton("Food_0"));
        GameHost.Tap(Upgrade + "UpgradeWindow/InfoBox/ButtonHolder/UpgradeButton");
        GameHost.Wait(1f);
        Assert.Equal("NoCoinsPopupMenu", GameHost.CurrentScreen().name);
        GameHost.Tap(Menus + "NoCoinsPopupMenu/Window/CloseButton");
        GameHost.Wait(1f);
        Assert.Equal("UpgradeMenu", GameHost.CurrentScreen().name);

        // Plate counter 2 -> 3 costs 400 coins (there) and 2 diamonds (none): the diamond popup.
        GameHost.Tap(UpgradeButton("Plate"));
        GameHost.Tap(Upgrade + "UpgradeWindow/InfoBox/ButtonHolder/UpgradeButton");
        GameHost.Wait(1f);
        Assert.Equal("NoDiamondPopupMenu", GameHost.CurrentScreen().name);

        // Neither refused purchase changed anything: the coins, the saved upgrade levels, the map
        // counters, the second plate star and the shown price are all as they were.
        Assert.Equal(450, SaveManager.GetCoinCount());
        UpgradeInfo saved = SaveManager.GetMapUpgradeInfo("Map01");
        Assert.Equal(new[] { 3, 2 }, new[] { saved.UpgradeValues["Food_0"], saved.UpgradeValues["Plate"] });
        MapInfo map = SaveManager.GetMapInfo("Map01", "main");
        Assert.Equal(new[] { 0, 0 }, new[] { map.UpgradedItemCount, map.UpgradedSlotCount });
        Assert.False(GameHost.Find(UpgradeButton("Plate") + "/StarGroup/Star2/StarActive").activeSelf);
        Assert.Equal("400", TextAt(Upgrade + "UpgradeWindow/InfoBox/ButtonHolder/UpgradeButton/PriceInfoArea/CoinPrice/Value"));
        Assert.Empty(PlayerLoop.Errors);
    }

    // ---- Helpers ----

    /// <summary>Plays the level out unserved and goes on from its results to the upgrade menu.</summary>
    static void OpenUpgradeMenuAfterLevel(int level, params int[] stars)
    {
        StartLevel(level, stars);
        WaitForScreen("RestartMenu");
        GameHost.Wait(5f);
        // NextButton on the results is the way into the upgrade menu, and the helper asserts that
        // it opened.
        GameHost.Tap(Results + "NextButton");
        GameHost.Wait(1f);
        Assert.Equal("UpgradeMenu", GameHost.CurrentScreen().name);
    }

    static void OpenAchievements()
    {
        GameHost.Tap(Menus + "MainMenu(LevelMenu)/AchievementsButton");
        GameHost.Wait(1f);
        Assert.Equal("AchievementsPopup", GameHost.CurrentScreen().name);
    }

    /// <summary>The path of the upgrade list's button for that upgrade name (the clones are named alike).</summary>
    static string UpgradeButton(string upgradeName)
    {
        UpgradeObject button = GameHost.Find(Upgrade + "UpgradeList/Content").GetComponentsInChildren<UpgradeObject>()
            .Single(o => o.GetUpgradeName() == upgradeName);
        // The returned path picks the button by its place among the same-named clones; the "#"
        // number is the sibling index plus one, so the first child is #1.
        return Upgrade + "UpgradeList/Content/UpgradeObjectButton(Clone)#" + (button.transform.GetSiblingIndex() + 1);
    }

    static void Back(float wait = 1f)
    {
        GameHost.Key("Escape");
        GameHost.Wait(wait);
    }

    static void WaitForScreen(string screen)
    {
        // The wait gives up at the 200 limit and fails with "no " and the screen name; if the
        // screen is found, one more second runs before returning.
        Assert.True(PlayerLoop.RunUntil(() => GameHost.CurrentScreen() != null && GameHost.CurrentScreen().name == screen, 200f), "no " + screen);
        GameHost.Wait(1f);
    }

    static void WaitForCustomer(string itemName)
    {
        // The 40 limit is the same as the length of a customer's wait.
        Assert.True(PlayerLoop.RunUntil(() => CustomerWith(itemName) != null, 40f), "no customer for " + itemName);
    }

    static void ServePlate()
    {
        // The meatball has to be on the plate before the plate is served, because only a plate
        // with a meatball matches the "Plate 1" order.
        GameHost.Drag(Meatball + "/Item", Plate + "/Cell");
        Serve(Plate, "Plate 1");
    }

    /// <summary>Hands the item to the customer who ordered it and takes the tip.</summary>
    static void Serve(string item, string orderName)
    {
        WaitForCustomer(orderName);
        string customer = CustomerWith(orderName);
        GameHost.Drag(item + "/Item", customer + "/Cell");
        // The tip can only be tapped after this wait, and the tap is what moves the customer's pay
        // and tip into the level's earnings.
        GameHost.Wait(1f);
        GameHost.Tap(GameHost.PathOf(TipOf(customer).gameObject));
    }

    static bool[] LitStars()
    {
        // The result is in star order, Star1 to Star3, which is the order the tests' expected
        // arrays use.
        return Enumerable.Range(1, 3).Select(i => GameHost.Find(Results + "StarManager/Star" + i + "/StarActive").activeSelf).ToArray();
    }

    static bool[] PlatePlaces()
    {
        // activeInHierarchy reports a place as off if the place itself or any of its parents is
        // inactive.
        return Enumerable.Range(1, 4).Select(i => GameHost.Find(Kitchen + "PlateStation/PlateCounter/Slot" + i + "/Place").activeInHierarchy).ToArray();
    }
}
