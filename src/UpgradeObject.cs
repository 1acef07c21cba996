using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One button of the upgrade menu: either a food item (slotObject is None) or a kitchen station.
/// </summary>
[RequireComponent(typeof(Button))]
public class UpgradeObject : MonoBehaviour
{
    public SlotType slotObject;
    public FoodTypeData foodObject;

    /// <summary>
    /// The key of this object in UpgradeInfo.UpgradeValues: the food type for an item, the slot
    /// type for a station.
    /// </summary>
    public string GetUpgradeName()
    {
        if (slotObject == SlotType.None)
            return foodObject.ToString();
        else
            return slotObject.ToString();
    }

    /// <summary>
    /// A locked object's button cannot be selected.
    /// </summary>
    public void ChangeInteractable(bool condition)
    {
        GetComponent<Button>().interactable = condition;
    }
}
