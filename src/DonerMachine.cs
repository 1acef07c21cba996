/*
 * Runs a cooking station as a chain of state objects. On game start, Reset installs a
 * TurnOffState, which moves straight to CookingState and its timed Cook coroutine. After cooking,
 * a ReadyState waits for a left swipe, which leads to TurnState and the turn animation. A second
 * ReadyState then waits for a down swipe, whose Cut coroutine fills the target cells with items
 * before cooking starts again. Each state holds a reference to the machine and swaps the machine's
 * donerState through NextState, so exactly one state is current. Cook time and visible fire slots
 * come from upgrade data and are recomputed on Upgrade.
 */
using System;
using System.Collections;
using UnityEngine;
using Garnorex.KebabWorld;
public class DonerMachine : OneTapCell
{
    public Animator DonerAnimator;
    public Animator FireAnimator;
    public FireSlot[] FireUpgradeSlots;
    private DonerState donerState;
    private SoundEffectHolder soundManager;

    /// <summary>
    /// Cook time in seconds used by Cook. SetInitialCookDuration replaces it only when the slot's
    /// upgrade value is above zero and a matching SlotInfo exists.
    /// </summary>
    private float CurrentCookSeconds = 12;

    /// <summary>
    /// base.Start runs first because OneTapCell.Start copies slotType from the target slot parent,
    /// and both setup calls look up upgrade data by slotType.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        SetInitialCookDuration();
        SetFireSlots();
       
