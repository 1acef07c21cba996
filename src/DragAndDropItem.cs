using Garnorex.KebabWorld;
using System;
using System.Collections.Generic;
using Garnorex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// This class manages the ingredient drag and drop mechanic of the game.
/// </summary>
[RequireComponent(typeof(Image))]
public class DragAndDropItem : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IDragHandler, IEquatable<DragAndDropItem>, ITutorialize
{
    #region StaticVariables

    /// <summary>
    /// Current draggedItem on the screen.
    /// </summary>
    public static DragAndDropItem draggedItem;

    /// <summary>
    /// Current cell that the dragged item on the screen created from
    /// </summary>
    public static DragAndDropCell attachedCell;
    /// <summary>
    /// Current cell that the dragged item on the screen hovered on.
    /// </summary>
    public static DragAndDropCell hoveredCell;
    /// <summary>
    /// True if the dragged item is dropped on a cell.
    /// </summary>
    public static bool isDropped;

    #endregion

    #region PublicVariables

    /// <summary>
    /// Optional hooks; each is null-checked before it is invoked.
    /// </summary>
    public Action OnBeforeDrag;
    public Action OnAfterDrag;
    public Action OnBeforeRemove;
    /// <summary>
    /// When set, adds an extra condition on top of the food type match in Equals.
    /// </summary>
    public Func<DragAndDropItem,bool> OnEquals;

    /// <summary>
    /// Initial food type id that defined in type id data in the prefab of the item.
    /// </summary>
    public FoodTypeData initialFoodTypeID;
    /// <summary>
    /// Ratio of the scale of the item in customer menu to the scale of the item in plate is made for customer.
    /// </summary>
    public float inOrderScale = 1;
    /// <summary>
    /// Ratio of the scale of the item on hand to the initial scale.
    /// </summary>
    public float onHandScale = 1;
    /// <summary>
    /// Point in the height where player gets the item.
    /// </summary>
    public float holdingPointPercentage = 0.1f;

    #endregion

    #region PrivateVariables

    /// <summary>
    /// Rect all size of the item is stored as initial settings in the initial size variable.
    /// </summary>
    private Vector2 initialSize;
    /// <summary>
    /// Rect all rotation of the item is stored as initial settings in the initial rotation variable.
    /// </summary>
    private Quaternion initialRotation;

    /// <summary>
    /// Sets when drag starts, true if PriceOfTheItem property of the item is set. It is done so to prevent calling SetPriceOfTheItem more than once.
    /// </summary>
    protected int priceOfTheItem = -1; 
    /// <summary>
    /// Upgrade level of the item. This variable defines which level's prefab of the item will be used 
    /// </summary>
    protected int upgradeLevelOfTheItem;
    /// <summary>
    /// Type id of the item. It is defined in type id data in the prefab of the item. But differs if burning mechanic is called.
    /// </summary>
    protected FoodTypeData currentTypeID;

    /// <summary>
    /// All Sound EFfects are defined in the Data Holder of the item's sound data prefab
    /// </summary>
    protected SoundEffectHolder soundEffectHolder;

    /// <summary>
    /// Cleared in OnDisable so pooled reuse does not inherit the customer flag.
    /// </summary>
    private bool isOnCustomer;
    /// <summary>
    /// This variable controls if this object is locked because of a tutorial. Tutorial Lock is more prior then raycast lock.
    /// </summary>
    protected bool tutorialLock;

    /// <summary>
    /// Root transform is the 'Item' game object, this item holds the other reference objects of the item like animation holder etc.
    /// </summary>
    protected Transform rootTransform;
    /// <summary>
    /// Initial local scale of the item is stored in this variable.
    /// </summary>
    protected Vector3 initialScaleOfTheItem;

    /// <summary>
    /// Item has click area object that it contains all clickable features of the item.
    /// </summary>
    protected ItemClickArea itemClickArea;

    /// <summary>
    /// If this variable is true onDrag , onDrop, rayCast operations are locked.
    /// </summary>
    protected bool raycastLock;

    #endregion

    #region Actions

    public delegate void DragEvent(bool condition);

    /// <summary>
    /// Raised with false at drag start and true at drag end; every enabled item subscribes
    /// MakeRaycast, so only the dragged item stays interactive while dragging.
    /// </summary>
    public static event DragEvent OnItemDragStartOrEndEvent;
    #endregion

