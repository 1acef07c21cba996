/// <summary>
/// Variant index of a food within its FoodType_Part1, e.g. Food/_1 is the second main food.
/// </summary>
public enum FoodType_Part2
{
    _0 = 0,
    _1,
    _2,
    _3,
    _4,
    _5,
    _6,
    _7
}
