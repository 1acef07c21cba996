/*
 * Implements a drop target for dragged items. OnDrop checks CanDrop against cellType, invokes
 * OnItemDropped, and then either places the item under this cell or, with PlaceItemEnabled off,
 * only reports the drop to the tutorial. Placing snaps the item into the cell or onto an item
 * already there. Pointer enter and exit enlarge and restore a resting item while something is
 * being dragged. Tutorial events toggle the Image raycast target, which raycastLock can hold
 * fixed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Image))]
public class DragAndDropCell : Cell, ITutorialize
{
    public CellType cellType;

    public UnityEvent OnItemDropped;
    public UnityEvent OnItemPickedExtra;

    public enum CellType { DropOnly, DragOnly, UnlimitedSource, DragAndDrop, SpawnedItemCell }

    /// <summary>
    /// While true, MakeRaycast leaves the Image untouched. OnEnable clears it.
    /// </summary>
    protected bool raycastLock;

    public bool RaycastLock { get { return raycastLock; } set { raycastLock=value; } }

    protected DragAndDropItem scaledItem;
    public bool PlaceItemEnabled=true;

    /// <summary>
    /// Creates the events when they are null, so Invoke in OnDrop and OnItemPicked does not hit a
    /// null reference.
    /// </summary>
    private void Start()
    {
        if(OnItemDropped == null)
        {
            OnItemDropped = new UnityEvent();
        }
        if(OnItemPickedExtra == null)
        {
            OnItemPickedExtra = new UnityEvent();
        }
    }

    protected virtual void OnEnable()
    {
        GameTutorialManager.OnTutorialize += StartOrEndTutorial;
        GamePlayController.OnResetGameMechanics += Flushed;
        raycastLock = false;
    }

    protected virtual void OnDisable()
    {
        GameTutorialManager.OnTutorialize -= StartOrEndTutorial;
        GamePlayController.OnResetGameMechanics -= Flushed;
    }

    /// <summary>
    /// Reads the static DragAndDropItem.draggedItem. isDropped is set only when PlaceItem reports
    /// success.
    /// </summary>
    public void OnDrop()
    {
        if(CanDrop(DragAndDropItem.draggedItem))
        {
           OnItemDropped.Invoke();
            if(PlaceItemEnabled)
            {
                if(PlaceItem(DragAndDropItem.draggedItem))
                {
                    DragAndDropItem.isDropped = true;
                }
            }
            else
            {
                GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.ItemDropped, DragAndDropItem.draggedItem.RootTransform.gameObject,rootTransform.gameObject);
            }
        }  
    }

    /// <summary>
    /// Only DropOnly and DragAndDrop cells accept drops here. DragOnly, UnlimitedSource and
    /// SpawnedItemCell refuse them.
    /// </summary>
    public virtual bool CanDrop(DragAndDropItem draggedItem)
    {
        return cellType == CellType.DropOnly || cellType == CellType.DragAndDrop;
    }

    /// <summary>
    /// In an empty cell the item is parented to the cell root. Otherwise it is parented under the
    /// first item found, and its raycast is switched off and locked. Only a null item returns
    /// false.
    /// </summary>
    public virtual bool PlaceItem(DragAndDropItem draggedItem)
    {
        if (draggedItem != null)
        {
            draggedItem.OnPlaceItemSound();

            if (rootTransform.GetComponentsInChildren<DragAndDropItem>().Length <= 0)
            {
                ArrangeTransformSettings(draggedItem.RootTransform, rootTransform);
            }
            else
            {
                ArrangeTransformSettings(draggedItem.RootTransform, rootTransform.GetComponentInChildren<DragAndDropItem>().transform);
                draggedItem.MakeRaycast(false);
                draggedItem.RaycastLock = true;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// ItemDropped is reported before reparenting. SetParent with false keeps local values, which
    /// are then overwritten: the item is centred at unit scale with the parent's rotation and sized
    /// to the parent rect. For example, a 120x80 parent gives a 120x80 sizeDelta.
    /// </summary>
    public virtual void ArrangeTransformSettings(Transform draggedItemTransform,Transform parentTransform)
    {
        GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.ItemDropped, draggedItemTransform.gameObject, rootTransform.gameObject);
        draggedItemTransform.SetParent(parentTransform,false);
        RectTransform parentRect = parentTransform.GetComponent<RectTransform>();
        RectTransform rect = draggedItemTransform.GetComponent<RectTransform>();
        rect.localPosition = Vector3.zero;
        rect.localScale = Vector3.one;
        rect.rotation = parentRect.rotation;
        rect.sizeDelta = new Vector2(parentRect.rect.width, parentRect.rect.height);
    }

    public void OnPointerEnter()
    {
        OnPointerEnterJobs();
    }

    public void OnPointerExit()
    {
        OnPointerExitJobs();
    }

    private void OnPointerEnterJobs()
    {
        if (cellType == CellType.DropOnly || cellType == CellType.DragAndDrop)
        {
            if (DragAndDropItem.draggedItem != null)
            {
                OnPointerEnterScaleJobs();
            }
        }
    }
    /// <summary>
    /// Remembers the enlarged item so that exit restores that same one. If the cell is empty,
    /// nothing is scaled or stored.
    /// </summary>
    protected virtual void OnPointerEnterScaleJobs()
    {
        DragAndDropItem item;
        item = rootTransform.GetComponentInChildren<DragAndDropItem>();
        if (item != null)
        {
            scaledItem = item;
            scaledItem.MultiplyScale(1.1f);
        }
    }

    /// <summary>
    /// Does nothing when no item was enlarged on enter or when the cell is inactive.
    /// </summary>
    protected virtual void OnPointerExitJobs()
    {
        if (isActiveAndEnabled && scaledItem != null)
        {
            scaledItem.MultiplyScale(1f);
            scaledItem = null;
        }
    }
    public virtual void MakeRaycast(bool condition)
    {
        if (!raycastLock)
        {
            Image img = GetComponent<Image>();
            if (img != null)
            {
                img.raycastTarget = condition;
            }
        }
    }

    public virtual void OnItemPicked()
    {
        OnItemPickedExtra.Invoke();
    }

    public virtual void Flushed()
    {
    }

    /// <summary>
    /// Skipped while the cell is disabled or holds an item that is on a customer. Cells of other
    /// slot types lose their raycast during the tutorial and regain it after. The matching slot
    /// does the reverse and registers itself as tutorialized.
    /// </summary>
    public virtual void StartOrEndTutorial(FoodTypeData foodType, SlotType slotType, bool condition)
    {
        bool hasAnItemOnIt = rootTransform.GetComponentInChildren<DragAndDropItem>() && rootTransform.GetComponentInChildren<DragAndDropItem>().IsOnCustomer();
        if (isActiveAndEnabled && !hasAnItemOnIt)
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
                    GamePlayController.Instance.TutorialManager.tutorializedObjects.Add(rootTransform.gameObject);
                }
            }
        }
    }
}
