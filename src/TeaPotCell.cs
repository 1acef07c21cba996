/*
 * Animates a teapot lid, the "TeaTop" child of RootTransform, for prepared items. Opening slides
 * the lid by the X and Y amounts and turns it to -rotationVal on z. Closing slides it back and
 * turns it toward +rotationVal. cellAnimState alternates between StartDeactive and EndDeactive, so
 * a close runs only after an open and a repeated call with the same isStart does nothing. Flushed
 * snaps the lid back to the pose captured in Awake.
 */
using UnityEngine;

public class TeaPotCell : PreparedItemCell
{
    public int amountToMoveYAxis;
    public int amountToMoveXAxis = 110;

    public float rotationVal;

    private Transform teaTopTransform;

    private Vector3 initialPos;
    private Quaternion initialRot;

    protected override void Awake()
    {
        base.Awake();

        // Awake needs a child named "TeaTop"; its resting pose is captured once here.
        teaTopTransform = RootTransform.Find("TeaTop");
        initialPos = teaTopTransform.localPosition;
        initialRot = teaTopTransform.localRotation;
    }

    public override void Flushed()
    {
        base.Flushed();
        ResetToBaseTransform();
    }

    void ResetToBaseTransform()
    {
        teaTopTransform.localPosition = initialPos;
        teaTopTransform.localRotation = initialRot;
    }

    public override void CellAnimationForPreparedItem(bool isStart)
    {
        base.CellAnimationForPreparedItem(isStart);

        switch (cellAnimState)
        {
            case CellAnimState.StartDeactive:
                if (isStart)
                {
                    // StartActive is replaced by EndDeactive later in this same call, so other
                    // code only sees EndDeactive after an open.
                    cellAnimState = CellAnimState.StartActive;
                    // With the defaults (X 110, Y 0) the lid moves to initialPos + (110, 0, 0).
                    StartCoroutine(GarnorexLerpLikePro.LerpIEnumerator(0.01f, initialPos, initialPos + new Vector3(amountToMoveXAxis,amountToMoveYAxis, 0), x => teaTopTransform.localPosition = x));
                    StartCoroutine(GarnorexLerpLikePro.LerpIEnumerator(0.01f, initialRot, new Vector3(0, 0,-rotationVal), x => teaTopTransform.localRotation = x));
                    cellAnimState = CellAnimState.EndDeactive;
                }
                break;
            case CellAnimState.EndDeactive:
                if (!isStart)
                {
                    cellAnimState = CellAnimState.EndActive;
                    StartCoroutine(GarnorexLerpLikePro.LerpIEnumerator(0.01f, initialPos + new Vector3(amountToMoveXAxis, amountToMoveYAxis, 0), initialPos, x => teaTopTransform.localPosition = x));
                    // Closing turns toward +rotationVal from the current local rotation, not back
                    // to the stored initialRot.
                    StartCoroutine(GarnorexLerpLikePro.LerpIEnumerator(0.01f, teaTopTransform.localRotation, new Vector3(0,0,rotationVal), x => teaTopTransform.localRotation = x));
                    cellAnimState = CellAnimState.StartDeactive;
                }
                break;
            default:
                break;
        }
    } 
}
