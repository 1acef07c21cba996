using Garnorex.UpgradeMenu;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Class to upgrade slot. There are three order slots and three customer slots.
/// This script is being used in upgradeable game objects in order and customer slots.
/// </summary>
public class SlotUpgrader : MonoBehaviour
{
    /// <summary>
    /// The slot type.
    /// </summary>
    public SlotType slotType;

    /// <summary>
    /// All of the slots within a slot game object in a scene.
    /// </summary>
    private Slot[] machineList;

    /// <summary>
    /// Sprite of the slot to show in upgrade menu.
    /// </summary>
    public Sprite slotSprite;

    /// <summary>
    /// Does this slot upgrade different than default upgrading way?
    /// </summary>
    public bool isSlotUpgradesDifferently;

    private int itemPreparationTime;
    private int currentSlotCount;
    private int prevSlotCount;

    private DragAndDropCell[] cellList;
    public int ItemPreparationTime
    {
        get
        {
            return itemPreparationTime;
        }
    }
    public DragAndDropCell[] CellList
    {
        get
        {
            return cellList;
        }
    }

    private void Start()
    {
        //By using this code instead of static cast
        machineList = GetComponentsInChildren<Slot>();

        // Starting at 100 makes the animation check in ArrangeMachineActivations false for every
        // slot on the first pass, so no stars play at scene load.
        prevSlotCount = 100;

        if (!isSlotUpgradesDifferently)
        {
            ArrangeMachineActivations();
        }
        else
        {
            UpdateDataValues();
        }


    }

    /// <summary>
    /// Updates the data information for the current slot from datamanager.
    /// </summary>
    public void UpdateDataValues()
    {
        int currentLevelID = 0;
        // The upgrade value is keyed by the slot type name; a missing key leaves the level at 0
        // and the cached counts unchanged.
        GamePlayController.Instance.DataManager.UpgradeInfo.UpgradeValues.TryGetValue(slotType.ToString(), out currentLevelID);

        if (currentLevelID > 0)
        {
            if (GamePlayController.Instance.DataManager.SlotInfoList != null)
                foreach (SlotInfo slotInfo in GamePlayController.Instance.DataManager.SlotInfoList.SlotInfos)
                {
                    if (slotInfo.SlotType == slotType)
                    {
                        // Level values are 1-based while the detail arrays are 0-based, so level 3
                        // reads index 2.
                        currentSlotCount = slotInfo.FirstDetail[currentLevelID - 1];
                        itemPreparationTime = slotInfo.SecondDetail[currentLevelID - 1];
                        break;
                    }
                }
            else
            {
                Debug.LogError(" There is a problem with ItemInfoList Data");
            }
        }


    }

    /// <summary>
    /// Makes slot game objects in a slot game object active or inactive .
    /// </summary>
    public void ArrangeMachineActivations()
    {
        UpdateDataValues();

        if (currentSlotCount > 0)
        {
            for (int i = 0; i < machineList.Length; i++)
            {
                // Slots are unlocked from the end of the child list: with 3 slots and a count of
                // 2, index 0 is locked and indices 1 and 2 are active.
                if (i < machineList.Length - currentSlotCount)
                {
                    // make it inactive
                    for (int j = 0; j < machineList[i].transform.childCount; j++)
                    {
                        // other than lock
                        if (!machineList[i].transform.GetChild(j).name.Contains("Lock"))
                        {
                            machineList[i].transform.GetChild(j).gameObject.SetActive(false);
                        }
                        else
                        {
                            machineList[i].transform.GetChild(j).gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    // make it active
                    for (int j = 0; j < machineList[i].transform.childCount; j++)
                    {
                        // other than lock
                        if (!machineList[i].transform.GetChild(j).name.Contains("Lock"))
                        {
                            machineList[i].transform.GetChild(j).gameObject.SetActive(true);
                        }
                        else
                        {
                            machineList[i].transform.GetChild(j).gameObject.SetActive(false);
                        }
                    }

                    //Create the animation for the slots which will be activated
                    if (i < machineList.Length - prevSlotCount)
                    {
                        GamePlayController.Instance.MenuManager.ParticleManager.CreateInGameAnimation(ParticleManager.Instance.StarShineParticle, machineList[i].transform.position);
                    }
                }
            }

            prevSlotCount = currentSlotCount;
        }
        else
        {
            Debug.Log("There is a problem with prefabName in UpgradeInfo: " + slotType.ToString());
        }

        //Also change the preperation time(if necessary) of the cells
        cellList = GetComponentsInChildren<DragAndDropCell>(true);

        if (currentSlotCount > 0)
        {

            foreach (DragAndDropCell cell in cellList)
            {
                if (cell.GetComponent<PreparedItemCell>() != null)
                {
                    cell.GetComponent<PreparedItemCell>().SetPreperationTimeIndex(itemPreparationTime);
                }
            }
        }
    }
}
