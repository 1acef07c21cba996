using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Put on an item (next to its DragAndDropItem) that is worked on a TapBoardCell: each step of
/// taps shows the next of OnBoardSprites, and after the last one the item becomes afterTapType.
/// </summary>
public class TapBehaviour : MonoBehaviour
{
    /// <summary>
    /// Food the item turns into once every board sprite has been shown.
    /// </summary>
    public FoodTypeData afterTapType;
    public Sprite[] OnBoardSprites;
    /// <summary>
    /// Particles replayed on each tap.
    /// </summary>
    public ParticleSystem[] tapEffects;
    /// <summary>
    /// Sound of the item played on each tap; optional.
    /// </summary>
    public AkAmbient tapStartSound;

    public void ApplyBoardSprite(int index)
    {
        GetComponent<Image>().sprite = OnBoardSprites[index];
    }

    public IEnumerable<ParticleSystem> GetTapEffects()
    {
        return tapEffects;
    }

    public void PlayTapStartSound()
    {
        if (tapStartSound != null)
        {
            tapStartSound.HandleEvent(gameObject);
        }
    }
}
