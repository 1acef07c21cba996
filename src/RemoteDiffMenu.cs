/*
 * Shows local and remote progress side by side so the player can pick which to keep. Picking a
 * side arms the confirm button with that side's action and opens the confirm window. Confirming
 * disables both choices, raises OnLocalSelected or OnRemoteSelected, and steps the menu system
 * back. SetSummary fills both columns and enables the choices again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using I2.Loc;
using System;

public class RemoteDiffMenu : MenuScreen
{
    public Button ConfirmButton;
    public GameObject ConfirmWindow;

    public Text LocalExpLevel;
    public Text LocalExpPoint;
    public Text LocalCoin;
    public Text LocalDiamond;
    public Button LocalButton;

    public Text RemoteExpLevel;
    public Text RemoteExpPoint;
    public Text RemoteCoin;
    public Text RemoteDiamond;
    public Button RemoteButton;

    public UnityEvent OnLocalSelected = new UnityEvent();
    public UnityEvent OnRemoteSelected = new UnityEvent();
    public UnityEvent OnConfirmSelected = new UnityEvent();

    /// <summary>
    /// Requires a CanvasGroup on this object, which is forced visible and interactive here.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        LocalButton.onClick.AddListener(()=>
        {
            OnClickLocal();
        });
        RemoteButton.onClick.AddListener(()=> 
        {
            OnClickRemote();
        });
        ConfirmButton.onClick.AddListener(()=>
        {
            OnClickConfirm();
        });
        GetComponent<CanvasGroup>().alpha = 1;
        GetComponent<CanvasGroup>().interactable = true;
    }

    private void OnClickLocal()
    {
        // Clearing first means only the latest side picked runs on confirm, even if the player
        // switches sides before confirming.
        OnConfirmSelected.RemoveAllListeners();
        OnConfirmSelected.AddListener(() =>
        {
            // Both choices stay disabled after a confirmed pick until SetSummary enables them
            // again.
            RemoteButton.interactable = false;
            LocalButton.interactable = false;
            OnLocalSelected.Invoke();
            FindObjectOfType<MenuSystem>().GoBack(0.5f);
            ConfirmWindow.SetActive(false);
        });
        ConfirmWindow.SetActive(true);
    }

    private void OnClickRemote()
    {
        OnConfirmSelected.RemoveAllListeners();
        OnConfirmSelected.AddListener(() =>
        {
            RemoteButton.interactable = false;
            LocalButton.interactable = false;
            OnRemoteSelected.Invoke();
            FindObjectOfType<MenuSystem>().GoBack(0.5f);
            ConfirmWindow.SetActive(false);
        });
        ConfirmWindow.SetActive(true);
    }

    private void OnClickConfirm()
    {
        OnConfirmSelected.Invoke();
        FindObjectOfType<MenuSystem>().GoBack(0.5f);
    }

    /// <summary>
    /// Drops every subscriber added at run time to the two selection events, so handlers from an
    /// earlier use do not fire again.
    /// </summary>
    public void Reset()
    {
        OnLocalSelected.RemoveAllListeners();
        OnRemoteSelected.RemoveAllListeners();
    }

    /// <summary>
    /// summaryData must hold at least four values, read as level, experience points, coins and
    /// diamonds for the remote column; the local column comes from SaveManager.
    /// </summary>
    public void SetSummary(int[] summaryData)
    {
        RemoteExpLevel.text = Convert.ToString(summaryData[0]);
        RemoteExpPoint.text = Convert.ToString(summaryData[1]);
        RemoteCoin.text = Convert.ToString(summaryData[2]);
        RemoteDiamond.text = Convert.ToString(summaryData[3]);
        RemoteButton.interactable = true;

        LocalExpLevel.text = Convert.ToString(SaveManager.GetExperienceLevel());
        LocalExpPoint.text = Convert.ToString(SaveManager.GetExperiencePoints());
        LocalCoin.text = Convert.ToString(SaveManager.GetCoinCount());
        LocalDiamond.text = Convert.ToString(SaveManager.GetDiamondCount());
        LocalButton.interactable = true;
    }
}
