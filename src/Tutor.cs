/*
 * Shows and hides a tutorial overlay made of a pointer image, a person panel with text, and a
 * tap-to-continue toggle. All of them are looked up once in Awake on this object or its children,
 * and hidden in Start. Callers pass one or two targets, as rects or world positions; each target
 * rules out the left, middle or right screen zone it falls in, and the person is anchored to the
 * first free zone. AnimateDrag keeps one looping coroutine that slides the pointer from source to
 * destination, fades it out and repeats, until AnimateDrag or Deactivate stops it.
 */
using System.Collections;
using UnityEngine;
using RalveRo;
using RalveRo.Scene;

public class Tutor : MonoBehaviour
{
    private TutorPointer tutorPointer;
    private TutorPerson tutorPerson;
    private TapToContinue tapToContinueObj;
    private UnityEngine.UI.Toggle continueButton;
    /// <summary>
    /// Handle of the running drag loop, kept so a new drag or Deactivate can stop it first.
    /// </summary>
    private Coroutine dragRoutine;

    /// <summary>
    /// Screen zones used both to rule out areas covered by a target and to anchor the person along
    /// the bottom edge.
    /// </summary>
    private enum TutorPosition
    {
        LEFT,
        MIDDLE,
        RIGHT
    };

    private void Awake()
    {
        tutorPointer = GetComponentInChildren<TutorPointer>();
        tutorPerson = GetComponentInChildren<TutorPerson>();
        tapToContinueObj = GetComponentInChildren<TapToContinue>();
        continueButton = GetComponentInChildren<UnityEngine.UI.Toggle>();
    }

    private void Start()
    {
        // Everything starts hidden; callers show the parts they need.
        Deactivate();
    }

    public void Deactivate()
    {
        ActivateTutorPerson(false);
        ActivateTutorPointer(false, false);
        ActivateTheTapToContinueObj(false);
        // Restores full opacity so a drag stopped mid-fade does not leave the pointer invisible
        // the next time it is shown.
        SetTutorPointerOpacity(1f);

        if (dragRoutine != null)
        {
            StopCoroutine(dragRoutine);
        }
    }

    public void ChangeTutorPointerPosition(Vector3 pos)
    {
        tutorPointer.transform.position = pos;
    }

    /// <summary>
    /// Uses the bottom-left and bottom-right corners of both rects, so a wide target can rule out
    /// two zones. Unlike the single-target overloads, this does not activate the person.
    /// </summary>
    public void SetTutorPositionAccordingToPointer(RectTransform sourceTransform, RectTransform destTransform)
    {
        var avaliablePositions = CreateNewPositionList();
        var sourceCorners = new Vector3[4];
        sourceTransform.GetWorldCorners(sourceCorners);
        RemoveTutorPosition(sourceCorners[0], avaliablePositions);   //0 = BotLeft
        RemoveTutorPosition(sourceCorners[3], avaliablePositions);   //3 = BotRight

        var destCorners = new Vector3[4];
        destTransform.GetWorldCorners(destCorners);
        RemoveTutorPosition(destCorners[0], avaliablePositions);
        RemoveTutorPosition(destCorners[3], avaliablePositions);
        SetTutorPosition(avaliablePositions);
    }

    public void SetTutorPositionAccordingToPointer(Vector3 sourcePos, Vector3 destPos)
    {
        var avaliablePositions = CreateNewPositionList();
        RemoveTutorPosition(sourcePos, avaliablePositions);
        RemoveTutorPosition(destPos, avaliablePositions);
        SetTutorPosition(avaliablePositions);
    }

    public void SetTutorPositionAccordingToPointer(RectTransform objTransform)
    {
        // An exact zero position is taken as no target, and nothing changes.
        if (objTransform.position != Vector3.zero)
        {
            tutorPerson.gameObject.SetActive(true);
            var avaliablePositions = CreateNewPositionList();
            var corners = new Vector3[4];
            objTransform.GetWorldCorners(corners);
            RemoveTutorPosition(corners[0], avaliablePositions);  //0 = BotLeft
            RemoveTutorPosition(corners[3], avaliablePositions);   //3 = BotRight
            SetTutorPosition(avaliablePositions);
        }
    }

