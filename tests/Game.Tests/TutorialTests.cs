/*
 * Plays Map01's level tutorials and the bin tutorial through GameHost taps, drags and waits. After
 * each step it compares the tutor bubble's text with the localized line that Say builds, so a step
 * that advances too early or too late fails the test. Some tests call UpdateState directly with
 * the wrong object, to check that only the event for the taught item moves the chain. Passing runs
 * end with AssertPlayable, which checks that the level still runs to its RestartMenu.
 */
using System.Linq;
using Example;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level tutorials of Map01 and the bin tutorial, played through the scene as a player does.
/// </summary>
public class TutorialTests : GameTest
{
    /// <summary>
    /// Scene paths under the kitchen. OvenPide is the pide in the oven's second slot, where
    /// BurnAPide puts it.
    /// </summary>
    const string PlateStack = Kitchen + "PlateStation/PlateStack";
    const string MeatballBox = Kitchen + "MeatballStation/MeatballBox";
    const string AyranMachine = Kitchen + "AyranStation/AyranMachine";
    const string OvenPide = Kitchen + "PideStation/Oven/Slot2/Place/Pide 1(Clone)";
    const string Continue = "Level/Tutor/TapToContinue";

    [Fact]
    public void Level1ChainAdvancesOnEachStepsEventAndEndsWithTheLevelPlayable()
    {
        StartLevel(1);
        // The chain opens with an intro bubble that waits for a tap on TapToContinue.
        Assert.Equal(Say("Tutorial_TapContinue_Intro", "Meatball"), TutorText());
        Tap(Continue);
        Assert.Equal(Say("Tutorial_OneTapCell", "Plate"), TutorText());

        // An untaught station takes no input.
        Assert.Contains("hit nothing", GameHost.Tap(MeatballBox));
        // A bare GameHost.Tap is used above because Tap would fail on "hit nothing". No meatball
        // may appear, and the step must stay on the plate.
        Assert.Null(GameHost.Find(Meatball));
        Assert.Equal(Say("Tutorial_OneTapCell", "Plate"), TutorText());

        Tap(PlateStack);
        Assert.Equal(Say("Tutorial_OneTapCell", "Meatball"), TutorText());
        Tap(MeatballBox);
        Assert.Equal(Say("Tutorial_WaitPrep"), TutorText());
        // Seven seconds lets the meatball finish preparing before the drag step shows.
        GameHost.Wait(7);
        Assert.Equal(Say("Tutorial_Drag_Plate", "Meatball"), TutorText());
        GameHost.Drag(Meatball + "/Item", Plate + "/Cell");
        Assert.Equal(Say("Tutorial_Drag_Customer", "Plate"), TutorText());
        // The pointer starts its drag on the player's plate, not on the customer's order copy.
        Assert.True(Vector3.Distance(GameHost.Find("Level/Tutor/TutorPointer").transform.position, GameHost.Find(Plate).transform.position) < 20f);

        string plateCustomer = CustomerWith("Plate");
        GameHost.Drag(Plate + "/Item", plateCustomer + "/Cell");
        Assert.Equal(Say("Tutorial_Tip"), TutorText());
        Tap(GameHost.PathOf(TipOf(plateCustomer).gameObject));
        Assert.Equal(Say("Tutorial_TapContinue_Intro", "Ayran"), TutorText());
        Tap(Continue);
        Assert.Equal(Say("Tutorial_OneTapCell", "Ayran"), TutorText());
        Tap(AyranMachine);
        // Five seconds lets the ayran machine finish before the customer-drag step appears.
        GameHost.Wait(5);
        Assert.Equal(Say("Tutorial_Drag_Customer", "Ayran"), TutorText());
        string ayranCustomer = CustomerWith("Ayran");
        GameHost.Drag(Ayran + "/Item", ayranCustomer + "/Cell");
        Tap(GameHost.PathOf(TipOf(ayranCustomer).gameObject));
        Assert.Equal(Say("Tutorial_TapContinue_End"), TutorText());
        Tap(Continue);

        Assert.False(Manager().IsTutorialActive);
        Assert.False(GameHost.Find("Level/Tutor").activeInHierarchy);
        AssertPlayable();
    }

