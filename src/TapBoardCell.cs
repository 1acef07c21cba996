/*
 * Runs a board cell where a dragged item with a TapBehaviour is tapped until it turns into another
 * food. The cell accepts one such item, locks it, and counts taps. Every tapDelta taps it shows
 * the item's next board sprite, and after the last sprite the item is replaced by its after-tap
 * food, spawned through GamePlayController. If the item carries a PlateCell, tapping waits until
 * that plate reports that all of its items are placed. The cell registers in
 * GamePlayController.Upgradables so that each upgrade recomputes tapDelta from the slot data at
 * the current level.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TapBoardCell : LockCell, IPointerClickHandler, IUpgradable
{
    public Image upgradeImage;

    public TapBehaviour tapBehaviour;

    public Animator TapAnimator;

    /// <summary>
    /// Counts taps on the current item; LockItem resets it to 0.
    /// </summary>
    private int tapCounter = 0;
    public int TapCounter { get => tapCounter; }

    /// <summary>
    /// Taps needed per sprite step; it stays 1 until Upgrade finds an upgrade level for this slot.
    /// </summary>
    private int tapDelta = 1;
    public int TapDelta { get => tapDelta; }

    /// <summary>
    /// False until an item is locked and, if it has a plate, the plate is filled.
    /// </summary>
    private bool readyToStartTap = false;

    /// <summary>
    /// Index of the next board sprite to show; reaching the sprite count ends the tapping.
    /// </summary>
    private int spriteIndex = 0;

    public virtual void Start()
    {
        // Registering lets a later upgrade pass call Upgrade again; the direct call here applies
        // the saved level.
        GamePlayController.Instance.Upgradables.Add(this);
        Upgrade();
    }


    public override bool PlaceItem(DragAndDropItem draggedItem)
    {
        // CanAcceptItem is tested first, so base.PlaceItem runs only for items this cell accepts.
        if (CanAcceptItem(draggedItem) && base.PlaceItem(draggedItem))
        {
            MakeRaycast(true);
            return true;
        }
        return false;
    }

    protected override bool CanAcceptItem(DragAndDropItem draggedItem)
    {
        // Accepts only when no item is already under rootTransform, the item exists and has a
        // TapBehaviour, DragAndDropItem.attachedCell is set, and the base rules pass.
        return rootTransform.GetComponentsInChildren<DragAndDropItem>().Length <= 0 && draggedItem != null && draggedItem.GetComponent<TapBehaviour>() != null && DragAndDropItem.attachedCell && base.CanAcceptItem(draggedItem);
    }

    protected override void LockItem(DragAndDropItem draggedItem)
    {
        base.LockItem(draggedItem);
        // Each new item starts from the first sprite with no taps counted.
        spriteIndex = 0;
        tapCounter = 0;
        readyToStartTap = false;

        tapBehaviour = draggedItem.GetComponent<TapBehaviour>();


        // With a plate, the plate takes input until it is filled; the listener then hands input
        // back to the tap cell and allows tapping.
        PlateCell plateCell = draggedItem.RootTransform.GetComponentInChildren<PlateCell>();
        if (plateCell != null)
        {
            plateCell.RaycastLock = false;
            plateCell.MakeRaycast(true);
            plateCell.OnAllItemsPlaced.AddListener(()=> {
                plateCell.MakeRaycast(false);
                plateCell.RaycastLock = true;
                readyToStartTap = true;
                if (TapAnimator)
                    TapAnimator.Play(Animator.StringToHash("idle"));
            });
        }
        else
        {
            readyToStartTap = true;
            if (TapAnimator)
                TapAnimator.Play(Animator.StringToHash("idle"));
        }
    }

    public void OnPointerClick(PointerEventData pointerEventData)
    {
        if (tapBehaviour && readyToStartTap)
        {
            tapBehaviour.PlayTapStartSound();
            SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.tap_cut, gameObject);


            // A null effects list becomes an empty one; each effect is stopped first so a new tap
            // restarts it.
            foreach (var item in tapBehaviour.GetTapEffects() ?? Enumerable.Empty<ParticleSystem>())
            {
                if(item.isPlaying)
                    item.Stop();
                item.Play();
            }
            tapCounter++;
            if (TapAnimator)
            {
                // The first tap makes the count 1, which is odd, so taps start on LeftClick and
                // then alternate.
                if (tapCounter % 2 == 0)
                {
                    TapAnimator.SetBool("RightClick", true);
                    TapAnimator.SetBool("LeftClick", false);
                }
                else
                {
                    TapAnimator.SetBool("LeftClick", true);
                    TapAnimator.SetBool("RightClick", false);
                }
            }
            // With tapDelta 3 and four sprites, sprites change on taps 3, 6, 9 and 12; after tap
            // 12 spriteIndex is 4 and the item is swapped.
            if (tapCounter % tapDelta == 0)
            {
                tapBehaviour.ApplyBoardSprite(spriteIndex++);

                if (spriteIndex == tapBehaviour.OnBoardSprites.Length)
                {
                    // The new food is spawned and the tapped item removed before the new item is
                    // unlocked on this cell.
                    UnlockItem(CreateAfterTapItem(tapBehaviour).GetComponentInChildren<DragAndDropItem>());
                }
            }

            // Each counted tap reports one "tap" to achievements when an AchievementManager is in
            // the scene.
            AchievementManager achievementManager = FindObjectOfType<AchievementManager>();
            if (achievementManager)
                achievementManager.UpdateAchievements(new Dictionary<string, int>() { { "tap", 1 } });
        }
    }

    private GameObject CreateAfterTapItem(TapBehaviour tapBehaviour)
    {
        DragAndDropItem dragAndDropItem = tapBehaviour.GetComponent<DragAndDropItem>();

        GameObject spawnedTheFood = SpawnTheFood(tapBehaviour.afterTapType);

        dragAndDropItem.RemoveTheItem();

        return spawnedTheFood;
    }

    private GameObject SpawnTheFood(FoodTypeData foodType)
    {
        GameObject instantiatedItem = GamePlayController.Instance.SpawnNewItem(foodType);
        // Places the spawned item under this cell's RootTransform.
        ArrangeTransformSettings(instantiatedItem.transform, RootTransform);
        return instantiatedItem;
    }

    protected override void OnPointerEnterScaleJobs() //This job needed for the potProgress Bar. Otherwise closing item is beneath it.
    {
    }

    /// <summary>
    /// Left empty so the base pointer-exit work does not run for this cell.
    /// </summary>
    protected override void OnPointerExitJobs()
    {
    }

    public virtual void Upgrade()
    {
        // A missing key leaves the level at 0, and tapDelta then keeps its current value.
        GamePlayController.Instance.DataManager.UpgradeInfo.UpgradeValues.TryGetValue(slotType.ToString(), out int slotUpgradeValue);


        if (slotUpgradeValue > 0)
        {
            if (GamePlayController.Instance.DataManager.SlotInfoList != null)
            {
                foreach (var slotInfo in GamePlayController.Instance.DataManager.SlotInfoList.SlotInfos)
                {
                    if (slotInfo.SlotType == slotType)
                    {
                        // Level 1 reads FirstDetail[0]; the value is divided by 3 with integer
                        // division, so 9 gives 3 and 10 also gives 3.
                        tapDelta = slotInfo.FirstDetail[slotUpgradeValue - 1] / 3;
                        break;
                    }
                }
            }
            else
            {
                Debug.LogError(" There is a problem with ItemInfoList Data");
                return;
            }
        }
    }

    /// <summary>
    /// Used in BubbleListView
    /// </summary>
    /// <returns></returns>
    public virtual Sprite GetSprite()
    {
        if (upgradeImage != null)
        {
            return upgradeImage.sprite;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Used in BubbleListView
    /// </summary>
    /// <returns> Prefab Name </returns>
    public virtual string GetPrefabName()
    {
        return slotType.ToString();
    }

    /// <summary>
    /// This cell always reports true.
    /// </summary>
    public bool NoMultiplierForUpgradeMenu()
    {
        return true;
    }

    public override void StartOrEndTutorial(FoodTypeData foodType, SlotType slotType, bool condition)
    {
        // During a tutorial, cells of other slot types take the opposite raycast state to the
        // tutorial's slot type.
        if (isActiveAndEnabled == true)
        {
            if (slotType != this.slotType)
            {
                MakeRaycast(!condition);
            }
            else
            {
                MakeRaycast(condition);
                if (condition)
                {
                    // The root is added to tutorializedObjects only when a tutorial starts on this
                    // cell's slot type.
                    GamePlayController.Instance.TutorialManager.tutorializedObjects.Add(rootTransform.gameObject);
                }
            }
        }
    }

    public override void Flushed()
    {
        base.Flushed();
        // Clearing tapBehaviour makes OnPointerClick ignore taps until another item is locked.
        tapBehaviour = null;
    }
}
