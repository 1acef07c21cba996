/*
 * Fills the end-of-level results screen. While enabled, it listens for the game-end event.
 * OnGameEnd credits the coins, logs them and marks the level failed or completed. It then plays
 * the earnings, tips and total counters one after another through a queue of coroutines, while the
 * customer counters tween in parallel. Navigation buttons stay disabled until the last counter
 * finishes; OnEnable resets every field and OnDisable hides them and unsubscribes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RestartMenu : MonoBehaviour
{
    Text earningsText;
    Text tipsText;
    Text totalEarningsText;
    Text servedCustomerText;
    Text lostCustomerText;
    StarManager starManager;
    Image redRibbon;
    Text levelCompletedText;
    Color32 darkColor;
    /// <summary>
    /// Pending counter coroutines, run strictly in order by ConsumeAction.
    /// </summary>
    Queue<IEnumerator> actionQueue = new Queue<IEnumerator>();

    public GameObject times2Icon;
    public Button doubleCoinButton;
    [Tooltip("These buttons are disabled unless the coin counters are completed")]
    public List<Button> navigationButtons;

    /// <summary>
    /// The looping coin sound routine, kept so OnDisable can stop it.
    /// </summary>
    Coroutine lastRoutine;
    /// <summary>
    /// Non-null while ConsumeAction is running; AddAction starts a consumer only when this is null.
    /// </summary>
    Coroutine actionConsumer;

    private void Awake()
    {
        // These paths must match the screen's child hierarchy; a renamed or moved child makes Find
        // return null and the GetComponent call throw.
        earningsText = transform.Find("RestartWindow/VerticalContainer/HorizontalContainer/EarnTipContainer/InfoBoxEarnings/ValueText").GetComponent<Text>();
        tipsText = transform.Find("RestartWindow/VerticalContainer/HorizontalContainer/EarnTipContainer/InfoBoxTips/ValueText").GetComponent<Text>();
        totalEarningsText = transform.Find("RestartWindow/VerticalContainer/HorizontalContainer/TotalContainer/InfoBoxTotal/ValueText").GetComponent<Text>();
        servedCustomerText = transform.Find("RestartWindow/VerticalContainer/HorizontalContainer/InfoBoxCustomers/ServedCustomer/CustomerText").GetComponent<Text>();
        lostCustomerText = transform.Find("RestartWindow/VerticalContainer/HorizontalContainer/InfoBoxCustomers/LostCustomer/CustomerText").GetComponent<Text>();
        redRibbon = transform.Find("RestartWindow/VerticalContainer/RedRibbon").GetComponent<Image>();
        levelCompletedText = redRibbon.GetComponentInChildren<Text>();
        darkColor = new Color32(70, 70, 70, 255);
        starManager = GetComponentInChildren<StarManager>();
    }

    private void OnEnable()
    {
        // Subscribed only while enabled, so only a game end that happens while this screen is
        // enabled fills the results.
        GamePlayController.OnEndOfGame += OnGameEnd;
        earningsText.gameObject.SetActive(true);
        tipsText.gameObject.SetActive(true);
        totalEarningsText.gameObject.SetActive(true);
        servedCustomerText.gameObject.SetActive(true);
        lostCustomerText.gameObject.SetActive(true);
        Reset();
    }

    void Reset()
    {
        earningsText.text = "0";
        tipsText.text = "0";
        totalEarningsText.text = "0";
        servedCustomerText.text = "0";
        lostCustomerText.text = "0";
        levelCompletedText.text = string.Empty;
        redRibbon.color = Color.white;
        starManager.ResetStars();
        doubleCoinButton.gameObject.SetActive(false);
        times2Icon.gameObject.SetActive(false);
        navigationButtons.ForEach(x => x.interactable = false);
        // Forgetting the consumer lets the next AddAction start a new one, and emptying the queue
        // keeps leftover counters from an earlier result from replaying.
        actionConsumer = null;
        actionQueue.Clear();
    }

    void OnGameEnd()
    {
        // The coins are saved at once; the counters below only display them.
        SaveManager.AddCoins(GamePlayController.Instance.TotalEarnings);
        GarnorexAnalytics.LogEarnVirtualCurrency("End_Game",
            string.Format("Map{0:D2}_Level{1:D2}",
            GamePlayController.Instance.mapID, GamePlayController.Instance.LastPlayedLevelID + 1), MoneyType.Coin.ToString(), GamePlayController.Instance.TotalEarnings);
        LogGameEnd();
        int levelNumberStartingFrom1 = GamePlayController.Instance.LastPlayedLevelID + 1;
        // Zero stars counts as a failed level: the ribbon darkens and the failed text is shown.
        // Otherwise applause plays, confetti plays if a particle manager exists, and the stars
        // animate.
        if (GamePlayController.Instance.FinalStarCount == 0)
        {

            StartCoroutine(ChangeColor(redRibbon));
            levelCompletedText.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("LevelFailed"), levelNumberStartingFrom1);
        }
        else
        {
            SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.ui_applause);

            if (ParticleManager.Instance != null)
            {
                ParticleManager.Instance.ConfettiParticle.Play();
            }
            levelCompletedText.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("LevelCompleted"), levelNumberStartingFrom1);
            // Passed one less than the star count, so 3 stars passes 2.
            StartCoroutine(starManager.StarAnimationInGame(GamePlayController.Instance.FinalStarCount - 1, () => { }));
        }

        // Queued in order so earnings, then tips, then total count up one after the other.
        AddAction(GarnorexLerpLikePro.LerpIEnumerator(1, 0, GamePlayController.Instance.InGameEarnings, (float amount) =>
                {
                    earningsText.text = System.Convert.ToInt32(amount).ToString();
                }, 0.2f));
    
        AddAction(GarnorexLerpLikePro.LerpIEnumerator(1, 0, GamePlayController.Instance.TipEarnings, (float amount) =>
                {
                    tipsText.text = System.Convert.ToInt32(amount).ToString();
                }, 0.2f));
        AddAction(GarnorexLerpLikePro.LerpIEnumerator(1, 0, GamePlayController.Instance.TotalEarnings, (float amount) =>
                {
                    totalEarningsText.text = System.Convert.ToInt32(amount).ToString();
                }, () =>
                {
                    // The double-coin offer appears only for exactly three stars, and only after
                    // the total counter has finished.
                    if(GamePlayController.Instance.FinalStarCount == 3)
						doubleCoinButton.gameObject.SetActive(true);

                    TopMenuManager.Instance.UpdateMoney(MoneyType.Coin); //add to money
                    navigationButtons.ForEach(x => x.interactable = true);
                }
                , 0.2f));
        
        // The coin counting sound runs alongside the counters, and OnDisable stops it.
        lastRoutine = StartCoroutine(TopMenuManager.Instance.PlaySoundInLoop(SoundManagerWwise.coin_calculation, 3f));
        // The customer counters run over one second each, in parallel with the queue; lost
        // customers are total minus served.
        SimpleTween.SimpleTweener.AddTween(
            () => { return 0; },
            x => { servedCustomerText.text = x.ToString(); },
            GamePlayController.Instance.CustomersServed, 1f).OnCompleted(() => { });

        SimpleTween.SimpleTweener.AddTween(
            () => { return 0; },
            x => { lostCustomerText.text = x.ToString(); },
            GamePlayController.Instance.TotalCustomers - GamePlayController.Instance.CustomersServed, 1f).OnCompleted(() => { });
    }

    void LogGameEnd()
    {
        Debug.unityLogger.Log(LogType.Log, "GarnorexGames", "In-Game Earnings: " + GamePlayController.Instance.InGameEarnings, this);
        Debug.unityLogger.Log(LogType.Log, "GarnorexGames", "Tip Earnings: " + GamePlayController.Instance.TipEarnings, this);
        Debug.unityLogger.Log(LogType.Log, "GarnorexGames", "Total Earnings: " + GamePlayController.Instance.TotalEarnings, this);
        Debug.unityLogger.Log(LogType.Log, "GarnorexGames", "Served Customer: " + GamePlayController.Instance.CustomersServed, this);
        Debug.unityLogger.Log(LogType.Log, "GarnorexGames", "Lost Customer: " + (GamePlayController.Instance.TotalCustomers - GamePlayController.Instance.CustomersServed), this);
    }

    /// <summary>
    /// Each frame blends from the current colour rather than from white, with t = elapsed / 2, so
    /// the ribbon nears darkColor faster than linearly. At 1 second, for example, t is 0.5 and that
    /// frame closes half the remaining gap. The loop exits once 2 seconds pass, before t reaches 1.
    /// </summary>
    IEnumerator ChangeColor(Image myImage)
    {
        float elapsedTime = 0f;
        float actionTime = 2f;
        while (elapsedTime < actionTime)
        {
            myImage.color = Color32.Lerp(myImage.color, darkColor, elapsedTime / actionTime);
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Mirrors OnEnable: it hides the value texts, stops the coin sound and its routine, and
    /// unsubscribes so a later game end does not write to this screen.
    /// </summary>
    private void OnDisable()
    {
        earningsText.gameObject.SetActive(false);
        tipsText.gameObject.SetActive(false);
        totalEarningsText.gameObject.SetActive(false);
        servedCustomerText.gameObject.SetActive(false);
        lostCustomerText.gameObject.SetActive(false);
        totalEarningsText.text = "0";
        TopMenuManager.Instance.StopSound(SoundManagerWwise.coin_calculation);
        if(lastRoutine != null)
            StopCoroutine(lastRoutine);
        GamePlayController.OnEndOfGame -= OnGameEnd;
    }

    /// <summary>
    /// Enqueues the action and makes sure one consumer is running; actions added while a consumer
    /// runs wait their turn.
    /// </summary>
    public void AddAction(IEnumerator action)
    {
        actionQueue.Enqueue(action);
        if (actionConsumer == null)
        {
            actionConsumer = StartCoroutine(ConsumeAction());
        }
    }

    /// <summary>
    /// Waits for each dequeued coroutine to finish before starting the next, and clears
    /// actionConsumer when the queue drains so the next AddAction restarts consumption.
    /// </summary>
    IEnumerator ConsumeAction()
    {
        while (actionQueue.Count > 0)
        {
            yield return StartCoroutine(actionQueue.Dequeue());
        }
        actionConsumer = null;
    }
}
