/*
 * Caches this GameObject's Image in Awake; DragAndDropItem.MakeRaycast toggles its raycastTarget
 * in place of the item's own Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemClickArea : MonoBehaviour
{
    private Image clickImage;

    #region Accessors

    public Image ClickImage
    {
        get
        {
            return clickImage;
        }
    }

    #endregion

    #region UnityMethods

    private void Awake()
    {
        clickImage = GetComponent<Image>();
    }

    #endregion
}
