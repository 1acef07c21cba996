using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Item whose picture changes with where it is: its own sprite in a cell, inHandSprite while it is
/// dragged, one of onPlateSprites once it is dropped on a plate, and whatever ChangeImage set
/// (ready to serve, raw, burned) from then on.
/// </summary>
public class SpriteChangableItem : DragAndDropItem
{
    /// <summary>
    /// Shown while the item is held; null keeps the current sprite.
    /// </summary>
    public Sprite inHandSprite;
    /// <summary>
    /// Shown when the item is taken out of an ingredient cell; null keeps the current sprite.
    /// </summary>
    public Sprite readyToServeSprite;
    /// <summary>
    /// Pictures of the item on a plate, chosen by the index the plate gives in SetSpriteIndex.
    /// </summary>
    public Sprite[] onPlateSprites;

    /// <summary>
    /// Sprite the item shows when it is not held.
    /// </summary>
    private Sprite currentSprite;
    /// <summary>
    /// Index into onPlateSprites; -1 while the item is not on a plate.
    /// </summary>
    private int spriteIndex = -1;

    private Image imageOfTheItem;
    private Sprite initialSprite;
    private Sprite initialInHandSprite;

    protected override void Awake()
    {
        base.Awake();
        imageOfTheItem = GetComponent<Image>();
        initialSprite = imageOfTheItem.sprite;
        initialInHandSprite = inHandSprite;
        currentSprite = initialSprite;
    }

    protected override void ResetVariables()
    {
        base.ResetVariables();
        // A pooled item comes back with the pictures of its prefab.
        spriteIndex = -1;
        inHandSprite = initialInHandSprite;
        currentSprite = initialSprite;
        imageOfTheItem.sprite = initialSprite;
    }

    /// <summary>
    /// Shows the sprite from now on; a null sprite changes nothing.
    /// </summary>
    public void ChangeImage(Sprite sprite)
    {
        if (sprite != null)
        {
            currentSprite = sprite;
            imageOfTheItem.sprite = sprite;
        }
    }

    /// <summary>
    /// Chooses the on-plate picture used when the drag ends on the plate; a negative index keeps
    /// the item's own picture.
    /// </summary>
    public void SetSpriteIndex(int index)
    {
        spriteIndex = index;
    }

    protected override void BeginDragJob(PointerEventData eventData)
    {
        base.BeginDragJob(eventData);
        if (inHandSprite != null)
        {
            imageOfTheItem.sprite = inHandSprite;
        }
    }

    public override void EndDragJob()
    {
        // Read before the base resets it at the end of the drag.
        bool dropped = isDropped;
        base.EndDragJob();
        ChangeSpriteOnEndDrag(dropped);
    }

    /// <summary>
    /// Dropped on a plate that chose an on-plate picture: that picture; otherwise back to the
    /// picture the item had before it was taken.
    /// </summary>
    public virtual void ChangeSpriteOnEndDrag(bool isDropped)
    {
        if (isDropped && onPlateSprites != null && spriteIndex >= 0 && spriteIndex < onPlateSprites.Length)
        {
            ChangeImage(onPlateSprites[spriteIndex]);
        }
        else
        {
            imageOfTheItem.sprite = currentSprite;
        }
    }
}
