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

    public string GetUpgradeName()
    {
        if (slotObject == SlotType.None)
            return foodObject.ToString();
        else
            return slotObject.ToString();
    }

    public void ChangeInteractable(bool condition)
    {
        GetComponent<Button>().interactable = condition;
    }
}
