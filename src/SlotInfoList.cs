/*
 * Asset holding a map's SlotInfo entries, loaded as a ScriptableObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SlotInfoList : ScriptableObject
{
    public List<SlotInfo> SlotInfos;
}
