/*
 * Opens the configured URL from a button click, but only after a 0.2-second eased scale kick of
 * the button from 1 to 1.1 has finished. The open call sits in the tween's completion callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class URLLinkClicker : MonoBehaviour {
    public Button linkButton;
    public string linkURL;

    public void LinkClick () {
        AnimateKick(linkButton, () => {
            Application.OpenURL(linkURL);
        });
    }

    void AnimateKick (Button button, System.Action afterKickCallback) {
        SimpleTween.SimpleTweener.AddTween(() => new Vector3(1, 1, 1), scale => button.transform.localScale = scale, new Vector3(1.1f, 1.1f, 1.1f), 0.2f)
            .Ease(SimpleTween.Easing.EaseKick)
            .OnCompleted(() => {
                afterKickCallback();
            });
    }
}
