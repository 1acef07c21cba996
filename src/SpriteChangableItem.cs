using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Item whose picture follows where it is: inHandSprite while dragged, one of onPlateSprites once
/// dropped on a plate, otherwise its own picture or the last one ChangeImage set.
/// </summary>
public class SpriteChangableItem : DragAndDropItem
{
    public Sprite inHandSprite;
    public Sprite readyToServeSprite;
    public Sprite[] onPlateSprites;

    private Sprite currentSprite;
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
