/*
 * Plate that the player rolls with a swipe once all of its locations are filled. Any drag movement
 * after a pointer down triggers Roll when nothing remains to place and the plate has not rolled
 * yet. Roll removes the placed items and steps the plate item through rollFrames. When the frames
 * finish, it unlocks the plate item and reports to the tutorial and achievements. The rolled flag
 * resets on enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class RollablePlateCell : PlateCell, IPointerDownHandler, IDragHandler
{
    public float frameRate;
    public Sprite[] rollFrames;
    public bool rolled;

    private Vector2 swipeBeginPosition;
    private SpriteChangableItem plateItem;

    protected override  void Awake()
    {
        base.Awake();
        // Assignment replaces the handler PlateCell added, so any other rollable plate counts as
        // equal regardless of contents.
        item.OnEquals = Equals;
        // Runs after serialization, so the inspector value is overridden.
        ShowItemsOnCustomer = false;
    }

    protected override  void OnEnable()
    {
        base.OnEnable();
        plateItem = rootTransform.GetComponentInChildren<SpriteChangableItem>();
        rolled = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        swipeBeginPosition = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (CanBeSwiped(eventData))
        {
            rolled = true;
            Roll();
        }
    }

    private bool CanBeSwiped(PointerEventData eventData)
    {
        // Requires a full plate and no earlier roll. Any pointer movement from the press position
        // counts as a swipe.
        return locationHolderManager.GetRemainingItemCount() == 0 && !rolled &&
               Vector2.Distance(eventData.position, swipeBeginPosition) > 0;
    }

    #region Animation
    
    public void Roll()
    {
        // Placed items are removed before the frames play.
        HidePlacedItems();
        StartCoroutine(AnimateRoll());
    }

    public IEnumerator AnimateRoll()
    {
        SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.roll, gameObject);
        
        foreach (var frame in rollFrames)
        {
            
            plateItem.ChangeImage(frame);
            // Each frame lasts 1 / frameRate seconds. For example, frameRate 20 gives 0.05 s per
            // frame, so 10 frames take 0.5 s.
            yield return new WaitForSeconds(1 / frameRate);
        }

        OnAnimationCompleted();
    }

    public void OnAnimationCompleted()

    {
        // Unlocks the plate item so it can be dragged again after rolling.
        plateItem.RaycastLock = false;
        plateItem.MakeRaycast(true);
        GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.ItemUnlocked, rootTransform.gameObject);

        AchievementManager achievementManager = FindObjectOfType<AchievementManager>();

        if (achievementManager)
        {
            // Adds 1 to the "roll" achievement counter when an AchievementManager exists.
            achievementManager.UpdateAchievements(new Dictionary<string, int> {{ "roll", 1}});
        }
    }
    #endregion

    private bool Equals(DragAndDropItem other)
    {
        RollablePlateCell otherPlateItem = other.RootTransform.GetComponentInChildren<RollablePlateCell>();

        return otherPlateItem != null;
    }
}
