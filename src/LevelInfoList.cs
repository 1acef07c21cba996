using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The levels of one map in play order; index 0 is level 1.
/// </summary>
[Serializable]
public class LevelInfoList : ScriptableObject
{
    public List<LevelInfo> LevelList;
}
