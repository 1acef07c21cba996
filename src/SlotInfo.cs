using System;
using System.Collections.Generic;

[Serializable]
public class SlotInfo
{
    public SlotType SlotType;
    /// <summary>
    /// Prefabs are "Prefabs/MapNN/&lt;prefabName&gt; &lt;level&gt;", so it must have no space.
    /// </summary>
    public string prefabName;
    /// <summary>
    /// 1-based level number from which the slot can be upgraded.
    /// </summary>
    public int itemValue;
    public List<int> FirstDetail; // Portion (active slot count), tap count for the tap board
    public List<int> SecondDetail; // Preparation time in seconds
    public List<int> PriceInCoins; // Price in coins
    public List<int> PriceInDiamonds; // Price in diamonds
}
