using System;
using System.IO;
using UnityEngine;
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
}
