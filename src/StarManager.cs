using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The result stars of the restart menu: each child is one star, in order, with a "StarActive"
/// child that is shown when the star is earned.
/// </summary>
public class StarManager : MonoBehaviour
{
    /// <summary>
    /// Seconds between two stars lighting up.
    /// </summary>
    public float starDelay = 0.5f;

    public void ResetStars()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).Find("StarActive").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Lights stars 0 to lastStarIndex one after another, e.g. index 2 lights all three, then calls
    /// onDone.
    /// </summary>
    public IEnumerator StarAnimationInGame(int lastStarIndex, Action onDone)
    {
        for (int i = 0; i <= lastStarIndex; i++)
        {
            yield return new WaitForSeconds(starDelay);
            transform.GetChild(i).Find("StarActive").gameObject.SetActive(true);
        }
        onDone();
    }
}