    public void SetTutorPositionAccordingToPointer(Vector3 pos)
    {
        if (pos != Vector3.zero)
        {
            tutorPerson.gameObject.SetActive(true);
            var availablePositions = CreateNewPositionList();
            RemoveTutorPosition(pos, availablePositions);
            SetTutorPosition(availablePositions);
        }
    }

    /// <summary>
    /// For a 1000x800 screen, a point at (100, 300) removes LEFT, (600, 300) removes MIDDLE, and
    /// (100, 500) removes RIGHT, because anything above 55% height lands in the last branch. At x =
    /// 250 the first branch wins.
    /// </summary>
    private void RemoveTutorPosition(Vector3 objectPos, System.Collections.Generic.List<TutorPosition> tutorPositionList)
    {
        var xAnchor = Camera.main.WorldToScreenPoint(objectPos).x;
        var yAnchor = Camera.main.WorldToScreenPoint(objectPos).y;

        if (xAnchor >= 0 && xAnchor <= (Screen.width * 0.25) && yAnchor <= (Screen.height * 0.55))
        {
            tutorPositionList.Remove(TutorPosition.LEFT);
        }
        else if (xAnchor >= (0.25 * Screen.width) && xAnchor <= (Screen.width * 0.75) && yAnchor <= (Screen.height * 0.55))
        {
            tutorPositionList.Remove(TutorPosition.MIDDLE);
        }
        else
        {
            tutorPositionList.Remove(TutorPosition.RIGHT);
        }
    }

    /// <summary>
    /// The order here does not matter, because SetTutorPosition checks the zones in its own fixed
    /// order.
    /// </summary>
    private System.Collections.Generic.List<TutorPosition> CreateNewPositionList()
    {
        var avaliablePosition = new System.Collections.Generic.List<TutorPosition>();
        avaliablePosition.Add(TutorPosition.LEFT);
        avaliablePosition.Add(TutorPosition.RIGHT);
        avaliablePosition.Add(TutorPosition.MIDDLE);
        return avaliablePosition;
    }

