/*
 * Tells the parent's UpgradeMenu each time this object is enabled again, skipping the first
 * OnEnable.
 */
using UnityEngine;

public class OnEnableChecker : MonoBehaviour
{
    private UpgradeMenu upgradeMenu;
    private bool firstTime = true;
    private void Awake()
    {
        upgradeMenu = transform.parent.GetComponent<UpgradeMenu>();
    }
    private void OnEnable()
    {
        if (!firstTime)
        {
            upgradeMenu.OnEnableFromChild();
        }
        firstTime = false;
    }
}
