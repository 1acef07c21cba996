/*
 * Highlights one entry of an upgrade-object set. InitializeTheToggleGroup must run first.
 * ChangeToggleSetting then tints the chosen index white and every other entry grey.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarnorexToggleGroup : MonoBehaviour
{
    private UpgradeObject[] toggleObjects;

    public void InitializeTheToggleGroup(UpgradeObject[] upgradeObjects)
    {
        toggleObjects = upgradeObjects;
    }

    public void ChangeToggleSetting(int index)
    {
        for (int i = 0; i < toggleObjects.Length; i++)
        {
            // An index outside 0 to Length - 1 leaves every entry grey.
            toggleObjects[i].GetComponent<Image>().color = i == index ? Color.white : new Color(0.7f, 0.7f, 0.7f, 1f);
        }
    }
}
