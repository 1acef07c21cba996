using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public Image RemainingTimeBar;
    public Text CustomerNumberText;
    public Text inGameCoinText;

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

    void ResetCoinCounter()
    {
        if (coinRoutine != null)
            StopCoroutine(coinRoutine);
        inGameCoinText.text = "0";
    }

    /// <summary>
    /// kind is not read. The star count follows updated: the goal gives 1 star, goal ×
    /// secondStarRatio 2 and goal × thirdStarRatio 3; below the goal the level is failed (0).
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
    /// startPos, where the coins were taken on screen, is not used.
    /// </summary>
    public void SetTotalInGameCoin(int kind, int current, int updated, Vector3 startPos)
    {
        SetTotalInGameCoin(kind, current, updated);
    }

    /// <summary>
    /// On a level-up the points above the current level's threshold carry into the next level, and
    /// the level-up reward is handed to the level.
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
