/*
 * Item holder cell whose Flushed reset also switches its raycast off.
 */
using UnityEngine;

public class TransparentItemHolderCell : ItemHolderCell
{
    public override void Flushed()
    {
        base.Flushed();
        MakeRaycast(false);
    }
}
