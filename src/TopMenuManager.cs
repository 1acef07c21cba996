/*
 * Keeps the top bar's coin, diamond and experience display in step with SaveManager and exposes
 * the last awakened instance through a static property. Children are found by fixed paths in
 * Awake. Money changes are saved first, then the shown count counts up or down from the last
 * displayed value to the saved one with a matching sound. When the component is inactive,
 * coroutines can't run, so the text is set directly. lastCoinCount and lastDiamondCount hold what
 * the bar last showed.
 */
using System.Collections;
using System.Collections.Generic;
using Firebase.Auth;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TopMenuManager : MonoBehaviour
{
	/// <summary>
	/// Each Awake overwrites this, so the most recently awakened bar wins.
	/// </summary>
	private static TopMenuManager instance;

	private Text coinText;
	private Text diamondText;
	/// <summary>
	/// Start point of count animations and the basis for choosing the spend or earn sound.
	/// </summary>
	private int lastCoinCount;
	private int lastDiamondCount;
	private bool isDiamondAvailable;
	private bool isCoinAvailable;

	private int goalExperience;

	private Image experienceBar;
	private Text experienceText;
	private Text experienceLevelText;


	/// <summary>
	/// Unity calls OnEnable before Start, and Start already refreshes, so only later enables
	/// refresh here.
	/// </summary>
	private bool notFirstStart;

	public static TopMenuManager Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		TopMenuManager.instance = this;



		// These paths must match the prefab hierarchy; a missing child makes Find return null and
		// GetComponent throw.
		coinText = transform.Find("ButtonHolder/CoinContainerButton/CoinText").GetComponent<Text>();
		diamondText = transform.Find("ButtonHolder/DiamondContainerButton/DiamondText").GetComponent<Text>();

		experienceText = transform.Find("ButtonHolder/ExperienceContainer/ExperienceText").GetComponent<Text>();
		experienceLevelText = transform.Find("ButtonHolder/ExperienceContainer/ExperienceLevelText").GetComponent<Text>(); 

		experienceBar = transform.Find("ButtonHolder/ExperienceContainer/ExperienceBarBlue").GetComponent<Image>();
	}

	void OnEnable()
	{
		if(!notFirstStart) {
			notFirstStart = true;
		} else {
			SetTopMenuData();
		}
	}

	public void SetTopMenuData() {

		lastCoinCount = SaveManager.GetCoinCount();
		lastDiamondCount = SaveManager.GetDiamondCount();

		// N0 gives group separators and no decimals, e.g. 12345 shows as "12,345" under an en-US
		// culture.
		coinText.text = "" + string.Format("{0:N0}", lastCoinCount);
		diamondText.text = "" + string.Format("{0:N0}", lastDiamondCount);

		 

		experienceLevelText.text = SaveManager.GetExperienceLevel().ToString() ;

		goalExperience = CommonDataManager.Instance.GetExperienceValue(SaveManager.GetExperienceLevel());

		experienceText.text = SaveManager.GetExperiencePoints().ToString() + "/" + goalExperience;

		// Points over the level's goal, e.g. 150 of 600 fills a quarter.
		experienceBar.fillAmount = SaveManager.GetExperiencePoints() / (float)goalExperience;


	}

	/// <summary>
	/// Shows given values without touching SaveManager, and later animations start from them.
	/// </summary>
	public void SetManualCoinDiamondAmount(int coinCount, int diamondCount)
	{
		lastCoinCount = coinCount;
		lastDiamondCount = diamondCount;

		coinText.text = "" + string.Format("{0:N0}", lastCoinCount);
		diamondText.text = "" + string.Format("{0:N0}", lastDiamondCount);
	}



	void Start()
	{
		SetTopMenuData();
	}

	public void SetMoneyText()
	{

		if(isActiveAndEnabled) {
			StartCoroutine(MoneyAnimInOrder());
		} else {
			coinText.text = "" + string.Format("{0:N0}", SaveManager.GetCoinCount());
			diamondText.text = "" + string.Format("{0:N0}", SaveManager.GetDiamondCount());
		}

	}

	/// <summary>
	/// Diamonds start 0.3 s after coins, after which both coroutines run side by side.
	/// </summary>
	IEnumerator MoneyAnimInOrder()
	{
		StartCoroutine(CoinAnim());
		yield return new WaitForSeconds(.3f);
		StartCoroutine(DiamondAnim());
	}

	/// <summary>
	/// Reads the saved count, plays a sound only if it differs from the shown one, then lerps the
	/// text over 0.75 s of real time, unaffected by timeScale. For example, 100 to 400 shows 175 at
	/// 0.1875 s.
	/// </summary>
	IEnumerator CoinAnim() {

		int newCoin = SaveManager.GetCoinCount();
		if(lastCoinCount > newCoin) {
			SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.ui_coin_spent);
		} else if(lastCoinCount < newCoin) {
			SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.ui_coin_collected);
		}

		float overTime = .75f;

		coinText.text = "" + string.Format("{0:N0}", lastCoinCount);

		if(lastCoinCount != newCoin) {
			float startTime = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup < startTime + overTime) {
				coinText.text = "" + string.Format("{0:N0}", Mathf.Lerp(lastCoinCount, newCoin, ((Time.realtimeSinceStartup - startTime) / overTime)));
				yield return null;
			}
		}

		// The last loop frame can stop short of the target, so the exact value is written after
		// one more frame.
		yield return null;

		coinText.text = "" + string.Format("{0:N0}", newCoin);
		lastCoinCount = newCoin;

	}


	/// <summary>
	/// Mirrors CoinAnim for diamonds with their own sounds.
	/// </summary>
	IEnumerator DiamondAnim() {

		int newDiamond = SaveManager.GetDiamondCount();
		if(lastDiamondCount > newDiamond) {
			SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.diamond_spent);
		} else if(lastDiamondCount < newDiamond) {
			SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.diamond_earn);
		}

		float overTime = .75f;

		diamondText.text = "" + string.Format("{0:N0}", lastDiamondCount);

		if(lastDiamondCount != newDiamond) {
			float startTime = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup < startTime + overTime) {
				diamondText.text = "" + string.Format("{0:N0}", Mathf.Lerp(lastDiamondCount, newDiamond, ((Time.realtimeSinceStartup - startTime) / overTime)));
				yield return null;
			}
		}

		yield return null;

		diamondText.text = "" + string.Format("{0:N0}", newDiamond);
		lastDiamondCount = newDiamond;
	}



	public void AddAndSaveMoney(MoneyType moneyType, int amount) {
		// Any type other than Coin is treated as diamonds.
		if(moneyType == MoneyType.Coin) {
			SaveManager.AddCoins(amount);
		} else {
			SaveManager.AddDiamonds(amount);
		}

		// Runs after the save because the animation reads the new total from SaveManager.
		UpdateMoney(moneyType);
	}

	public void UpdateMoney(MoneyType moneyType) {
		if(isActiveAndEnabled) {
			if(moneyType == MoneyType.Coin) {
				StartCoroutine(CoinAnim());
			} else {
				StartCoroutine(DiamondAnim());
			}
		} else {
			// Both texts are refreshed, but the last counts stay as they were, so a later
			// animation starts from those.
			coinText.text = "" + string.Format("{0:N0}", SaveManager.GetCoinCount());
			diamondText.text = "" + string.Format("{0:N0}", SaveManager.GetDiamondCount());
		}

	}

	public void DecreaseAndSaveMoney(MoneyType moneyType, int amount) {
		// Non-positive amounts are ignored; inactive, the amount is deducted without the animation.
		if(amount <= 0) return;

		if(isActiveAndEnabled) {
			if(moneyType == MoneyType.Coin) {
				SaveManager.DecreaseCoins(amount);
				StartCoroutine(CoinAnim());
			} else {
				SaveManager.DecreaseDiamonds(amount);
				StartCoroutine(DiamondAnim());
			}
		} else {
			if(moneyType == MoneyType.Coin) {
				SaveManager.DecreaseCoins(amount);
			} else {
				SaveManager.DecreaseDiamonds(amount);
			}
			coinText.text = "" + string.Format("{0:N0}", SaveManager.GetCoinCount());
			diamondText.text = "" + string.Format("{0:N0}", SaveManager.GetDiamondCount());
		}

	}

	public void ShowLeaderBoard()
	{
	}

	public void ShowAchievements()
	{
	}
	public Text CoinText
	{
		get
		{
			return coinText;
		}
		set
		{
			coinText = value;
		}
	}

	/// <summary>
	/// Must be started as a coroutine; the wait uses scaled time, after which the loop stops and
	/// the end sound plays.
	/// </summary>
	public IEnumerator PlaySoundInLoop(string sound, float duration) {

		SoundManagerWwise.Instance.PlayEvent(sound, gameObject);
		yield return new WaitForSeconds(duration);
		SoundManagerWwise.Instance.StopEvent(sound, 0, gameObject);
		SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.end_coin_calculation);
	}

	/// <summary>
	/// Stops the event on this object but not a running PlaySoundInLoop, which still plays the end
	/// sound after its wait.
	/// </summary>
	public void StopSound(string sound) {
		SoundManagerWwise.Instance.StopEvent(sound, 0, gameObject);
	}


}
