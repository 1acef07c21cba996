/*
 * ScriptableObject mapping prefab names to FoodTypeData. Clone copies the array, but the entry
 * objects stay shared with the source.
 */
using System;
using UnityEngine;

public class FoodTypeMap : ScriptableObject {
    public FoodTypeEntry[] foodTypeEntries;

    public void Clone (FoodTypeMap cloneFrom) {
        foodTypeEntries = (FoodTypeEntry[]) cloneFrom.foodTypeEntries.Clone ();

    }
}

[Serializable]
public class FoodTypeEntry {
    public string prefabName;
    public FoodTypeData foodData;
}
