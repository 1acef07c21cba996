/*
 * Spawns a persistent cheat tool from a Resources prefab at startup when the prefab's
 * self-instantiate option is ticked, and keeps one live copy in the static Instance. On its first
 * enable it grants starting coins, diamonds and experience once, guarded by a flag stored through
 * SaveManager. Start then rewrites saved data: every level gets at least one star, maps are marked
 * as completed, an FPS counter is added and item upgrade levels are raised to a floor. Inspector
 * buttons add currency, read or write the current map's unlock data, and upload or remove user
 * data. Other game code reads IsActive and CheaterOptions, for example to multiply tip earnings.
 */
using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class Cheater : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable only by the registered instance, so Awake sees it
    /// set when a second copy appears.
    /// </summary>
    public static Cheater Instance;
    /// <summary>
    /// Tracks whether Instance is set; TipCell checks it before reading Instance.CheaterOptions.
    /// </summary>
    public static bool IsActive = false;

    /// <summary>
    /// The inspector toggle uses EnableSelfInstantiate as this group's on/off switch; OnRuntimeLoad
    /// reads that flag from the prefab asset.
    /// </summary>
    [Toggle("EnableSelfInstantiate")]
    public CheaterValues CheaterOptions;

    /// <summary>
    /// Zero turns SetItemUpgrades off; otherwise stored upgrade values are raised to
    /// MinItemUpgradeStars + 1, e.g. 2 lifts every value to at least 3.
    /// </summary>
    [Range(0, 3)]
    public int MinItemUpgradeStars;

    /// <summary>
    /// Refreshed each Update from SaveManager; while true the upload and remove buttons are hidden
    /// in the inspector.
    /// </summary>
    private bool HasNotAuthenticated = false;

    /// <summary>
    /// These three are applied once, in OnEnable, the first time the tool runs against a save.
    /// </summary>
    public int InitialCoin = 100000;
    public int InitialDiamond = 100;
    public int InitialExp = 10;

    /// <summary>
    /// Both buttons key the data on the mapID of the GamePlayController in the scene, formatted as
    /// Map plus two digits.
    /// </summary>
    [InlineButton(nameof(GetLevelInfo))]
    [InlineButton(nameof(SaveLevelInfo))]
    public LevelUnlockInfo levelInfo;

    [HideIf("HasNotAuthenticated", true)]
    [Button("Upload User Data", ButtonSizes.Large), GUIColor(0, 1, 0)]
    private void UploadUserData()
    {
        OnUploadClick();
    }

    [HideIf("HasNotAuthenticated", true)]
    [Button("<< Remove User Data >>", ButtonSizes.Small), GUIColor(1, 0, 0)]
    private void RemoveUserData()
    {
        OnRemoveClick();
    }

    /// <summary>
    /// Amount added per press of the Add button; diamond and exp below work the same way.
    /// </summary>
    [InlineButton(nameof(AddCoin))]
    public int coin = 1000;
    [InlineButton(nameof(AddDiamond))]
    public int diamond = 5;
    [InlineButton(nameof(AddExp))]
    public int exp = 5;

    /// <summary>
    /// Written by BlinkCoroutine and read by OnGUI to show or hide the banner.
    /// </summary>
    private bool onGUIEnabled;

    /// <summary>
    /// Unity calls this once when the game starts; no copy is spawned when an instance is already
    /// registered.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    private static void OnRuntimeLoad()
    {
        if (Instance == null)
        {
            var prefab = Resources.Load<Cheater>("Prefabs/Utils/Cheater");
            if (prefab.CheaterOptions.EnableSelfInstantiate)
            {
                Instantiate(prefab);                
            }
        }

    }

    private void Awake()
    {
        // A later copy destroys its GameObject here, before Start can run, so the saved data is
        // rewritten by one tool only.
        if (Instance)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // Keeps the tool, its FPS counter and its banner alive across scene loads.
        DontDestroyOnLoad(gameObject);

        UnlockLevels();
        SetupFPS();
        SetItemUpgrades();

        StartCoroutine(BlinkCoroutine());
    }

    private void UnlockLevels()
    {
        if (CheaterOptions.EnableUnlockLevels)
        {
            // A missing save falls back to a new ProgressInfo, and its CompletedLevelCounts length
            // sets how many maps are visited.
            var progressInfo = SaveManager.GetProgressInfo() ?? new ProgressInfo();

            // Map keys start at 1 while the array starts at 0: i = 3 reads "Map03" and writes
            // CompletedLevelCounts[2].
            for (int i = 1; i <= progressInfo.CompletedLevelCounts.Length; i++)
            {
                var unlockInfo = SaveManager.GetLevelUnlockInfo($"Map{i:D2}") ?? new LevelUnlockInfo();

                for (int j = 0; j < unlockInfo.LevelStars.Length; j++)
                {
                    // Only stars below 1 are raised; earned counts of 2 or 3 are kept.
                    if (unlockInfo.LevelStars[j] < 1)
                        unlockInfo.LevelStars[j] = 1;
                }

                SaveManager.SaveLevelUnlockInfo($"Map{i:D2}", unlockInfo);

                progressInfo.CompletedLevelCounts[i - 1] = 40;
            }

            SaveManager.SaveProgressInfo(progressInfo);
        }
    }

    private void SetupFPS()
    {
        // The GetComponent check stops a second counter from being added.
        if (CheaterOptions.EnableFPSCounter && GetComponent<FPSCounter>() == null)
        {
            var counter = gameObject.AddComponent<FPSCounter>();
            counter.frameCountThreshold = 100;
            counter.fontSize = 42;
            counter.textColor = new Color32(255, 0, 185, 255);
        }
    }

    private void SetItemUpgrades()
    {
        if (MinItemUpgradeStars > 0)
        {
            for (int i = 1; i <= CommonDataManager.TOTAL_MAP_COUNT; i++)
            {
                var itemInfos = Resources.Load<ItemInfoList>($"Data/Map{i:D2}/ItemInfoList");

                var upgradeInfo = SaveManager.GetMapUpgradeInfo($"Map{i:D2}") ?? new UpgradeInfo(i, MinItemUpgradeStars + 1);

                // Keys are copied to a list first, because assigning dictionary entries while
                // enumerating Keys would invalidate the enumerator.
                var keys = new System.Collections.Generic.List<string>(upgradeInfo.UpgradeValues.Keys);
                foreach (var key in keys)
                {
                    // Keeps the larger of the stored value and the floor: with MinItemUpgradeStars
                    // = 1 the floor is 2, so 1 becomes 2 and 4 stays 4.
                    upgradeInfo.UpgradeValues[key] = upgradeInfo.UpgradeValues[key] > MinItemUpgradeStars + 1 ? upgradeInfo.UpgradeValues[key] : MinItemUpgradeStars + 1;
                }

                SaveManager.SaveMapUpgradeInfo($"Map{i:D2}", upgradeInfo);
            }
        }
    }

    /// <summary>
    /// Each cycle flashes the banner three times (0.5 s on, 0.5 s off) and then hides it for 30 s;
    /// isActiveAndEnabled is checked only between cycles of about 33 s.
    /// </summary>
    private IEnumerator BlinkCoroutine()
    {
        while (isActiveAndEnabled)
        {
            for (int i = 0; i < 3; i++)
            {
                onGUIEnabled = true;
                yield return new WaitForSeconds(.5f);

                onGUIEnabled = false;
                yield return new WaitForSeconds(.5f);
            }
            onGUIEnabled = false;
            yield return new WaitForSeconds(30f);
        }
        yield return new WaitForEndOfFrame();
    }

    private void Update()
    {
        // Polled every frame so the inspector buttons follow the storage service as soon as it
        // becomes available.
        HasNotAuthenticated = !SaveManager.HasStorageService();
    }

    private void OnGUI()
    {
        if (onGUIEnabled)
        {
            GUI.backgroundColor = Color.black;
            // Covers the right half of a 35-pixel strip at the bottom of the screen: a 1920-wide
            // screen gives x = 960 and width 960.
            GUI.Box(new Rect(Screen.width - Screen.width / 2, Screen.height - 35, Screen.width / 2, 35), string.Empty);

            // The skin's Label style object is changed in place, so these settings remain on it
            // for other IMGUI labels that use that style.
            var style = GUI.skin.GetStyle("Label");
            style.alignment = TextAnchor.MiddleCenter;
            style.normal.textColor = Color.yellow;
            style.fontSize = 30;
            style.fontStyle = FontStyle.Bold;
            GUI.Label(new Rect(Screen.width - Screen.width / 2, Screen.height - 35, Screen.width / 2, 35), "Cheater is ACTIVE!!!", style);            
        }
    }

    private void OnEnable()
    {
        // A duplicate destroying itself in Awake is still enabled once; it leaves the live tool in place.
        if (Instance)
            return;

        // Registration happens here rather than in Awake, so the first enabled copy becomes the
        // instance.
        Instance = this;
        IsActive = true;

        // The stored flag makes the starting grant happen once per save, not once per launch.
        if (SaveManager.GetCheaterStartedBefore() == false)
        {
            SaveManager.AddCoins(Instance.InitialCoin);
            SaveManager.AddDiamonds(Instance.InitialDiamond);
            SaveManager.SetExperienceLevel(Instance.InitialExp);

            SaveManager.SetCheaterStartedBefore(true);

            // Refreshes the top menu, if one is in the scene, so the granted values appear at
            // once.
            if (FindObjectOfType<TopMenuManager>())
                FindObjectOfType<TopMenuManager>().SetTopMenuData();
        }
    }
    private void OnDisable()
    {
        // A duplicate being destroyed must not clear the statics of the live tool.
        if (Instance != this)
            return;

        IsActive = false;
        Instance = null;
    }
    private void AddCoin()
    {
        SaveManager.AddCoins(coin);

        if (FindObjectOfType<TopMenuManager>())
            FindObjectOfType<TopMenuManager>().UpdateMoney(MoneyType.Coin);
    }

    private void AddDiamond()
    {
        SaveManager.AddDiamonds(diamond);

        if (FindObjectOfType<TopMenuManager>())
            FindObjectOfType<TopMenuManager>().UpdateMoney(MoneyType.Diamond);
    }

    private void AddExp()
    {
        SaveManager.SetExperienceLevel(exp);

        if (FindObjectOfType<TopMenuManager>())
            FindObjectOfType<TopMenuManager>().SetTopMenuData();
    }

    private void GetLevelInfo()
    {
        // Needs a GamePlayController in the scene; its mapID 5 reads "Map05".
        levelInfo = SaveManager.GetLevelUnlockInfo($"Map{FindObjectOfType<GamePlayController>().mapID:D2}");
    }

    private void SaveLevelInfo()
    {
        SaveManager.SaveLevelUnlockInfo($"Map{FindObjectOfType<GamePlayController>().mapID:D2}", levelInfo);
    }

    private void OnUploadClick()
    {
        SaveManager.UploadUserData();
    }

    private void OnRemoveClick()
    {
        // Removal needs a storage service; without one nothing happens.
        if (SaveManager.HasStorageService())
        {
            SaveManager.GetStorageService().RemoveUserData();
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Serialized option set edited in the inspector and read at runtime by this tool and by other
    /// classes.
    /// </summary>
    [System.Serializable]
    public class CheaterValues
    {
        [ToggleLeft]
        public bool EnableSelfInstantiate;

        /// <summary>
        /// Changing this master switch copies its value to six of the grouped options;
        /// EnableFocusMask is not among them.
        /// </summary>
        [ToggleLeft]
        [ToggleGroup("EnableMainTestVariables")]
        [OnValueChanged(nameof(OnEnableMainTestAttributes))]
        public bool EnableMainTestVariables;

        [ToggleLeft]
        [ToggleGroup("EnableMainTestVariables")]
        public bool EnableUnlockLevels;

        [ToggleLeft]
        [ToggleGroup("EnableMainTestVariables")]
        public bool EnableExpUnlock;

        [ToggleLeft]
        [ToggleGroup("EnableMainTestVariables")]
        public bool EnableTutorial;

        [ToggleLeft]
        [ToggleGroup("EnableMainTestVariables")]
        public bool EnableFocusMask;

        [ToggleLeft]
        [ToggleGroup("EnableMainTestVariables")]
        public bool NextButtonChanged;

        [ToggleLeft]
        [ToggleGroup("EnableMainTestVariables")]
        public bool EnableRemovalOfUnlockedItems;

        [ToggleLeft]
        [ToggleGroup("EnableMainTestVariables")]
        public bool EnableFPSCounter;

        /// <summary>
        /// TipCell reads this: while it is on and no customer is left, a collected tip pays ten
        /// times.
        /// </summary>
        [ToggleLeft]
        [ToggleGroup("EnableEarnMore")]
        [OnValueChanged(nameof(OnEnableEarnMore))]
        public bool EnableEarnMore;

        [ToggleLeft]
        [ToggleGroup("EnableEarnMore")]
        public bool EnableLessCustomer;

        [ToggleLeft]
        [ToggleGroup("EnableDailyBonusCheat")]
        [OnValueChanged(nameof(OnEnableDailyBonusCheat))]
        public bool EnableDailyBonusCheat;

        [ToggleLeft]
        [ToggleGroup("EnableDailyBonusCheat")]
        public bool MakeDailyBonusCheckLocalTime;

        [ToggleGroup("EnableDailyBonusCheat")]
        public int EarnDailyBonusInMinutes;

        /// <summary>
        /// Runs on any change of the toggle, so both ticking and unticking reset these two values.
        /// </summary>
        private void OnEnableDailyBonusCheat()
        {
            MakeDailyBonusCheckLocalTime = true;
            EarnDailyBonusInMinutes = 5;
        }

        private void OnEnableEarnMore()
        {
            // EnableLessCustomer follows EnableEarnMore whenever the latter changes.
            EnableLessCustomer = EnableEarnMore;
        }

        private void OnEnableMainTestAttributes()
        {
            EnableUnlockLevels = EnableMainTestVariables;
            EnableExpUnlock = EnableMainTestVariables;
            EnableTutorial = EnableMainTestVariables;
            NextButtonChanged = EnableMainTestVariables;
            EnableFPSCounter = EnableMainTestVariables;
            EnableRemovalOfUnlockedItems = EnableMainTestVariables;
        }
    }
}
