using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the content of the upgrade list and keeps exactly one button highlighted: the selected
/// one gets selectedColor, every other normalColor.
/// </summary>
public class GarnorexToggleGroup : MonoBehaviour
{
    public Color selectedColor = Color.white;
    public Color normalColor = new Color(0.7f, 0.7f, 0.7f, 1f);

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
            toggleObjects[i].GetComponent<Image>().color = i == index ? selectedColor : normalColor;
        }
    }
}
