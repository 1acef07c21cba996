using UnityEngine;

public interface IUpgradable
{
    void Upgrade();

    Sprite GetSprite();

    /// <summary>
    /// Name that upgrade keys are matched against with Contains.
    /// </summary>
    string GetPrefabName();

    bool NoMultiplierForUpgradeMenu();
}
