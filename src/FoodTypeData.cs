using System;

/// <summary>
/// The default value is Garbage/_0. ToString gives e.g. "Food_0", the food's key in the upgrade
/// values, the prefab pool and the achievement keys.
/// </summary>
[Serializable]
public struct FoodTypeData : IEquatable<FoodTypeData>
{
    public FoodType_Part1 foodTypePart1;
    public FoodType_Part2 foodTypePart2;

    public static FoodTypeData Create(FoodType_Part1 part1, FoodType_Part2 part2)
    {
        FoodTypeData foodTypeData;
        foodTypeData.foodTypePart1 = part1;
        foodTypeData.foodTypePart2 = part2;
        return foodTypeData;
    }

    /// <summary>
    /// A text that is not a food, such as the slot name "Cooker_0", gives fallbackPart1/_0.
    /// </summary>
    public static FoodTypeData Parse(string s, FoodType_Part1 fallbackPart1)
    {
        // Part2 names start with the underscore and Part1 names have none, so the first
        // underscore splits the two.
        int splitIndex = s.IndexOf('_');
        FoodType_Part1 part1;
        FoodType_Part2 part2;
        if (splitIndex > 0 && Enum.TryParse(s.Substring(0, splitIndex), out part1) && Enum.TryParse(s.Substring(splitIndex), out part2))
        {
            return Create(part1, part2);
        }
        return Create(fallbackPart1, FoodType_Part2._0);
    }

    public static bool operator ==(FoodTypeData a, FoodTypeData b)
    {
        return a.foodTypePart1 == b.foodTypePart1 && a.foodTypePart2 == b.foodTypePart2;
    }

    public static bool operator !=(FoodTypeData a, FoodTypeData b)
    {
        return !(a == b);
    }

    public bool Equals(FoodTypeData other)
    {
        return this == other;
    }

    public override bool Equals(object obj)
    {
        return obj is FoodTypeData && this == (FoodTypeData)obj;
    }

    public override int GetHashCode()
    {
        return ((int)foodTypePart1 << 8) | (int)foodTypePart2;
    }

    public override string ToString()
    {
        return foodTypePart1.ToString() + foodTypePart2.ToString();
    }
}
