using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level's button can be tapped once every level before it has a star.
/// </summary>
public class LevelMenu : MenuScreen
{
    public Button[] levelButtons;

    public override void OnShow()
    {
        base.OnShow();
        DataManager dataManager = GamePlayController.Instance.DataManager;
        int[] levelStars = dataManager.LevelUnlockInfo.LevelStars;
        for (int i = 0; i < levelButtons.Length; i++)
        {
            levelButtons[i].interactable = i <= dataManager.GetLastUnlockedLevelId();
            Transform starGroup = levelButtons[i].transform.Find("StarGroup");
            for (int star = 0; star < starGroup.childCount; star++)
            {
                starGroup.GetChild(star).Find("StarActive").gameObject.SetActive(star < levelStars[i]);
            }
        }
    }
}
