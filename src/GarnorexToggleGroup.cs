using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the content of the upgrade list and keeps exactly one button highlighted: the selected
/// one is white, every other grey.
/// </summary>
public class GarnorexToggleGroup : MonoBehaviour
{
    private UpgradeObject[] toggleObjects;

    public void InitializeTheToggleGroup(UpgradeObject[] upgradeObjects)
    {
        toggleObjects = upgradeObjects;
    }

    /// <summary>
    /// index is the position in the array given to InitializeTheToggleGroup.
    /// </summary>
    public void ChangeToggleSetting(int index)
    {
        for (int i = 0; i < toggleObjects.Length; i++)
        {
            toggleObjects[i].GetComponent<Image>().color = i == index ? Color.white : new Color(0.7f, 0.7f, 0.7f, 1f);
        }
    }
}
