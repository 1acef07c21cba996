/*
 * Gives a one-tap cell a picture that follows its slot's upgrade level. At Start and after each
 * Upgrade the level is looked up by slot type, the slot type is mapped to a prefab name, and
 * "Prefabs/MapNN/<name> <level>" is loaded from Resources so its Image sprite can be copied onto
 * the cell. The star particle plays only on upgrades, not on first setup.
 */
using UnityEngine;

public class SlotUpgradableOneTapCell : OneTapCell
{
    protected override void Start()
    {
        base.Start();

        UpgradeImageOfTheSlot(onStart: true);
    }

    private void UpgradeImageOfTheSlot(bool onStart)
    {
        // Get the upgrade value of the slot type
        GamePlayController.Instance.DataManager.UpgradeInfo.UpgradeValues.TryGetValue(slotType.ToString(), out int slotUpgradeValue);

        // Get the name of the corresponding prefab from the SlotTypeMap
        GamePlayController.Instance.DataManager.SlotTypeMap.TryGetValue(slotType, out string prefabName);

        GameObject referencedSlotMachineUpgradableObject = null;

        // Set the upgrade image of the slotMachine
        if (slotUpgradeValue > 0)
        {
            // mapID 3, prefab name X and level 2 give the path "Prefabs/Map03/X 2".
            referencedSlotMachineUpgradableObject = Resources.Load($"Prefabs/Map{GamePlayController.Instance.mapID:D2}/{prefabName} {slotUpgradeValue}") as GameObject;
        }
        else
        {
            Debug.Log("There is a problem with prefabName in UpgradeInfo");
        }

        if (imageOfTheCell == null)
        {
            Debug.LogError("Image of the cell is missing: " + gameObject.name);
        }
        else if (referencedSlotMachineUpgradableObject == null)
        {
            Debug.LogError("Image prefab is missing: " + $"Prefabs/Map{GamePlayController.Instance.mapID:D2}/{prefabName} {slotUpgradeValue} and SlotType: {targetSlotParent.slotType}");
        }
        else
        {
            imageOfTheCell.sprite = referencedSlotMachineUpgradableObject.GetComponent<UnityEngine.UI.Image>().sprite;

            // onStart is false only when Upgrade calls this method.
            if (onStart == false)
            {
                GamePlayController.Instance.MenuManager.ParticleManager.CreateInGameAnimation(ParticleManager.Instance.StarShineParticle, imageOfTheCell.transform.position);
            }
        }
    }
    /// <summary>
    ///     ^ Will be called after :-> foreach (IUpgradable upgradable in GamePlayController.Instance.Upgradables) upgradable.Upgrade();  
    /// </summary>
    public override void Upgrade()
    {
        base.Upgrade();

        UpgradeImageOfTheSlot(onStart: false);
    }
}
