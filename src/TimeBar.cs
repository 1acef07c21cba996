/*
 * Tints and fills a UI Image as a countdown bar from the share of waiting time left.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeBar : MonoBehaviour
{
	public Color32 colorFull;
	public Color32 colorEmpty;

	Image orderTimeImage;

	void Awake()
	{
		orderTimeImage = GetComponent<Image>();
	}

	public void SetTime(float timeValue, float customerWaitingTime)
	{
		// For example, 5 of 20 seconds gives 0.25, a quarter fill tinted a quarter of the way from
		// colorEmpty to colorFull.
		orderTimeImage.color = Color32.Lerp(colorEmpty, colorFull, timeValue / customerWaitingTime);
		orderTimeImage.fillAmount = timeValue / customerWaitingTime;
	}
}
