/// <summary>
/// Lazily created singleton that gives an experience multiplier per map, read at mapID - 1. The
/// array holds the single value 1, and an ID outside the array throws IndexOutOfRangeException.
/// </summary>
public class MapExperienceModifier
{
    private static MapExperienceModifier instance;

    public static MapExperienceModifier Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MapExperienceModifier();
            }
            return instance;
        }
    }

    // Index mapID - 1.
    private readonly float[] modifiers = new float[CommonDataManager.TOTAL_MAP_COUNT] { 1f };

    public float GetModifierByMapID(int mapID)
    {
        return modifiers[mapID - 1];
    }
}
