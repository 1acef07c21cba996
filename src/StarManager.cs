/*
 * Shows or hides the "StarActive" child of each star under this transform, revealing stars in
 * order with a delay.
 */
using System;
using System.Collections;
using UnityEngine;

public class StarManager : MonoBehaviour
{
    public void ResetStars()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).Find("StarActive").gameObject.SetActive(false);
        }
    }

    public IEnumerator StarAnimationInGame(int lastStarIndex, Action onDone)
    {
        // The first star appears 0.5 s after start; a lastStarIndex of -1 reveals none and calls
        // onDone at once.
        for (int i = 0; i <= lastStarIndex; i++)
        {
            yield return new WaitForSeconds(0.5f);
            transform.GetChild(i).Find("StarActive").gameObject.SetActive(true);
        }
        onDone();
    }
}
