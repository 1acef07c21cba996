using UnityEngine;

public abstract class Cell : MonoBehaviour
{
    public SlotType slotType;

    protected Transform rootTransform;

    public Transform RootTransform
    {
        get
        {
            return rootTransform;
        }
    }

    protected virtual void Awake()
    {
        // The cell's parent is its root; items dropped on the cell become the root's children.
        rootTransform = transform.parent;
    }
}
