/*
 * Clones like an ingredient, then replaces the ready-to-serve sprite on this item with rawSprite.
 */
using UnityEngine;

public class BurnableIngredientItem : IngredientItem {

    /// <summary>
    /// Dough 6.rawShaped
    /// </summary>
    public Sprite rawSprite;

    protected override void CloneTheDraggedItem()
    {
        base.CloneTheDraggedItem();
        ChangeImage(rawSprite);
    }
}
