/*
 * ScriptableObject asset holding a serialized list of LevelInfo entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelInfoList : ScriptableObject
{
    public List<LevelInfo> LevelList;
}
