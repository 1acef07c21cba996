/*
 * ScriptableObject listing ItemInfo entries. Clone builds a new list that holds the same ItemInfo
 * objects as the source.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ItemInfoList : ScriptableObject {
    public List<ItemInfo> ItemInfos;

    public void Clone (ItemInfoList cloneFrom) {
        ItemInfos = new List<ItemInfo> ();
        ItemInfos.AddRange (cloneFrom.ItemInfos);
    }
}
