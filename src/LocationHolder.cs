using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One place on a plate. An item placed there becomes a child of this object. Some places are
/// filled before the plate is cooked, others only after it (toppings on a baked dish).
/// </summary>
public class LocationHolder : MonoBehaviour
{
    /// <summary>
    /// Food types this place takes before the plate is prepared.
    /// </summary>
    public List<FoodTypeData> acceptedTypeDatas = new List<FoodTypeData>();
    /// <summary>
    /// Food types this place takes once the plate is prepared.
    /// </summary>
    public List<FoodTypeData> acceptedTypeDatasAfterPreparation = new List<FoodTypeData>();
    /// <summary>
    /// Index of the on-plate sprite an item shows here (SpriteChangableItem.onPlateSprites); -1
    /// keeps the item's own sprite.
    /// </summary>
    public int onPlateSpriteIndex = -1;

    /// <summary>
    /// Every food type the place takes, before and after preparation.
    /// </summary>
    public IEnumerable<FoodTypeData> GetAllAcceptedTypeDatas()
    {
        foreach (FoodTypeData foodType in acceptedTypeDatas)
        {
            yield return foodType;
        }
        foreach (FoodTypeData foodType in acceptedTypeDatasAfterPreparation)
        {
            yield return foodType;
        }
    }

    /// <summary>
    /// True while no item is placed here.
    /// </summary>
    public bool IsEmpty()
    {
        return GetComponentsInChildren<DragAndDropItem>().Length <= 0;
    }
}
