/*
 * Drives the program through its menus to test sign-in, the choice between local and cloud
 * progress, the timed upload, sign-out and the remote-config flag that hides sign-in. Each
 * "device" is a save folder beside DataDir, picked through GAME_DATA_DIR before a restart, while
 * the cloud folder set by GameTest stays the same, so a second device sees what the first one
 * uploaded. SignIn opens the settings and taps the sign-in button, and Choose picks a side of the
 * RemoteDiff screen and confirms; each waits one second for the screen to change. CloudSummary and
 * Texts both read values in the order level, experience points, coins, diamonds, so their arrays
 * compare position by position.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Settings popup, Facebook/Firebase sign-in, the local-or-cloud choice between two devices (two save folders
/// sharing one cloud folder), the timed upload, sign-out and the remote config's cloud-save flag, driven through
/// the main menu as the program joins it.
/// </summary>
public class CloudSaveTests : GameTest
{
    const string Window = "Canvas/MenuSystem/SettingsPopupMenu/Window/";
    const string Diff = "Canvas/MenuSystem/RemoteDiff/";

    /// <summary>
    /// Clears the variables only this class sets, so a later test reads neither the altered remote
    /// config nor the second user. The base then deletes the temporary root, which also holds any
    /// data2 folder, because Device creates it beside DataDir.
    /// </summary>
    public override void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_REMOTE_CONFIG", null);
        Environment.SetEnvironmentVariable("GAME_FB_USER", null);
        base.Dispose();
    }

    // ---- Two devices ----

    [Fact]
    public void ProgressOfTheFirstDeviceReachesTheSecondThroughRemote()
    {
        Device("data");
        SaveManager.AddCoins(1200);
        SaveManager.AddDiamonds(7);
        SaveManager.SetExperienceLevel(4);
        SignIn();
        // The cloud was empty: no choice is asked, the local progress is uploaded.
        Assert.Equal("MapsMenu", GameHost.CurrentScreen().name);
        Assert.True(SaveManager.HasSignedIn());
        // {4, 0, 1200, 7}: level 4, no experience points, 1200 coins and 7 diamonds, the values
        // set just above.
        Assert.Equal(new[] { 4, 0, 1200, 7 }, CloudSummary());

        // A new save folder with the same cloud folder: its fresh progress (level 1) differs from
        // the cloud copy, so sign-in stops on RemoteDiff instead of the map screen.
        Device("data2");
        SignIn();
        Assert.Equal("RemoteDiff", GameHost.CurrentScreen().name);
        Assert.Equal(new[] { "1", "0", "0", "0" }, Texts("Local"));
        Assert.Equal(new[] { "4", "0", "1200", "7" }, Texts("Remote"));
        Choose("Remote/RemoteButton");

        Assert.Equal("MapsMenu", GameHost.CurrentScreen().name);
        Assert.Equal(1200, SaveManager.GetCoinCount());
        Assert.Equal(7, SaveManager.GetDiamondCount());
        Assert.Equal(4, SaveManager.GetExperienceLevel());
        Assert.True(SaveManager.HasSignedIn());
        // The top bar shows coins with a thousands separator, so 1200 appears as "1,200".
        Assert.Equal("1,200", GameHost.Find("Canvas/TopMenu/ButtonHolder/CoinContainerButton/CoinText").GetComponent<Text>().text);
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void LocalOnTheSecondDeviceKeepsItsProgressAndUploadsIt()
    {
        Device("data");
        SaveManager.AddCoins(1200);
        SignIn();

        Device("data2");
        SaveManager.AddCoins(300);
        SignIn();
        // Choosing Local overwrites the cloud with this device's 300 coins, replacing the 1200
        // from the first device.
        Choose("Local/LocalButton");

        Assert.Equal(300, SaveManager.GetCoinCount());
        Assert.True(SaveManager.HasSignedIn());
        Assert.Equal(new[] { 1, 0, 300, 0 }, CloudSummary());
        string deviceId = null;
        // The assertion reads deviceId right after this call, so the callback is expected to have
        // run by then.
        SaveManager.GetStorageService().RetrieveDeviceID(id => deviceId = id);
        Assert.Equal(SaveManager.GetDeviceID(), deviceId);
        Assert.Empty(PlayerLoop.Errors);
    }

    // ---- Timed upload ----

    [Fact]
    public void SignedInProgressUploadsEveryTenMinutesAlsoAcrossARestart()
    {
        Device("data");
        SignIn();
        SaveManager.AddCoins(50);

        // 330 s is short of the ten minutes, so the cloud still holds 0 coins.
        GameHost.Wait(330);
        Assert.Equal(0, CloudSummary()[2]);

        // The elapsed time (saved each minute) carries over: 300 s before plus 310 s now pass ten minutes.
        GameHost.Start();
        // Only the whole minutes were saved, so 300 s carry over; 300 + 280 = 580 s, still short
        // of 600.
        GameHost.Wait(280);
        Assert.Equal(0, CloudSummary()[2]);
        // 580 + 30 = 610 s passes 600 s, and the 50 coins are uploaded.
        GameHost.Wait(30);
        Assert.Equal(50, CloudSummary()[2]);
        Assert.Empty(PlayerLoop.Errors);
    }

    // ---- Sign-out and volumes ----

    [Fact]
    public void SignOutRemovesProgressAndKeepsTheVolumes()
    {
        Device("data");
        SaveManager.AddCoins(1200);
        SignIn();
        OpenSettings();

        // Each slider change is saved.
        float firstMusic = SaveManager.GetMusicVolume();
        // Swiping 100 units left along the slider lowers the music value, since the slider maps
        // the pointer's x between its left and right corners.
        GameHost.Swipe(Window + "MusicSlider", -100f, 0f);
        GameHost.Tap(Window + "EffectSlider");
        float music = SaveManager.GetMusicVolume(), effect = SaveManager.GetAudioEffectVolume();
        Assert.NotEqual(firstMusic, music);

        // The sign-out button only opens a confirm screen; progress stays until ConfirmButton is
        // tapped.
        GameHost.Tap(Window + "RightPanel/FacebookSignOutButton");
        Assert.Equal(1200, SaveManager.GetCoinCount());
        GameHost.Tap("Canvas/MenuSystem/SettingsPopupMenu/SignoutConfirmScreen/ConfirmButton");
        GameHost.Wait(1);

        Assert.False(SaveManager.HasSignedIn());
        Assert.False(GarnorexFirebaseAuthentication.GetInstance().HasUserInfo());
        Assert.Equal(0, SaveManager.GetCoinCount());
        Assert.Equal(1, SaveManager.GetExperienceLevel());

        // A restart shows that the volumes came back from the save folder rather than from memory.
        GameHost.Start();
        Assert.Equal(effect, SaveManager.GetAudioEffectVolume());
        OpenSettings();
        Assert.Equal(music, GameHost.Find(Window + "MusicSlider").GetComponent<Slider>().value);
        Assert.True(GameHost.Find(Window + "RightPanel/FacebookSignInButton").activeInHierarchy);

        // Signing in again offers the cloud copy of this device's progress back.
        GameHost.Tap(Window + "RightPanel/FacebookSignInButton");
        GameHost.Wait(1);
        Assert.Equal("RemoteDiff", GameHost.CurrentScreen().name);
        Choose("Remote/RemoteButton");
        Assert.Equal(1200, SaveManager.GetCoinCount());

        // Another account signed in after a sign-out has an empty cloud of its own: nothing is asked.
        OpenSettings();
        GameHost.Tap(Window + "RightPanel/FacebookSignOutButton");
        GameHost.Tap("Canvas/MenuSystem/SettingsPopupMenu/SignoutConfirmScreen/ConfirmButton");
        GameHost.Wait(1);
        // A different user name gives a different account, whose cloud is still empty.
        Environment.SetEnvironmentVariable("GAME_FB_USER", "second");
        SignIn();
        Assert.Equal("MapsMenu", GameHost.CurrentScreen().name);
        Assert.Equal(new[] { 1, 0, 0, 0 }, CloudSummary());
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void CopyButtonPutsTheShownUserIdOnTheClipboard()
    {
        Device("data");
        SignIn();
        OpenSettings();

        string shown = TextAt(Window + "RightPanel/SupportPanel/UserIDText");
        Assert.Equal(GarnorexFirebaseAuthentication.GetInstance().GetUserInfo().UserId, shown);
        // The copy button prints "Copied: " and the ID, which Capture collects from standard
        // output.
        Assert.Contains("Copied: " + shown, Capture(() => GameHost.Tap(Window + "RightPanel/SupportPanel/CopyButton")));
        Assert.Equal(shown, GUIUtility.systemCopyBuffer);
        Assert.Empty(PlayerLoop.Errors);
    }

    // ---- Remote config ----

    [Fact]
    public void CloudSaveFlagOffHidesTheSignInPanel()
    {
        // Copies the shipped remote config with the cloud-save flag set to "false". Replace needs
        // the exact text, spacing included; if it does not match, the flag stays on and the
        // RightPanel check fails.
        string config = Path.Combine(DataDir, "remote_config.json");
        File.WriteAllText(config, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "RemoteConfig.json"))
            .Replace("\"general_cloudsave_enabled\": \"true\"", "\"general_cloudsave_enabled\": \"false\""));
        Environment.SetEnvironmentVariable("GAME_REMOTE_CONFIG", config);

        Device("data");
        OpenSettings();

        Assert.Equal("SettingsPopupMenu", GameHost.CurrentScreen().name);
        Assert.True(GameHost.Find(Window + "MusicSlider").activeInHierarchy);
        Assert.False(GameHost.Find(Window + "RightPanel").activeInHierarchy);
        Assert.Empty(PlayerLoop.Errors);
    }

    // ---- Helpers ----

    /// <summary>Starts the program on the device whose save folder is the named sibling of DataDir.</summary>
    void Device(string folder)
    {
        // "data" gives DataDir itself; any other name makes a sibling folder inside the same
        // temporary root.
        string dir = Path.Combine(Path.GetDirectoryName(DataDir), folder);
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        GameHost.Start();
    }

    /// <summary>
    /// Taps the map screen's settings button, so the main menu must be showing.
    /// </summary>
    static void OpenSettings()
    {
        GameHost.Tap("Canvas/MenuSystem/MapsMenu/SettingsButton");
        GameHost.Wait(1);
    }

    static void SignIn()
    {
        OpenSettings();
        GameHost.Tap(Window + "RightPanel/FacebookSignInButton");
        GameHost.Wait(1);
    }

    /// <summary>Picks a side of the RemoteDiff screen and confirms; the main menu reloads.</summary>
    static void Choose(string button)
    {
        GameHost.Tap(Diff + button);
        GameHost.Tap(Diff + "ConfirmWindow/ConfirmButton");
        GameHost.Wait(1);
    }

    static string[] Texts(string side)
    {
        return Array.ConvertAll(new[] { "ExpLevel", "ExpPoint", "Coin", "Diamond" },
            name => GameHost.Find(Diff + side + "/" + name).GetComponent<Text>().text);
    }

    static int[] CloudSummary()
    {
        // Stays null if the storage service never calls back.
        int[] summary = null;
        SaveManager.GetStorageService().RetrieveSummary(s => summary = s);
        return summary;
    }
}
