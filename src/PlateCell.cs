/*
 * Turns a draggable plate into a drop target whose LocationHolderManager decides which food types
 * fit and where they sit. A drop goes through PlaceTheItem, which may swap the item for a mapped
 * prefab. It then records the item, removes its type from the accepted set, adds its price to the
 * plate, positions and locks it, and fires OnItemPlaced. OnEnable resets the placed list, the
 * holder values, the extra price and the OnItemPlaced chain. The plate's own item is wired in
 * Awake so that dragging it toggles this cell's raycast, and its equality check compares placed
 * contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Garnorex.KebabWorld;
    
public class PlateCell : DragAndDropCell
{
    #region SerializedFields
    /// <summary>
    /// Re-created in OnEnable and cleared in OnDisable, so handlers added from outside are dropped
    /// each time the plate is disabled or re-enabled.
    /// </summary>
    public Action OnItemPlaced;
    public List<DragAndDropItem> placedItems;
    public bool CallOnAllItemsPlacedOnCustomer;
    public bool ShowItemsOnCustomer = true;

    #region SerializeUnityEvents

    [SerializeField] public UnityEvent OnAllItemsPlaced;
    [SerializeField]public UnityEvent OnItemReset;

    #endregion




    #endregion

    #region PrivateGetterFields
  


    /// <summary>
    /// Sum of the prices of everything placed on the plate. It is reset to 0 in OnEnable.
    /// </summary>
    private int additionalPriceOnPlate;


    public LocationHolderManager LocationHolderManager { get { return locationHolderManager;  } }

    #endregion


    #region CreatingPhase

    /// <summary>
    ///returns total price (item price + other item prices on plate)
    /// </summary>
    public int GetTotalPriceOfThePlate()
    {
        // Example: an item price of 10 with extras of 3 and 5 on the plate gives 18.
        if (item != null)
        {
            return item.PriceOfTheItem + additionalPriceOnPlate;
        }
        else
        {
            Debug.Log("There is no item connected to plate!");
            return additionalPriceOnPlate;
        }
    }
    /// <summary>
    /// Adds Item Price to Plate. If Customer buys the Objects, they'll also pay for the price of the extra objects. 
    /// </summary>
    public void AddItemPriceToPlate(int value)
    {
        additionalPriceOnPlate += value;
    }

    #endregion
    
    
    
    protected LocationHolderManager locationHolderManager;
    /// <summary>
    /// First DragAndDropItem under the root, which is the plate's own draggable item. Its price is
    /// the base of the plate total.
    /// </summary>
    protected DragAndDropItem item;
    /// <summary>
    /// When true, OnEnable turns raycasts off and sets raycastLock, so the plate cannot be
    /// targeted.
    /// </summary>
    public bool isCellDeactiveOnEnable;

    #region UnityLifeCycleMethods
    protected override void Awake()
    {
        base.Awake();
        placedItems = new List<DragAndDropItem>();
        item = rootTransform.GetComponentInChildren<DragAndDropItem>();
        locationHolderManager = rootTransform.GetComponentInChildren<LocationHolderManager>();
        if (locationHolderManager == null)
        {
            Debug.LogError("There must be location holder manager under the plate!");
        }


        // While the plate item is dragged this cell ignores raycasts, so the plate cannot be
        // dropped onto itself.
        item.OnBeforeDrag += OnBeforeDrag;
        item.OnAfterDrag += OnAfterDrag;
        item.OnEquals += Equals;
        // Removing the plate item first removes the items held in its locations.
        item.OnBeforeRemove += locationHolderManager.RemoveTheItems;
    }

    private void OnDestroy()
    {
        item.OnBeforeDrag -= OnBeforeDrag;
        item.OnAfterDrag -= OnAfterDrag;
        item.OnEquals -= Equals;
        item.OnBeforeRemove -= locationHolderManager.RemoveTheItems;
    }

    protected virtual void Start()
    {
        placedItems.Clear();
        locationHolderManager.ResetTheValues();
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // Clears the placed list and resets the holders on every enable, so a pooled plate starts
        // empty.
        placedItems.Clear();
        locationHolderManager.ResetTheValues();


        if (isCellDeactiveOnEnable)
        {
            MakeRaycast(false);
            raycastLock = true;
        }
        else
        {
            MakeRaycast(true);
        }


        /////Item Setting
        if (OnItemReset!=null)
        {
            OnItemReset.Invoke();
        }
        additionalPriceOnPlate = 0;



        // Set to null before adding, so exactly one built-in handler exists after enable. It fires
        // OnAllItemsPlaced once every location is filled, unless the plate is on a customer and
        // CallOnAllItemsPlacedOnCustomer is false.
        OnItemPlaced = null;
        OnItemPlaced += () =>
        {
            if (locationHolderManager.IsAllLocationsFilled()&& OnAllItemsPlaced!=null)
            {
                if (CallOnAllItemsPlacedOnCustomer || !item.IsOnCustomer())
                {
                    OnAllItemsPlaced.Invoke();
                }
            }
        };


    }
    protected override void OnDisable()
    {
        base.OnDisable();
        OnItemPlaced = null;
    }
    #endregion

    #region MouseEvents

    
    private void OnBeforeDrag()
    {
        MakeRaycast(false);
    }
    private void OnAfterDrag()
    {
        MakeRaycast(true);
    }

    
    #endregion

    public override bool PlaceItem(DragAndDropItem draggedItem)
    {
        return PlaceTheItem(draggedItem, true);
    }

    /// <summary>
    /// isDragged is true for a player drop. When it is false, the item is being placed by code
    /// (customer order jobs), so there is no drag to end and no drop sound.
    /// </summary>
    public bool PlaceTheItem(DragAndDropItem draggedItem, bool isDragged)
    {
        bool isPlaced = false;

        // Does nothing unless the manager accepts the item's type. An accepted type with no free
        // location only logs and returns false.
        if (draggedItem!=null && locationHolderManager.CanItemBeAccepted(draggedItem))
        {
            LocationHolder acceptableLocation = locationHolderManager.GetLocationHolderForFoodType(draggedItem.CurrentTypeID);



            
            if (acceptableLocation!=null)
            {

                var isCustom = false;
                var prepChanger = acceptableLocation.GetComponent<PrefabChangerForLocationHolder>();
                if (prepChanger!=null)
                {
                    // A mapped type equal to Garbage/_0 means the dropped item is kept. Any other
                    // mapped type spawns a replacement prefab.
                    FoodTypeData createdType = FoodTypeData.Create(FoodType_Part1.Garbage,FoodType_Part2._0);
                    prepChanger.PrefabLinkDictionary
                        .TryGetValue(draggedItem.CurrentTypeID, out createdType);

                    var newObjForGarbage = FoodTypeData.Create(FoodType_Part1.Garbage, FoodType_Part2._0);
                    if (createdType != newObjForGarbage)
                    {
                        var createdObj = GamePlayController.Instance.SpawnNewItem(createdType);
                        var newDraggedItem = createdObj.GetComponentInChildren<DragAndDropItem>();
                        // The replacement inherits the dropped item's price, and the original is
                        // then ended or removed. The rest of the method works on the replacement,
                        // and isCustom later switches its sprite.
                        newDraggedItem.PriceOfTheItem = draggedItem.PriceOfTheItem;
                        
                        if (isDragged)
                        {
                            GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.ItemDropped, draggedItem.RootTransform.gameObject, rootTransform.gameObject);
                            draggedItem.EndDragJob();
                        }
                        else
                        {
                            draggedItem.RemoveTheItem();
                        }
                        draggedItem = newDraggedItem;
                        isCustom = true;
                    }
                }


                // The item is recorded before its type is removed from the accepted set, so the
                // manager will not accept the same type again.
                placedItems.Add(draggedItem);
                locationHolderManager.RemoveTypeFromCurrentAcceptedTypeIDs(draggedItem);
                OnPointerExitJobs();




                // A placed item that carries its own plate is locked and contributes that plate's
                // whole total. For example, a nested plate worth 12 adds 12 here instead of just
                // its item price.
                var plate = draggedItem.RootTransform.GetComponentInChildren<PlateCell>();
                if (plate != null)
                {
                    plate.MakeRaycast(false);
                    plate.RaycastLock = true;


                    if (plate.GetTotalPriceOfThePlate() > 0)
                    {
                        AddItemPriceToPlate(plate.GetTotalPriceOfThePlate());
                    }
                }
                else
                {
                    if (draggedItem.PriceOfTheItem > 0)
                    {
                        AddItemPriceToPlate(draggedItem.PriceOfTheItem);
                    }
                }





                // Parents and positions the item on the chosen location holder's transform.
                ArrangeTransformSettings(draggedItem.RootTransform, acceptableLocation.transform);

                var sprtItem = draggedItem.GetComponent<SpriteChangableItem>();
                if (sprtItem!=null)
                {
                    // Uses the sprite index the manager defines for this type on the plate.
                    sprtItem.SetSpriteIndex(locationHolderManager.GetOnPlateSpriteIndex(sprtItem.CurrentTypeID));
                    if (isCustom)
                    {
                        sprtItem.ChangeSpriteOnEndDrag(true);
                    }
                }



                if (isDragged)
                {
                    draggedItem.OnPlaceItemSound();
                    DragAndDropItem.isDropped = true;
                }
                else
                {
                    draggedItem.CreatedInCustomerOrderJobs();
                }

                // A placed item stays locked against raycasts until other code unlocks it.
                draggedItem.MakeRaycast(false);
                draggedItem.RaycastLock = true;

                isPlaced = true;

                // Fired last, so handlers such as the all-placed check see the updated locations.
                if (OnItemPlaced != null)
                {
                    OnItemPlaced.Invoke();
                }
                
            }

            
            if (!isPlaced)
            {
                Debug.Log("There is no space for the dragged Item in Here");
            }
        }
        return isPlaced;
    }

    protected override void OnPointerEnterScaleJobs()
    {
        // The hover scale effect runs only if the item currently being dragged could be accepted.
        if (locationHolderManager.CanItemBeAccepted(DragAndDropItem.draggedItem))
        {
            base.OnPointerEnterScaleJobs();
        }
    }

    /// <summary>
    /// Wired to the plate item's OnEquals. It treats two plates as equal when they hold the same
    /// number of placed items and each item on the other plate is found in this list. How many
    /// times an item repeats is not compared.
    /// </summary>
    private bool Equals(DragAndDropItem other)
    {
        PlateCell otherPlate = other.RootTransform.GetComponentInChildren<PlateCell>();

        if (otherPlate!=null && otherPlate.placedItems!=null &&
            otherPlate.placedItems.Count==this.placedItems.Count)
        {
            for (int i = 0; i < otherPlate.placedItems.Count; i++)
            {
                if (!this.placedItems.Contains(otherPlate.placedItems[i]))
                {
                    return false;
                }
            }

            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Removes every placed item. An item that is currently being dragged is marked as dropped and
    /// its drag is ended first. The placedItems list itself is left unchanged.
    /// </summary>
    public void HidePlacedItems()
    {
        foreach (DragAndDropItem draggedItem in placedItems)
        {
            if (draggedItem==DragAndDropItem.draggedItem)
            {
                DragAndDropItem.isDropped = true;
                draggedItem.EndDragJob();
            }
            
            draggedItem.RemoveTheItem();
        }
    }

}