    #region Construction

    public int PriceOfTheItem
    {
        get
        {
            return priceOfTheItem;
        }
        set
        {
            priceOfTheItem = value;
        }
    }
    public int UpgradeLevelOfTheItem
    {
        get
        {
            return upgradeLevelOfTheItem;
        }
        set
        {
            upgradeLevelOfTheItem = value;
        }
    }
    public FoodTypeData CurrentTypeID
    {
        get
        {
            return currentTypeID;
        }
        set
        {
            currentTypeID = value;
        }
    }
    public Transform RootTransform
    {
        get
        {
            return rootTransform;
        }
    }

    public bool RaycastLock
    {
        get
        {
            return raycastLock;
        }

        set
        {
            raycastLock = value;
        }
    }

    #endregion

    #region UnityMethods

    protected virtual void Awake()
    {
        // The item's parent object is its root; the root's parent is where the owning cell is
        // searched for.
        rootTransform = transform.parent;
        string[] parentNames = rootTransform.name.Split(' ');

        if (parentNames != null && parentNames.Length > 1)
        {
            // Reads the upgrade level from the first character of the second word in the root
            // name: "Item 2" gives level index 1. A non-digit there throws a FormatException.
            upgradeLevelOfTheItem = int.Parse(parentNames[1].Substring(0,1))-1;
        }

        // Runs after rootTransform is set, since SetInitialScale writes to its localScale.
        SetInitialScale(1);
        SetInitialSize(RootTransform.GetComponent<RectTransform>().sizeDelta);
        SetInitialRotation(RootTransform.GetComponent<RectTransform>().rotation);
        currentTypeID = initialFoodTypeID;
        soundEffectHolder = GetComponent<SoundEffectHolder>();
        itemClickArea = rootTransform.GetComponentInChildren<ItemClickArea>();
    }

    protected virtual void Start()
    {
        SetPriceOfTheItem();
    }

    protected virtual void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable so pooled, inactive items get no events.
        OnItemDragStartOrEndEvent += MakeRaycast;
        GamePlayController.OnResetGameMechanics += OnRestart;

