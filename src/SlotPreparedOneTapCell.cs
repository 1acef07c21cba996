/*
 * Runs a tap-started timed preparation for a slot cell and creates the item in a suitable cell
 * when the timer ends. OnTap loads the slot parent's preparation time and starts a coroutine. The
 * coroutine plays the optional particle, pickle and lavas animations and the preparation sound,
 * counts down in 0.1 steps, creates the item, notifies the tutorial, plays the prepared sound and
 * stops everything. Game pause stops the run and the sounds, and resume restarts it with the
 * remaining time. A mechanics reset also silences sounds until the next game start.
 */
using System.Collections;
using System.Collections.Generic;
using Garnorex.KebabWorld;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class SlotPreparedOneTapCell : SlotUpgradableOneTapCell
{
    #region SerializedFields
    [FormerlySerializedAs("OnPrepared")] [SerializeField] public UnityEvent OnInitialized;
    public UnityEvent OnPrepare;
    public UnityEvent OnEndOfPrepared;

    #endregion

    #region Privates
    private IEnumerator preparationEnumInstance;
    private ParticleAnimator preparationAnim;
    private PickleTransformAnimator pickleAnim;
    private LavasAnimator lavasAnim;


    private AkAmbient preperationSound;
    private AkAmbient preparedSound;

    private SoundEffectHolder soundEffectHolder;
    #endregion


    #region PreperationFields
    /// <summary>
    /// Seconds left in the countdown. Zero or below means idle, so a tap can start a new run.
    /// </summary>
    private float waitingTimeLeft;
    #endregion

    /// <summary>
    /// Set by KillTheSounds on a mechanics reset to suppress both the preparation and the prepared
    /// sounds. ResetTheValues clears it on game start.
    /// </summary>
    private bool soundKilled;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Game start clears the timer and the sound flag.
        GamePlayController.OnGameStart += ResetTheValues;
        GamePlayController.OnGamePause += StopPreparation;
        GamePlayController.OnGamePause += StopTheSounds;
        GamePlayController.OnGameResume += StartPreparation;
        // A mechanics reset both stops the run and kills the sounds.
        GamePlayController.OnResetGameMechanics += StopPreparation;
        GamePlayController.OnResetGameMechanics += KillTheSounds;
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        GamePlayController.OnGameStart -= ResetTheValues;
        GamePlayController.OnResetGameMechanics -= StopPreparation;
        GamePlayController.OnGamePause -= StopPreparation;
        GamePlayController.OnGamePause -= StopTheSounds;
        GamePlayController.OnGameResume -= StartPreparation;
        GamePlayController.OnResetGameMechanics -= KillTheSounds;
    }

    protected override void Start()
    {
        base.Start();
        if (OnPrepare == null)
            OnPrepare = new UnityEvent();

        if (OnInitialized == null)
            OnInitialized = new UnityEvent();

        if (OnEndOfPrepared == null)
            OnEndOfPrepared = new UnityEvent();

        preparationAnim = GetComponentInChildren<ParticleAnimator>();
        if (preparationAnim != null)
        {
            preparationAnim.gameObject.SetActive(false);
        }

        pickleAnim = GetComponentInChildren<PickleTransformAnimator>();
        lavasAnim = GetComponentInChildren<LavasAnimator>();
        
        soundEffectHolder = GetComponent<SoundEffectHolder>();
         if (soundEffectHolder != null && soundEffectHolder.itemPreparationEffect != null)
         {
             preperationSound = soundEffectHolder.itemPreparationEffect;
         }

         if (soundEffectHolder != null && soundEffectHolder.itemPrepared != null)
         {
             preparedSound = soundEffectHolder.itemPrepared;
         }



    }


    private void ResetTheValues()
    {
        waitingTimeLeft = -1;
        soundKilled = false;
    }
    

    public override void OnTap()
    {
        // Taps during a running countdown are ignored.
        if (waitingTimeLeft <= 0)
        {
            waitingTimeLeft = targetSlotParent.ItemPreparationTime;
            StartPreparation();
            GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.CellTapped, this.gameObject);
        }
    }


    protected virtual void StartPreparation()
    {
        StopPreparation();
        // A disabled cell does not start the coroutine, because StartCoroutine needs an active
        // object. The remaining time is kept for a later resume.
        if (isActiveAndEnabled && waitingTimeLeft > 0)
        {
            preparationEnumInstance = PrepareItemsBeforeCreating();
            StartCoroutine(preparationEnumInstance);

            OnPrepare.Invoke();
        }
    }


    protected virtual void StopPreparation()
    {
        // Fires on every stop, and also resets any running animations and the preparation sound.
        OnInitialized.Invoke();

        if (preparationEnumInstance != null)
        {
            StopCoroutine(preparationEnumInstance);
        }
        if (preparationAnim != null)
        {
            preparationAnim.gameObject.SetActive(false);
        }
        
        if (pickleAnim!=null)
        {
            pickleAnim.StopSpriteAnimation();
        }

        if (lavasAnim!=null)
        {
            lavasAnim.StopSpriteAnimation();
        }

        StopTheSounds();
    }

    private IEnumerator PrepareItemsBeforeCreating()
    {
        if (preparationAnim != null)
        {
            preparationAnim.gameObject.SetActive(true);
            preparationAnim.PlayAnim();
        }
        if (pickleAnim!=null)
        {
            pickleAnim.StartSpriteAnimation();
        }

        if (lavasAnim!=null)
        {
            lavasAnim.StartSpriteAnimation();
        }

        PlayTheSounds();
        while (waitingTimeLeft > 0)
        {
            yield return new WaitForSeconds(0.1f);
            waitingTimeLeft -= 0.1f;
        }
        // The tutorial receives the first created object only when at least one item was created.
        var createdObjList = CreateTheItemInSuitableCell(true);

        if (createdObjList.Count>0)
        {
            GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.ItemUnlocked, createdObjList[0]);
        }


        
        // The prepared sound plays only if something was created and the sounds were not killed.
        if (createdObjList.Count>0 && !soundKilled)
        {
            if (preparedSound!=null)
            {
                preparedSound.HandleEvent(gameObject);
            }
        }

        if (preparationAnim != null)
        {
            preparationAnim.gameObject.SetActive(false);
        }


        if (pickleAnim)
        {
            pickleAnim.StopSpriteAnimation();
        }

        if (lavasAnim)
        {
            lavasAnim.StopSpriteAnimation();
        }

        // Fires OnInitialized and then OnEndOfPrepared, matching the stop path before the end
        // event.
        OnInitialized.Invoke();



        OnEndOfPrepared.Invoke();

      StopTheSounds();

    }



    protected void PlayTheSounds()
    {
        StopTheSounds();
        // Stops any playing instance first so the preparation sound never overlaps itself.
        if (preperationSound != null && ! soundKilled)
        {
            
            preperationSound.HandleEvent(gameObject);
        }
    }
    protected virtual void KillTheSounds()
    {
        StopTheSounds();
        soundKilled = true;
    }

    protected virtual void StopTheSounds()
    {
        // A transition of 0 stops the sound at once.
        StopTheSounds(0);
    }

    protected virtual void StopTheSounds(int transitionDuration)
    {
        if (preperationSound!=null)
        {
            preperationSound.Stop(transitionDuration);
        }
        

    }

    public override void Upgrade()
    {
        // Slot data is refreshed before the base upgrade runs.
        targetSlotParent.UpdateDataValues();
        base.Upgrade();
    }
}