    /// <summary>
    /// The priority is LEFT, then RIGHT, then MIDDLE. If every zone was removed, the person still
    /// goes to the middle. Anchor and pivot share one value, so the panel sits flush against that
    /// bottom edge point.
    /// </summary>
    private void SetTutorPosition(System.Collections.Generic.List<TutorPosition> avaliablePositions)
    {
        if (avaliablePositions.Contains(TutorPosition.LEFT))
        {
            tutorPerson.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
            tutorPerson.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
            tutorPerson.GetComponent<RectTransform>().pivot = new Vector2(0, 0);
            tutorPerson.GetComponent<RectTransform>().localPosition.Set(0, 0, 0);
        }
        else if (avaliablePositions.Contains(TutorPosition.RIGHT))
        {
            tutorPerson.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
            tutorPerson.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
            tutorPerson.GetComponent<RectTransform>().pivot = new Vector2(1, 0);
            tutorPerson.GetComponent<RectTransform>().localPosition.Set(0, 0, 0);
        }
        else
        {
            tutorPerson.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0);
            tutorPerson.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0);
            tutorPerson.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0);
            tutorPerson.GetComponent<RectTransform>().localPosition.Set(0, 0, 0);
        }
    }

    /// <summary>
    /// Only one drag loop may move the pointer. Passing true for the drag flag keeps the pointer's
    /// sprite animation stopped while the position is animated.
    /// </summary>
    public void AnimateDrag(Vector3 sourcePos, Vector3 destinationPos)
    {
        if (dragRoutine != null)
        {
            StopCoroutine(dragRoutine);
        }

        ActivateTutorPointer(true, true);
        dragRoutine = StartCoroutine(AnimateDragEnum(sourcePos, destinationPos));
    }

    public IEnumerator AnimateDragEnum(Vector3 sourcePos, Vector3 destinationPos)
    {
        float deltaTime = 0;
        // Traverse time grows with distance at 10 world units per second, e.g. 25 units takes 2.5
        // s; at least one 0.01 step, so equal source and destination give no zero division.
        float traverseDuration = Mathf.Max(Vector3.Distance(sourcePos, destinationPos) / 10f, 0.01f);
        float opacity = 1;

        // Loops until stopped. deltaTime advances a fixed 0.01 per step whatever time the wait
        // actually took.
        while (true)
        {
            yield return new WaitForSeconds(0.01f);
            SetTutorPointerOpacity(opacity);
            ChangeTutorPointerPosition(Vector3.Lerp(sourcePos, destinationPos, deltaTime / traverseDuration));

            // Once the fraction passes 1, Vector3.Lerp clamps it, so the pointer rests on the
            // destination while it fades.
            if (deltaTime > traverseDuration)
            {
                while (true)
                {
                    yield return new WaitForSeconds(0.01f);
                    // Drops 0.02 per step, about 50 steps. Clamp makes it land on exactly 0, which
                    // lets the Equals test end the fade.
                    opacity = Mathf.Clamp(opacity - 0.02f, 0f, 1f);
                    SetTutorPointerOpacity(opacity);
                    if (opacity.Equals(0f))
                    {
                        break;
                    }
                }

                // Resets for the next pass. The increment below then runs, so the next pass begins
                // at 0.01 rather than 0.
                opacity = 1;
                deltaTime = 0;
            }

            deltaTime += 0.01f;
        }
    }

    public void SetTutorPointerOpacity(float opacity)
    {
        var color = Color.white;
        color.a = opacity;
        tutorPointer.GetComponent<UnityEngine.UI.Image>().color = color;
    }

    /// <summary>
    /// The sprite animation is always stopped first, and restarted only when the pointer is shown
    /// without a drag.
    /// </summary>
    public void ActivateTutorPointer(bool condition, bool isDragActive)
    {
        if (tutorPointer != null)
        {
            tutorPointer.gameObject.SetActive(condition);
            tutorPointer.StopSpriteAnimation();
            if (condition && !isDragActive)
            {
                tutorPointer.StartSpriteAnimation();
            }
        }
    }

    public void ActivateTutorPerson(bool condition)
    {
        if (tutorPerson != null)
        {
            // The person may be hidden, so inactive children are searched too.
            var text = tutorPerson.GetComponentInChildren<UnityEngine.UI.Text>(true);
            // The text is cleared before the person is toggled, so old text does not show when it
            // appears again.
            text.text = string.Empty;
            tutorPerson.gameObject.SetActive(condition);
        }
    }

    public void SetText(string text)
    {
        // Unlike ActivateTutorPerson, this search skips inactive children, so the text is found
        // only while it is active.
        UnityEngine.UI.Text t = tutorPerson.GetComponentInChildren<UnityEngine.UI.Text>();
        t.SetText(text);
    }


    public void ActivateTheTapToContinueObj(bool condition)
    {
        if (tapToContinueObj != null)
        {
            tapToContinueObj.gameObject.SetActive(condition);
            // The continue toggle follows the tap object, but only the tap object is checked for
            // presence.
            continueButton.gameObject.SetActive(condition);
        }
    }

    public void ActivateTheTutorial(bool condition)
    {
        transform.gameObject.SetActive(condition);
    }

    public bool IsTapToContinueActive()
    {
        if (tapToContinueObj != null)
        {
            // activeSelf reports the object's own flag, even while a parent such as the tutorial
            // root is inactive.
            return tapToContinueObj.gameObject.activeSelf;
        }

        return false;
    }
}
