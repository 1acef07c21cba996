using UnityEngine;

/// <summary>
/// A station or machine that registers in GamePlayController.Upgradables (or LevelBasedUpgradables)
/// and changes when its upgrade value changes. It is matched by its prefab name.
/// </summary>
public interface IUpgradable
{
    /// <summary>
    /// Re-reads the upgrade values and applies them.
    /// </summary>
    void Upgrade();

    /// <summary>
    /// Picture shown for it in the upgrade menu; null when it has none.
    /// </summary>
    Sprite GetSprite();

    /// <summary>
    /// Name that upgrade keys are matched against with Contains.
    /// </summary>
    string GetPrefabName();

    /// <summary>
    /// True when the upgrade menu shows its picture without the level multiplier.
    /// </summary>
    bool NoMultiplierForUpgradeMenu();
}
