/*
 * Holds one customer's tip on screen and pays it out when pressed. Child Tip objects act as
 * visuals indexed by tip id. SetPriceAndActivate adds a tip amount based on the cell's in-game
 * earnings and shows the chosen visual. A press sends the tip and the in-game earnings to
 * GamePlayController, turns them into experience, resets the cell and notifies the tutorial and
 * the linked customer cell. A game-mechanics reset event also resets the cell.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class TipCell : MonoBehaviour, IPointerDownHandler
{
    private Tip[] tipTypes;
    private bool isActive;
    CustomerCell linkedCustomerCell;

    public bool IsActive { get => isActive; }
    private int tipEarnings = 0;
    private int inGameEarnings = 0;

    public int TipEarnings { get => tipEarnings; set => tipEarnings = value; }
    public int InGameEarnings { get => inGameEarnings; set => inGameEarnings = value; }
    public CustomerCell LinkedCustomerCell { get => linkedCustomerCell; set => linkedCustomerCell = value; }

    private int lastActivatedTipId;
    public void Awake()
    {
        // The order of the Tip children sets the tip ids used by ActivateTheVisual.
        tipTypes = transform.GetComponentsInChildren<Tip>();
        DeactivateTheTip();
    }

    protected virtual void OnEnable()
    {
        // Removed first, so each re-enable keeps a single subscription until OnDestroy.
        GamePlayController.OnResetGameMechanics -= DeactivateTheTip;
        GamePlayController.OnResetGameMechanics += DeactivateTheTip;
    }

    protected virtual void OnDestroy()
    {
        GamePlayController.OnResetGameMechanics -= DeactivateTheTip;
    }

    public void ActivateTheVisual(int tipID)
    {
        // Ids outside the range are ignored and leave all state unchanged.
        if (tipID >= 0 && tipID < tipTypes.Length)
        {
            lastActivatedTipId = tipID;
            isActive = true;
            tipTypes[tipID].gameObject.SetActive(true);
            MakeRaycast(true);
        }
    }

    public void SetPriceAndActivate(int tipID)
    {
        // Adds to any earlier tip: tipID 2 with inGameEarnings 30 adds ceil(2 × 30 × 0.25) = 15.
        tipEarnings += Mathf.CeilToInt(tipID * inGameEarnings * 0.25f);

        ActivateTheVisual(tipID);
    }

    public void ActivateOnlyVisuals()
    {
        // lastActivatedTipId is -1 after a reset, so nothing is shown again then.
        if (isActive && lastActivatedTipId >= 0)
        {
            ActivateTheVisual(lastActivatedTipId);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The press point in world space is where the coin animation starts; it is stored before
        // TakeTheTip reads it.
        coinPosition = Camera.main.ScreenToWorldPoint(eventData.position);

        TakeTheTip();
    }

    private Vector3 coinPosition;

    public void TakeTheTip()
    {
        // The earnings before payout are kept so the coin display can count from the old total to
        // the new one.
        int startEarnings = GamePlayController.Instance.TotalEarnings;

        if (isActive)
        {
            // IsActive is checked first so Instance is read only while a cheat tool is registered.
            if(Cheater.IsActive && Cheater.Instance.CheaterOptions.EnableEarnMore && GamePlayController.Instance.NoCustomerLeft)
            {
                tipEarnings *= 10;
                inGameEarnings *= 10;
            }

            GamePlayController.Instance.TipEarnings += tipEarnings;
            GamePlayController.Instance.InGameEarnings += inGameEarnings;
            GamePlayController.Instance.TotalEarnings += inGameEarnings + tipEarnings;

            GamePlayController.Instance.SetTotalInGameCoin(startEarnings, GamePlayController.Instance.TotalEarnings, coinPosition);
            

            int finalExperience;
            int experienceThreshold;
            // The sum is divided by 3 with integer division before the map modifier applies: 15 +
            // 30 = 45 gives 15 × modifier, and 46 also gives 15.
            int incomingExperience = Mathf.CeilToInt((this.tipEarnings + this.inGameEarnings) / 3 * MapExperienceModifier.Instance.GetModifierByMapID(GamePlayController.Instance.mapID));

            finalExperience = SaveManager.GetExperiencePoints() + incomingExperience;
            experienceThreshold = CommonDataManager.Instance.GetExperienceValue(SaveManager.GetExperienceLevel());
            
            
            // Only experience strictly above the current level's threshold passes the true flag;
            // equal to it does not.
            if (finalExperience > experienceThreshold)
            {
                GamePlayController.Instance.SetGameExperience(SaveManager.GetExperiencePoints(), finalExperience, true);
            }
            else
            {
                GamePlayController.Instance.SetGameExperience(SaveManager.GetExperiencePoints(), finalExperience);
            }
            // Reset comes after payout and experience, since both read tipEarnings and
            // inGameEarnings.
            DeactivateTheTip();
            GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.TipTaken, null);

            // linkedCustomerCell must be assigned before a tip is taken.
            linkedCustomerCell.ChangeCellAvailabilityFromTip();
        }
    }
    private void DeactivateTheTip()
    {
        isActive = false;
        tipEarnings = 0;
        inGameEarnings = 0;
        // -1 marks "no tip shown" for ActivateOnlyVisuals.
        lastActivatedTipId = -1;

        MakeRaycast(false);

        DeactivateOnlyVisuals();
    }

    public virtual void MakeRaycast(bool condition)
    {
        Image img = GetComponent<Image>();
        if (img != null)
        {
            img.raycastTarget = condition;
        }
    }

    private void DeactivateOnlyVisuals()
    {
        for (int i = 0; i < tipTypes.Length; i++)
        {
            tipTypes[i].gameObject.SetActive(false);
        }
    }
}
