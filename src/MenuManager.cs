using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's HUD: time bar, customers-left count and in-game coin counter. It also turns the
/// running earnings into the level's star count and saves the experience that tips bring.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public Image RemainingTimeBar;
    public Text CustomerNumberText;
    public Text inGameCoinText;

    /// <summary>
    /// Paid by the level-up popup when a tip raises the experience level; the popup shows only
    /// when both are above zero.
    /// </summary>
    [Header("Level Up Reward")]
    public int levelUpRewardCoin;
    public int levelUpRewardDiamond;

    private ParticleManager particleManager;
    private Coroutine coinRoutine;

    public ParticleManager ParticleManager { get => particleManager; }

    void Awake()
    {
        particleManager = GetComponentInChildren<ParticleManager>(true);
    }

    private void OnEnable()
    {
        GamePlayController.OnGameStart += ResetCoinCounter;
    }

    private void OnDisable()
    {
        GamePlayController.OnGameStart -= ResetCoinCounter;
    }

    /// <summary>
    /// Every level and restart starts counting from zero.
    /// </summary>
    void ResetCoinCounter()
    {
        if (coinRoutine != null)
            StopCoroutine(coinRoutine);
        inGameCoinText.text = "0";
    }

    /// <summary>
    /// kind is the money kind of the counter; 1, the coins, is the only one the level has. The
    /// counter counts from current to updated, and the star count follows the updated total:
    /// the goal gives 1 star, goal × secondStarRatio 2 and goal × thirdStarRatio 3, e.g. goal 100
    /// at ratios 1.3 and 1.6 needs 100, 130 and 160; below the goal the level is failed (0).
    /// </summary>
    public void SetTotalInGameCoin(int kind, int current, int updated)
    {
        if (coinRoutine != null)
            StopCoroutine(coinRoutine);
        coinRoutine = StartCoroutine(GarnorexLerpLikePro.LerpIEnumerator(0.5f, current, updated, (float amount) =>
        {
            inGameCoinText.text = System.Convert.ToInt32(amount).ToString();
        }));

        float goal = GamePlayController.Instance.GoalMoney;
        LevelInfo levelInfo = GamePlayController.Instance.DataManager.LevelInfo;
        int starCount = 0;
        if (updated >= Mathf.CeilToInt(goal * levelInfo.thirdStarRatio))
            starCount = 3;
        else if (updated >= Mathf.CeilToInt(goal * levelInfo.secondStarRatio))
            starCount = 2;
        else if (updated >= goal)
            starCount = 1;
        GamePlayController.Instance.FinalStarCount = starCount;
    }

    /// <summary>
    /// startPos is where the coins were taken on screen; the counter counts the same either way.
    /// </summary>
    public void SetTotalInGameCoin(int kind, int current, int updated, Vector3 startPos)
    {
        SetTotalInGameCoin(kind, current, updated);
    }

    /// <summary>
    /// Saves updated as the player's experience points. On a level-up the points above the
    /// current level's threshold carry into the next level, e.g. 130 points over a threshold of
    /// 120 leave 10 at the next level, and the level-up reward is handed to the level. The top bar
    /// shows the new experience at once.
    /// </summary>
    public void SetTotalExperience(int current, int updated, bool levelUp)
    {
        if (levelUp)
        {
            int experienceLevel = SaveManager.GetExperienceLevel();
            SaveManager.SetExperiencePoints(updated - CommonDataManager.Instance.GetExperienceValue(experienceLevel));
            SaveManager.SetExperienceLevel(experienceLevel + 1);

            GamePlayController.Instance.LevelUpCoin = levelUpRewardCoin;
            GamePlayController.Instance.LevelUpDiamond = levelUpRewardDiamond;
        }
        else
        {
            SaveManager.SetExperiencePoints(updated);
        }
        TopMenuManager.Instance.SetTopMenuData();
    }
}
