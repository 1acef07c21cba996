/*
 * Coroutines that interpolate a float, Vector3, Color32 or Euler rotation over overTime seconds
 * measured with Time.time, handing each intermediate value to an action. Overloads with a callback
 * run the plain overload as a nested coroutine and invoke the callback after it finishes. Every
 * loop ends by invoking the action with the exact end value, so the last value delivered is the
 * target even when the final frame overshoots.
 */
using System.Collections;
using UnityEngine;

public static class GarnorexLerpLikePro
{
    public static IEnumerator LerpIEnumerator(float overTime, float startValue, float endValue, System.Action<float> action, System.Action callback, float delaySeconds = 0f)
    {
        yield return Delay(delaySeconds);
        // Delay already ran above, so the inner lerp gets zero delay instead of waiting twice.
        yield return LerpIEnumerator(overTime, startValue, endValue, action, 0);
        callback.Invoke();
    }

    public static IEnumerator LerpIEnumerator(float overTime, float startValue, float endValue, System.Action<float> action, float delaySeconds = 0f)
    {
        yield return Delay(delaySeconds);
        float startTime = Time.time;

        // Fraction t is elapsed time over overTime: with overTime 2 and 0.5 s gone, t is 0.25, so
        // lerping 0 to 10 gives 2.5. A zero or negative overTime skips the loop entirely.
        while (Time.time < startTime + overTime)
        {
            action.Invoke(Mathf.Lerp(startValue, endValue, (Time.time - startTime) / overTime));
            // Yields to the end of the frame, unlike the other overloads, which resume on the next
            // frame by yielding null.
            yield return new WaitForEndOfFrame();
        }

        action.Invoke(endValue);
    }

    public static IEnumerator LerpIEnumerator(float overTime, Vector3 startValue, Vector3 endValue, System.Action<Vector3> action, System.Action callback)
    {
        yield return LerpIEnumerator(overTime, startValue, endValue, action);
        callback.Invoke();
    }

    public static IEnumerator LerpIEnumerator(float overTime, Vector3 startValue, Vector3 endValue, System.Action<Vector3> action)
    {
        float startTime = Time.time;

        while (Time.time < startTime + overTime)
        {
            action.Invoke(Vector3.Lerp(startValue, endValue, (Time.time - startTime) / overTime));
            yield return null;
        }

        action.Invoke(endValue);
    }

    public static IEnumerator LerpIEnumerator(float overTime, Color32 startValue, Color32 endValue, System.Action<Color32> action, System.Action callback)
    {
        yield return LerpIEnumerator(overTime, startValue, endValue, action);
        callback.Invoke();
    }

    public static IEnumerator LerpIEnumerator(float overTime, Color32 startValue, Color32 endValue, System.Action<Color32> action)
    {
        float startTime = Time.time;

        while (Time.time < startTime + overTime)
        {
            action.Invoke(Color32.Lerp(startValue, endValue, (Time.time - startTime) / overTime));
            yield return null;
        }

        action.Invoke(endValue);
    }

    public static IEnumerator LerpIEnumerator(float overTime, Quaternion sourceOrientation, Vector3 rotationAmount, System.Action<Quaternion> action, System.Action callback)
    {
        yield return LerpIEnumerator(overTime, sourceOrientation, rotationAmount, action);
        callback.Invoke();
    }

    public static IEnumerator LerpIEnumerator(float overTime, Quaternion sourceOrientation, Vector3 rotationAmount, System.Action<Quaternion> action)
    {
        Vector3 startEuler = sourceOrientation.eulerAngles;
        // Adds rotationAmount to the start angles and lerps in Euler space, so an amount like
        // 0,360,0 produces a full spin.
        Vector3 endEuler = rotationAmount + startEuler;
        float startTime = Time.time;

        while (Time.time < startTime + overTime)
        {
            Vector3 tempEuler = Vector3.Lerp(startEuler, endEuler, (Time.time - startTime) / overTime);
            action.Invoke(Quaternion.Euler(tempEuler));
            yield return null;
        }

        action.Invoke(Quaternion.Euler(endEuler));
    }

    public static IEnumerator Delay(float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
    }
}
