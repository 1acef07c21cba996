using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BurnablePlateItem : BurnableItem{
    
    /// <summary>
    /// All locationHolder managing script in this item.(writing <code>animationHolder.GetComponentInChildren in the Awake method</code> does not yield to correct results)
    /// </summary>
    private LocationHolder[] locationsForItems;

    /// <summary>
    /// PlateItemCell script of the item
    /// </summary>
    private PlateCell plateItemCell;

    /// <summary>
    /// Image component of the burned image in the children of the item.
    /// </summary>
    private Image burnedImage;

    /// <summary>
    /// Total price of the plate with respect ot price of the ingredients in it.
    /// </summary>
    private int totalPriceOfThePlate;

    #region UnityMethods

    protected override void Awake()
    {
        base.Awake();

        // The burn image is optional; plates without it skip all burn image handling.
        if (animationHolder.Find("BurnImage")!=null)
        {
            burnedImage = animationHolder.Find("BurnImage").GetComponent<Image>();
            burnedImage.gameObject.SetActive(false);
        }

        //Since we don't want to create prefabs for every food, we spawn burnt ones. Therefore these two components throw error in the original prefabs.
        locationsForItems = rootTransform.GetComponentsInChildren<LocationHolder>();
        plateItemCell = rootTransform.GetComponentInChildren<PlateCell>();
    }

    protected override void Start()
    {
        base.Start();
        // Plate price starts at the empty plate's own price; ingredients are added through
        // SetTotalPriceOfThePlate.
        totalPriceOfThePlate = priceOfTheItem;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Re-enables the plate cell's raycast in case the plate was pooled mid-drag with it turned
        // off.
        plateItemCell.MakeRaycast(true);
        totalPriceOfThePlate = priceOfTheItem;
        
        if (burnedImage != null)
        {
            burnedImage.gameObject.SetActive(false);
        }

    }

    #endregion

    /// <summary>
    /// Check if the plate is prepared. Plate should be prepared if there is at least one item on the plate
    /// </summary>
    public override bool CheckPreparationAvailability()
    {
        // An empty plate never counts as prepared, whatever the base check says.
        if (plateItemCell != null && plateItemCell.placedItems != null && plateItemCell.placedItems.Count > 0)
        {
            return base.CheckPreparationAvailability();
        }
        return false;
    }

    protected override void BeginDragJob(PointerEventData eventData)
    {
        base.BeginDragJob(eventData);
        // Turned off so the plate's own cell doesn't catch the drop raycast while the plate is
        // being dragged.
        plateItemCell.MakeRaycast(false); // Disable raycast before sending plate item cell to the sent position
    }

    public override void EndDragJob()
    {
        base.EndDragJob();
        plateItemCell.MakeRaycast(true); // Enable raycast after sending plate item cell to the sent position
    }

    /// <summary>
    /// Override this method because only the children of the item are changable not the in item itself.
    /// </summary>
    public override void ChangeSpriteOnEndDrag(bool isDropped)
    {
      //!! dont put something here !//
    }

    public override void RemoveTheItem()
    {
        foreach (LocationHolder locationHolder in locationsForItems)
        {
            if (locationHolder.GetComponentsInChildren<DragAndDropItem>().Length > 0)
            {
                // Removes only the first item under each holder that has any.
                locationHolder.GetComponentInChildren<DragAndDropItem>().RemoveTheItem();
            }
        }

        base.RemoveTheItem();
    }
    #region Accessors/Getters

    /// <summary>
    /// Price of the plate with respect to price of the ingredients in it.
    /// </summary>
    public int GetTotalPriceOfThePlate()
    {
        return totalPriceOfThePlate;
    }

    /// <summary>
    /// Setter for TotalPriceOfThePlate
    /// </summary>
    public void SetTotalPriceOfThePlate(int value)
    {
        totalPriceOfThePlate = value;
    }

    /// <summary>
    /// PlateCell property of the plate.
    /// </summary>
    public PlateCell GetPlateItemCell()
    {
        return plateItemCell;
    }

    /// <summary>
    /// All locationHolders of the plate.
    /// </summary>
    public LocationHolder[] GetLocationsForItems()
    {
        return locationsForItems;
    }

    /// <summary>
    /// The locationHolder that is accepting the given item and has no item inside the hierarchy of holder
    /// </summary>
    public LocationHolder SuitableLocationHolderForTheFoodType(FoodTypeData foodType)
    {
        foreach (LocationHolder locationHolder in locationsForItems)
        {
            foreach (FoodTypeData foodTypePart in locationHolder.GetAllAcceptedTypeDatas())
            {
                // A holder qualifies only if it accepts the type and holds no item yet; the first
                // match in holder order wins.
                if(foodTypePart.Equals(foodType) && locationHolder.GetComponentsInChildren<DragAndDropItem>().Length < 1)
                {
                    return locationHolder;
                }
            }
        }

        return null;
    }

    #endregion


    #region CustomEquals
    /// <summary>
    /// Override this if you customize this item.
    /// </summary>
    public override bool Equals(DragAndDropItem other)
    {
        //Plate should be prepared and ingredients on it should be same with the other item

        BurnablePlateItem otherBurnablePlateItem = other.GetComponent<BurnablePlateItem>();
        if (otherBurnablePlateItem != null)
        {
            if (CurrentTypeID.Equals(other.CurrentTypeID)
                 && CheckPreparationAvailability() == otherBurnablePlateItem.CheckPreparationAvailability()
                 && otherBurnablePlateItem.GetPlateItemCell().placedItems != null
                 && otherBurnablePlateItem.GetPlateItemCell().placedItems.Count == plateItemCell.placedItems.Count)
            {
                // Counts match, and each of the other plate's items is here as often as there, so
                // both hold the same contents.
                for (int i = 0; i < otherBurnablePlateItem.GetPlateItemCell().placedItems.Count; i++)
                {
                    DragAndDropItem otherItem = otherBurnablePlateItem.GetPlateItemCell().placedItems[i];
                    if (plateItemCell.placedItems.FindAll(x => x.Equals(otherItem)).Count != otherBurnablePlateItem.GetPlateItemCell().placedItems.FindAll(x => x.Equals(otherItem)).Count)
                    {
                        Debug.Log("Placed items are not same: " + otherBurnablePlateItem.GetPlateItemCell().placedItems[i]);
                        return false;
                    }
                }
                // Ingredients alone are not enough: both plates must also come from the same
                // initial food type.
                return true && initialFoodTypeID.Equals(other.initialFoodTypeID);
            }
        }
        return false;
    }

    #endregion
}
