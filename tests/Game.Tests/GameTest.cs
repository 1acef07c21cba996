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
