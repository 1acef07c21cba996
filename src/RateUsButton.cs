using SimpleTween;
using System.Collections;
using UnityEngine;

public class RateUsButton : ButtonType
{
    /// <summary>
    /// Once the rate-us bonus is collected the button stays hidden; otherwise it pulses while shown.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (SaveManager.GetBonusCollected("RateUs"))
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Started on every enable, since a deactivation stops the pulse.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(BlinkToggle());
    }
    private IEnumerator BlinkToggle()
    {
        while (true)
        {
            SimpleTweener.AddTween(() =>
            {
                return transform.localScale;
            },
            x => { transform.localScale = x; },
            1.3f * Vector3.one, 0.3f)
                .Ease(Easing.EaseKick)
                .OnCompleted(() => { transform.localScale = Vector3.one; });
            // Realtime wait, so the pulse keeps going while the game is paused with a zeroed time
            // scale.
            yield return new WaitForSecondsRealtime(2f);
        }
    }

    /// <summary>
    /// Restores the scale, since disabling mid-pulse would otherwise leave it enlarged.
    /// </summary>
    void OnDisable()
    {
        transform.localScale = new Vector3(1, 1, 1);
    }
}
