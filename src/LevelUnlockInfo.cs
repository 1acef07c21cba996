using System;

/// <summary>
/// Saved per map: the best star count (0 to 3) of each level, and the plays since the last star
/// improvement.
/// </summary>
[Serializable]
public class LevelUnlockInfo
{
    public int[] LevelStars;
    public int[] PlayCountForStar;

    public LevelUnlockInfo() : this(40)
    {
    }

    public LevelUnlockInfo(int levelCount)
    {
        LevelStars = new int[levelCount];
        PlayCountForStar = new int[levelCount];
    }
}
