/*
 * Caches the required Image in Awake and exposes it read-only.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UpgradableImage : MonoBehaviour {
	private Image image;

	public Image Image
	{
		get { return image; }
	}

	void Awake() {
		image = GetComponent<Image>();
	}
}
