/*
 * Balancing panel for level data. The map and level dropdowns load a level through DataManager,
 * and the FirstDetail values of every ordered food type are summed into worst, average and best
 * totals, which are shown with miss-reduced values and star targets. The tip and miss inputs
 * accept only values strictly between 0 and 1. CheckTheData walks every map and level, logging
 * order-data errors. ChangeAllOfTheGoals derives a goal for each level from difficulty curves and,
 * when the write toggle is on, stores it if it lies within the computed borders.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DataChecker : MonoBehaviour {
    private DataManager dataManager;
    /// <summary>
    /// These arrays are indexed by position in the child hierarchy. Dropdowns 0, 1 and 2 are map,
    /// level and upgrade. Input fields 0, 1 and 2 are tip, miss and goal. The price texts run from
    /// 0 to 8, so reordering children changes which field is which.
    /// </summary>
    private DropdownType[] dropdowns;
    private PriceInfoText[] priceInfos;
    private InputFieldType[] inputFieldTypes;
    private Toggle writeDataToggle;

    // Current Values
    private int mapID;
    /// <summary>
    /// mapID holds the 1-based map number (dropdown index plus one). levelID holds the 0-based
    /// level index, which is shown and logged plus one.
    /// </summary>
    private int levelID;
    private int itemUpgradeLevel;

    //Difficulty Level
    private int difficultyLevel;
    /// <summary>
    /// Gates whether ChangeAllOfTheGoals writes its computed goals, or only logs them.
    /// </summary>
    private bool isWriteDataOn;

    private float missPercentage;
    private float tipPercentage;
    /// <summary>
    /// Set as a side effect of every CalculatePriceInfos call and read by ChangeGoalInData. They
    /// therefore reflect the last level and tip value that were calculated.
    /// </summary>
    private int totalPriceWorstBorder;
    private int totalPriceBestBorder;

    public Text warningText;
    public Text levelText;
    public Text customerText;

    /// <summary>
    /// The largest miss share allowed, used to lower the worst-case border in CalculatePriceInfos.
    /// </summary>
    private float maxMissPercentage = 0.4f;
    private float initialMissPercentage = 0.25f;
    private float initialTipPercentage = 0.25f;

    /// <summary>
    /// DataManager is created with new rather than found as a component. The toggle is the first
    /// Toggle among the children.
    /// </summary>
    void Awake () {
        dataManager = new DataManager ();
        dropdowns = GetComponentsInChildren<DropdownType> ();
        priceInfos = GetComponentsInChildren<PriceInfoText> ();
        inputFieldTypes = GetComponentsInChildren<InputFieldType> ();
        writeDataToggle = GetComponentInChildren<Toggle> ();
        writeDataToggle.onValueChanged.AddListener (ChangeWriteData);
    }

    /// <summary>
    /// Each input text is set before its listener is added, and the first map is loaded before the
    /// dropdown listeners exist. This way the initial values fire no handlers.
    /// </summary>
    void Start () {
        tipPercentage = initialTipPercentage;
        inputFieldTypes[0].InputField.text = tipPercentage.ToString ();
        inputFieldTypes[0].InputField.onValueChanged.AddListener (ChangeTipAmount);
        missPercentage = initialMissPercentage;
        inputFieldTypes[1].InputField.text = missPercentage.ToString ();
        inputFieldTypes[1].InputField.onValueChanged.AddListener (ChangeMissPercentage);

        ChangeMapID (0);
        ChangeLevelID (0);
        itemUpgradeLevel = 0;
        difficultyLevel = 0;
        isWriteDataOn = false;
        dropdowns[0].Dropdown.onValueChanged.AddListener (ChangeMapID);
        dropdowns[1].Dropdown.onValueChanged.AddListener (ChangeLevelID);
        dropdowns[2].Dropdown.onValueChanged.AddListener (ChangeUpgradeLevel);
    }

    /// <summary>
    /// Switching maps always reloads level 0. If the level dropdown was not already 0, setting it
    /// also fires ChangeLevelID through its listener. The explicit call then guarantees a
    /// recalculation even when the value does not change.
    /// </summary>
    private void ChangeMapID (int dropdownIndex) {
        mapID = dropdownIndex + 1;
        dataManager.SetTheData (mapID);
        dropdowns[1].Dropdown.value = 0;
        ChangeLevelID (0);
    }

    private void ChangeLevelID (int dropdownIndex) {
        levelID = dropdownIndex;
        dataManager.SetLevelInfo (levelID);
        CheckPriceInfos (dataManager.LevelInfo);
    }

    /// <summary>
    /// Moves through the dropdown so that its display and its ChangeLevelID listener stay in step.
    /// </summary>
    public void NextLevel () {
        dropdowns[1].Dropdown.value = levelID + 1;
    }
    public void PrevLevel () {
        dropdowns[1].Dropdown.value = levelID - 1;
    }
    private void ChangeUpgradeLevel (int upgradeLevel) {
        itemUpgradeLevel = upgradeLevel;
        ReCalculatePriceInfos ();
    }

    private void ChangeDifficulty (int difficulty) {
        difficultyLevel = difficulty;
    }
    private void ChangeWriteData (bool writeData) {
        isWriteDataOn = writeData;
    }
    /// <summary>
    /// Rejected input leaves the old value in place. An accepted value only shows at the next
    /// recalculation, because nothing is recomputed here.
    /// </summary>
    public void ChangeMissPercentage (string s) {
        float temp = ChangeValueWithString (s);
        if (temp > 0) {
            missPercentage = temp;
        }
    }
    public void ChangeTipAmount (string s) {
        float temp = ChangeValueWithString (s);
        if (temp > 0) {
            tipPercentage = temp;
        }
    }

    /// <summary>
    /// Returns -1 for anything not strictly between 0 and 1. For example, "0.3" gives 0.3, while
    /// "1" gives -1, and "abc" parses to 0 and gives -1. Parsing follows the current culture's
    /// decimal separator.
    /// </summary>
    public float ChangeValueWithString (string s) {
        float result = -1f;
        double tempVal = 0f;
        double.TryParse (s, out tempVal);
        if (tempVal > 0 && tempVal < 1) {
            result = (float) tempVal;
        }
        return result;
    }

    public void ReCalculatePriceInfos () {
        CheckPriceInfos (dataManager.LevelInfo);
    }

    private void CheckPriceInfos (LevelInfo levelInfo) {
        int totalPriceWorst = 0;
        int totalPriceAverage = 0;
        int totalPriceBest = 0;
        CalculatePriceInfos (levelInfo, itemUpgradeLevel, tipPercentage, out totalPriceWorst, out totalPriceAverage, out totalPriceBest);
        UpdateVisuals (totalPriceWorst, totalPriceAverage, totalPriceBest, levelInfo.goalPrice, levelInfo.CustomerDatas.Count, missPercentage, levelInfo.secondStarRatio, levelInfo.thirdStarRatio);
    }

    /// <summary>
    /// For each customer, each accepted item and each food type in it, the first matching ItemInfo
    /// adds FirstDetail at the chosen upgrade level to the worst total, and FirstDetail 0 and 3 to
    /// the two borders. A type with no match adds nothing. FirstDetail needs at least four entries,
    /// and itemUpgradeLevel must be a valid index.
    /// </summary>
    private void CalculatePriceInfos (LevelInfo levelInfo, int itemUpgradeLevel, float tipPercentage, out int totalPriceWorst, out int totalPriceAverage, out int totalPriceBest) {
        totalPriceWorst = 0;
        totalPriceAverage = 0;
        totalPriceBest = 0;
        totalPriceWorstBorder = 0;
        totalPriceBestBorder = 0;
        for (int i = 0; i < levelInfo.CustomerDatas.Count; i++) {
            List<ItemData> currentAcceptedItems = levelInfo.CustomerDatas[i].AcceptedItems;
            for (int j = 0; j < currentAcceptedItems.Count; j++) {
                if (currentAcceptedItems[j].NewItemTypesEnum != null) {
                    for (int k = 0; k < currentAcceptedItems[j].NewItemTypesEnum.Count; k++) {
                        if (dataManager.ItemInfoList != null) {
                            foreach (ItemInfo itemInfo in dataManager.ItemInfoList.ItemInfos) {
                                if (itemInfo.ItemFoodType == currentAcceptedItems[j].NewItemTypesEnum[k]) {
                                    totalPriceWorst = totalPriceWorst + itemInfo.FirstDetail[itemUpgradeLevel];
                                    totalPriceWorstBorder += itemInfo.FirstDetail[0];
                                    totalPriceBestBorder += itemInfo.FirstDetail[3];
                                    break;
                                }
                            }
                        } else {
                            Debug.LogError (" There is a problem with ItemInfoList Data");
                        }
                    }
                }
            }
        }
        // Example: FirstDetail 0 sums to 80 and FirstDetail 3 sums to 200, with tip 0.25. The
        // lower border is (int)(80 × 0.6) = 48 and the upper border is (int)(200 × 1.5) = 300.
        totalPriceWorstBorder = (int) (totalPriceWorstBorder * (1f - maxMissPercentage));
        totalPriceBestBorder = (int) (totalPriceBestBorder * (1f + 2 * tipPercentage));
        // Average adds one tip and best adds two. For example, worst 100 with tip 0.25 gives
        // ceilings of 125 and 150.
        totalPriceAverage = Mathf.CeilToInt (totalPriceWorst * (1f + tipPercentage));
        totalPriceBest = Mathf.CeilToInt (totalPriceWorst * (1f + tipPercentage * 2));
    }

    /// <summary>
    /// Texts 0 to 2 show the raw totals, 3 to 5 show them reduced by the miss share, and 6 to 8
    /// show the goal with its second and third star targets. For example, worst 100 with miss 0.25
    /// gives 75, and goal 200 with third ratio 1.6 gives 320.
    /// </summary>
    private void UpdateVisuals (int totalPriceWorst, int totalPriceAverage, int totalPriceBest, int goalPrice, int customerCount, float missPercentage, float secondStarRatio, float thirdStarRatio) {
        priceInfos[0].GetComponent<Text> ().text = totalPriceWorst.ToString ();
        priceInfos[1].GetComponent<Text> ().text = totalPriceAverage.ToString ();
        priceInfos[2].GetComponent<Text> ().text = totalPriceBest.ToString ();
        priceInfos[3].GetComponent<Text> ().text = Mathf.CeilToInt (totalPriceWorst * (1f - missPercentage)).ToString ();
        priceInfos[4].GetComponent<Text> ().text = Mathf.CeilToInt (totalPriceAverage * (1f - missPercentage)).ToString ();
        priceInfos[5].GetComponent<Text> ().text = Mathf.CeilToInt (totalPriceBest * (1f - missPercentage)).ToString ();
        priceInfos[6].GetComponent<Text> ().text = goalPrice.ToString ();
        priceInfos[7].GetComponent<Text> ().text = Mathf.CeilToInt (goalPrice * secondStarRatio).ToString ();
        priceInfos[8].GetComponent<Text> ().text = Mathf.CeilToInt (goalPrice * thirdStarRatio).ToString ();

        customerText.text = customerCount.ToString ();
        levelText.text = (levelID + 1).ToString ();

        inputFieldTypes[2].InputField.text = goalPrice.ToString ();

        if (warningText != null) {

            // The warning appears when even the best total, before misses, falls short of the
            // three-star target.
            if (totalPriceBest < Mathf.CeilToInt (goalPrice * thirdStarRatio)) {
                warningText.gameObject.SetActive (true);
            } else {
                warningText.gameObject.SetActive (false);
            }

        }

    }

    /// <summary>
    /// On unparsable text, int.TryParse sets result to 0, which then fails the border check unless
    /// the lower border is negative. The borders used are the ones from the level's last
    /// calculation.
    /// </summary>
    public void ChangeGoal () {
        int result = dataManager.LevelInfo.goalPrice;
        int.TryParse (inputFieldTypes[2].InputField.text, out result);
        ChangeGoalInData (result, dataManager.LevelInfo.thirdStarRatio);
        ReCalculatePriceInfos ();
    }

    private void ChangeGoalInData (int newGoal, float thirdStarRatio) {
        // A goal is stored only if it differs from the current one, is strictly above the lower
        // border, and times the third ratio stays below the upper border. For example, with
        // borders 48 and 300 and ratio 1.6, 150 gives 240 and is kept, while 200 gives 320 and is
        // only logged.
        if (newGoal != dataManager.LevelInfo.goalPrice && newGoal > totalPriceWorstBorder && newGoal * thirdStarRatio < totalPriceBestBorder) {
            dataManager.LevelInfo.goalPrice = newGoal;
        } else {
            Debug.Log (string.Format ("Min: {0:D2} Max: {1:D2} - New Goal: {2:D2}.", totalPriceWorstBorder, totalPriceBestBorder, newGoal));
        }
        SaveChanges ();
    }

    /// <summary>
    /// Every map is checked against the level dropdown's dropdownCount. Each ChangeLevelID call
    /// also recalculates and redraws the panel along the way.
    /// </summary>
    public void CheckTheData () {
        int tempMapID = mapID;
        int tempLevelId = levelID;
        for (int i = 0; i < dropdowns[0].dropdownCount; i++) {
            ChangeMapID (i);
            for (int j = 0; j < dropdowns[1].dropdownCount; j++) {
                ChangeLevelID (j);
                CheckLevelDataForError (dataManager.LevelInfo);
                ItemDataControl (dataManager.LevelInfo);
            }
        }
        // mapID is 1-based, so one is subtracted to get the dropdown index. The level is then
        // restored through the dropdown, which ChangeMapID has just reset to 0.
        ChangeMapID (tempMapID - 1);
        dropdowns[1].Dropdown.value = tempLevelId;
    }

    /// <summary>
    /// Creation times must not decrease along the list, though equal times pass. For example, times
    /// 5 then 3 flag customer 2.
    /// </summary>
    private void CheckLevelDataForError (LevelInfo levelInfo) {
        for (int i = 1; i < levelInfo.CustomerDatas.Count; i++) {
            if (levelInfo.CustomerDatas[i].CustomerCreationTime < levelInfo.CustomerDatas[i - 1].CustomerCreationTime) {
                Debug.Log (string.Format ("Error: Level{0:D2} - Customer{1:D2} has error of NON-INCREASING Customer Time.", levelID + 1, i + 1));
            }
        }

    }

    /// <summary>
    /// An order that starts with BurnablePlate or Garbage must continue with a Food. Any other
    /// first type must be ordered alone and be a Drink, ReadyToServe or SideFood. Only the first
    /// two entries are inspected.
    /// </summary>
    private void ItemDataControl (LevelInfo levelInfo) {
        for (int i = 0; i < levelInfo.CustomerDatas.Count; i++) {
            List<ItemData> currentAcceptedItems = levelInfo.CustomerDatas[i].AcceptedItems;
            // Each accepted item of a customer is judged on its own, and null or empty type lists
            // are skipped.
            for (int j = 0; j < currentAcceptedItems.Count; j++) {
                if (currentAcceptedItems[j].NewItemTypesEnum != null && currentAcceptedItems[j].NewItemTypesEnum.Count > 0) {
                    if (currentAcceptedItems[j].NewItemTypesEnum[0].foodTypePart1 == FoodType_Part1.BurnablePlate || currentAcceptedItems[j].NewItemTypesEnum[0].foodTypePart1 == FoodType_Part1.Garbage) //Tabağı tek başına sipariş ediyorsa Garbage olabiliyor
                    {
                        if (currentAcceptedItems[j].NewItemTypesEnum.Count <= 1) //Sadece plate sipariş edilmişse
                        {
                            Debug.Log (string.Format ("Error: Only Plate Ordered. Map{0:D2} - Level{1:D2} - Customer{2:D2} => FoodTypes - {3}", mapID, levelID + 1, i + 1, currentAcceptedItems[j].NewItemTypesEnum[0]));
                        } else if (currentAcceptedItems[j].NewItemTypesEnum[1].foodTypePart1 == FoodType_Part1.Food) //Bir adet daha sipariş edilmişse ve ana yemek ise
                        {
                            int unlockLevel = 0;
                            LevelBasedInfoItem levelBasedInfo;
                            // A food missing from the map leaves unlockLevel at 0 and so passes.
                            dataManager.LevelBasedUpgradeMap.TryGetValue (currentAcceptedItems[j].NewItemTypesEnum[1], out levelBasedInfo);
                            if (levelBasedInfo != null) {
                                unlockLevel = levelBasedInfo.itemValue;
                            }

                            // Example: a food that unlocks at level 6 is flagged on levelID 4,
                            // which is level 5, because 6 > 5.
                            if (unlockLevel > (levelID + 1)) //Bir sonraki levelda kullanılamıyorsa o yemeği yeni yapıyoruz demektir.
                            {
                                Debug.Log (string.Format ("Error: Plate do not any usable item for plate.. Map{0:D2} - Level{1:D2} - Customer{2:D2} => FoodTypes - {3}", mapID, levelID + 1, i + 1, currentAcceptedItems[j].NewItemTypesEnum[0]));
                            }
                        } else {
                            Debug.Log (string.Format ("Error: Plate do not have main food. Map{0:D2} - Level{1:D2} - Customer{2:D2} => FoodTypes - {3}", mapID, levelID + 1, i + 1, currentAcceptedItems[j].NewItemTypesEnum[0]));
                        }
                    } else {
                        if (currentAcceptedItems[j].NewItemTypesEnum.Count > 1) {
                            Debug.Log (string.Format ("Error: Single Item Ordered with others. Map{0:D2} - Level{1:D2} - Customer{2:D2} => FoodTypes - {3}, {4}", mapID, levelID + 1, i + 1, currentAcceptedItems[j].NewItemTypesEnum[0], currentAcceptedItems[j].NewItemTypesEnum[1]));
                        }

                        else if (currentAcceptedItems[j].NewItemTypesEnum[0].foodTypePart1 != FoodType_Part1.Drink &&
                            currentAcceptedItems[j].NewItemTypesEnum[0].foodTypePart1 != FoodType_Part1.ReadyToServe &&
                            currentAcceptedItems[j].NewItemTypesEnum[0].foodTypePart1 != FoodType_Part1.SideFood) {
                            Debug.Log (string.Format ("Error: Non-Single item ordered alone. Map{0:D2} - Level{1:D2} - Customer{2:D2} => FoodType - {3}", mapID, levelID + 1, i + 1, currentAcceptedItems[j].NewItemTypesEnum[0]));

                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// With difficultyLevel 0, misses start at 0.4 and fall by 0.001 per level, and tips start at 0
    /// and rise by 0.01. The star value starts at 1.2 and rises by 0.001, with an upgrade interval
    /// of 10. Only the current map's levels are visited.
    /// </summary>
    public void ChangeAllOfTheGoals () {
        int tempLevelId = levelID;
        for (int i = 0; i < dropdowns[1].dropdownCount; i++) {
            ChangeLevelID (i);
            CalculateGoalOfTheLevel (dataManager.LevelInfo, levelID, 0.4f - 0.01f * difficultyLevel, -0.001f * (difficultyLevel + 1), 0f + difficultyLevel * 0.02f, 0.01f, 1.2f - difficultyLevel * 0.02f, 0.001f * (difficultyLevel + 1), 10, difficultyLevel);
        }
        // Levels were switched without touching the dropdown, so reloading the starting level
        // brings the panel back in line with it.
        ChangeLevelID (tempLevelId);
    }

    /// <summary>
    /// Miss, tip and star value grow linearly with the level index. The goal is computed with these
    /// values and a scheduled upgrade level instead of the panel's inputs, and CalculatePriceInfos
    /// recomputes the borders with them as well.
    /// </summary>
    private void CalculateGoalOfTheLevel (LevelInfo levelInfo, int curLevelID, float startMissPercentage, float missIncreaseAmount, float startTipPercentage, float tipIncreaseAmount, float starValueStart, float starIncreaseAmount, int upgradeLevelChangeInterval, int difficulty) {
        int totalPriceWorst = 0;
        int totalPriceAverage = 0;
        int totalPriceBest = 0;
        float tempMissPercentage = curLevelID * missIncreaseAmount + startMissPercentage;
        float tempTipPercentage = curLevelID * tipIncreaseAmount + startTipPercentage;
        float tempStarValue = curLevelID * starIncreaseAmount + starValueStart;
        int tempUpgradeLevel = 0;
        // Below difficulty 2, levels 0–9 use upgrade 0, 10–19 use 1, and so on, wrapping after 3
        // at level 40. Otherwise, levels 0–4 use 0, 5–9 use 1, 10–19 use 2, 20–39 use 3 and 40–59
        // use 2 again.
        if (difficulty < 2) {
            tempUpgradeLevel = curLevelID / upgradeLevelChangeInterval % 4;
        } else {
            if (curLevelID < 10) {
                tempUpgradeLevel = (curLevelID / (upgradeLevelChangeInterval / 2)) % 2;
            } else {
                tempUpgradeLevel = curLevelID / (upgradeLevelChangeInterval * 2) % 2 + 2;
            }
        }
        CalculatePriceInfos (levelInfo, tempUpgradeLevel, tempTipPercentage, out totalPriceWorst, out totalPriceAverage, out totalPriceBest);
        // The goal is rounded up to a multiple of 5. For example, average 125, miss 0.4 and star
        // value 1.2 give 125 × 0.6 / 6 = 12.5, whose ceiling is 13, for a goal of 65.
        int newGoal = Mathf.CeilToInt (totalPriceAverage * (1f - tempMissPercentage) / (tempStarValue * 5)) * 5;
        Debug.Log (string.Format ("Level{0:D2} Goal: {1:D2} - New Goal: {2:D2}.", curLevelID + 1, levelInfo.goalPrice, newGoal));
        // Writing goes through the same border check as a manual goal change.
        if (isWriteDataOn) {
            ChangeGoalInData (newGoal, levelInfo.thirdStarRatio);
        }
    }

    /// <summary>
    /// Derives both star ratios from one step. For example, 0.3 gives 1.3 and 1.6, the LevelInfo
    /// defaults.
    /// </summary>
    private void ChangeRatiosInData (float ratio) {
        dataManager.LevelInfo.secondStarRatio = 1f + ratio;
        dataManager.LevelInfo.thirdStarRatio = 1f + 2 * ratio;
    }

    public void ChangeAllTimesInLevelInfoList () {

    }

    public void SaveChanges () {
    }
}
