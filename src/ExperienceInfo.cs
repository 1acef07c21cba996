/*
 * ScriptableObject holding a list of ints, and Clone copies it into a new list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ExperienceInfo : ScriptableObject {
    public List<int> LevelExperienceInfo;

    public void Clone (ExperienceInfo cloneFrom) {
        LevelExperienceInfo = new List<int> (cloneFrom.LevelExperienceInfo);
    }
}
