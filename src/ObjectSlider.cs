/*
 * Slides a UI element by easing its local position each frame toward a fixed end point. The first
 * pass starts from the origin and takes 10 seconds; every later pass starts from a second start
 * point and takes 20 seconds. Awake computes the points and OnEnable starts the looping coroutine.
 * OnDisable stops it and restores the origin and the first-round flag, so the next enable replays
 * the same sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectSlider : MonoBehaviour
{
    private Vector3 leftAnchorPoint;
    private Vector3 rightAnchorPoint;

    public RectTransform slidingObject;
    private Vector3 initialStartPoint;
    private Vector3 secondStartPoint;
    private Vector3 endPoint;

    private bool firstRound = true;

    private void Awake()
    {
        initialStartPoint = Vector3.zero;
        secondStartPoint = new Vector3(transform.position.x + GetComponent<RectTransform>().rect.width, 0, slidingObject.transform.position.z);
        // The end x is anchorMin.x minus the object's width plus 320, so a 400-wide object with
        // anchorMin.x 0 ends at x = -720.
        endPoint = new Vector3(slidingObject.anchorMin.x - (slidingObject.rect.width + 320), 0, slidingObject.transform.position.z);
    }

    private void OnEnable()
    {
        StartCoroutine(MoveObject(initialStartPoint, endPoint, 10f));
    }

    private void OnDisable()
    {
        // Disabling only the component does not stop its coroutines.
        StopAllCoroutines();
        slidingObject.localPosition = initialStartPoint;
        firstRound = true;
    }

    IEnumerator MoveObject(Vector3 source, Vector3 target, float overTime)
    {
        var startTime = Time.time;

        while (true)
        {
            if (slidingObject.localPosition != target)
            {
                // Vector3.Lerp clamps its fraction to 0..1, so once elapsed time reaches overTime
                // the position lands exactly on target and the else branch runs.
                slidingObject.localPosition = Vector3.Lerp(source, target, (Time.time - startTime) / overTime);
            }
            else
            {
                // On the first arrival only the flag changes and the object stays at target. The
                // next frame therefore takes the else branch, jumps to the second start point and
                // restarts the timer with 20 seconds.
                if (firstRound)
                {
                    source = initialStartPoint;
                    firstRound = false;
                }
                else
                {
                    source = secondStartPoint;
                    slidingObject.localPosition = secondStartPoint;
                    overTime = 20f;
                    startTime = Time.time;
                }
            }
            yield return null;
        }
    }
}
