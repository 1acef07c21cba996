/*
 * Registers itself with the game controller's upgradable list on Start and exposes a slot's
 * upgrade hooks. Upgrade hands off to the target slot's ArrangeMachineActivations, and the prefab
 * name is the slot type's name. The sprite is cached at Start from a child UpgradableImage or,
 * failing that, from the slot's own sprite.
 */
using UnityEngine;

public class OnlyForSlotUpgrade : MonoBehaviour, IUpgradable
{
    public SlotUpgrader targetSlotParent;

    protected Sprite spriteOfTheCell;
    public bool noMultiplerInUpgradeMenu;
    protected virtual void Start()
    {
        GamePlayController.Instance.Upgradables.Add(this);

        UpgradableImage itm = GetComponentInChildren<UpgradableImage>();
        if (itm != null)
        {
            spriteOfTheCell = itm.Image.sprite;
        }
        else if (targetSlotParent.slotSprite != null)
        {
            spriteOfTheCell = targetSlotParent.slotSprite;
        }
    }

    public virtual void Upgrade()
    {
        targetSlotParent.ArrangeMachineActivations();
    }

    /// <summary>
    /// Returns null until Start has cached a sprite, or when neither source had one.
    /// </summary>
    public virtual Sprite GetSprite()
    {
        if (spriteOfTheCell != null)
        {
            return spriteOfTheCell;
        }
        else
        {
            return null;
        }
    }

    public virtual string GetPrefabName()
    {
        return targetSlotParent.slotType.ToString();
    }

    public bool NoMultiplierForUpgradeMenu()
    {
        return noMultiplerInUpgradeMenu;
    }
}
