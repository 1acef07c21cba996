/*
 * Persists across scene loads and draws an averaged frame rate in the top-left corner, recomputed
 * once every frameCountThreshold frames.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
	public int frameCountThreshold = 100;

	int frameCount;
	float totalDeltaTime;
	float fps;

	public Color textColor;
	public int fontSize = 42;
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		frameCount = 0;
		totalDeltaTime = 0f;

		textColor.a = 1f;
	}

	void Update()
	{
		frameCount++;
		totalDeltaTime += Time.deltaTime;

		if (frameCount >= frameCountThreshold)
		{
			// Averages over the whole batch: 100 frames taking 2.5 seconds in total gives 40.00,
			// which OnGUI keeps drawing until the next batch completes.
			fps = frameCount / totalDeltaTime;

			frameCount = 0;
			totalDeltaTime = 0f;
		}
	}

	void OnGUI()
	{
		GUIStyle style = new GUIStyle();
		style.normal.textColor = textColor;
		style.fontSize = fontSize;
		style.fontStyle = FontStyle.Bold;

		GUI.Label(new Rect(10f, 10f, 200f, 150f), fps.ToString("0.00"), style);
	}
}
