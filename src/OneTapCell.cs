/*
 * Implements a tap-driven source. A pointer down starts a 0.1 s check, and if nothing is being
 * dragged by then, OnTap spawns one pooled item into an empty cell of the target SlotUpgrader.
 * Start creates the pool, joins the Upgradables list, picks the Image used as the upgrade-menu
 * sprite, and copies slotType from the target. tapLock prevents overlapping checks and is cleared
 * on game reset, when the raycast is also restored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Image))]
public class OneTapCell : Cell, IPointerDownHandler,IUpgradable, ITutorialize
{
    public FoodTypeData foodTypeID;
    
    protected Image imageOfTheCell;

    public bool noMultiplerInUpgradeMenu;

    public SlotUpgrader targetSlotParent;
    public bool isSlotUpgradesDifferently;

    /// <summary>
    /// Set on pointer down and cleared when the check ends or the game resets.
    /// </summary>
    private bool tapLock;

    protected virtual void Start()
    {
        GamePlayController.Instance.SpawnNewPool(foodTypeID);
        GamePlayController.Instance.Upgradables.Add(this);
        UpgradableImage upgradableImage = GetComponentInChildren<UpgradableImage>();
        if(upgradableImage!= null)
        {
            imageOfTheCell = upgradableImage.Image;
        }
        else
        {
            imageOfTheCell = GetComponent<Image>();
        }

        if(!isSlotUpgradesDifferently)
        {
            slotType = targetSlotParent.slotType;
        }
    }

    protected virtual void OnEnable()
    {
        GameTutorialManager.OnTutorialize += StartOrEndTutorial;
        GamePlayController.OnResetGameMechanics += ResetObjectAtTheEnd;
    }

    protected virtual void OnDisable()
    {
        GameTutorialManager.OnTutorialize -= StartOrEndTutorial;
        GamePlayController.OnResetGameMechanics -= ResetObjectAtTheEnd;

    }

    private void ResetObjectAtTheEnd()
    {
        MakeRaycast(true);
        tapLock = false;
    }

    public virtual void MakeRaycast(bool condition)
    {
        Image img = GetComponent<Image>();
        if (img != null)
        {
            img.raycastTarget = condition;
        }
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        if(!tapLock)
        {
            tapLock = true;
            StartCoroutine(CheckDragBeforeTap());
        }
    }

    /// <summary>
    /// The delay gives a drag time to begin. If an item is being dragged by then, the tap is
    /// dropped.
    /// </summary>
    private IEnumerator CheckDragBeforeTap()
    {
        yield return new WaitForSeconds(0.1f);
        if(DragAndDropItem.draggedItem == null)
        {
            OnTap();
        }
        tapLock = false;
    }

    public virtual void OnTap()
    {
        CreateTheItemInSuitableCell(false);
    }

    /// <summary>
    /// With isSlotUpgradesDifferently set, this uses the cell list of the first SlotUpgrader found
    /// under the target's children. Cells are scanned from last to first, skipping the cell a drag
    /// started from and any inactive or occupied cell. With fillAllCells false it stops after the
    /// first spawn. For example, with three cells where only index 1 is empty, one item goes to
    /// index 1. It returns the spawned objects.
    /// </summary>
    protected List<GameObject> CreateTheItemInSuitableCell(bool fillAllCells)
    {
        List<GameObject> tempSlotList = new List<GameObject>();
        DragAndDropCell[] cells = targetSlotParent.CellList;
        if (isSlotUpgradesDifferently)
        {
            for (int i = 0; i < targetSlotParent.transform.childCount; i++)
            {
                SlotUpgrader temp = targetSlotParent.transform.GetChild(i).GetComponentInChildren<SlotUpgrader>();
                if (temp != null)
                {
                    cells = temp.CellList;
                    break;
                }
            }
        }
        for (int i = cells.Length - 1; i >= 0; i--)
        {
            if (DragAndDropItem.attachedCell != cells[i])
            {            
                if (cells[i].isActiveAndEnabled && cells[i].RootTransform.GetComponentsInChildren<DragAndDropItem>().Length <= 0)
                {
                    GameObject spawnedItem = GamePlayController.Instance.SpawnNewItem(foodTypeID);
                    tempSlotList.Add(spawnedItem);
                    // An ItemHolderCell receives the item through PlaceItem, so its type check,
                    // holdsItem flag and rescale apply. Other cells only get the plain
                    // arrangement.
                    ItemHolderCell itemHolderCell = cells[i].RootTransform.GetComponentInChildren<ItemHolderCell>();
                    if (spawnedItem.GetComponentInChildren<DragAndDropItem>() != null && itemHolderCell != null)
                    {
                        itemHolderCell.PlaceItem(spawnedItem.GetComponentInChildren<DragAndDropItem>());
                    }
                    else
                    {
                        cells[i].ArrangeTransformSettings(spawnedItem.transform, cells[i].RootTransform);
                    }

                    // Reported once for each spawned item.
                    GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.CellTapped, this.gameObject, null);
                    if (!fillAllCells)
                    {
                        return tempSlotList;
                    }
                }
            }
        }
        return tempSlotList;
    }

    /// <summary>
    /// Only when the slot does not upgrade separately is the target slot's machine activation
    /// rearranged.
    /// </summary>
    public virtual void Upgrade()
    {
        if (!isSlotUpgradesDifferently)
        {
            targetSlotParent.ArrangeMachineActivations();
        }
    }

    public virtual Sprite GetSprite()
    {
        return this.imageOfTheCell != null ? imageOfTheCell.sprite : null;
    }

    public virtual string GetPrefabName()
    {
        return this.slotType.ToString();
    }

    public bool NoMultiplierForUpgradeMenu()
    {
        return noMultiplerInUpgradeMenu;
    }

    /// <summary>
    /// Reacts only to a OneTapCell tutorial for this food type: the cell stays tappable during it
    /// and registers itself. Every other active tap cell loses its raycast during the tutorial and
    /// regains it after.
    /// </summary>
    public virtual void StartOrEndTutorial(FoodTypeData foodType, SlotType slotType, bool condition)
    {
        if (isActiveAndEnabled)
        {
            if (foodType == foodTypeID && slotType == SlotType.OneTapCell)
            {
                MakeRaycast(condition);
                if (condition)
                {
                    GamePlayController.Instance.TutorialManager.tutorializedObjects.Add(this.gameObject);
                }
            }
            else
            {
                MakeRaycast(!condition);
            }
        }
    }
}
