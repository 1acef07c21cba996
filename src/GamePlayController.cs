/*
 * Runs one level of a map. Awake loads customer prefabs and map data, and StartTheGame resets
 * per-level state and starts MainCoroutine. Each frame that loop places due customers into free
 * CustomerCell slots, sends them out when time runs out, and calls EndOfTheGame once no customers
 * remain and all cells are free. Static events announce start, pause, resume, restart, quit and
 * end, and this object hooks its music and reset handlers to them in Start and unhooks them in
 * OnDestroy. The end path saves stars, counts and analytics, while upgrades flow through the
 * upgradables list and a prefab dictionary that backs the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GamePlayController : MonoBehaviour
{

    /// <summary>
    /// Map number used for loading data, music, prefab paths and save keys; the "Map{0:D2}" format
    /// turns 1 into "Map01", and progress arrays are indexed with mapID - 1, so it must be at least
    /// 1.
    /// </summary>
    public int mapID = 1;

    #region EVENT

    /// <summary>
    /// Parameterless handler type shared by all the static game-flow events below; since the events
    /// are static, subscribers stay attached across controller instances unless they unsubscribe.
    /// </summary>
    public delegate void GamePlayEvent();
    public static event GamePlayEvent OnGameStart;
    public static event GamePlayEvent OnGamePause;
    public static event GamePlayEvent OnGameResume;
    public static event GamePlayEvent OnGameRestart;
    public static event GamePlayEvent OnEndOfGame;
    public static event GamePlayEvent OnGameQuit;
    /// <summary>
    /// Raised only from CallBeforeEndOfTheGameScreen, which the level-up popup path of EndOfTheGame
    /// invokes.
    /// </summary>
    public static event GamePlayEvent OnGameBeforeEndOfGame;
    /// <summary>
    /// Raised by CallOnResetGameMechanics after Time.timeScale is restored to 1; that method is
    /// hooked to the restart, quit, end and before-end events.
    /// </summary>
    public static event GamePlayEvent OnResetGameMechanics;

    #endregion
    #region PROPERTIES

    /// <summary>
    /// Set true by EndOfTheGame and cleared by InitializeTheValues at each StartTheGame.
    /// </summary>
    public bool IsGameFinished { get { return isGameFinished; } }

    public int LevelUpCoin { get { return levelUpCoin; } set { levelUpCoin = value; } }
    public int LevelUpDiamond { get { return levelUpDiamond; } set { levelUpDiamond = value; } }
    public DataManager DataManager { get { return dataManager; } }
    public GameTutorialManager TutorialManager { get { return tutorialManager; } }
    public List<GameObject> CustomerPrefabs { get { return customerPrefabs; } }
    public List<CustomerCreationArea> CustomerCreationAreas { get => customerCreationAreas; set => customerCreationAreas = value; }
    public List<int> UsedPrefabIndexes { get => usedPrefabIndexes; set => usedPrefabIndexes = value; }
    public MenuSystem MenuSystem { get => menuSystem; }
    public MenuManager MenuManager { get => menuManager; }
    public int LastPlayedLevelID { get => lastPlayedLevelID; }
    public int FinalStarCount { get => finalStarCount; set => finalStarCount = value; }
    public int TotalEarnings { get => totalEarnings; set => totalEarnings = value; }
    public int InGameEarnings { get => inGameEarnings; set => inGameEarnings = value; }
    public int TipEarnings { get => tipEarnings; set => tipEarnings = value; }
    public int TotalCustomers { get => totalCustomers; set => totalCustomers = value; }
    public int CustomersServed { get => customersServed; set => customersServed = value; }
    public float GoalMoney { get => goalMoney; set => goalMoney = value; }
    public int GoalExperience { get => goalExperience; set => goalExperience = value; }
    public bool LevelUpInGame { get => levelUpInGame; set => levelUpInGame = value; }
    public List<CustomerCell> CustomerCells { get => customerCells; }
    public GarbageCell GarbageCell { get => garbageCell; set => garbageCell = value; }
    public List<IUpgradable> Upgradables { get => upgradables; }
    public List<IUpgradable> LevelBasedUpgradables { get => levelBasedUpgradables; }
    /// <summary>
    /// True once every customer of the level has been handed out or the timer has passed
    /// totalMapTime; MainCoroutine then waits for all cells to empty.
    /// </summary>
    public bool NoCustomerLeft { get => noCustomerLeft; }

    #endregion
    #region PRIVATE-FIELDS

    /// <summary>
    /// Assigned in Awake, so if several controllers exist, the last one to wake is the one held
    /// here.
    /// </summary>
    public static GamePlayController Instance;

    /// <summary>
    /// Handle of the running MainCoroutine, kept so StartTheGame, RestartEnum, GoToNextLevel,
    /// QuitTheGame and EndOfTheGame can stop that exact instance.
    /// </summary>
    IEnumerator mainEnumInstance;
    /// <summary>
    /// Index of the next entry of LevelInfo.CustomerDatas to hand out, which also equals the number
    /// of customers already sent to cells.
    /// </summary>
    int currentCustomerDataIndex;
    private bool noCustomerLeft;
    private int lastPlayedLevelID;
    /// <summary>
    /// Seconds of play, advanced by MainCoroutine with Time.deltaTime, so it stands still while
    /// timeScale is 0.
    /// </summary>
    private float gameTime;
    /// <summary>
    /// Level length, set in StartTheGame as the last customer's creation time plus 65 seconds.
    /// </summary>
    private float totalMapTime;
    private float goalMoney;
    private bool isGameFinished;
    private bool levelUpInGame;
    private int levelUpCoin;
    private int levelUpDiamond;
    /// <summary>
    /// Guards the time-out branch of MainCoroutine so the remaining customers are walked out only
    /// once.
    /// </summary>
    private bool isCustomerSentOut;

    private int totalEarnings;
    private int inGameEarnings;
    private int tipEarnings;

    private int goalExperience;

    private int finalStarCount;
    private int totalCustomers;
    private int customersServed;

    DataManager dataManager;
    GameTutorialManager tutorialManager;
    MenuSystem menuSystem;
    MenuManager menuManager;
    GarbageCell garbageCell;
    /// <summary>
    /// Maps a FoodTypeData string to the prefab currently pooled for that food type; SpawnNewPool
    /// fills it and ChangePoolItem swaps entries.
    /// </summary>
    Dictionary<string, GameObject> prefabDictinary;

    List<CustomerCell> customerCells;
    List<GameObject> customerPrefabs;
    List<CustomerCreationArea> customerCreationAreas;
    List<int> usedPrefabIndexes;
    List<IUpgradable> upgradables;
    List<IUpgradable> levelBasedUpgradables;

    #endregion


    /// <summary>
    /// Runs before Start, so cells, customer prefabs, menus and dataManager are in place before
    /// StartTheGame can be called.
    /// </summary>
    void Awake()
    {
        Instance = this;
        // Cells are collected in hierarchy order; MainCoroutine later shuffles this same list.
        customerCells = new List<CustomerCell>(GetComponentsInChildren<CustomerCell>());

        var prefTipCells = GetComponentsInChildren<TipCell>();
        // Tip cells are paired with customer cells by index only when there are at least as many
        // tip cells; otherwise no customer cell gets a TipCell here.
        if (prefTipCells.Length >= customerCells.Count)
        {
            for (int i = 0; i < customerCells.Count; i++)
            {
                customerCells[i].TipCell = prefTipCells[i];
            }
        }

        upgradables = new List<IUpgradable>();
        levelBasedUpgradables = new List<IUpgradable>();
        prefabDictinary = new Dictionary<string, GameObject>();

        // Menus are searched under the parent transform, so this object needs a parent.
        menuSystem = transform.parent.GetComponentInChildren<MenuSystem>();
        menuManager = transform.parent.GetComponentInChildren<MenuManager>();

        customerCreationAreas = new List<CustomerCreationArea>();
        customerPrefabs = new List<GameObject>();

        int ind = 0;

        // Loads Customers/Customer_1, Customer_2 and so on from Resources until the first missing
        // number; a gap ends the scan, so Customer_4 is never loaded if Customer_3 is absent.
        while (true)
        {
            GameObject go = Resources.Load(string.Format("Customers/Customer_{0}", ind + 1)) as GameObject;
            if (go)
            {
                customerPrefabs.Add(go);
                MF_AutoPool.InitializeSpawn(go, 1f, 1);
            }
            else break;
            ind++;
        }

        // -1 marks that no level has been started yet.
        lastPlayedLevelID = -1;


        // The data manager is filled for this map before InitializeTheValues resets the counters.
        dataManager = new DataManager();
        dataManager.SetTheData(mapID);

        tutorialManager = transform.parent.GetComponent<GameTutorialManager>();
        InitializeTheValues();
    }

    /// <summary>
    /// Music starts paused and plays only once OnGameStart or OnGameResume fires.
    /// </summary>
    private void Start()
    {
        PauseAmbienceMusic();

        OnGameStart += PlayAmbienceMusic;
        OnGameResume += PlayAmbienceMusic;

        OnGamePause += PauseAmbienceMusic;

        // Restart, quit, end and before-end all route into CallOnResetGameMechanics, so every way
        // out of a running level restores time scale.
        OnGameRestart += CallOnResetGameMechanics;


        OnGameQuit += PauseAmbienceMusic;
        OnGameQuit += CallOnResetGameMechanics;
        
        OnEndOfGame += PauseAmbienceMusic;
        OnEndOfGame += CallOnResetGameMechanics;

        OnGameBeforeEndOfGame += PauseAmbienceMusic;
        OnGameBeforeEndOfGame += CallOnResetGameMechanics;

        GameStateManager.Instance.CurrentGameState = GameState.InGameMenu;
    }



    /// <summary>
    /// Removes exactly the handlers added in Start; because the events are static, handlers left
    /// behind would keep calling into a destroyed controller.
    /// </summary>
    private void OnDestroy()
    {
        OnGameStart -= PlayAmbienceMusic;
        OnGameResume -= PlayAmbienceMusic;

        OnGamePause -= PauseAmbienceMusic;

        OnGameRestart -= CallOnResetGameMechanics;

        OnGameQuit -= PauseAmbienceMusic;
        OnGameQuit -= CallOnResetGameMechanics;

        OnEndOfGame -= PauseAmbienceMusic;
        OnEndOfGame -= CallOnResetGameMechanics;

        OnGameBeforeEndOfGame -= PauseAmbienceMusic;
        OnGameBeforeEndOfGame -= CallOnResetGameMechanics;
    }

    /// <summary>
    /// When focus returns, a drag still in progress is ended so the item is not left stuck
    /// mid-drag.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        if(hasFocus)
        {
            if (DragAndDropItem.draggedItem != null)
            {
                DragAndDropItem.draggedItem.EndDragJob();
            }
        }
    }


    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
        }
    }

    /// <summary>
    /// timeScale is restored first, so listeners of OnResetGameMechanics run with normal time even
    /// if the game was paused.
    /// </summary>
    private void CallOnResetGameMechanics()
    {
        Time.timeScale = 1;

        if (OnResetGameMechanics != null)
            OnResetGameMechanics();
    }

    /// <summary>
    /// Resets per-level counters and flags; totalCustomers, totalMapTime, goalMoney and
    /// goalExperience are set separately in StartTheGame.
    /// </summary>
    void InitializeTheValues()
    {
        customersServed = 0;
        currentCustomerDataIndex = 0;
        gameTime = 0;
        totalEarnings = 0;
        inGameEarnings = 0;
        tipEarnings = 0;
        finalStarCount = 0;
        levelUpCoin = 0;
        levelUpDiamond = 0;
        usedPrefabIndexes = new List<int>();
        isGameFinished = false;
        noCustomerLeft = false;
        levelUpInGame = false;
        isCustomerSentOut = false;
    }



    #region LEVEL-FUNCTIONS
    public void PlayAmbienceMusic()
    {
        SoundManagerWwise.Instance.PlayAmbienceMusic(mapID);
    }
    public void PauseAmbienceMusic()
    {
        SoundManagerWwise.Instance.PauseAmbienceMusic(mapID);
    }
    /// <summary>
    /// Per-frame level loop with one branch per frame: place a due customer, or send everyone out
    /// once time is up, or end the game when no customers remain and all cells are empty; after
    /// that it advances the clock.
    /// </summary>
    IEnumerator MainCoroutine()
    {
        yield return new WaitForEndOfFrame();
        while (true)
        {
            yield return new WaitForEndOfFrame();
            // A customer is due when its creation time is below gameTime and the level has not
            // timed out; the index read stays in range because noCustomerLeft is set before it can
            // pass the last entry, and it is tested first.
            if ((!noCustomerLeft) && (dataManager.LevelInfo.CustomerDatas != null) &&
                (dataManager.LevelInfo.CustomerDatas[currentCustomerDataIndex].CustomerCreationTime < gameTime) &&
                (gameTime < totalMapTime))
            {
                // At most one customer is placed per frame, into the first available cell; if no
                // cell is free the index does not advance and the same customer is tried again
                // next frame.
                for (int i = 0; i < customerCells.Count; i++)
                {
                    if (customerCells[i].IsCellAvailable())
                    {
                        currentCustomerDataIndex++;
                        // Example: with 10 entries, placing the tenth raises the index to 10,
                        // which sets noCustomerLeft while entry 9 is placed; with the Cheater
                        // option EnableLessCustomer on, the level stops after 3 customers.
                        if (currentCustomerDataIndex >= dataManager.LevelInfo.CustomerDatas.Count ||
                            (Cheater.IsActive && Cheater.Instance.CheaterOptions.EnableLessCustomer
                            && currentCustomerDataIndex >= 3))
                            noCustomerLeft = true;
                        customerCells[i].CallNewCustomer(dataManager.LevelInfo.CustomerDatas[currentCustomerDataIndex - 1]);
                        // Shuffling after each placement means the next free cell is found in
                        // random order rather than always first in hierarchy.
                        ListShuffler.Shuffle(customerCells);
                        break;
                        
                    }
                }
            }

            else if ((gameTime > totalMapTime) && !isCustomerSentOut)
            {
                for (int i = 0; i< customerCells.Count; i++)
                {
                    if (!customerCells[i].IsCellAvailable())
                    {
                        customerCells[i].WalkCustomerOutOfTheScene();
                        customerCells[i].TipCell.TakeTheTip();
                    }
                }
                noCustomerLeft = true;
                isCustomerSentOut = true;
            }
            
            else if (noCustomerLeft)
            {
                // Every cell is checked, and the game ends only when all of them are free and no
                // tutorial is running.
                bool allCellsAvailable = true;
                for(int i = 0; i < customerCells.Count; i++)
                {
                    allCellsAvailable = customerCells[i].IsCellAvailable() && allCellsAvailable;
                }
                if(allCellsAvailable && !tutorialManager.IsTutorialActive)
                {

                    // EndOfTheGame stops this coroutine, so this branch runs at most once per
                    // level.
                    EndOfTheGame();
                }
            }

            // The clock stops advancing once it passes totalMapTime; during a tutorial it runs
            // only until the second customer has been handed out, then freezes.
            if(gameTime <= totalMapTime)
            {
                if (!tutorialManager.IsTutorialActive || currentCustomerDataIndex < 2)
                {
                    gameTime += Time.deltaTime;
                    // The fill goes from 1 at start to 0 at time-out; for example, totalMapTime
                    // 125 and gameTime 25 give 0.8.
                    menuManager.RemainingTimeBar.fillAmount = (totalMapTime - gameTime) / totalMapTime;
                }
            }
        }
    }

    /// <summary>
    /// Shows the customers not yet handed out; for example, 12 total with 5 placed shows 7.
    /// </summary>
    public void ChangeCustomerCount()
    {
        menuManager.CustomerNumberText.text = (totalCustomers - currentCustomerDataIndex).ToString();
    }

    public void SetTotalInGameCoin(int currentMoney, int updatedMoney)
    {
        menuManager.SetTotalInGameCoin(1, currentMoney, updatedMoney);
    }

    public void SetTotalInGameCoin(int currentMoney, int updatedMoney, Vector3 startPos)
    {
        menuManager.SetTotalInGameCoin(1, currentMoney, updatedMoney, startPos);
    }

    /// <summary>
    /// levelUpInGame only ever becomes true here; a call with levelUp false leaves it as it is, and
    /// only InitializeTheValues clears it.
    /// </summary>
    public void SetGameExperience(int currentExperience, int updatedExperience, bool levelUp = false)
    {
        menuManager.SetTotalExperience(currentExperience, updatedExperience, levelUp);
        if(levelUp)
        {
            levelUpInGame = levelUp;
        }
    }

    /// <summary>
    /// Reads the last entry of CustomerDatas, so totalCustomers must already hold that list's
    /// Count.
    /// </summary>
    private float GetLastCustomerCreationTime()
    {
        return dataManager.LevelInfo.CustomerDatas[totalCustomers - 1].CustomerCreationTime;
    }

    #endregion

    #region PUBLIC-FUNCTIONS


    /// <summary>
    /// Stops any running loop, loads the level's data, resets counters, applies level-based
    /// upgrades, sets time and goals, clears static drag state, raises OnGameStart and starts a
    /// fresh MainCoroutine; the tutorial check and analytics come after.
    /// </summary>
    public void StartTheGame(int levelID)
    {
        if (CommonVariables.Instance.IsFirstOpen)
        {
            CommonVariables.Instance.IsFirstOpen = false;

        }
        if (mainEnumInstance != null)
        {
            StopCoroutine(mainEnumInstance);
        }
        lastPlayedLevelID = levelID;
        // SetLevelInfo must come before the count and time reads below, because they all use
        // dataManager.LevelInfo.
        dataManager.SetLevelInfo(levelID);
        totalCustomers = dataManager.LevelInfo.CustomerDatas.Count;
        menuManager.CustomerNumberText.text = totalCustomers.ToString();
        InitializeTheValues();

        SetLevelBasedUpgradables();

        // Example: a last customer created at 60 s gives a 125 s level, leaving 65 s to serve the
        // final customers.
        totalMapTime = GetLastCustomerCreationTime() + 65;
        goalMoney = dataManager.LevelInfo.goalPrice;
        // Drag state is static on DragAndDropItem, so anything left over from a previous level is
        // cleared here.
        DragAndDropItem.draggedItem = null;
        DragAndDropItem.attachedCell = null;
        DragAndDropItem.isDropped = false;

        goalExperience = CommonDataManager.Instance.GetExperienceValue(SaveManager.GetExperienceLevel());

        // Undoes any pause left from the previous level before the listeners and the loop run.
        Time.timeScale = 1;


        if (OnGameStart != null)
            OnGameStart();

        mainEnumInstance = MainCoroutine();
        StartCoroutine(mainEnumInstance);

        // The tutorial starts when the Cheater EnableTutorial option is set or the saved star
        // count for this level is 0 or less.
        if ((Cheater.IsActive && Cheater.Instance.CheaterOptions.EnableTutorial) || DataManager.LevelUnlockInfo.LevelStars[LastPlayedLevelID] <= 0)
        {
            tutorialManager.Init();
            tutorialManager.StartTutorial();
        }
        var mapInfo = dataManager.MapInfo;
        // Level names in analytics are 1-based and zero-padded, so mapID 1 and level index 0 give
        // "Map01_Level01".
        GarnorexAnalytics.LogCustomEvent("Level_Start", string.Format("Map{0:D2}_Level{1:D2}", mapID, lastPlayedLevelID + 1), 1, new Dictionary<string, double>{
                { "Item_Upgrades", mapInfo.UpgradedItemCount },
                { "Slot_Upgrades", mapInfo.UpgradedSlotCount }
                });

    }



    /// <summary>
    /// Restarts through a coroutine so restart listeners get a frame before StartTheGame runs.
    /// </summary>
    public void RestartTheLevel()
    {
        StartCoroutine("RestartEnum");
    }

    /// <summary>
    /// With no OnGameRestart listener, the level starts again at once without waiting a frame;
    /// StartTheGame also stops the old loop itself.
    /// </summary>
    IEnumerator RestartEnum()
    {
        if (OnGameRestart != null)
        {
            OnGameRestart();
            if (mainEnumInstance != null)
            {
                StopCoroutine(mainEnumInstance);
            }
            yield return new WaitForEndOfFrame();
        }
        StartTheGame(lastPlayedLevelID);
    }
    /// <summary>
    /// Leaves the level for the upgrade menu: the loop is stopped and OnGameQuit fires, which here
    /// pauses music and resets mechanics.
    /// </summary>
    public void GoToNextLevel()
    {
        if (mainEnumInstance != null)
        {
            StopCoroutine(mainEnumInstance);
        }

        if (OnGameQuit != null)
            OnGameQuit();

        menuSystem.ShowScreen(menuSystem.GetScreen("UpgradeMenu"), .5f);
    }

    /// <summary>
    /// With timeScale at 0, gameTime stops growing because MainCoroutine adds Time.deltaTime.
    /// </summary>
    public void PauseTheGame()
    {
        Time.timeScale = 0;
        if(OnGamePause != null)
            OnGamePause();
    }


    public void ResumeTheGame()
    {
        Time.timeScale = 1;
        if (OnGameResume != null)
            OnGameResume();

    }

    

    /// <summary>
    /// Does the same stop and OnGameQuit as GoToNextLevel, but shows no screen.
    /// </summary>
    public void QuitTheGame()
    {
        if (mainEnumInstance != null)
        {
            StopCoroutine(mainEnumInstance);
        }

        if (OnGameQuit != null)
            OnGameQuit();
    }


    /// <summary>
    /// The level-up popup is shown only when a level-up happened and both the coin and diamond
    /// rewards are positive; in every other case the restart menu is shown.
    /// </summary>
    public void EndOfTheGame()
    {
        isGameFinished = true;

        if (mainEnumInstance != null)
        {
            StopCoroutine(mainEnumInstance);
        }

        if (levelUpInGame && levelUpCoin > 0 && levelUpDiamond > 0)
        {
            // This path raises OnGameBeforeEndOfGame and does not call
            // UpgradeMapInfoOnEndOfTheGame itself.
            menuSystem.ShowScreen(menuSystem.GetScreen("LevelUpPopupMenu"), .5f, delegate
            {
                CallBeforeEndOfTheGameScreen();
                SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.level_up);
            });
        }
        else
        {
            menuSystem.ShowScreen(menuSystem.GetScreen("RestartMenu"), .5f, delegate
            {
                // Progress is saved before OnEndOfGame, so listeners see the updated map info;
                // Start subscribes to OnEndOfGame, so the event has handlers while this controller
                // lives.
                UpgradeMapInfoOnEndOfTheGame();

                OnEndOfGame();
            });
        }

        
    }

    public void CallBeforeEndOfTheGameScreen()
    {
        if (OnGameBeforeEndOfGame != null)
            OnGameBeforeEndOfGame();
    }

    #endregion


    /// <summary>
    /// Records the finished level into map and progress info, recomputes star totals only when the
    /// new star count beats the saved one, then saves all three records and updates achievements.
    /// </summary>
    void UpgradeMapInfoOnEndOfTheGame()
    {
        LevelUnlockInfo levelUnlockInfo = dataManager.LevelUnlockInfo;
        MapInfo mapInfo = dataManager.MapInfo;
        ProgressInfo progressInfo = CommonDataManager.Instance.CommonProgressInfo;

        // Plays are counted only while the level has fewer than 3 stars; the count is reported and
        // reset when the level is first passed.
        if(levelUnlockInfo.LevelStars[lastPlayedLevelID] < 3)
            levelUnlockInfo.PlayCountForStar[lastPlayedLevelID]++;

        mapInfo.TotalServedCustomers += customersServed;
        mapInfo.EarnedMoney += totalEarnings;

        GarnorexAnalytics.LogCustomEvent("Level_End", string.Format("Map{0:D2}_Level{1:D2}", mapID, lastPlayedLevelID + 1), totalEarnings, new Dictionary<string, double>{
                { "Successful_Customers", customersServed },
                { "Failed_Customers", totalCustomers - customersServed},
                { "Time_Left", totalMapTime - gameTime}
                });
        // Only an improvement triggers a recount, for example saved 1 and final 2 stars; an equal
        // or lower result keeps the saved value.
        if (levelUnlockInfo.LevelStars[lastPlayedLevelID] < finalStarCount)
        {
            var oldStarCount = levelUnlockInfo.LevelStars[lastPlayedLevelID];
            levelUnlockInfo.LevelStars[lastPlayedLevelID] = finalStarCount;

            // The totals are rebuilt from scratch over all levels rather than adjusted by the
            // difference.
            mapInfo.CompletedLevelCount = 0;
            mapInfo.TotalStarCount = 0;
            mapInfo.StarCountForLevels = new int[4];


            for (int i = 0; i < dataManager.LevelUnlockInfo.LevelStars.Length; i++)
            {
                // Each accepted value counts into the StarCountForLevels slot for its star number,
                // and levels with at least one star count as completed and add their stars to the
                // total; other values are only logged.
                if (dataManager.LevelUnlockInfo.LevelStars[i] >= 0 && dataManager.LevelUnlockInfo.LevelStars[i] < dataManager.LevelUnlockInfo.LevelStars.Length)
                {
                    mapInfo.StarCountForLevels[dataManager.LevelUnlockInfo.LevelStars[i]]++;
                    if (dataManager.LevelUnlockInfo.LevelStars[i] > 0)
                    {
                        mapInfo.CompletedLevelCount++;
                        mapInfo.TotalStarCount += dataManager.LevelUnlockInfo.LevelStars[i];
                    }
                }
                else
                {
                    Debug.Log("There is a nonacceptable value in LevelUnlockInfo - LevelStars element" + i);
                }
            }

            // The progress arrays hold one entry per map starting at 0, hence mapID - 1.
            progressInfo.CompletedLevelCounts[mapID - 1] = mapInfo.CompletedLevelCount;
            progressInfo.TotalStarCounts[mapID - 1] = mapInfo.TotalStarCount;

            progressInfo.PlayCountForExp++;

            // First pass of this level, with no stars before: report the play count, reset it, and
            // send the milestone reports.
            if (oldStarCount <= 0)
            {
                // Every fifth completed level (5, 10, 15 and so on) sends a five-level progress
                // summary.
                if(mapInfo.CompletedLevelCount % 5 == 0)
                {
                    After5LevelCompletedAnalytics(mapInfo);
                }
                PlayedLevelCountAnalytics("ToPass", lastPlayedLevelID, levelUnlockInfo.PlayCountForStar[lastPlayedLevelID]);
                levelUnlockInfo.PlayCountForStar[lastPlayedLevelID] = 0;
                // Passing the last level index of the map sends the end-of-map summary.
                if(lastPlayedLevelID >= levelUnlockInfo.LevelStars.Length - 1)
                {
                    After40LevelCompletedAnalytics(mapInfo);
                }
            }


            // Separate reports cover reaching 2 or 3 stars; on a first pass the count was just
            // reset, so 0 is reported.
            if (finalStarCount == 2)
            {
                PlayedLevelCountAnalytics("For2Stars", lastPlayedLevelID, levelUnlockInfo.PlayCountForStar[lastPlayedLevelID]);
            }

            if (finalStarCount == 3)
            {
                PlayedLevelCountAnalytics("For3Stars", lastPlayedLevelID, levelUnlockInfo.PlayCountForStar[lastPlayedLevelID]);
            }
        }

        // The saves run on every end, whether or not stars improved, so served customers and
        // earnings always persist.
        SaveManager.SaveProgressInfo(progressInfo);
        SaveManager.SaveMapInfo(string.Format("Map{0:D2}", mapID), "main", mapInfo);
        SaveManager.SaveLevelUnlockInfo(string.Format("Map{0:D2}", mapID), levelUnlockInfo);

        UpdateAchievements(mapInfo);
    }

    /// <summary>
    /// Reports how many plays it took to reach goalStars on the given level, with the level number
    /// shown 1-based.
    /// </summary>
    void PlayedLevelCountAnalytics(string goalStars, int levelId, int playCount)
    {
        GarnorexAnalytics.LogCustomEvent("Level_Replay", string.Format("Map{0:D2}_Level{1:D2}", mapID, levelId + 1), playCount, new Dictionary<string, double>(),
            new Dictionary<string, string> {
                { "Goal_Star_Count", goalStars}});
    }

    /// <summary>
    /// Reports map-wide totals, with Completed_Levels fixed at 40 rather than counted.
    /// </summary>
    void After40LevelCompletedAnalytics(MapInfo mapInfo)
    {
        var earnedStarCount = 0;
        // Stars are summed as slot index times the levels in that slot, skipping slot 0; slots
        // holding 2, 5, 3 and 30 give 5 + 6 + 90 = 101.
        for (int i = 1; i < mapInfo.StarCountForLevels.Length; i++)
        {
            earnedStarCount += mapInfo.StarCountForLevels[i] * i;
        }
        GarnorexAnalytics.LogCustomEvent("Progress_Info", string.Format("Map{0:D2}_End", mapID), mapInfo.EarnedMoney,
            new Dictionary<string, double>
            {
                { "Completed_Levels", 40},
                { "Earned_Stars", earnedStarCount },
                { "Served_Customers", mapInfo.TotalServedCustomers },
                { "Coins_Item_Upg", mapInfo.SpentCoinsToItemUpgrade },
                { "Diamonds_Item_Upg", mapInfo.SpentDiamondsToItemUpgrade },
                { "Coins_Slot_Upg", mapInfo.SpentCoinsToSlotUpgrade },
                { "Diamonds_Slot_Upg", mapInfo.SpentDiamondsToSlotUpgrade },
                { "Item_Upgrades", mapInfo.UpgradedItemCount },
                { "Slot_Upgrades", mapInfo.UpgradedSlotCount }
        });
    }

    /// <summary>
    /// Reports the change since the previous five-level snapshot stored under the "prev" key, then
    /// stores the current map info as the new snapshot.
    /// </summary>
    void After5LevelCompletedAnalytics(MapInfo mapInfo)
    {
        var earnedStarCount = 0;
        for (int i = 1; i < mapInfo.StarCountForLevels.Length; i++)
        {
            earnedStarCount += mapInfo.StarCountForLevels[i] * i;
        }

        MapInfo oldMapInfo = SaveManager.GetMapInfo(string.Format("Map{0:D2}", mapID), "prev");

        // On the first report no snapshot exists, so a new MapInfo sized by the level list count
        // is created, saved and used as the baseline.
        if(oldMapInfo == null)
        {
            oldMapInfo = new MapInfo(dataManager.LevelInfoList.LevelList.Count);
            SaveManager.SaveMapInfo(string.Format("Map{0:D2}", mapID), "prev", oldMapInfo);
        }
        var diffEarnedStarCount = 0;
        for (int i = 1; i < oldMapInfo.StarCountForLevels.Length; i++)
        {
            diffEarnedStarCount += oldMapInfo.StarCountForLevels[i] * i;
        }

        // The range label covers the last five levels: 10 completed levels on mapID 1 give
        // "Map01_Level06_to_10".
        GarnorexAnalytics.LogCustomEvent("Progress_Info", string.Format("Map{0:D2}_Level{1:D2}_to_{2:D2}", mapID, mapInfo.CompletedLevelCount - 4,
            mapInfo.CompletedLevelCount), mapInfo.EarnedMoney,
            new Dictionary<string, double>
            {
                { "Completed_Levels", 5},
                { "Earned_Stars", earnedStarCount - diffEarnedStarCount},
                { "Served_Customers", mapInfo.TotalServedCustomers - oldMapInfo.TotalServedCustomers },
                { "Coins_Item_Upg", mapInfo.SpentCoinsToItemUpgrade - oldMapInfo.SpentCoinsToItemUpgrade },
                { "Diamonds_Item_Upg", mapInfo.SpentDiamondsToItemUpgrade - oldMapInfo.SpentDiamondsToItemUpgrade  },
                { "Coins_Slot_Upg", mapInfo.SpentCoinsToSlotUpgrade - oldMapInfo.SpentCoinsToSlotUpgrade },
                { "Diamonds_Slot_Upg",mapInfo.SpentDiamondsToSlotUpgrade - oldMapInfo.SpentDiamondsToSlotUpgrade },
                { "Item_Upgrades", mapInfo.UpgradedItemCount - oldMapInfo.UpgradedItemCount },
                { "Slot_Upgrades", mapInfo.UpgradedSlotCount - oldMapInfo.UpgradedSlotCount }
        });
        // The snapshot saved is mapInfo itself, so the next report diffs against these totals.
        SaveManager.SaveMapInfo(string.Format("Map{0:D2}", mapID), "prev", mapInfo);
    }

    /// <summary>
    /// Looks up the AchievementManager in the scene on each call; if none exists, only an error is
    /// logged and nothing is saved.
    /// </summary>
    void UpdateAchievements(MapInfo mapInfo)
    {
        AchievementManager achManager = FindObjectOfType<AchievementManager>();

        if (achManager == null)
        {
            Debug.LogError("AchievementManager is missing in the map!");
        }
        else
        {
            // Served and non-served counts come from this run, while the star and completed-level
            // figures come from mapInfo.
            achManager.UpdateAchievements(new Dictionary<string, int>
            {
                { "3star", mapInfo.StarCountForLevels[3] },
                { "served", customersServed },
                { "nonserved", totalCustomers - customersServed },
                { "completedlevels", mapInfo.CompletedLevelCount },
            });

            achManager.SaveAchievements();
        }
    }


    /// <summary>
    /// Reloads the upgrade info for the map, upgrades every upgradable whose prefab name contains
    /// the type name, and swaps the pooled prefab for food types.
    /// </summary>
    public void ChangePrefabsOfUpgradable(string objectTypeName)
    {
        dataManager.ChangeUpgradeInfo(mapID);
        FoodTypeData tempFoodType = FoodTypeData.Parse(objectTypeName, FoodType_Part1.Garbage);

        for (int i = 0; i < upgradables.Count; i++)
        {
            // Matching is by substring, so one name can upgrade several upgradables.
            if (upgradables[i].GetPrefabName().Contains(objectTypeName))
            {
                upgradables[i].Upgrade();
            }
        }
        // Only names whose parsed first part is not Garbage get their pooled prefab replaced.
        if(tempFoodType.foodTypePart1 != FoodType_Part1.Garbage)
            ChangePoolItem(tempFoodType);

    }


    /// <summary>
    /// Returns the sprite of the food's current pooled prefab: the UpgradableImage child's Image if
    /// there is one, otherwise the drag item's own Image; it returns null when the prefab is not
    /// loaded or has no drag item with an Image.
    /// </summary>
    public Sprite UpgradeSpriteGetter(FoodTypeData foodType)
    {
        GameObject unpackPref = null;
        if (prefabDictinary.TryGetValue(foodType.ToString(), out unpackPref))
        {
            if (unpackPref.GetComponentInChildren<DragAndDropItem>() != null)
                if (unpackPref.GetComponentInChildren<DragAndDropItem>().GetComponent<Image>() != null)
                {
                    var dragItem = unpackPref.GetComponentInChildren<DragAndDropItem>();
                    var upgradableImage = dragItem.GetComponentInChildren<UpgradableImage>();
                    if (upgradableImage != null)
                        return upgradableImage.GetComponent<Image>().sprite;
                    else
                        return dragItem.GetComponent<Image>().sprite;
                }
                else
                    return null;
            else
                return null;
        }
        else
            return null;
    }

    /// <summary>
    /// Returns the sprite of the first upgradable whose prefab name contains the slot type name and
    /// sets noMultiplierNeeded from that upgradable; it returns null with false when none matches.
    /// </summary>
    public Sprite UpgradeSpriteGetter(SlotType slotType, out bool noMultiplierNeeded)
    {
        noMultiplierNeeded = false;
        for (int i = 0; i < upgradables.Count; i++)
        {
            if (upgradables[i].GetPrefabName().Contains(slotType.ToString()))
            {
                noMultiplierNeeded = upgradables[i].NoMultiplierForUpgradeMenu();
                return upgradables[i].GetSprite();
            }
        }
        return null;
    }

    /// <summary>
    /// Uses the same substring matching as ChangePrefabsOfUpgradable, without reloading upgrade
    /// info or touching the pools.
    /// </summary>
    public void ChangeUpgradable(string upgradableTypeName)
    {
        for (int i = 0; i < upgradables.Count; i++)
        {
            if (upgradables[i].GetPrefabName().Contains(upgradableTypeName))
            {
                upgradables[i].Upgrade();
            }
        }
    }

    /// <summary>
    /// Called from StartTheGame, so level-based items are upgraded at every level start.
    /// </summary>
    void SetLevelBasedUpgradables()
    {
        foreach (IUpgradable levelBasedUpgradable in levelBasedUpgradables)
        {
            levelBasedUpgradable.Upgrade();
        }
    }

    /// <summary>
    /// Returns null until SpawnNewPool has registered a prefab for this food type.
    /// </summary>
    public GameObject SpawnNewItem(FoodTypeData foodType)
    {
        GameObject go;
        if (prefabDictinary.TryGetValue(foodType.ToString(), out go))
        {
            return MF_AutoPool.Spawn(go);
        }
        else
            return null;
    }

    /// <summary>
    /// Loads and pools the prefab for the food's current upgrade value only once, and later calls
    /// return the cached prefab; mapID 1, type name "X" and value 2 give the path Prefabs/Map01/X
    /// 2.
    /// </summary>
    public GameObject SpawnNewPool(FoodTypeData foodType)
    {
        var stringType = DataManager.GetFoodTypeString(foodType);
        // A missing key leaves upgradeValue at 0, which skips loading and returns null.
        dataManager.UpgradeInfo.UpgradeValues.TryGetValue(foodType.ToString(), out int upgradeValue);
        GameObject prefabObj = null;
        if (upgradeValue > 0)
        {
            if (!prefabDictinary.TryGetValue(foodType.ToString(), out prefabObj))
            {
                prefabObj = Resources.Load(string.Format("Prefabs/Map{0:D2}/{1} {2}", mapID, stringType, upgradeValue)) as GameObject;
                prefabDictinary.Add(foodType.ToString(), prefabObj);
                MF_AutoPool.InitializeSpawn(prefabObj, 4f, 6);
            }
        }
        else
        {
            Debug.Log("There is a problem with prefabName in UpgradeInfo: " + stringType);
        }

        return prefabObj;
    }

    /// <summary>
    /// Replaces the pool only when the upgrade value now points to a different prefab; a food type
    /// not yet in the dictionary is left for SpawnNewPool.
    /// </summary>
    void ChangePoolItem(FoodTypeData foodType)
    {
        var stringType = DataManager.GetFoodTypeString(foodType);
        dataManager.UpgradeInfo.UpgradeValues.TryGetValue(foodType.ToString(), out int upgradeValue);
        if (upgradeValue > 0)
        {
            GameObject prefabObj = null;
            if (prefabDictinary.TryGetValue(foodType.ToString(), out prefabObj))
            {
                GameObject tempObj = Resources.Load(string.Format("Prefabs/Map{0:D2}/{1} {2}", mapID, stringType, upgradeValue)) as GameObject;
                if (prefabObj != tempObj)
                {
                    // The old pool is removed before the dictionary points at the new prefab, so
                    // SpawnNewItem spawns upgraded items from then on.
                    MF_AutoPool.RemovePool(prefabObj);
                    prefabDictinary[foodType.ToString()] = tempObj;
                    MF_AutoPool.InitializeSpawn(tempObj, 4f, 6);
                }
            }
        }
        else
        {
            Debug.Log("There is a problem with prefabName in UpgradeInfo");
        }
    }
}
