using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The result stars of the restart menu: each child is one star, in order, with a "StarActive"
/// child that is shown when the star is earned.
/// </summary>
public class StarManager : MonoBehaviour
{
    public void ResetStars()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).Find("StarActive").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Lights stars 0 to lastStarIndex one after another, 0.5 s apart, e.g. index 2 lights all
    /// three, then calls onDone.
    /// </summary>
    public IEnumerator StarAnimationInGame(int lastStarIndex, Action onDone)
    {
        for (int i = 0; i <= lastStarIndex; i++)
        {
            yield return new WaitForSeconds(0.5f);
            transform.GetChild(i).Find("StarActive").gameObject.SetActive(true);
        }
        onDone();
    }
}
