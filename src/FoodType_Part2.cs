/// <summary>
/// Second half of a FoodTypeData; each name starts with an underscore, which FoodTypeData.Parse
/// splits on.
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
