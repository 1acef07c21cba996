/*
 * Shows the level-up coin and diamond reward read from GamePlayController. On continue, it adds
 * both to the save, logs each currency separately and refreshes the top bar before ending the
 * level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpPopupMenu : PopUpMenu
{
    public Text levelUpCoinText;
    public Text levelUpDiamondText;

    public override void OnShow()
    {
        base.OnShow();
        levelUpCoinText.text = GamePlayController.Instance.LevelUpCoin.ToString();
        levelUpDiamondText.text = GamePlayController.Instance.LevelUpDiamond.ToString();
    }

    /// <summary>
    /// Pays the reward, then ends the level as the back key does here, which leads to the restart menu.
    /// </summary>
    public void ContinueButton()
    {
        int levelUpCoin = GamePlayController.Instance.LevelUpCoin;
        int levelUpDiamond = GamePlayController.Instance.LevelUpDiamond;
        // Both numbers are two-digit and the level is one-based: mapID 1 and LastPlayedLevelID 4
        // give Map01_Level05.
        string levelName = string.Format("Map{0:D2}_Level{1:D2}", GamePlayController.Instance.mapID, GamePlayController.Instance.LastPlayedLevelID + 1);

        SaveManager.AddCoins(levelUpCoin);
        SaveManager.AddDiamonds(levelUpDiamond);
        GarnorexAnalytics.LogEarnVirtualCurrency("Level_Up", levelName, MoneyType.Coin.ToString(), levelUpCoin);
        GarnorexAnalytics.LogEarnVirtualCurrency("Level_Up", levelName, MoneyType.Diamond.ToString(), levelUpDiamond);
        TopMenuManager.Instance.SetMoneyText();

        // The in-game level-up flag is cleared before EndOfTheGame runs.
        GamePlayController.Instance.LevelUpInGame = false;
        GamePlayController.Instance.EndOfTheGame();
    }
}
