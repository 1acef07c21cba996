using UnityEngine;

/// <summary>
/// Base of every station cell. A cell sits on a child of its root object: items placed in the cell
/// are parented under that root, next to the cell, and the root is what moves, is searched for the
/// cell's other parts (order box, lid, lock overlays) and is reported to the tutorial.
/// </summary>
public abstract class Cell : MonoBehaviour
{
    /// <summary>
    /// Kind of station this cell belongs to; tutorials and upgrades select cells by it.
    /// </summary>
    public SlotType slotType;

    /// <summary>
    /// Parent object of the cell, set in Awake.
    /// </summary>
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
