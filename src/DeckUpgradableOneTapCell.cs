/*
 * Shows a food deck whose picture follows its upgrade level: on Start and after each Upgrade it
 * loads a deck prefab for the current map and level from Resources and copies that prefab's Image
 * sprite onto the cell image.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeckUpgradableOneTapCell : OneTapCell
{
    protected override void Start()
    {
        base.Start();
        UpgradeImageOfTheDeck(true);
    }

    private void UpgradeImageOfTheDeck(bool onStart)
    {
        // The level is looked up by the food type's string form; a missing key or level 0 loads
        // nothing and keeps the current sprite. Example: mapID 3 and level 2 load Prefabs/Map03/
        // followed by the prefab name and "Deck 2".
        GamePlayController.Instance.DataManager.UpgradeInfo.UpgradeValues.TryGetValue(foodTypeID.ToString(),
            out int foodTypeIndex);
        GamePlayController.Instance.DataManager.FoodTypeMap.TryGetValue(foodTypeID, out string prefabName);
        GameObject tempGameObject = null;
        if (foodTypeIndex > 0)
            tempGameObject = Resources.Load(string.Format("Prefabs/Map{0:D2}/{1}Deck {2}",
                GamePlayController.Instance.mapID, prefabName, foodTypeIndex)) as GameObject;
        else
            Debug.Log("There is a problem with prefabName in UpgradeInfo");

        if (imageOfTheCell != null && tempGameObject != null)
        {
            imageOfTheCell.sprite = tempGameObject.GetComponent<Image>().sprite;
            // The star particle plays only after an upgrade, not on Start.
            if (!onStart)
                GamePlayController.Instance.MenuManager.ParticleManager.CreateInGameAnimation(
                    ParticleManager.Instance.StarShineParticle, imageOfTheCell.transform.position);
        }
    }

    public override void Upgrade()
    {
        base.Upgrade();
        UpgradeImageOfTheDeck(false);
    }

    public override Sprite GetSprite()
    {
        // A sprite set on the target slot parent takes priority over the cell image.
        if (targetSlotParent.slotSprite != null)
        {
            return targetSlotParent.slotSprite;
        }
        else if (imageOfTheCell != null)
        {
            return imageOfTheCell.sprite;
        }

        return null;
    }

    public override string GetPrefabName()
    {
        return base.GetPrefabName() + " & " + foodTypeID;
    }
}