    [Fact]
    public void AnEventForAnotherItemDoesNotAdvanceTheStep()
    {
        StartLevel(1);
        GameTutorialManager manager = Manager();
        Tap(Continue);

        // A tap on the meatball box and a continue tap both come while the plate step waits, so
        // neither may change the text.
        manager.UpdateState(TutorialEvent.CellTapped, GameHost.Find(MeatballBox));
        manager.UpdateState(TutorialEvent.TappedToContinue, GameHost.Find(Continue));
        Assert.Equal(Say("Tutorial_OneTapCell", "Plate"), TutorText());

        Tap(PlateStack);
        Tap(MeatballBox);
        // Unlocking the plate is not the event of the wait-for-preparation step, so the text stays
        // on WaitPrep.
        manager.UpdateState(TutorialEvent.ItemUnlocked, GameHost.Find(Plate));
        Assert.Equal(Say("Tutorial_WaitPrep"), TutorText());
        GameHost.Wait(7);

        // A drop of the meatball elsewhere does not end "meatball onto the plate", nor does one of
        // the meatball on the customer end "plate to the customer".
        manager.UpdateState(TutorialEvent.ItemDropped, GameHost.Find(Meatball), GameHost.Find(CustomerWith("Plate")));
        Assert.Equal(Say("Tutorial_Drag_Plate", "Meatball"), TutorText());
        GameHost.Drag(Meatball + "/Item", Plate + "/Cell");
        // The meatball now sits on the plate, so dropping it on the customer is still not the
        // plate's drop.
        manager.UpdateState(TutorialEvent.ItemDropped, GameHost.Find(Plate + "/Locations/Main/Meatball 1(Clone)"), GameHost.Find(CustomerWith("Plate")));
        Assert.Equal(Say("Tutorial_Drag_Customer", "Plate"), TutorText());
        Assert.True(manager.IsTutorialActive);
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void ALevelWithoutAChainStartsNoTutorial()
    {
        // Level 3 has no chain, so the bubble stays hidden and TutorText returns null.
        StartLevel(3, 1, 1);

        Assert.False(Manager().IsTutorialActive);
        Assert.Null(TutorText());
        Assert.False(GameHost.Find(Continue).activeInHierarchy);
        AssertPlayable();
    }

    [Fact]
    public void TheBinIsTaughtAtTheFirstBurnOnly()
    {
        // No tutorial is active at the start; only a burn starts the bin step.
        StartLevel(7, 1, 1, 1, 1, 1, 1);
        Assert.False(Manager().IsTutorialActive);

        BurnAPide();
        Assert.Equal(Say("Tutorial_Dispose"), TutorText());
        // While the bin is being taught, the plate stack takes no input.
        Assert.Contains("hit nothing", GameHost.Tap(PlateStack));
        GameHost.Drag(OvenPide + "/Item", Kitchen + "Garbage/Cell");
        Assert.Null(GameHost.Find(OvenPide));
        Assert.False(Manager().IsTutorialActive);
        // The completion is saved, which is why the second burn shows no bubble.
        Assert.True(SaveManager.GetIsGarbageTutorialCompleted());

        BurnAPide();
        Assert.False(Manager().IsTutorialActive);
        Assert.Null(TutorText());
        Assert.Empty(PlayerLoop.Errors);
    }

    // ---- helpers ----

    static void Tap(string path)
    {
        // The tap must report a hit on this exact path; a tap blocked by the tutorial fails here.
        Assert.Contains("hit " + path, GameHost.Tap(path));
    }

    /// <summary>Bakes a meatball pide in the oven and leaves it there until it burns.</summary>
    static void BurnAPide()
    {
        Tap(Kitchen + "PideStation/PideDough");
        Tap(MeatballBox);
        GameHost.Wait(7);
        GameHost.Drag(Meatball + "/Item", Pide + "/Cell");
        GameHost.Drag(Pide + "/Item", Kitchen + "PideStation/Oven/Slot2/Place/Cell");
        // Fifteen seconds leaves the pide in the oven long enough to burn.
        GameHost.Wait(15);
    }

    /// <summary>A plate can be taken and the level runs to its end screen.</summary>
    static void AssertPlayable()
    {
        Tap(PlateStack);
        Assert.NotNull(GameHost.Find(Plate));
        // 150 seconds of play lets the level run out to its end screen.
        GameHost.Wait(150);
        Assert.Equal("RestartMenu", GameHost.CurrentScreen().name);
        Assert.Empty(PlayerLoop.Errors);
    }

    static GameTutorialManager Manager()
    {
        return GameHost.Find("Level").GetComponent<GameTutorialManager>();
    }

    static string TutorText()
    {
        GameObject person = GameHost.Find("Level/Tutor/TutorPerson");
        // Returns null when the tutor person is hidden, which the tests read as no tutorial
        // showing.
        return person.activeInHierarchy ? person.GetComponentInChildren<Text>().text : null;
    }

    static string Say(string term, string foodTerm = null)
    {
        string text = LocalizationManager.GetTranslation(term);
        // Food-specific lines carry a placeholder filled with the translated food name, as
        // Tutorial_OneTapCell does with Plate.
        return foodTerm == null ? text : string.Format(text, LocalizationManager.GetTranslation(foodTerm));
    }
}
