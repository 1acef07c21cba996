using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On an item worked on a TapBoardCell: each step of taps shows the next of OnBoardSprites, and
/// after the last one the item becomes afterTapType.
/// </summary>
public class TapBehaviour : MonoBehaviour
{
    public FoodTypeData afterTapType;
    public Sprite[] OnBoardSprites;
    public ParticleSystem[] tapEffects;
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
