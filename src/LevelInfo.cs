/*
 * Serializable level data: customers with creation times and ordered item lists, plus a goal price
 * and star ratios. Each copy constructor calls the next one down, so cloning a LevelInfo yields
 * fresh customer, item and food-type lists. The FoodTypeData values themselves are assigned as
 * they are.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class LevelInfo {
    [Space (2)]
    public List<CustomerData> CustomerDatas;
    public int goalPrice;
    public float secondStarRatio;
    public float thirdStarRatio;
    public LevelInfo () {
        CustomerDatas = null;
        goalPrice = 0;
        // Star targets are goalPrice times these ratios, for example goal 200 gives 260 and 320.
        // The defaults equal 1 + r and 1 + 2r with r 0.3.
        secondStarRatio = 1.3f;
        thirdStarRatio = 1.6f;
    }

    public LevelInfo (LevelInfo cloneFrom) {
        // The source lists must not be null, which is what the default constructors leave them.
        CustomerDatas = new List<CustomerData> (cloneFrom.CustomerDatas.Count);
        for (int i = 0; i < cloneFrom.CustomerDatas.Count; i++) {
            CustomerDatas.Add (new CustomerData (cloneFrom.CustomerDatas[i]));
        }
        goalPrice = cloneFrom.goalPrice;
        secondStarRatio = cloneFrom.secondStarRatio;
        thirdStarRatio = cloneFrom.thirdStarRatio;
    }
}

[System.Serializable]
public class CustomerData {
    [Space (1)]
    public float CustomerCreationTime;
    [Space (3)]
    public List<ItemData> AcceptedItems;

    public CustomerData () {
        AcceptedItems = null;
        CustomerCreationTime = 0f;
    }

    public CustomerData (CustomerData cloneFrom) {
        AcceptedItems = new List<ItemData> (cloneFrom.AcceptedItems.Count);
        for (int i = 0; i < cloneFrom.AcceptedItems.Count; i++) {
            AcceptedItems.Add (new ItemData (cloneFrom.AcceptedItems[i]));
        }
        CustomerCreationTime = cloneFrom.CustomerCreationTime;
    }
}

[System.Serializable]
public class ItemData {
    /// <summary>
    /// DataChecker reads element 0 as a plate, garbage or single item, and element 1 as the food
    /// that goes with a plate.
    /// </summary>
    public List<FoodTypeData> NewItemTypesEnum;

    public ItemData () {
        NewItemTypesEnum = null;
    }

    public ItemData (ItemData cloneFrom) {
        NewItemTypesEnum = new List<FoodTypeData> ();
        NewItemTypesEnum.AddRange (cloneFrom.NewItemTypesEnum);
        for (int i = 0; i < cloneFrom.NewItemTypesEnum.Count; i++) {
            NewItemTypesEnum[i] = cloneFrom.NewItemTypesEnum[i];
        }
    }
}
