using UnityEngine;

/// <summary>
/// Item that a PreparedItemCell cooks. A prepared item cannot be prepared again until the pool
/// reuses it.
/// </summary>
public class PreparedItem : SpriteChangableItem
{
    public Sprite preparedSprite;

    protected Transform animationHolder;

    protected CookingSpriteAnimator cookingSpriteAnimator;

    private bool isPrepared;

    protected override void Awake()
    {
        base.Awake();
        animationHolder = transform;
        // Inactive children are searched too, since the animator hides its own object in Awake.
        cookingSpriteAnimator = animationHolder.GetComponentInChildren<CookingSpriteAnimator>(true);
    }

    protected override void ResetVariables()
    {
        base.ResetVariables();
        isPrepared = false;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        StopTheSounds();
        if (cookingSpriteAnimator != null)
        {
            cookingSpriteAnimator.StopSpriteAnimation();
        }
    }

    public virtual bool CheckPreparationAvailability()
    {
        return !isPrepared;
    }

    public virtual void BeforePreparationJobs()
    {
        if (cookingSpriteAnimator != null)
        {
            cookingSpriteAnimator.StartSpriteAnimation();
        }

        StopTheSounds();
        if (soundEffectHolder != null && soundEffectHolder.itemPreparationEffect != null)
        {
            soundEffectHolder.itemPreparationEffect.HandleEvent(gameObject);
        }
    }

    public virtual void SetItemAsPrepared()
    {
        isPrepared = true;
        ChangeImage(preparedSprite);

        if (cookingSpriteAnimator != null)
        {
            cookingSpriteAnimator.StopSpriteAnimation();
        }

        StopTheSounds();
        // An order copy is prepared silently.
        if (!IsOnCustomer() && soundEffectHolder != null && soundEffectHolder.itemPrepared != null)
        {
            soundEffectHolder.itemPrepared.HandleEvent(gameObject);
        }
    }

    public void StopCookingAnimation()
    {
        if (cookingSpriteAnimator != null)
        {
            cookingSpriteAnimator.StopSpriteAnimation();
        }
    }

    /// <summary>
    /// A customer's order shows the item as it must be served: prepared.
    /// </summary>
    public override void CreatedInCustomerOrderJobs()
    {
        base.CreatedInCustomerOrderJobs();
        SetItemAsPrepared();
    }

    #region SoundMethods

    protected void StopTheSounds()
    {
        StopTheSounds(0);
    }

    protected virtual void StopTheSounds(int transitionDuration)
    {
        if (soundEffectHolder != null && soundEffectHolder.itemPreparationEffect != null)
        {
            soundEffectHolder.itemPreparationEffect.Stop(transitionDuration);
        }
    }

    #endregion
}