        GameTutorialManager.OnTutorialize += StartOrEndTutorial;
        ResetVariables();
    }

    protected virtual void OnDisable()
    {
        isOnCustomer = false;
        OnItemDragStartOrEndEvent -= MakeRaycast;
        GamePlayController.OnResetGameMechanics -= OnRestart;

        GameTutorialManager.OnTutorialize -= StartOrEndTutorial;
    }

    protected virtual void ResetVariables()
    {
        tutorialLock = false;
        raycastLock = false;
        isDropped = false;
        SetInitialScale(1);
        // A burnt item returned to the pool goes back to its prefab food type on reuse.
        if(currentTypeID.foodTypePart1==FoodType_Part1.Garbage)
        {
            currentTypeID = initialFoodTypeID;
        }
        MakeRaycast(true);
    }

    protected virtual void OnRestart()
    {
        RemoveTheItem();
    }

    #endregion

    #region RemoveItem
    /// <summary>
    /// Removes the item.
    /// </summary>
    public virtual void RemoveTheItem()
    {
        if (OnBeforeRemove != null)
        {
            OnBeforeRemove();
        }

        // Pooled objects go back to the pool; only objects the pool did not spawn are destroyed.
        if (!MF_AutoPool.Despawn(rootTransform.gameObject))
            Destroy(rootTransform.gameObject);
    }
    #endregion

    #region ItemJobs

    protected virtual void SetPriceOfTheItem()
    {
        if (GamePlayController.Instance.DataManager.ItemInfoList != null)
        {
            foreach (ItemInfo itemInfo in GamePlayController.Instance.DataManager.ItemInfoList.ItemInfos)
            {
                if (itemInfo.ItemFoodType == initialFoodTypeID)
                {
                    // Throws if the upgrade level index is past the end of the detail array.
                    priceOfTheItem = itemInfo.FirstDetail[upgradeLevelOfTheItem];

                    break;
                }
            }
            priceOfTheItem = priceOfTheItem == -1 ? 0 : priceOfTheItem;
        }
        else
        {
            Debug.LogError(" There is a problem with ItemInfoList Data");

        }


    }

    /// <summary>
    /// Changes the state of the raycast variable of the Image component by the given boolean . Raycast similar to event trigger, it determines if an event will trigger on this component. We use onPointerDown onPointerDrag onPointerUp events in ingredient item, therefore we make their raycast target true.
    /// </summary>
    public virtual void MakeRaycast(bool condition)
    {
        // Either lock freezes the current raycast state; calls made while locked are ignored, not
        // queued.
        if (!raycastLock && !tutorialLock)
        {
            Image clickArea;

            if (itemClickArea != null)
            {
                clickArea = itemClickArea.ClickImage;
            }
            else
            {
                //For old items
                clickArea = GetComponent<Image>();
            }

            if (clickArea != null)
                clickArea.raycastTarget = condition;
        }

    }
    #endregion

    #region SoundMethods

    /// <summary>
    /// Plays the sound when ingredient placed to a cell.
    /// </summary>
    public void OnPlaceItemSound()
    {

        if (soundEffectHolder != null && soundEffectHolder.itemPlaced != null)
        {
            soundEffectHolder.itemPlaced.HandleEvent(gameObject);
        }
        else
        {
            SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.ingredient_put, gameObject);
        }
    }

    /// <summary>
    /// Plays the sound when ingredient removed from a cell.
    /// </summary>
    public void OnTakeItemSound()
    {

        if (soundEffectHolder != null && soundEffectHolder.itemTaken != null)
        {
            soundEffectHolder.itemTaken.HandleEvent(gameObject);
        }
        else
        {
            SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.ingredient_taken, gameObject);
        }
    }

    #endregion

    /// <summary>
    /// Scales the item to acquire the defined inOrderScale amount
    /// </summary>
    public virtual void SetScaleToCustomerRatio()
    {
        // A ratio of exactly 1 leaves the current scale untouched.
        if (inOrderScale != 1 && rootTransform != null)
        {
            SetInitialScale(inOrderScale);
        }
    }

    #region InitialSettings
    public void SetInitialRotation(Quaternion rotation)
    {
        initialRotation = rotation;
    }

    public void SetInitialSize(Vector2 size)
    {
        initialSize = size;
    }

    /// <summary>
    ///  Multiplies Initial scale of the item with the given ratio with uniform scaling.
    /// </summary>
    public void SetInitialScale(float ratio)
    {
        SetInitialScale(Vector3.one * ratio);
    }

    public void SetInitialScale(Vector3 scale)
    {
        initialScaleOfTheItem = scale;
        // The stored value is the base that MultiplyScale multiplies, so drag scaling is relative
        // to it.
        rootTransform.localScale = initialScaleOfTheItem;
    }

    /// <summary>
    /// Multiplies Initial scale of the item with the given amount of ratio with uniform scaling.
    /// </summary>
    public void MultiplyScale(float ratio)
    {
        rootTransform.localScale = initialScaleOfTheItem * ratio;
    }

    #endregion

    /// <summary>
    /// Specific method for customer orders. Plates created in here does not have empty cell extra to them as in normal way. Therefore this variable is used to prevent extra empty cell adding.
    /// </summary>
    public virtual void CreatedInCustomerOrderJobs()
    {
        isOnCustomer = true;
    }

    #region UnityEventMethods

    /// <summary>
    /// When an UI element is pressed, this method is called by UnityEventSystem.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        //Player can drag the ingredients on the plate of player and drag ingredients from ingredient cells. However there can be only
        //one drag at a time which means if there is an object that is being dragged player can not drag any other item unless
        //the dragged item is dropped. Therefore we check if there is any current draggedItem on the screen.
        if (draggedItem == null)
        {

            // Assumes the cell is a sibling of the root under the same parent; a null result or a
            // spawned-item cell cancels the drag.
            attachedCell = rootTransform.parent.GetComponentInChildren<DragAndDropCell>();
            //SpawnedItemCell regarding to Materials and Machine is not an attached cell
            if (attachedCell != null && attachedCell.cellType != DragAndDropCell.CellType.SpawnedItemCell)
            {
                if (OnBeforeDrag != null)
                {
                    OnBeforeDrag();
                }

                BeginDragJob(eventData);

            }
            else
            {
                attachedCell = null;
            }
        }
    }

    protected virtual void BeginDragJob(PointerEventData eventData)
    {
        draggedItem = this;

        // Divides each axis by its magnitude, keeping only the sign: a scale of (-0.7, 0.7, 1)
        // becomes (-1, 1, 1), so mirroring survives but size resets before the hand scale is
        // applied.
        SetInitialScale(new Vector3(rootTransform.localScale.x / Mathf.Abs(rootTransform.localScale.x), rootTransform.localScale.y / Mathf.Abs(rootTransform.localScale.y), rootTransform.localScale.z / Mathf.Abs(rootTransform.localScale.z)));
        MultiplyScale(onHandScale);

        RootTransform.GetComponent<RectTransform>().sizeDelta = initialSize;
        RootTransform.GetComponent<RectTransform>().rotation = initialRotation;

        isDropped = false;

        //Raycast exit and enter state changes when an item is dragged therefore 
        //you have to set parent of the item temporarily and then arrange their true parent.
        if (CanvasInfo.canvas != null)
        {
            // Moving under the canvas and to the last sibling draws the item above everything else
            // and keeps it from triggering its old parent's enter and exit.
            rootTransform.SetParent(CanvasInfo.canvas.transform, true);
            rootTransform.SetAsLastSibling();
        }

        RepositionOnFinger(eventData.position);
        // Throws when no item is enabled, as the event then has no subscribers.
        OnItemDragStartOrEndEvent(false);

        OnTakeItemSound();

        attachedCell.OnItemPicked();
    }

    /// <summary>
    /// When an UI element is dragged, this method is called by UnityEventSystem.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (draggedItem != null && draggedItem == this && CanvasInfo.canvas != null)
        {
            RepositionOnFinger(eventData.position);
            UpdateHoveredCell(GetCellDraggedOn());
        }
    }

    /// <summary>
    /// Repositions this UI element and dragged element on finger position.
    /// </summary>
    private void RepositionOnFinger(Vector2 fingerScreenPosition)
    {
        if (draggedItem != null && draggedItem == this && CanvasInfo.canvas != null)
        {
            Vector2 canvasPoint;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(CanvasInfo.canvas.transform as RectTransform, fingerScreenPosition, CanvasInfo.canvas.worldCamera, out canvasPoint);

            // Lifts the item so the finger holds it at holdingPointPercentage of its height: at
            // 0.1 with height 200 and scale 1, it moves up 80 units and the finger sits near the
            // bottom.
            canvasPoint += new Vector2(0, GetComponent<RectTransform>().rect.height * onHandScale * (0.5f - holdingPointPercentage));

            draggedItem.RootTransform.position = CanvasInfo.canvas.transform.TransformPoint(canvasPoint);
        }

    }
    /// <summary>
    ///  Method to ensure that ingredint cell can be found on Drag
    /// </summary>
    DragAndDropCell GetCellDraggedOn()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        // Raycasts from the item's position, not the finger, because the item is drawn offset
        // above the finger.
        eventDataCurrentPosition.position = RectTransformUtility.WorldToScreenPoint(CanvasInfo.canvas.worldCamera, draggedItem.RootTransform.position);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

        DragAndDropCell cell = null;
        for (int i = 0; i < results.Count; i++)
        {
            cell = results[i].gameObject.GetComponent<DragAndDropCell>();
            if (cell != null)
            {
                return cell;
            }
        }
        // Reached only when no hit has a cell, so this is null.
        return cell;
    }
    /// <summary>
    /// Updates the hovered cell.
    /// </summary>
    /// <param name="cell">DragAndDropCell script of the current cell that the item drag ended on. </param>
    private void UpdateHoveredCell(DragAndDropCell cell)
    {
        // Handles leaving all cells, moving between two cells, and entering the first one; enter
        // and exit always come in pairs.
        if (cell == null && hoveredCell != null)
        {
            hoveredCell.OnPointerExit();
            hoveredCell = null;
        }
        else if (cell != null && hoveredCell != null && cell != hoveredCell)
        {
            hoveredCell.OnPointerExit();
            hoveredCell = cell;
            hoveredCell.OnPointerEnter();
        }
        else if (cell != null && hoveredCell == null)
        {
            hoveredCell = cell;
            hoveredCell.OnPointerEnter();
        }
    }


    /// <summary>
    /// When an UI element is dropped, this method is called by UnityEventSystem.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        //Player might be able to drag from many ingredient cells but in one drag usually he takes one ingredient. However
        //muliple draggable ingredient cells can cause misconception and many OnPointerUp calls, therefore we check
        //if pointer up is triggered by the current draggable object.
        if (draggedItem != null && draggedItem == this)
        {
            if (hoveredCell != null)
            {
                // OnDrop runs before EndDragJob so a cell can set isDropped before it is read.
                hoveredCell.OnDrop();
                hoveredCell.OnPointerExit();
                hoveredCell = null;
            }

            //Item might be attached to cell before Drag you have to check if this reference is null to prevent the 
            //null reference exception.
            if (attachedCell != null)
            {
                EndDragJob();
            }

        }

    }

    /// <summary>
    /// Process to finish the drag of the item.
    /// </summary>
    public virtual void EndDragJob()
    {
        if (isActiveAndEnabled)
        {
            // A drop on empty space or on a cell that refused the item sends it back to its source
            // cell.
            if (!isDropped)
            {
                //If an item dropped on empty space arrange it's transform settings to get back in the attached cell
                attachedCell.ArrangeTransformSettings(draggedItem.RootTransform, attachedCell.RootTransform);
            }
            else
            {
                if (attachedCell.cellType == DragAndDropCell.CellType.UnlimitedSource)
                {
                    // Unlimited sources put a new copy back in place of the one taken.
                    CloneTheDraggedItem();
                }

                // if the cell type is not unlimited, it s the cell itself should decide what it should do if an object is dropped
                attachedCell.Flushed();
            }

            if (OnAfterDrag != null)
            {
                OnAfterDrag();
            }

            ResetVariablesAtTheEndOfDrag();
            // Restores raycasts on all items; this and the static reset happen only while the item
            // is active, so a disabled dragged item leaves draggedItem set.
            OnItemDragStartOrEndEvent(true);
        }
    }

    private void ResetVariablesAtTheEndOfDrag()
    {
        draggedItem = null;
        isDropped = false;
        attachedCell = null;
    }

    /// <summary>
    /// If dragged item is dropped on an empty cell the object in the attached cell recreated for unlimited amount, otherwise the object is transferred to destination cell.
    /// </summary>
    protected virtual void CloneTheDraggedItem()
    {
        GameObject clone = MF_AutoPool.Spawn(draggedItem.RootTransform.gameObject);
        // The copy keeps the source's name, without the "(Clone)" a copy gets.
        clone.name = draggedItem.RootTransform.name;

        attachedCell.ArrangeTransformSettings(clone.transform, attachedCell.RootTransform);
    }

    #endregion

    #region CustomEquals

    /// <summary>
    /// Compares two IngredientItem and return true if they are equal.
    /// </summary>
    public virtual bool Equals(DragAndDropItem other)
    {
        // Any other equality rule is left to OnEquals or to overrides.
        if (OnEquals == null)
        {
            return initialFoodTypeID.Equals(other.initialFoodTypeID);
        }
        return initialFoodTypeID.Equals(other.initialFoodTypeID) && OnEquals(other);
    }

    #endregion

    #region TutorialMethods
    /// <summary>
    /// Event method of start or end tutorial process which locks or unlocks ingredient items for the tutorial process.
    /// </summary>
    /// <param name="foodType">Food type that is processed in the cell, where ingredient tutorial is going to be exhibited.</param>
    /// <param name="slotType">Slot type of the cell whether it is an order or customer slot. For the ingredient item this parameter does not effect the scenario, therefore it is unused. </param>
    /// <param name="condition">Condition of the start and end of the tutorial.</param>
    public void StartOrEndTutorial(FoodTypeData foodType, SlotType slotType, bool condition)
    {
        if (isActiveAndEnabled)
        {
            if (!raycastLock)
            {
                tutorialLock = false;
                // During a tutorial every item of another food type is locked and the taught type
                // is made clickable; ending the tutorial undoes both.
                if (foodType != initialFoodTypeID)
                {
                    MakeRaycast(!condition);
                    if (condition)
                        tutorialLock = true;
                }
                else
                {
                    MakeRaycast(condition);
                }
            }
            // Registers the taught item so the tutorial manager can track it; copies shown in
            // customer orders are left out.
            if (foodType == initialFoodTypeID && condition && !IsOnCustomer())
            {
                GamePlayController.Instance.TutorialManager.tutorializedObjects.Add(RootTransform.gameObject);
            }
        }

    }
    #endregion

    #region Getter
    public bool IsOnCustomer()
    {
        return isOnCustomer;
    }
    #endregion
}
