using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One place on a plate; an item placed there becomes a child of this object.
/// </summary>
public class LocationHolder : MonoBehaviour
{
    public List<FoodTypeData> acceptedTypeDatas = new List<FoodTypeData>();
    public List<FoodTypeData> acceptedTypeDatasAfterPreparation = new List<FoodTypeData>();
    /// <summary>
    /// Index into SpriteChangableItem.onPlateSprites for an item placed here; -1 keeps its own sprite.
    /// </summary>
    public int onPlateSpriteIndex = -1;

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

    public bool IsEmpty()
    {
        return GetComponentsInChildren<DragAndDropItem>().Length <= 0;
    }
}
