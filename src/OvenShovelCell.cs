/*
 * Holds a plate-carrying burnable item in an oven shovel slot, sizes the item to fit the slot, and
 * slides its own root along local x to animate moving in and out. Placement checks the food type,
 * whether preparation is available, that the slot is empty, and the plate's ingredient count. The
 * slide uses a four-state cycle in cellAnimState, so an in or out move starts only from its
 * matching resting state. Flushed snaps the root back to the position captured in Awake.
 */
using UnityEngine;

public class OvenShovelCell : BurnableItemCell,ITutorialize
{
    /// <summary>
    /// Local position recorded in Awake. Both slides start or end here, and Flushed returns to it.
    /// </summary>
    private Vector3 initialPos;
    /// <summary>
    /// Slide distance in local x units. The in-slide ends at initialPos plus this amount.
    /// </summary>
    private int amountToMoveXAxis = 170;
    private FoodType_Part1 acceptedTypeID = FoodType_Part1.BurnablePlate;
    protected override void Awake()
    {
        base.Awake();
        initialPos = RootTransform.localPosition;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected  override void OnDisable()
    {
        base.OnDisable();
    }

    public override void Flushed()
    {
        base.Flushed();
        ResetToBaseTransform();
    }

    public override bool PlaceItem(DragAndDropItem draggedItem)
    {
        // Accepts the item only when it is a BurnablePlate with an available PreparedItem, this
        // slot holds no DragAndDropItem yet, and the item carries a PlateCell.
        if (acceptedTypeID == draggedItem.CurrentTypeID.foodTypePart1 && draggedItem.GetComponent<PreparedItem>() != null && draggedItem.GetComponent<PreparedItem>().CheckPreparationAvailability() 
            && rootTransform.GetComponentsInChildren<DragAndDropItem>().Length <= 0 && draggedItem.RootTransform.GetComponentInChildren<PlateCell>())
        {

            // With RequireFullIngredient, every plate location must be filled (remaining count 0).
            // Otherwise one placed ingredient is enough.
            var isEnoughIngr = RequireFullIngredient ? draggedItem.RootTransform.GetComponentInChildren<PlateCell>().LocationHolderManager.GetRemainingItemCount() == 0
                : draggedItem.RootTransform.GetComponentInChildren<PlateCell>().placedItems.Count > 0;
            
            if (isEnoughIngr && base.PlaceItem(draggedItem))
            {
                var plateCell = draggedItem.RootTransform.GetComponentInChildren<PlateCell>();
                // Runs only after the base placement succeeds. It rebuilds the plate's accepted
                // types for the prepared state, and then this cell stops taking raycasts.
                plateCell.LocationHolderManager.RecreateAcceptedTypeIDsAfterPreparation();
                MakeRaycast(false);
                return true;
            }
        }
        return false;
    }

    public override void ArrangeTransformSettings(Transform draggedItemTransform, Transform parentTransform)
    {
        base.ArrangeTransformSettings(draggedItemTransform, parentTransform);
        MakeRaycast(false);

        // Scale is the parent width divided by the item width. For example, a 200-wide parent and
        // a 400-wide item give 0.5. Abs keeps the scale positive if a rect width is negative.
        var parentScale = Mathf.Abs(parentTransform.GetComponent<RectTransform>().rect.width 
                                    / draggedItemTransform.GetComponentInChildren<DragAndDropItem>().GetComponent<RectTransform>().rect.width);

        draggedItemTransform.GetComponentInChildren<DragAndDropItem>().SetInitialScale(parentScale);
    }
    
    private void ResetToBaseTransform()
    {
        RootTransform.localPosition = initialPos;
    }
    public override void CellAnimationForPreparedItem(bool isStart)
    {
        base.CellAnimationForPreparedItem(isStart);
        // Only StartDeactive with isStart begins the in-slide, and only EndDeactive with !isStart
        // begins the out-slide. Calls made while a slide runs (the Active states) or from the
        // wrong resting state do nothing.
        if (cellAnimState==CellAnimState.StartDeactive && isStart)
        {
            cellAnimState = CellAnimState.StartActive;
            SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.shovel_in);
            // Lerps over 0.4 from initialPos to 170 units further along x, writing each step to
            // the root. On completion it sets EndDeactive, so only an out call can follow.
            StartCoroutine(GarnorexLerpLikePro.LerpIEnumerator(0.4f, initialPos, initialPos + new Vector3(amountToMoveXAxis, 0,0), k=>
            {
                RootTransform.localPosition = k;
            },()=>
            {
                cellAnimState = CellAnimState.EndDeactive;
            }));
        }else if (cellAnimState==CellAnimState.EndDeactive && !isStart)
        {
            cellAnimState = CellAnimState.EndActive;
            SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.shovel_out);
            // Runs the reverse lerp back to initialPos. On completion it sets StartDeactive, so
            // the shovel can slide in again.
            StartCoroutine(GarnorexLerpLikePro.LerpIEnumerator(0.4f, initialPos + new Vector3(amountToMoveXAxis, 0,0), initialPos, k=>
            {
                RootTransform.localPosition = k;
            },()=>
            {
                cellAnimState = CellAnimState.StartDeactive;
            }));
        }
    }
}
