/*
 * One achievement row. It shows the reward amounts and message from the definition entry, plus a
 * claim button whose look and state follow the progress entry. Clicking claims through the
 * manager, saves, pays each currency and removes the row.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class AchievementRowUI : MonoBehaviour
{
    public Text descriptionText;
    public Button claimButton;
    public GameObject coinArea;
    public GameObject diamondArea;
    public Text coinText;
    public Text diamondText;

    [Header("Button Container")]
    public Image buttonContainer;

    /// <summary>
    /// White at full alpha and at about 40% alpha, used to dim the button container until the
    /// achievement can be claimed.
    /// </summary>
    private Color32 fullOp = new Color32(255, 255, 255, 255);
    private Color32 halfOp = new Color32(255, 255, 255, 100);

    public void SetAchievement(Achievement achievement, AchievementManager achievementManager)
    {
        SetInfo(achievement, achievementManager);
        SetButton(achievement, achievementManager);
    }

    void SetInfo(Achievement achievement, AchievementManager achievementManager)
    {
        // The passed achievement may be a progress copy without rewards, so the rewards and
        // message come from the definition with the same id.
        var rewards = achievementManager.defaultAchievementList.GetAchievementByID(achievement.id).GetRewards();    
        coinArea.SetActive(rewards.ContainsKey(MoneyType.Coin));
        diamondArea.SetActive(rewards.ContainsKey(MoneyType.Diamond));
        
        coinText.text = rewards.ContainsKey(MoneyType.Coin) ? Convert.ToString(rewards[MoneyType.Coin]) : string.Empty;
        diamondText.text = rewards.ContainsKey(MoneyType.Diamond) ? Convert.ToString(rewards[MoneyType.Diamond]) : string.Empty;
       
        descriptionText.text = achievementManager.defaultAchievementList.GetAchievementByID(achievement.id).GetMessage();
    }

    void SetButton(Achievement achievement, AchievementManager achievementManager)
    {   
        buttonContainer.color = (achievement.status == Achievement.Status.ACCOMPLISHED) ? fullOp : halfOp;
        // The button has Active and InActive children, and exactly one is shown depending on
        // whether the achievement is ACCOMPLISHED.
        claimButton.transform.Find("Active").gameObject.SetActive(Achievement.Status.ACCOMPLISHED == achievement.status);
        claimButton.transform.Find("InActive").gameObject.SetActive(!(Achievement.Status.ACCOMPLISHED == achievement.status));
        // The progress text is capped at the target, so current 12 with required 10 shows "10/10".
        claimButton.transform.Find("InActive").Find("Text").GetComponent<Text>().text  = string.Format("{0}/{1}",Mathf.Min(achievement.currentValue, achievement.requiredValue), achievement.requiredValue);
        // The fill is the progress ratio clamped to 0..1, so 3 of 10 fills 0.3.
        claimButton.transform.Find("InActive").Find("Bar").Find("BarFill").GetComponent<Image>().fillAmount  = Mathf.Clamp((float)achievement.currentValue / achievement.requiredValue, 0f, 1f);  
        claimButton.transform.Find("InActive").Find("Bar").Find("BarFill").GetComponent<Image>().color = new Color(255, 255, 255, Mathf.Clamp((float)achievement.currentValue / achievement.requiredValue, 0.5f, 1f));  
         
        
        claimButton.interactable = Achievement.Status.ACCOMPLISHED == achievement.status;
        
        claimButton.onClick.AddListener(() =>
        {
            // Disabling the button first stops a second click before the row is destroyed.
            claimButton.interactable = false;
            ClaimReward(achievement, achievementManager);

            Destroy(gameObject);
        });
    }

    void ClaimReward(Achievement achievement, AchievementManager achievementManager)
    {
        // Throws if the achievement is not ACCOMPLISHED. The status change is saved before any
        // money is added.
        var rewards = achievementManager.ClaimReward(achievement.id);
        achievementManager.SaveAchievements();

        foreach (var reward in rewards.Keys)
        {
            TopMenuManager.Instance.AddAndSaveMoney(reward, rewards[reward]);
            GarnorexAnalytics.LogEarnVirtualCurrency("Achievement", achievement.id, reward.ToString(), rewards[reward]);
        }
    }
}
