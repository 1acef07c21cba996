using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh program with its own empty save folder (GAME_DATA_DIR) and cloud
/// folder (GAME_CLOUD_DIR), both deleted afterwards.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected const string Menus = "Level/UI/MenuSystem/";
    protected const string Kitchen = "Level/GamePlay/Kitchen/";
    protected const string Plate = Kitchen + "PlateStation/PlateCounter/Slot4/Place/Plate 1(Clone)";
    protected const string Meatball = Kitchen + "MeatballStation/Grill/Slot4/Place/Meatball 1(Clone)";
    protected const string Ayran = Kitchen + "AyranStation/DrinkCounter/Slot4/Place/Ayran 1(Clone)";
    protected const string SecondAyran = Kitchen + "AyranStation/DrinkCounter/Slot3/Place/Ayran 1(Clone)";
    protected const string Pide = Kitchen + "PideStation/PidePlaces/Slot3/Place/Pide 1(Clone)";

    protected readonly string DataDir;
    protected readonly string CloudDir;

    protected GameTest()
    {
        string root = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        DataDir = Path.Combine(root, "data");
        CloudDir = Path.Combine(root, "cloud");
        Directory.CreateDirectory(DataDir);
        Directory.CreateDirectory(CloudDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Environment.SetEnvironmentVariable("GAME_CLOUD_DIR", CloudDir);
        PlayerLoop.Reset();
    }

    public virtual void Dispose()
    {
        PlayerLoop.Reset();
        Directory.Delete(Path.GetDirectoryName(DataDir), true);
    }

    protected static void SaveStars(params int[] firstLevels)
    {
        int[] stars = new int[Map01Scene.LevelCount];
        firstLevels.CopyTo(stars, 0);
        SaveManager.SaveLevelUnlockInfo("Map01", new LevelUnlockInfo(Map01Scene.LevelCount) { LevelStars = stars });
    }

    /// <summary>Saves the stars of the first levels, starts the program in Map01 and the level there (a level without
    /// stars runs its tutorial), with a fixed seed for the customers.</summary>
    protected static void StartLevel(int level, params int[] stars)
    {
        SaveStars(stars);
        GameHost.Start("Map01");
        GameHost.Wait(1f);
        GameHost.Tap(Menus + "MainMenu(LevelMenu)/Level" + level);
        UnityEngine.Random.InitState(5);
        GameHost.Wait(1f);
    }

    protected static void TapStations(params string[] stations)
    {
        foreach (string station in stations) GameHost.Tap(Kitchen + station);
    }

    protected static TipCell TipOf(string customer)
    {
        CustomerCell cell = GameHost.Find(customer + "/Cell").GetComponent<CustomerCell>();
        return GameHost.Find("Level/GamePlay").GetComponentsInChildren<TipCell>().Single(t => t.LinkedCustomerCell == cell);
    }

    protected static string TextAt(string path)
    {
        return GameHost.Find(path).GetComponent<Text>().text;
    }

    /// <summary>The Map01 customer whose shown order holds an item of that name, or null.</summary>
    protected static string CustomerWith(string itemName)
    {
        for (int i = 1; i <= 3; i++)
        {
            string path = "Level/GamePlay/Customers/Customer" + i;
            GameObject dropArea = GameHost.Find(path + "/OrderBox/DropArea");
            if (dropArea != null && dropArea.activeInHierarchy && dropArea.transform.Cast<Transform>()
                    .Any(t => t.gameObject.activeSelf && t.name.StartsWith(itemName)))
                return path;
        }
        return null;
    }

    /// <summary>What the action prints to standard output.</summary>
    protected static string Capture(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return writer.ToString();
    }
}
