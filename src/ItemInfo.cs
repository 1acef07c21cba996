/*
 * Serializable data for one item: its food type, flags and four int lists, of which DataChecker
 * reads FirstDetail per upgrade level. The copy constructor copies the food type and the four
 * lists into new lists, and isNonUgradable and upgradeTogetherList are left at their defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ItemInfo {
    public bool isNonUgradable;
    public FoodTypeData ItemFoodType;
    public List<FoodTypeData> upgradeTogetherList;
    public List<int> FirstDetail; // CookingTime
    public List<int> SecondDetail; //Selling Price
    public List<int> PriceInCoins; //Price in coins
    public List<int> PriceInDiamonds; //Price in diamonds

    public ItemInfo () {
        ItemFoodType.foodTypePart1 = FoodType_Part1.Garbage;
        FirstDetail = null;
        SecondDetail = null;
        PriceInCoins = null;
        PriceInDiamonds = null;
    }

    public ItemInfo (ItemInfo cloneFrom) {
        ItemFoodType = cloneFrom.ItemFoodType;
        // new List<int> throws on a null source, so every list of the source must be set, unlike
        // after the default constructor.
        FirstDetail = new List<int> (cloneFrom.FirstDetail);
        SecondDetail = new List<int> (cloneFrom.SecondDetail);
        PriceInCoins = new List<int> (cloneFrom.PriceInCoins);
        PriceInDiamonds = new List<int> (cloneFrom.PriceInDiamonds);
    }
}
