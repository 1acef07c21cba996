/// <summary>
/// Garbage is 0, so a default FoodTypeData is Garbage/_0, the burnt or "none" marker.
/// </summary>
public enum FoodType_Part1
{
    Garbage = 0,
    Food,
    Plate,
    Drink,
    Ingredient,
    ReadyToServe,
    SideFood,
    BurnablePlate
}