        soundManager=GetComponentInChildren<SoundEffectHolder>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Each subscription is removed in OnDisable, so a disabled machine does not react to game
        // start, pause or reset.
        GamePlayController.OnGameStart += TurnOn;
        GamePlayController.OnGamePause += Pause;
        GamePlayController.OnResetGameMechanics += Reset;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        GamePlayController.OnGameStart -= TurnOn;
        GamePlayController.OnGamePause -= Pause;
        GamePlayController.OnResetGameMechanics -= Reset;
    }

    /// <summary>
    /// Reset leaves a fresh TurnOffState, and NextState moves it to CookingState, whose Start
    /// launches Cook. Every game start therefore begins a new cooking cycle.
    /// </summary>
    private void TurnOn()
    {
        Reset();
        DonerAnimator.SetTrigger("Start");
        donerState.NextState();
    }

    private void Pause()
    {
        soundManager.StopSounds();
    }

    /// <summary>
    /// StopAllCoroutines cancels any running Cook, Turn or Cut, so their callbacks never call
    /// NextState on a discarded state. The animators are put into their off clips with Play, which
    /// switches at once instead of waiting on a trigger transition.
    /// </summary>
    private void Reset()
    {
        soundManager.StopSounds();
        StopAllCoroutines();
        FireAnimator.SetBool("isFireOn", false);
        FireAnimator.Play(Animator.StringToHash("fire_off"));
        DonerAnimator.Play(Animator.StringToHash("turnedoff"));
        donerState = new TurnOffState(this);
        donerState.Start();
    }

    /// <summary>
    /// Waits one frame, then plays the preparation sound and lights the fire for CurrentCookSeconds
    /// (12 by default). It then swaps to the prepared sound, fires "Next" and reports ItemUnlocked.
    /// onCooked moves CookingState to a ReadyState with isSlice false.
    /// </summary>
    private IEnumerator Cook(Action onCooked)
    {
        yield return new WaitForEndOfFrame();
        soundManager.PlaySound(soundManager.itemPreparationEffect);
        FireAnimator.SetBool("isFireOn", true);
        yield return new WaitForSeconds(CurrentCookSeconds);
        soundManager.StopSound(soundManager.itemPreparationEffect);
        soundManager.PlaySound(soundManager.itemPrepared);
        FireAnimator.SetBool("isFireOn", false);
        DonerAnimator.SetTrigger("Next");
        GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.ItemUnlocked, RootTransform.gameObject, null);
        onCooked();
    }


    /// <summary>
    /// A down swipe only has an effect in a ReadyState whose isSlice is true; every other state
    /// ignores it.
    /// </summary>
    public void OnSwipeCut()
    {
       donerState.HandleGesture(DonerState.Swipe.DOWN);
    }
    /// <summary>
    /// The frame wait lets the animator enter the "cut" state, and the loop then polls layer 0 each
    /// frame until it leaves it. If "cut" is not current after that frame, the loop ends at once.
    /// Resetting the trigger stops a leftover "Cut" from replaying. Items are then spawned into
    /// every empty target cell before onComplete advances the state.
    /// </summary>
    public IEnumerator Cut(Action onComplete)
    {
        DonerAnimator.SetTrigger("Cut");
        yield return new WaitForEndOfFrame();
        soundManager.PlayCustomSound("cut");
        while (Animator.StringToHash("cut").Equals(DonerAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash))
        { 
            yield return new WaitForEndOfFrame();
        }
        DonerAnimator.ResetTrigger("Cut");
        yield return new WaitForEndOfFrame();
        CreateTheItemInSuitableCell(true);
        GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.Swiped, RootTransform.gameObject, null);
        onComplete();
    }

    /// <summary>
    /// A left swipe only has an effect in a ReadyState whose isSlice is false.
    /// </summary>
    public void OnSwipeTurn()
    {
      donerState.HandleGesture(DonerState.Swipe.LEFT);
    }
    /// <summary>
    /// Follows the same trigger, wait and poll pattern as Cut, on the "turn" state. It spawns
    /// nothing, and onTurned moves TurnState to a ReadyState with isSlice true.
    /// </summary>
    private IEnumerator Turn(Action onTurned)
    {
        DonerAnimator.SetTrigger("Turn");
        yield return new WaitForEndOfFrame();
        soundManager.PlayCustomSound("turn");
        while (Animator.StringToHash("turn").Equals(DonerAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash))
        {
            yield return new WaitForEndOfFrame();
        }
        DonerAnimator.ResetTrigger("Turn");
        GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.Swiped, RootTransform.gameObject, null);
        onTurned();
    }


    //Condition 1 : Doner Machine State

    public abstract class DonerState
    {
        public enum Swipe { DOWN, LEFT };

        protected DonerMachine donerMachine;
        protected DonerState nextState;
        public DonerState(DonerMachine donerMachine)
        {
            this.donerMachine = donerMachine;
        }
        public virtual void Start()
        {

        }
        /// <summary>
        /// The base ignores both swipes, so only ReadyState reacts to gestures.
        /// </summary>
        public virtual void HandleGesture(Swipe swipe)
        {

        }

        /// <summary>
        /// Replaces the machine's current state and then starts the new one. CookingState and
        /// TurnState start coroutines whose callbacks call NextState again. The full cycle is
        /// TurnOff, Cooking, Ready(false), a left swipe, Turn, Ready(true), a down swipe and Cut,
        /// then Cooking again.
        /// </summary>
        public void NextState()
        {
            donerMachine.donerState = GetNextState();
            donerMachine.donerState.Start();
        }
        public abstract DonerState GetNextState();
    }

    public class TurnOffState : DonerState
    {
        public TurnOffState(DonerMachine donerMachine) : base(donerMachine) { }
        public override DonerState GetNextState()
        {
            return new CookingState(donerMachine);
        }
    }

    public class CookingState : DonerState
    {
        public CookingState(DonerMachine donerMachine) : base(donerMachine) { }
        public override DonerState GetNextState()
        {
            return new ReadyState(donerMachine, false);
        }
        public override void Start()
        {
            donerMachine.StartCoroutine(donerMachine.Cook(()=> { NextState(); }));
        }
    }

    public class ReadyState : DonerState
    {
        /// <summary>
        /// False for the phase after cooking, which takes a left swipe and leads to TurnState. True
        /// for the phase after turning, which takes a down swipe and leads back to CookingState.
        /// </summary>
        private bool isSlice;
        private bool isCutting;

        public ReadyState(DonerMachine donerMachine, bool isSlice) : base(donerMachine) { this.isSlice=isSlice; }

        public override DonerState GetNextState()
        {
            if (isSlice)
            {
                return new CookingState(donerMachine);
            }
            else
            {
                return new TurnState(donerMachine);
            }
        }
        public override void HandleGesture(Swipe swipe)
        {
            // Swipes that don't fit the current phase are ignored. Cut is asynchronous, so the
            // state stays ReadyState(slice) until the animation finishes; a down swipe in that
            // time is ignored too.
            if (swipe == Swipe.DOWN && isSlice && !isCutting)
            {
                isCutting = true;
                donerMachine.StartCoroutine(donerMachine.Cut(()=> { NextState(); }));
            }
            else if(swipe == Swipe.LEFT && !isSlice)
            {
                // The switch happens immediately, and TurnState.Start then runs the Turn animation
                // coroutine.
                NextState();
            }
        }
    }

    public class TurnState : DonerState
    {
        public TurnState(DonerMachine donerMachine) : base(donerMachine) { }
        public override DonerState GetNextState()
        {
            return new ReadyState(donerMachine,true);
        }
        public override void Start()
        {
            donerMachine.StartCoroutine(donerMachine.Turn(() => { NextState(); }));
        }
    }

    //Condition 1- End

    private void SetInitialCookDuration()
    {
        // TryGetValue leaves upgradeValue at 0 when the key is missing, so no change is made.
        // Upgrade level N reads SecondDetail[N - 1]; for example, level 2 reads SecondDetail[1].
        int upgradeValue = 0;
        GamePlayController.Instance.DataManager.UpgradeInfo.UpgradeValues.TryGetValue(slotType.ToString(), out upgradeValue);
        if (upgradeValue > 0)
        {
            if (GamePlayController.Instance.DataManager.SlotInfoList != null)
            {
                foreach (SlotInfo slotInfo in GamePlayController.Instance.DataManager.SlotInfoList.SlotInfos)
                {
                    if (slotInfo.SlotType == slotType)
                    {
                        CurrentCookSeconds = slotInfo.SecondDetail[upgradeValue - 1];
                        break;
                    }
                }
            }
            else
            {
                Debug.LogError(" There is a problem with SlotInfoList Data");
            }
        }
    }

    private void SetFireSlots()
    {
        int upgradeValue = 0;
        GamePlayController.Instance.DataManager.UpgradeInfo.UpgradeValues.TryGetValue(slotType.ToString(), out upgradeValue);
        if (upgradeValue > 0)
        {
            // A fire slot is shown once the upgrade value reaches its UpgradeIndex. For example,
            // value 2 shows slots with index 1 and 2 and hides index 3. At value 0 the loop is
            // skipped and slots keep their scene state.
            for (int i = 0; i < FireUpgradeSlots.Length; i++)
            {
                FireUpgradeSlots[i].Slot.SetActive(upgradeValue >= FireUpgradeSlots[i].UpgradeIndex);
            }
        }
    }
    /// <summary>
    /// WaitForSeconds has already received its duration, so a new cook time applies from the next
    /// Cook, not to one in progress.
    /// </summary>
    public override void Upgrade()
    {
        base.Upgrade();
        SetInitialCookDuration();
        SetFireSlots();
    }

    /// <summary>
    /// Empty override: the base tap path would spawn an item, but this machine produces items only
    /// through Cut.
    /// </summary>
    public override void OnTap()
    {
        
    }

    /// <summary>
    /// Ignores the touch phase and behaves exactly like OnSwipeCut.
    /// </summary>
    public void OnSwipe(TouchPhase touch)
    {
        donerState.HandleGesture(DonerState.Swipe.DOWN);
    }

    /// <summary>
    /// The SwipeListener is enabled for the matching food and slot while the tutorial runs. Every
    /// other machine does the opposite: it is disabled during the tutorial and re-enabled
    /// afterwards. Unlike the base, the Image raycast target is not changed.
    /// </summary>
    public override void StartOrEndTutorial(FoodTypeData foodType, SlotType slotType, bool condition)
    {
        if (foodType == foodTypeID && slotType == this.slotType)
        {
            GetComponentInChildren<SwipeListener>().enabled = condition;
            if (condition)
            {
                GamePlayController.Instance.TutorialManager.tutorializedObjects.Add(this.gameObject);
            }
        }
        else
        {
            GetComponentInChildren<SwipeListener>().enabled = !condition;
        }
    }
}
