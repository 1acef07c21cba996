using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A Map01 level played through the example scene: stations, plates, the grill and the oven, customers, tips and
/// the bin. Levels are started with the levels before them starred, so no tutorial runs.
/// </summary>
public class GameplayTests : GameTest
{
    const string SecondMeatball = Kitchen + "MeatballStation/Grill/Slot3/Place/Meatball 1(Clone)";
    const string PidePlace = Kitchen + "PideStation/PidePlaces/Slot3/Place";
    const string Oven = Kitchen + "PideStation/Oven/Slot2/Place";
    const string Bin = Kitchen + "Garbage/Cell";

    // ---- Serving and tips ----

    [Fact]
    public void ServedCustomersPayThePricesAndTheirTappedTipsAddToTheEarnings()
    {
        StartLevel(1, 1);
        TapStations("PlateStation/PlateStack", "MeatballStation/MeatballBox", "AyranStation/AyranMachine");
        GameHost.Wait(7f);
        GameHost.Drag(Meatball + "/Item", Plate + "/Cell");
        string plateCustomer = CustomerWith("Plate 1"), drinkCustomer = CustomerWith("Ayran 1");
        GameHost.Drag(Plate + "/Item", plateCustomer + "/Cell");
        GameHost.Drag(Ayran + "/Item", drinkCustomer + "/Cell");
        GameHost.Wait(1f);

        // Level-1 prices: plate 2 + meatball 10, ayran 6; served within a quarter of the wait: tip level 2 (half).
        TipCell plateTip = TipOf(plateCustomer), drinkTip = TipOf(drinkCustomer);
        Assert.Equal(12, plateTip.InGameEarnings);
        Assert.Equal(6, plateTip.TipEarnings);
        Assert.Equal(6, drinkTip.InGameEarnings);
        Assert.Equal(3, drinkTip.TipEarnings);
        Assert.Null(CustomerWith("Plate 1"));
        Assert.Equal(2, GamePlayController.Instance.CustomersServed);
        Assert.Equal(0, GamePlayController.Instance.TotalEarnings);

        GameHost.Tap(GameHost.PathOf(plateTip.gameObject));
        GameHost.Tap(GameHost.PathOf(drinkTip.gameObject));
        GameHost.Tap(GameHost.PathOf(drinkTip.gameObject));
        GameHost.Wait(1f);
        Assert.Equal(27, GamePlayController.Instance.TotalEarnings);
        Assert.Equal(9, GamePlayController.Instance.TipEarnings);
        Assert.Equal("27", CoinText());
        Assert.Equal("9/100", GameHost.Find("Level/UI/TopMenu/ButtonHolder/ExperienceContainer/ExperienceText").GetComponent<Text>().text);
        Assert.False(plateTip.IsActive);
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void ADropTheTargetRefusesSendsTheItemBackToItsCell()
    {
        StartLevel(1, 1);
        TapStations("PlateStation/PlateStack", "MeatballStation/MeatballBox", "AyranStation/AyranMachine");
        GameHost.Wait(7f);
        string plateCustomer = CustomerWith("Plate 1"), drinkCustomer = CustomerWith("Ayran 1");

        // An empty plate is not the ordered plate, a meatball is not the ordered drink, and a plate takes no drink.
        GameHost.Drag(Plate + "/Item", plateCustomer + "/Cell");
        GameHost.Drag(Meatball + "/Item", drinkCustomer + "/Cell");
        GameHost.Drag(Ayran + "/Item", Plate + "/Cell");

        AssertBackInPlace(Plate);
        AssertBackInPlace(Meatball);
        AssertBackInPlace(Ayran);
        Assert.Empty(GameHost.Find(Plate + "/Cell").GetComponent<PlateCell>().placedItems);
        Assert.NotNull(CustomerWith("Plate 1"));
        Assert.NotNull(CustomerWith("Ayran 1"));
        Assert.Equal(0, GamePlayController.Instance.CustomersServed);
        Assert.Empty(PlayerLoop.Errors);
    }

    // ---- Cooking and burning ----

    [Fact]
    public void AGrilledItemIsReadyOnlyAfterItsPreparationTime()
    {
        StartLevel(1, 1);
        TapStations("PlateStation/PlateStack", "MeatballStation/MeatballBox");

        // The grill takes 6 s at level 1 in 0.1 s steps of 6 frames; its float countdown takes a 61st step, from the
        // spawn 0.1 s after the press, so the meatball is ready 6 s after the tap's 0.2 s, give or take two frames.
        // Until then it is raw and stays locked on the grill.
        GameHost.Wait(5f);
        PreparedItem meatball = GameHost.Find(Meatball + "/Item").GetComponent<PreparedItem>();
        Assert.True(meatball.CheckPreparationAvailability());
        GameHost.Drag(Meatball + "/Item", Plate + "/Cell");
        AssertBackInPlace(Meatball);

        GameHost.Wait(0.75f);
        Assert.True(meatball.CheckPreparationAvailability());
        GameHost.Wait(5f / 60f);
        Assert.False(meatball.CheckPreparationAvailability());
        Assert.Equal("meatball_1_prepared", meatball.GetComponent<Image>().sprite.name);
        GameHost.Drag(Meatball + "/Item", Plate + "/Cell");
        Assert.Single(GameHost.Find(Plate + "/Cell").GetComponent<PlateCell>().placedItems);
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void APideTakenFromTheOvenInTimeIsServedAndOneLeftThereBurns()
    {
        StartLevel(7, 1, 1, 1, 1, 1, 1, 1);
        TapStations("PideStation/PideDough", "MeatballStation/MeatballBox", "MeatballStation/MeatballBox");
        BurnablePlateItem pide = PideInTheOven(Meatball);

        // The oven bakes for 8 s at level 1 (counted in 0.1 s steps of whole frames).
        GameHost.Wait(7.5f);
        Assert.True(pide.CheckPreparationAvailability());
        GameHost.Wait(2.5f);
        Assert.False(pide.CheckPreparationAvailability());
        GameHost.Drag(Oven + "/Pide 1(Clone)/Item", PidePlace + "/Cell");
        Assert.False(pide.GetComponentInChildren<CookingSpriteAnimator>(true).gameObject.activeSelf);
        GameHost.Wait(6f);
        Assert.False(pide.GetIsBurned());
        string customer = CustomerWith("Pide 1");
        GameHost.Drag(Pide + "/Item", customer + "/Cell");
        GameHost.Wait(0.5f);
        Assert.Equal(20, TipOf(customer).InGameEarnings);
        GameHost.Tap(GameHost.PathOf(TipOf(customer).gameObject));

        // A baked pide left in the oven burns 5 s later; the customer of 36 s, who orders a pide, refuses it.
        TapStations("PideStation/PideDough");
        pide = PideInTheOven(SecondMeatball);
        GameHost.Wait(15.5f);
        Assert.True(pide.GetIsBurned());
        Assert.Equal(FoodType_Part1.Garbage, pide.CurrentTypeID.foodTypePart1);
        GameHost.Drag(Oven + "/Pide 1(Clone)/Item", CustomerWith("Pide 1") + "/Cell");
        AssertBackInPlace(Oven + "/Pide 1(Clone)");
        Assert.Empty(PlayerLoop.Errors);
    }

    // ---- The bin ----

    [Fact]
    public void TheBinChargesAThirdOfAPlateAndHalfOfAnItemButNeverBelowZero()
    {
        StartLevel(1, 1);
        TapStations("PlateStation/PlateStack", "MeatballStation/MeatballBox", "MeatballStation/MeatballBox", "AyranStation/AyranMachine");
        GameHost.Wait(7f);
        string drinkCustomer = CustomerWith("Ayran 1");
        GameHost.Drag(Ayran + "/Item", drinkCustomer + "/Cell");
        GameHost.Wait(0.5f);
        GameHost.Tap(GameHost.PathOf(TipOf(drinkCustomer).gameObject));
        Assert.Equal(9, GamePlayController.Instance.TotalEarnings);

        // Plate 2 + meatball 10: a third, rounded up, is 4; the ayran (6) costs 3; the meatball (10) would cost 5.
        GameHost.Drag(Meatball + "/Item", Plate + "/Cell");
        GameHost.Drag(Plate + "/Item", Bin);
        Assert.Equal(5, GamePlayController.Instance.TotalEarnings);
        GameHost.Drag(SecondAyran + "/Item", Bin);
        Assert.Equal(2, GamePlayController.Instance.TotalEarnings);
        GameHost.Drag(SecondMeatball + "/Item", Bin);
        Assert.Equal(0, GamePlayController.Instance.TotalEarnings);
        Assert.Null(GameHost.Find(Plate));
        GameHost.Wait(1f);
        Assert.Equal("0", CoinText());
        Assert.Empty(PlayerLoop.Errors);
    }

    // ---- Kitchen helpers ----

    [Fact]
    public void TeaShowsWhenBrewedAndInItsOrderRawLettuceIsPlatedChoppedAndAPausedAyranCupStopsInPlace()
    {
        StartLevel(5, 1, 1, 1, 1, 1);
        Transform cup = GameHost.Find(Kitchen + "AyranStation/AyranMachine/Cup").transform;
        Vector3 cupAt = cup.localPosition;
        TapStations("TeaStation/TeaStack", "AyranStation/AyranMachine", "PlateStation/PlateStack");
        Image tea = GameHost.Find(Kitchen + "TeaStation/TeaPots/Slot2/Place/Tea 1(Clone)/Item").GetComponent<Image>();
        Assert.Equal(0f, tea.color.a);

        // The lettuce place turns raw lettuce into chopped; the raw one goes back to its box.
        GameHost.Drag(Kitchen + "LettuceStation/LettuceBox/Lettuce 1(Clone)#2/Item", Plate + "/Cell");
        Assert.NotNull(GameHost.Find(Plate + "/Locations/Lettuce/ChoppedLettuce 1(Clone)"));
        Assert.Equal(2, GameHost.Find(Kitchen + "LettuceStation/LettuceBox").GetComponentsInChildren<IngredientItem>().Length);

        // A pause stops the ayran machine's shaking cup in its place.
        GameHost.Tap(Menus + "GameMenu/PauseButton");
        Assert.Equal(cupAt, cup.localPosition);
        GameHost.Wait(1f);
        GameHost.Tap(Menus + "PauseMenu/Window/ResumeButton");

        // Tea and ayran take 4 s (the pause not counted): the tea shows, as does the first customer's ordered tea.
        GameHost.Wait(6f);
        Assert.Equal(1f, tea.color.a);
        Assert.Equal(1f, GameHost.Find(CustomerWith("Tea 1") + "/OrderBox/DropArea/Tea 1(Clone)/Item").GetComponent<Image>().color.a);
        Assert.NotNull(GameHost.Find(Ayran));
        Assert.Empty(PlayerLoop.Errors);
    }

    // ---- Waiting customers ----

    [Fact]
    public void ACustomerNotServedLeavesWhenTheWaitRunsOutAndOnePartlyServedTipsForWhatCame()
    {
        StartLevel(1, 1);
        GameHost.Wait(4f);
        var customers = GamePlayController.Instance.DataManager.LevelInfo.CustomerDatas;
        CustomerCell first = CellOf(customers[0]);

        // Customers wait 40 s (counted in 0.1 s steps of whole frames, so a little longer).
        GameHost.Wait(34f);
        Assert.Same(customers[0], first.CurrentCustomerData);
        GameHost.Wait(14f);
        Assert.Null(CellOf(customers[0]));
        Assert.False(first.TipCell.IsActive);

        // The customer of 50 s orders a plate and an ayran; served only the ayran, he leaves with the lowest tip.
        CustomerCell last = CellOf(customers[4]);
        TapStations("AyranStation/AyranMachine");
        GameHost.Wait(5f);
        GameHost.Drag(Ayran + "/Item", GameHost.PathOf(last.gameObject));
        GameHost.Wait(48f);
        Assert.Null(CellOf(customers[4]));
        Assert.True(last.TipCell.IsActive);
        Assert.Equal(6, last.TipCell.InGameEarnings);
        Assert.Equal(0, last.TipCell.TipEarnings);
        Assert.Equal(0, GamePlayController.Instance.CustomersServed);
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void APlateOrderedByACustomerWhoLeftComesBackFromThePoolEmpty()
    {
        StartLevel(1, 1);
        // The first customer's order copy (a plate with a meatball) goes back to the pool when he leaves unserved.
        GameHost.Wait(52f);
        Assert.Null(CellOf(GamePlayController.Instance.DataManager.LevelInfo.CustomerDatas[0]));
        TapStations("PlateStation/PlateStack");
        Assert.Empty(GameHost.Find(Plate + "/Locations").GetComponentsInChildren<DragAndDropItem>());
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void ARestartOrAQuitTakesTheRunsCustomersAwayAndTheBackKeyThenLeavesTheLevelMenu()
    {
        StartLevel(3, 1, 1, 1);
        GameHost.Wait(12f);
        Assert.NotEmpty(SeatedCustomers());

        // The next run's customers are still walking in from the creation areas.
        GameHost.Tap(Menus + "GameMenu/PauseButton");
        GameHost.Wait(1f);
        GameHost.Tap(Menus + "PauseMenu/Window/RestartButton");
        Assert.Empty(SeatedCustomers());
        GameHost.Wait(30f);
        Assert.All(SeatedCustomers().GroupBy(c => c.transform.parent), seat => Assert.Single(seat));

        GameHost.Tap(Menus + "GameMenu/PauseButton");
        GameHost.Wait(1f);
        GameHost.Tap(Menus + "PauseMenu/Window/QuitButton");
        GameHost.Wait(1f);
        Assert.Empty(GameHost.Find("Level/GamePlay/Customers").GetComponentsInChildren<Customer>());
        GameHost.Key("Escape");
        GameHost.Wait(3f);
        Assert.Equal("MapsMenu", GameHost.CurrentScreen().name);
        Assert.Empty(PlayerLoop.Errors);
    }

    // ---- Helpers ----

    static Customer[] SeatedCustomers()
    {
        return Enumerable.Range(1, 3).SelectMany(i => GameHost.Find("Level/GamePlay/Customers/Customer" + i).GetComponentsInChildren<Customer>()).ToArray();
    }

    /// <summary>Map01 with the levels before this one starred (so it has no tutorial), then the level started
    /// from the level menu and the customer order fixed.</summary>
    /// <summary>The pide on the dough place topped with that grilled meatball, put in the oven.</summary>
    static BurnablePlateItem PideInTheOven(string meatball)
    {
        GameHost.Wait(7f);
        GameHost.Drag(meatball + "/Item", Pide + "/Cell");
        GameHost.Drag(Pide + "/Item", Oven + "/Cell");
        return GameHost.Find(Oven + "/Pide 1(Clone)/Item").GetComponent<BurnablePlateItem>();
    }

    static CustomerCell CellOf(CustomerData customer)
    {
        return GameHost.Find("Level/GamePlay").GetComponentsInChildren<CustomerCell>().SingleOrDefault(c => c.CurrentCustomerData == customer);
    }

    static void AssertBackInPlace(string itemRoot)
    {
        GameObject root = GameHost.Find(itemRoot);
        Assert.NotNull(root);
        Assert.Equal(root.transform.parent.position, root.transform.position);
    }

    static string CoinText()
    {
        return GameHost.Find(Menus + "GameMenu/InGameCoinText").GetComponent<Text>().text;
    }
}
