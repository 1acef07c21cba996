using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// The start: the program opens on the MapsMenu with the first-run defaults saved, picks the language from the
/// culture once, and connects the analytics back ends that a level start reports to.
/// </summary>
public class StartTests : GameTest
{
    [Fact]
    public void TheProgramStartsIntoTheMapsMenuWithTheFirstRunDefaultsSaved()
    {
        WithCulture("en-US", () => GameHost.Start());
        // Values must be on disk: the reload drops what was only cached.
        PlayerPrefs.Reload();

        Assert.Equal("MapsMenu", GameHost.CurrentScreen().name);
        Assert.NotNull(GameHost.Find("GarnorexDontDestroyOnLoad(Clone)"));
        Assert.Equal(80f, SaveManager.GetMusicVolume());
        Assert.Equal(70f, SaveManager.GetAudioEffectVolume());
        Assert.Equal(1, SaveManager.GetExperienceLevel());
        Assert.True(SaveManager.GetIsMapPurchased("Map01"));
        Assert.Equal("English", SaveManager.GetLanguageSetting());
        Assert.True(Guid.TryParse(SaveManager.GetDeviceID(), out _));
        Assert.True(CommonVariables.Instance.IsFirstOpen);
        // Not signed in: no timed cloud upload.
        Assert.Null(GameHost.Find("RemoteUploadTimeChecker"));
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void TheLanguageFollowsTheCultureOnTheFirstRunAndIsThenKept()
    {
        WithCulture("tr-TR", () => GameHost.Start());
        Assert.Equal("Turkish", SaveManager.GetLanguageSetting());
        Assert.Equal("Turkish", I2.Loc.LocalizationManager.CurrentLanguage);

        WithCulture("en-US", () => GameHost.Start());
        Assert.Equal("Turkish", I2.Loc.LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void ALevelStartReachesTheBackEndsOncePerEvent()
    {
        // A restart first: the earlier program's back ends must be gone, or every event is sent twice.
        GameHost.Start();
        GameHost.Start();
        GameHost.Tap("Canvas/MenuSystem/MapsMenu/Map01");
        GameHost.Wait(1);

        string output = Capture(() => GameHost.Tap("Level/UI/MenuSystem/MainMenu(LevelMenu)/Level1"));
        Assert.Equal(1, Count(output, "[firebase] Level_Start {item_name=Map01_Level01, value=1, Item_Upgrades=0, Slot_Upgrades=0}"));
        Assert.Equal(1, Count(output, "[facebook] event Level_Start_Main 1 {fb_description=Map01_Level01}"));
        Assert.Equal(1, Count(output, "[appsflyer] Level_Start {af_description=Map01_Level01, af_value=1"));

        // A financial custom event reaches all three.
        output = Capture(() => GarnorexAnalytics.LogFinancialCustomEvent("Level_Pass", "Map01_Level01", 5));
        Assert.Equal(1, Count(output, "[firebase] Level_Pass"));
        Assert.Equal(1, Count(output, "[facebook] event Level_Pass_Main 5"));
        Assert.Equal(1, Count(output, "[appsflyer] Level_Pass {af_description=Map01_Level01"));
        Assert.Empty(PlayerLoop.Errors);
    }

    static void WithCulture(string name, Action action)
    {
        CultureInfo culture = CultureInfo.CurrentCulture, ui = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(name);
        try
        {
            action();
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = ui;
        }
    }

    static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }
}
