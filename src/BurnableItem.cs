using Garnorex.KebabWorld;
using System.Collections;
using UnityEngine;

public class BurnableItem : PreparedItem
{
    public Sprite burnedSprite;
    /// <summary>
    /// This property is used only if there is an in hand sprite for both regular and burned version of the item.
    /// It is used as an in-hand sprite if there is a change on items sprite after burning. 
    /// </summary>
    public Sprite burnedInHandSprite;
    private bool isBurned;
    protected AkAmbient burnedSound;
    protected ParticleBurnAnimator burnAnimator;


    protected override void Awake()
    {
        base.Awake();
        //Since we don't want to create prefabs for every food, we spawn burnt ones
        burnAnimator = animationHolder.GetComponentInChildren<ParticleBurnAnimator>();

        if (soundEffectHolder != null && soundEffectHolder.itemBurnedEffect != null)
        {
            burnedSound = soundEffectHolder.itemBurnedEffect;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Pooled items are re-enabled, so burn state and animation must be cleared each time.
        isBurned = false;
        if (burnAnimator != null)
        {
            burnAnimator.StopAnim();
        }
    }

    #region SoundMethods

    protected override void StopTheSounds(int transitionDuration)
    {
        base.StopTheSounds(transitionDuration);

        if (burnedSound != null)
        {
            burnedSound.Stop(transitionDuration, AkCurveInterpolation.AkCurveInterpolation_Linear);
        }
    }

    public void PlayBurnSound()
    {
        StartCoroutine(PlayBurnSoundEnum());
    }

    private IEnumerator PlayBurnSoundEnum()
    {
        StopTheSounds();
        if (burnedSound != null)
        {
            burnedSound.HandleEvent(gameObject);
        }
        // The burn sound is cut after two seconds.
        yield return new WaitForSeconds(2f);
        StopTheSounds();
    }
    #endregion
    /// <summary>
    /// This method defines what happens before item is burned.
    /// </summary>
    public virtual void BeforeBurnJobs()
    {
        StopTheSounds();

        if (cookingSpriteAnimator != null)
        {
            cookingSpriteAnimator.StartSpriteAnimation();
        }
    }

    public bool GetIsBurned()
    {
        // Requires both the flag and the Garbage type, since ResetVariables may restore the type
        // independently.
        return isBurned && currentTypeID.foodTypePart1 == FoodType_Part1.Garbage;
    }

    /// <summary>
    /// This method burn item and defines what happens after it is burned.
    /// </summary>
    public virtual void SetItemAsBurned()
    {
        isBurned = true;
        ChangeImage(burnedSprite);

        if (burnAnimator != null)
        {
            burnAnimator.StartJob();
        }

        //If a burn in hand sprite is defined use that, otherwise use the burned sprite
        inHandSprite = burnedInHandSprite == null ? burnedSprite : burnedInHandSprite;
        // Changing the type to Garbage makes the item compare unequal to unburnt items of the
        // original type.
        currentTypeID.foodTypePart1 = FoodType_Part1.Garbage;

        if (cookingSpriteAnimator != null)
        {
            cookingSpriteAnimator.StopSpriteAnimation();
        }

    }

    public override bool Equals(DragAndDropItem other)
    {
        BurnableItem otherBurnableItem = other.GetComponent<BurnableItem>();
        // Burned and unburned copies of the same food never compare equal.
        return otherBurnableItem != null && otherBurnableItem.isBurned == isBurned && base.Equals(other);
    }
}
