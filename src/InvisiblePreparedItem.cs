using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is created for prepared items which have the exact same sprite for the item(if it already on the serving place) and it's ingredient(which is used for serving only once.)  
/// </summary>
public class InvisiblePreparedItem : PreparedItem {

    protected override void OnEnable()
    {
        base.OnEnable();
        // Hidden until prepared, so the serving spot shows only one copy of the same sprite.
        GetComponent<Image>().color = Color.clear;
    }
    public override void SetItemAsPrepared()
    {
        base.SetItemAsPrepared();
        GetComponent<Image>().color = Color.white;
    }
}
