using UnityEngine;

/// <summary>
/// Item that a PreparedItemCell cooks: BeforePreparationJobs starts the cooking animation and
/// sound, SetItemAsPrepared ends them and shows the prepared sprite. A prepared item cannot be
/// prepared again until the pool reuses it.
/// </summary>
public class PreparedItem : SpriteChangableItem
{
    /// <summary>
    /// Shown once the item is prepared; null keeps the current sprite.
    /// </summary>
    public Sprite preparedSprite;

    /// <summary>
    /// Object holding the item's animations (cooking overlay, burn particles, burn image): the
    /// item's own object.
    /// </summary>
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

    /// <summary>
    /// True while the item has not been prepared yet.
    /// </summary>
    public virtual bool CheckPreparationAvailability()
    {
        return !isPrepared;
    }

    /// <summary>
    /// Starts the cooking animation and the preparation sound.
    /// </summary>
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

    /// <summary>
    /// Marks the item prepared, stops cooking and plays the item's own ready sound.
    /// </summary>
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

    /// <summary>
    /// Stops the cooking animation only (a burnable item taken off its cell before it burns).
    /// </summary>
    public void StopCookingAnimation()
    {
        if (cookingSpriteAnimator != null)
        {
            cookingSpriteAnimator.StopSpriteAnimation();
        }
    }

    /// <summary>
    /// A customer's order shows the item as it must be served: prepared (an order pide is a baked one;
    /// an InvisiblePreparedItem is shown).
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
