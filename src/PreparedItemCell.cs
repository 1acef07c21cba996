/*
 * Runs a timed preparation on an item placed in a lock cell, then unlocks it.
 * ArrangeTransformSettings collects the PreparedItems and starts the countdown. A coroutine ticks
 * waitingTimeLeft down in 0.1 steps, and when it reaches zero it marks the items prepared,
 * rebuilds any plate's accepted types, unlocks the first item and fires the events. Game pause
 * stops the coroutine and resume restarts it with the remaining time. Flushed, which OnEnable also
 * calls, resets the cell state and variables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class PreparedItemCell : LockCell

{
    #region SerializedFields
    public bool RequireFullIngredient = false;

    [FormerlySerializedAs("OnPrepared")] [SerializeField] public UnityEvent OnInitialized;
    public UnityEvent OnPrepare;
    public UnityEvent OnEndOfPrepared;

    protected int preparationTime;
    [Tooltip("For Prepared Items it is deactive. For Burnable Items it is active. You can make it reverse by setting TRUE.")]
    public bool oppositeOfOrdinaryFoodReadySound;
    #endregion


    #region Privates

    /// <summary>
    /// Four-step cycle for derived cells' animations: resting start, moving in, moving out, resting
    /// end. DeactivateCell returns it to StartDeactive.
    /// </summary>
    protected enum CellAnimState
    {
        StartDeactive,
        StartActive,
        EndActive,
        EndDeactive
    }
    protected PreparedItem[] preparedItems;
    protected PreparedItem mainPreparedItem;
    protected IEnumerator preparationEnumInstance;
    protected CellAnimState cellAnimState;

    #endregion

    /// <summary>
    /// Seconds left in the countdown. A value of -1 (or any value at or below zero) means no
    /// countdown is in progress.
    /// </summary>
    protected float waitingTimeLeft = -1;
    protected override void OnEnable()
    {
        if (OnPrepare == null)
            OnPrepare = new UnityEvent();

        if (OnInitialized == null)
            OnInitialized = new UnityEvent();

        if (OnEndOfPrepared == null)
            OnEndOfPrepared = new UnityEvent();

        base.OnEnable();
        GamePlayController.OnGamePause += StopPreparation;
        GamePlayController.OnGameResume += StartPreparation;
        // Clears any earlier run so a re-enabled cell starts empty.
        Flushed();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        GamePlayController.OnGamePause -= StopPreparation;
        GamePlayController.OnGameResume -= StartPreparation;
    }
    private  void DeactivateCell()
    {
        // DragAndDrop cells keep taking raycasts after a reset, and other cell types stop.
        if (cellType == CellType.DragAndDrop)
        {
            MakeRaycast(true);
        }
        else
        {
            MakeRaycast(false);
        }

        cellAnimState = CellAnimState.StartDeactive;
    }


    public void SetPreperationTimeIndex(int itemPreparationTime)
    {
        preparationTime = itemPreparationTime;
    }

    #region TransformSettings and Activation

    public override void ArrangeTransformSettings(Transform draggedItemTransform, Transform parentTransform)
    {
        base.ArrangeTransformSettings(draggedItemTransform, parentTransform);
        MakeRaycast(false);

        // The first PreparedItem found becomes the main item. Its availability gates the start,
        // and it is the one unlocked at the end.
        preparedItems = draggedItemTransform.GetComponentsInChildren<PreparedItem>();
        if (preparedItems != null && preparedItems.Length > 0)
        {
            mainPreparedItem = preparedItems[0];
        }


        InvokeStartPreperation();
    }

    public virtual void InvokeStartPreperation()
    {
        // Loads the full time only when no countdown is pending, so an unfinished countdown
        // resumes with its remaining time.
        if (waitingTimeLeft<=0)
        {
            waitingTimeLeft = preparationTime;
        }
        StartPreparation();
    }
    
    #endregion

    #region PreperationJobs

    protected virtual void StartPreparation()
    {
        StopPreparation();
        // Resuming does nothing if there is no main item, if it can no longer be prepared, or if
        // no time is left.
        if (mainPreparedItem != null &&
            mainPreparedItem.CheckPreparationAvailability() 
            && waitingTimeLeft>0)
        {
            preparationEnumInstance = StartPreparationEnum();
            StartCoroutine(preparationEnumInstance);

            OnPrepare.Invoke();
        }
    }
    
    protected virtual void StopPreparation() 
    {

        // Fires on every stop, including resets and pauses, and not only when a coroutine was
        // running.
        OnInitialized.Invoke();

        if (preparationEnumInstance != null)
        {
            StopCoroutine(preparationEnumInstance);
        }
    }
    
    protected virtual IEnumerator StartPreparationEnum()
    {
        foreach (var preparedItem in preparedItems)
        {
            preparedItem.BeforePreparationJobs();
        }

        // With preparationTime 3 this waits about 30 ticks of 0.1.
        while (waitingTimeLeft > 0)
        {
            yield return new WaitForSeconds(0.1f);
            waitingTimeLeft -= 0.1f;
            
            // Reports the elapsed time to the sound manager on each tick.
            SoundManagerWwise.Instance.ChangeTimePassedValue(preparationTime - waitingTimeLeft);
        }
        foreach (var preparedItem in preparedItems)
        {
            preparedItem.SetItemAsPrepared();
        }
        // The ready sound plays only when this flag is set.
        if (oppositeOfOrdinaryFoodReadySound)
        {
            SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.food_ready);
        }
        // A plate on the main item gets its accepted types rebuilt for the prepared state.
        var plateCell = mainPreparedItem.RootTransform.GetComponentInChildren<PlateCell>();
        if (plateCell != null)
        {
            plateCell.LocationHolderManager.RecreateAcceptedTypeIDsAfterPreparation();
        }


        UnlockItem(mainPreparedItem);
        preparationEnumInstance = null;
        OnInitialized.Invoke();

        OnEndOfPrepared.Invoke();
    }
    
    #endregion

    protected virtual void ResetVariables()
    {
        preparationEnumInstance = null;
        preparedItems = null;
        mainPreparedItem = null;
        // Returns to the no-countdown value, so the next placement loads the full time.
        waitingTimeLeft = -1;
    }

    public virtual void CellAnimationForPreparedItem(bool isStart)
    {

    }
    
    public override void Flushed()
    {
        base.Flushed();
        DeactivateCell();
        StopPreparation();
        ResetVariables();
    }


    public override bool PlaceItem(DragAndDropItem draggedItem)
    {
        // Requires an available PreparedItem and an empty cell. A plated item must also meet the
        // ingredient rule set by RequireFullIngredient, and an item without a plate needs only the
        // base placement.
        if (draggedItem.GetComponent<PreparedItem>() != null &&
            draggedItem.GetComponent<PreparedItem>().CheckPreparationAvailability() &&
            rootTransform.GetComponentsInChildren<DragAndDropItem>().Length <= 0)
        {

            var plate = draggedItem.RootTransform.GetComponentInChildren<PlateCell>();
            if (plate)
            {
                var isEnoughIngr = RequireFullIngredient ? plate.LocationHolderManager.GetRemainingItemCount() == 0
                    : plate.placedItems.Count > 0;
                if (isEnoughIngr 
                    && base.PlaceItem(draggedItem))
                {
                    MakeRaycast(false);
                    return true;
                }
                    
            }
            else
            {
                if (base.PlaceItem(draggedItem))
                {
                    MakeRaycast(false);
                    return true;
                }
            }
        }
        return false;
    }
}
