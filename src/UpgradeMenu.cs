/*
 * Builds and runs an upgrade list. Start creates one button per upgradable item and per slot,
 * sorts them by the level that unlocks them, enables those unlocked, and selects the last unlocked
 * one. Selecting a button fills a shared info box with the current value, the next value and the
 * price for its stored upgrade level. The upgrade button charges that price, raises the level to
 * at most four, saves it and logs analytics. The selected index and the current coin and diamond
 * costs are state shared between selection and purchase.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeMenu : MonoBehaviour
{
    public GameObject upgradeObjectButton;

    /// <summary>
    /// Stored levels run up to this value; at level 4 the next-value column and the prices are
    /// hidden and purchases are refused.
    /// </summary>
    private int maxUpgradeLevel = 4; // MAX UPGRADE SIZE 4

    private GarnorexToggleGroup toggleButtonsParent;

    private List<UpgradeObject> upgradeObjects;

    private Transform upgradeInfoBox;
    private Transform upgradeButton;

    private UpgradeInfo upgradeInfo;

    private Image upgradeImage;
    private Text slotNumberText;
    private GameObject upgradeCompleteCheck;
    private GameObject finalUpgradeNotifier;

    private Transform[] upgradeInfoHolderList;
    /// <summary>
    /// Filled in hierarchy order and read by position in SetUpgradeInfos. Entries 0 and 1 are the
    /// first detail's current and next value; entries 2 and 3 are the second detail's.
    /// </summary>
    private UpgradeInfoText[] infoTexts;

    private Transform[] priceInfoHolderList;
    /// <summary>
    /// Index 0 shows the coin price and index 1 the diamond price.
    /// </summary>
    private PriceInfoText[] priceInfos;

    private UpgradeInfoHeader[] upgradeInfoHeaders;

    /// <summary>
    /// Index into upgradeObjects of the button last chosen; the upgrade button acts on this entry.
    /// </summary>
    private int selectionIndex;

    /// <summary>
    /// Costs of the selected entry's next level, set by SetPriceInfos and read by the purchase,
    /// payment and analytics steps.
    /// </summary>
    private int currentCoinCost;
    private int currentDiamondCost;

    /// <summary>
    /// Highest sorted index found unlocked. The menu selects and scrolls to it, and
    /// ReArrangeButtons continues its scan after it.
    /// </summary>
    private int lastOpenedUpgradeObjectIndex;

    private ScrollRectController scrollRectController;

    /// <summary>
    /// Parts of the info box are found by fixed hierarchy paths, so renaming any of these children
    /// breaks the lookups.
    /// </summary>
    private void Awake()
    {
        lastOpenedUpgradeObjectIndex = 0;
        toggleButtonsParent = GetComponentInChildren<GarnorexToggleGroup>();
        upgradeInfoBox = transform.Find("UpgradeMenu/UpgradeWindow/InfoBox");

        Transform childObj = upgradeInfoBox.transform.Find("UpgradeInfoArea");
        upgradeInfoHolderList = new Transform[childObj.childCount];
        for (int i = 0; i < childObj.childCount; i++)
        {
            upgradeInfoHolderList[i] = childObj.GetChild(i);
        }

        // The info and price areas each need at least one child, since the component lists are
        // gathered from the parent of child 0.
        upgradeInfoHeaders = upgradeInfoHolderList[0].parent.GetComponentsInChildren<UpgradeInfoHeader>();
        infoTexts = upgradeInfoHolderList[0].parent.GetComponentsInChildren<UpgradeInfoText>();

        childObj = upgradeInfoBox.transform.Find("ButtonHolder/UpgradeButton/PriceInfoArea");
        priceInfoHolderList = new Transform[childObj.childCount];
        for (int i = 0; i < childObj.childCount; i++)
        {
            priceInfoHolderList[i] = childObj.GetChild(i);
        }

        priceInfos = priceInfoHolderList[0].parent.GetComponentsInChildren<PriceInfoText>();

        upgradeButton = upgradeInfoBox.transform.Find("ButtonHolder/UpgradeButton");

        upgradeImage = upgradeInfoBox.transform.Find("Horizontal/UpgradeImage").GetComponent<Image>();
        slotNumberText = upgradeInfoBox.transform.Find("Horizontal/SlotNumberText").GetComponent<Text>();
        upgradeCompleteCheck = upgradeInfoBox.transform.Find("CompletedCheckImage").gameObject;
        finalUpgradeNotifier = upgradeInfoBox.transform.Find("Horizontal/FinalUpgradeNotifier").gameObject;

        scrollRectController = GetComponentInChildren<ScrollRectController>();
    }

    private void Start()
    {
        upgradeInfo = GamePlayController.Instance.DataManager.UpgradeInfo;

        upgradeObjects = new List<UpgradeObject>();

        // Instantiate For Items
        foreach (ItemInfo itemInfo in GamePlayController.Instance.DataManager.ItemInfoList.ItemInfos)
        {
            // Items flagged isNonUgradable get no button; every slot gets one.
            if (itemInfo.isNonUgradable == false)
            {
                UpgradeObject newItem = InstantiateTheButton();
                newItem.slotObject = SlotType.None;
                newItem.foodObject = itemInfo.ItemFoodType;
            }
        }

        // Instantiate For Slots
        foreach (SlotInfo slotInfo in GamePlayController.Instance.DataManager.SlotInfoList.SlotInfos)
        {
            UpgradeObject newObject = InstantiateTheButton();
            newObject.slotObject = slotInfo.SlotType;
        }

        // The sort key is the unlock level: an item's itemValue from LevelBasedUpgradeMap or a
        // slot's value from SlotLevelBasedUpgradeMap, with 0 when no entry exists. OrderBy is
        // stable, so equal levels keep creation order, items before slots.
        var orderedItems = upgradeObjects.OrderBy(item =>
        {
            int orderLevel = 0;
            if (item.slotObject == SlotType.None)
            {
                LevelBasedInfoItem levelBasedInfo;
                GamePlayController.Instance.DataManager.LevelBasedUpgradeMap.TryGetValue(item.foodObject, out levelBasedInfo);
                if (levelBasedInfo != null)
                {
                    orderLevel = levelBasedInfo.itemValue;
                }
            }
            else
            {
                GamePlayController.Instance.DataManager.SlotLevelBasedUpgradeMap.TryGetValue(item.slotObject, out orderLevel);
            }
            return orderLevel;
        });

        upgradeObjects = orderedItems.ToList();

        for (int t = 0; t < upgradeObjects.Count; t++)
        {
            // The loop variable is copied so each listener captures its own index rather than the
            // single variable shared by every iteration.
            int buttonIndex = t;
            upgradeObjects[t].GetComponent<Button>().onClick.AddListener(() => OnValueChanged(buttonIndex));
            // Moving each button to the end in sorted order makes the sibling order, and so the
            // list on screen, match upgradeObjects.
            upgradeObjects[t].transform.SetAsLastSibling();

            SetStarNumber(t);
            // Entries are sorted by level, so the last interactable one found becomes the one
            // opened by default.
            if (SetInteractability(t, GamePlayController.Instance.DataManager.GetLastUnlockedLevelId() + 1))
            {
                lastOpenedUpgradeObjectIndex = t;
            }
        }

        upgradeImage.preserveAspect = true;

        // The content height fits every button plus 25 units of spacing; for example, 100-unit
        // buttons and 8 entries give 1000.
        toggleButtonsParent.GetComponent<RectTransform>().sizeDelta = new Vector2(toggleButtonsParent.GetComponent<RectTransform>().rect.width, (upgradeObjectButton.GetComponent<RectTransform>().rect.height + 25) * upgradeObjects.Count);
        toggleButtonsParent.InitializeTheToggleGroup(upgradeObjects.ToArray());
        StartCoroutine("OnValueChangeOnStart");
    }

    /// <summary>
    /// Adds the new button's UpgradeObject to upgradeObjects in creation order, before sorting.
    /// Callers then set its item or slot identity.
    /// </summary>
    private UpgradeObject InstantiateTheButton()
    {
        GameObject newButton = Instantiate(upgradeObjectButton, toggleButtonsParent.transform, false);
        upgradeObjects.Add(newButton.GetComponent<UpgradeObject>());
        return newButton.GetComponent<UpgradeObject>();
    }

    IEnumerator OnValueChangeOnStart()
    {
        yield return new WaitForEndOfFrame();
        OnValueChanged(lastOpenedUpgradeObjectIndex);
        ChangeScroll();
    }

    /// <summary>
    /// The snap runs 0.3 seconds later and reads lastOpenedUpgradeObjectIndex only then, so any
    /// update made in between, as by ReArrangeButtons, is the one it scrolls to.
    /// </summary>
    private void ChangeScroll()
    {
        Invoke("CallScroll", 0.3f);
    }

    private void CallScroll()
    {
        StartCoroutine(scrollRectController.SnapToIndexAnim(lastOpenedUpgradeObjectIndex, upgradeObjects.Count));
    }

    private bool SetInteractability(int index, int lastOpenedLevelIndex)
    {
        bool isItActivateForInteraction = false;
        int objectLevelInteger = 0;
        if (upgradeObjects[index].slotObject == SlotType.None)
        {
            LevelBasedInfoItem levelBasedInfo;
            GamePlayController.Instance.DataManager.LevelBasedUpgradeMap.TryGetValue(upgradeObjects[index].foodObject, out levelBasedInfo);
            if (levelBasedInfo != null)
            {
                objectLevelInteger = levelBasedInfo.itemValue;
            }
        }
        else
        {
            GamePlayController.Instance.DataManager.SlotLevelBasedUpgradeMap.TryGetValue(upgradeObjects[index].slotObject, out objectLevelInteger);
        }

        // An entry is interactable when its unlock level is not negative and at most
        // lastOpenedLevelIndex. With last unlocked level id 2 the limit is 3: level 3 is enabled,
        // level 4 and level -1 are not, and an entry missing from the maps gets level 0.
        isItActivateForInteraction = objectLevelInteger >= 0 && objectLevelInteger <= lastOpenedLevelIndex;

        upgradeObjects[index].ChangeInteractable(isItActivateForInteraction);
        return isItActivateForInteraction;
    }

    /// <summary>
    /// Called by OnEnableChecker whenever its object is enabled again after the first time.
    /// </summary>
    public void OnEnableFromChild()
    {
        ChangeScroll();
        ReArrangeButtons();
    }

    private void ReArrangeButtons()
    {
        // upgradeObjects is null until Start has run, so an earlier call does nothing.
        if (upgradeObjects != null)
        {
            // Only entries after the last unlocked one are checked, and the scan stops at the
            // first still locked, relying on the level-sorted order. Each newly unlocked entry
            // plays a star shine at the info box image.
            for (int i = lastOpenedUpgradeObjectIndex + 1; i < upgradeObjects.Count; i++)
            {
                SetStarNumber(i);
                if (SetInteractability(i, GamePlayController.Instance.DataManager.GetLastUnlockedLevelId() + 1))
                {
                    lastOpenedUpgradeObjectIndex = i;
                    GamePlayController.Instance.MenuManager.ParticleManager.CreateTheAnimation(ParticleManager.Instance.StarShineParticle, upgradeImage.transform.position, isLocalGameObject: true);
                }
                else
                {
                    break;
                }
            }

            // Reselects lastOpenedUpgradeObjectIndex, which may have moved forward, at the end of
            // the frame.
            StartCoroutine("OnValueChangeOnStart");
        }
    }

    private void OnValueChanged(int index)
    {
        SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.ui_button_pressed);

        toggleButtonsParent.ChangeToggleSetting(index);
        selectionIndex = index;

        // The chosen entry's stored level, looked up by its upgrade name, decides both the
        // max-level display here and what the info box shows.
        int upgradeIndex = upgradeInfo.UpgradeValues[upgradeObjects[selectionIndex].GetUpgradeName()];
        if (upgradeIndex == maxUpgradeLevel)
        {
            upgradeButton.gameObject.SetActive(false);
            upgradeCompleteCheck.SetActive(true);
            finalUpgradeNotifier.SetActive(true);
        }
        else
        {
            upgradeButton.gameObject.SetActive(true);
            upgradeCompleteCheck.SetActive(false);
            finalUpgradeNotifier.SetActive(false);
        }

        ChangeSpriteInInfoBox(upgradeIndex);
    }

    private void ChangeLocalizationOfTheText(Text textObject, string localizationKey)
    {
        I2.Loc.Localize localizeComponent = textObject.GetComponent<I2.Loc.Localize>();
        // A Localize component keeps the text bound to the term so it follows later language
        // changes; without one, the current translation is written once.
        if (localizeComponent != null)
        {
            localizeComponent.SetTerm(localizationKey);
        }
        else
        {
            textObject.text = I2.Loc.LocalizationManager.GetTranslation(localizationKey);
        }
    }

    private void ChangeSpriteInInfoBox(int upgradeIndex)
    {
        // A stored level of 0 or less leaves the info box as it was, since the detail arrays are
        // read at level minus one.
        if (upgradeIndex > 0)
        {
            if (upgradeObjects[selectionIndex].slotObject == SlotType.None)
            {
                FoodTypeData foodType = upgradeObjects[selectionIndex].foodObject;
                ChangeLocalizationOfTheText(upgradeInfoHeaders[0].GetComponent<Text>(), "Price");

                upgradeImage.sprite = GamePlayController.Instance.UpgradeSpriteGetter(foodType);

                if (GamePlayController.Instance.DataManager.ItemInfoList != null)
                {
                    foreach (ItemInfo itemInfo in GamePlayController.Instance.DataManager.ItemInfoList.ItemInfos)
                    {
                        if (itemInfo.ItemFoodType == foodType)
                        {
                            if (itemInfo.upgradeTogetherList != null)
                            {
                                foreach (FoodTypeData itm in itemInfo.upgradeTogetherList)
                                {
                                    // Items in upgradeTogetherList are pulled to this item's
                                    // level; the save and the prefab change happen only for
                                    // entries whose level differs.
                                    if (upgradeIndex != upgradeInfo.UpgradeValues[itm.ToString()])
                                    {
                                        upgradeInfo.UpgradeValues[itm.ToString()] = upgradeIndex;
                                        // Saved under "Map" plus the map id padded to two digits,
                                        // so map 3 gives "Map03".
                                        SaveManager.SaveMapUpgradeInfo("Map" + string.Format("{0:D2}", GamePlayController.Instance.mapID), upgradeInfo);
                                        GamePlayController.Instance.ChangePrefabsOfUpgradable(itm.ToString());
                                    }
                                }
                            }
                            slotNumberText.gameObject.SetActive(false);
                            // Below the maximum, the current value detail[level - 1] and the next
                            // value detail[level] are shown with the price stored at index level.
                            // At level 2 that is FirstDetail[1], FirstDetail[2] and
                            // PriceInCoins[2]. Items pass -1 for the second detail so its row is
                            // hidden.
                            if (upgradeIndex < maxUpgradeLevel)
                            {
                                SetUpgradeInfos(upgradeIndex, new int[4] { itemInfo.FirstDetail[upgradeIndex - 1], itemInfo.FirstDetail[upgradeIndex], -1, -1 });
                                SetPriceInfos(upgradeIndex, itemInfo.PriceInCoins[upgradeIndex], itemInfo.PriceInDiamonds[upgradeIndex]);
                            }
                            else
                            {
                                // At the maximum only the current value remains, and zero prices
                                // hide both price labels.
                                SetUpgradeInfos(upgradeIndex, new int[4] { itemInfo.FirstDetail[upgradeIndex - 1], -1, -1, -1 });
                                SetPriceInfos(upgradeIndex, 0, 0);
                            }
                            break;
                        }
                    }
                }
                else
                {
                    Debug.LogError(" There is a problem with ItemInfoList Data");
                }
            }
            else
            {
                SlotType slotType = upgradeObjects[selectionIndex].slotObject;
                // Slot entries label the first detail as a tap count for TapBoard_0 and as a
                // portion otherwise; the second detail is the waiting time.
                if (slotType == SlotType.TapBoard_0)
                {
                    ChangeLocalizationOfTheText(upgradeInfoHeaders[0].GetComponent<Text>(), "Tap Count");
                }
                else
                {
                    ChangeLocalizationOfTheText(upgradeInfoHeaders[0].GetComponent<Text>(), "Portion");
                }
                ChangeLocalizationOfTheText(upgradeInfoHeaders[1].GetComponent<Text>(), "WaitingTime");

                bool noMultiplierNeeded;
                upgradeImage.sprite = GamePlayController.Instance.UpgradeSpriteGetter(slotType, out noMultiplierNeeded);

                if (GamePlayController.Instance.DataManager.SlotInfoList != null)
                {
                    foreach (SlotInfo item in GamePlayController.Instance.DataManager.SlotInfoList.SlotInfos)
                    {
                        if (item.SlotType == slotType)
                        {
                            if (upgradeIndex < maxUpgradeLevel)
                            {
                                // Both details get current and next values; at level 1 these are
                                // FirstDetail[0], FirstDetail[1], SecondDetail[0] and
                                // SecondDetail[1].
                                SetUpgradeInfos(upgradeIndex, new int[4]
                                {   item.FirstDetail[upgradeIndex - 1],
                                    item.FirstDetail[upgradeIndex],
                                    item.SecondDetail[upgradeIndex - 1],
                                    item.SecondDetail[upgradeIndex] });
                                SetPriceInfos(upgradeIndex, item.PriceInCoins[upgradeIndex], item.PriceInDiamonds[upgradeIndex]);
                            }
                            else
                            {
                                SetUpgradeInfos(upgradeIndex, new int[4]
                                {   item.FirstDetail[upgradeIndex - 1],
                                    -1,
                                    item.SecondDetail[upgradeIndex - 1],
                                    -1 });
                                SetPriceInfos(upgradeIndex, 0, 0);
                            }
                            // The "x" count label shows only when the sprite getter reports false
                            // in noMultiplierNeeded.
                            SetSlotNumber(condition: !noMultiplierNeeded, upgradeIndex: upgradeIndex, slotNumberInt: item.FirstDetail[upgradeIndex - 1]);
                            break;
                        }
                    }
                }
                else
                {
                    Debug.LogError(" There is a problem with ItemInfoList Data");
                }
            }
        }
    }

    private void SetUpgradeInfos(int upgradeIndex, int[] upgradeInfoDetails)
    {
        for (int i = 0; i < infoTexts.Length; i++)
        {
            // An entry is hidden when its value is 0 or below, or when it is a next value (odd
            // index) equal to the current value before it. For {5, 5, 3, 4} the first row shows
            // only 5 and the second shows 3 and 4. Entries 0 and 2 also show or hide their row's
            // grandparent object. infoTexts.Length must not exceed the four details passed in.
            if (upgradeInfoDetails[i] <= 0 || ((i % 2 == 1) && (upgradeInfoDetails[i] == upgradeInfoDetails[i - 1])))
            {
                infoTexts[i].transform.parent.gameObject.SetActive(false);
                if (i == 0)
                {
                    infoTexts[0].transform.parent.parent.gameObject.SetActive(false);
                }
                else if (i == 2)
                {
                    infoTexts[2].transform.parent.parent.gameObject.SetActive(false);
                }
            }
            else
            {
                infoTexts[i].transform.parent.gameObject.SetActive(true);
                infoTexts[i].GetComponent<Text>().text = upgradeInfoDetails[i].ToString();

                if (i == 0)
                {
                    infoTexts[0].transform.parent.parent.gameObject.SetActive(true);
                }
                else if (i == 2)
                {
                    infoTexts[2].transform.parent.parent.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Visibility follows condition alone, while the text becomes "x" plus the count, so 3 gives
    /// "x3".
    /// </summary>
    private void SetSlotNumber(bool condition, int upgradeIndex, int slotNumberInt)
    {
        slotNumberText.gameObject.SetActive(condition);
        if (upgradeIndex <= maxUpgradeLevel)
        {
            slotNumberText.text = "x" + slotNumberInt.ToString();
        }
    }

    private void SetPriceInfos(int upgradeIndex, int priceInCoins, int priceInDiamonds)
    {
        // Stored for the purchase even when the labels are hidden; at the maximum both are 0.
        currentCoinCost = priceInCoins;
        currentDiamondCost = priceInDiamonds;

        bool[] isMoneyNumberActive = new bool[2] { false, false };
        // A price label shows only below the maximum and for a positive amount, so coins 150 and
        // diamonds 0 show just the coin label.
        if (upgradeIndex < maxUpgradeLevel)
        {
            if (priceInCoins > 0)
            {
                isMoneyNumberActive[0] = true;
                priceInfos[0].GetComponent<Text>().text = priceInCoins.ToString();
            }
            if (priceInDiamonds > 0)
            {
                isMoneyNumberActive[1] = true;
                priceInfos[1].GetComponent<Text>().text = priceInDiamonds.ToString();
            }
        }

        priceInfos[0].transform.parent.gameObject.SetActive(isMoneyNumberActive[0]);
        priceInfos[1].transform.parent.gameObject.SetActive(isMoneyNumberActive[1]);
    }

    public void SetStarNumber(int index)
    {
        // Level minus one stars are lit, so level 3 lights the first two. Stars are only switched
        // on here, never off, and StarGroup needs at least that many children.
        int x = upgradeInfo.UpgradeValues[upgradeObjects[index].GetUpgradeName()] - 1;
        for (int i = 0; i < x; i++)
        {
            upgradeObjects[index].transform.Find("StarGroup").GetChild(i).transform.Find("StarActive").gameObject.SetActive(true);
        }

        // This toggles the shared info box controls even when called for an entry other than the
        // selected one, as during Start; OnValueChanged sets them again on selection.
        if (x >= (maxUpgradeLevel - 1))
        {
            upgradeButton.gameObject.SetActive(false);
            upgradeCompleteCheck.SetActive(true);
            finalUpgradeNotifier.SetActive(true);
        }
    }

    public void UpradeButton()
    {
        // Funds are checked against the costs of the currently shown selection.
        if (SaveManager.HasSufficientCoinsAndDiamonds(currentCoinCost, currentDiamondCost))
        {
            int x = upgradeInfo.UpgradeValues[upgradeObjects[selectionIndex].GetUpgradeName()];
            x++;

            // At the maximum the shown prices are 0, so the funds check passes but x becomes 5 and
            // nothing happens.
            if (x > 0 && x <= maxUpgradeLevel) // MAX UPGRADE SIZE
            {
                GamePlayController.Instance.MenuManager.ParticleManager.CreateTheAnimation(ParticleManager.Instance.StarShineParticle, upgradeImage.transform.position, isLocalGameObject: true);

                // The data update and the payment use the current costs, so they must run before
                // ChangeSpriteInInfoBox, which overwrites those costs with the next level's
                // prices.
                UpgradeItemDataUpgrades(x);

                MakePayment();

                ChangeSpriteInInfoBox(x);

                SetStarNumber(selectionIndex);

                AchievementUpdateHelper.UpdateUpgradeStars();
            }
        }
        else
        {
            // When funds are short, the coin popup takes precedence; the diamond popup appears
            // only if coins suffice.
            if (!SaveManager.HasSufficientCoins(currentCoinCost))
            {
                GamePlayController.Instance.MenuSystem.ShowPopUp("NoCoinsPopupMenu");
            }
            else if (!SaveManager.HasSufficientDiamonds(currentDiamondCost))
            {
                GamePlayController.Instance.MenuSystem.ShowPopUp("NoDiamondPopupMenu");
            }
        }
    }

    /// <summary>
    /// Writes and saves the new level and calls ChangePrefabsOfUpgradable for that upgrade name. It
    /// adds the upgrade and its costs to the map's item or slot statistics, logs analytics, and
    /// saves those statistics under "main".
    /// </summary>
    private void UpgradeItemDataUpgrades(int upgradeTo)
    {
        upgradeInfo.UpgradeValues[upgradeObjects[selectionIndex].GetUpgradeName()] = upgradeTo;
        SaveManager.SaveMapUpgradeInfo("Map" + string.Format("{0:D2}", GamePlayController.Instance.mapID), upgradeInfo);
        GamePlayController.Instance.ChangePrefabsOfUpgradable(upgradeObjects[selectionIndex].GetUpgradeName());

        MapInfo mapInfo = GamePlayController.Instance.DataManager.MapInfo;

        string analyticName = string.Empty;
        string analyticType = string.Empty;
        if (upgradeObjects[selectionIndex].slotObject == SlotType.None)
        {
            mapInfo.UpgradedItemCount += 1;
            mapInfo.SpentCoinsToItemUpgrade += currentCoinCost;
            mapInfo.SpentDiamondsToItemUpgrade += currentDiamondCost;
            analyticName = "Upgrade_Item";
            analyticType = GamePlayController.Instance.DataManager.GetFoodTypeString(upgradeObjects[selectionIndex].foodObject);
        }
        else
        {
            mapInfo.UpgradedSlotCount += 1;
            mapInfo.SpentCoinsToSlotUpgrade += currentCoinCost;
            mapInfo.SpentDiamondsToSlotUpgrade += currentDiamondCost;
            analyticName = "Upgrade_Slot";
            analyticType = GamePlayController.Instance.DataManager.GetSlotTypeString(upgradeObjects[selectionIndex].slotObject);
        }

        // One spend event is logged per currency, even when the amount is 0.
        GarnorexAnalytics.LogSpendVirtualCurrency(analyticName, "Map" + string.Format("{0:D2}", GamePlayController.Instance.mapID), MoneyType.Coin.ToString(), currentCoinCost);
        GarnorexAnalytics.LogSpendVirtualCurrency(analyticName, "Map" + string.Format("{0:D2}", GamePlayController.Instance.mapID), MoneyType.Diamond.ToString(), currentDiamondCost);

        // The counters already hold this upgrade, so the "B4" counts take it off again.
        GarnorexAnalytics.LogCustomEvent("Object_Upg", analyticType, 1,
            new Dictionary<string, double>()
            {
                {"Upgrade_To_Level",upgradeTo },
                {MoneyType.Coin.ToString() ,currentCoinCost },
                {MoneyType.Diamond.ToString() ,currentDiamondCost },
                {"Item_Upgrades_B4",mapInfo.UpgradedItemCount - (analyticName == "Upgrade_Item" ? 1 : 0) },
                {"Slot_Upgrades_B4",mapInfo.UpgradedSlotCount - (analyticName == "Upgrade_Slot" ? 1 : 0) }
            },
            new Dictionary<string, string>()
            {
                { "Map_ID",$"Map{GamePlayController.Instance.mapID:D2}"}
            });

        SaveManager.SaveMapInfo("Map" + string.Format("{0:D2}", GamePlayController.Instance.mapID), "main", mapInfo);
    }

    /// <summary>
    /// Deducts both currencies at the costs held now; a cost of 0 is still passed through.
    /// </summary>
    private void MakePayment()
    {
        TopMenuManager.Instance.DecreaseAndSaveMoney(MoneyType.Coin, currentCoinCost);
        TopMenuManager.Instance.DecreaseAndSaveMoney(MoneyType.Diamond, currentDiamondCost);
    }
}
