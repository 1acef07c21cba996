/*
 * Implements an ingredient source. Start creates the object pool for its food type, and game start
 * spawns one item into the cell. If HasBaseIngredient is set, a second item follows a frame later
 * with its raycast switched off and locked. Game reset removes every item under the cell root.
 */
using System.Collections;
using UnityEngine;

public class IngredientCell:DragAndDropCell
{
    public FoodTypeData foodTypeID;
    public bool HasBaseIngredient=true;

    protected virtual void Start()
    {
        GamePlayController.Instance.SpawnNewPool(foodTypeID);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        GamePlayController.OnGameStart += SpawnTheFirstIngredients;
        GamePlayController.OnResetGameMechanics += RemoveTheFirstIngredients;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        GamePlayController.OnGameStart -= SpawnTheFirstIngredients;
        GamePlayController.OnResetGameMechanics -= RemoveTheFirstIngredients;
    }

    public void SpawnTheFirstIngredients()
    {
        if (isActiveAndEnabled)
        {
            StartCoroutine(SpawnTheFirstIngredientsEnum());
        }
    }

    /// <summary>
    /// The frame wait separates the two spawns, and the base item is locked only after it is
    /// placed.
    /// </summary>
    private IEnumerator SpawnTheFirstIngredientsEnum()
    {
        
        SpawnIngredient();
        yield return new WaitForEndOfFrame();
        if (HasBaseIngredient)
        {
            GameObject go= SpawnIngredient();
           go.GetComponentInChildren<DragAndDropItem>().MakeRaycast(false);
         go.GetComponentInChildren<DragAndDropItem>().RaycastLock = true;
        }

    }

    private GameObject SpawnIngredient()
    {
        GameObject go = GamePlayController.Instance.SpawnNewItem(foodTypeID);
        ArrangeTransformSettings(go.transform, RootTransform);
        return go;
    }

    /// <summary>
    /// Removes every DragAndDropItem found under the root, including ones nested under other items.
    /// </summary>
    public void RemoveTheFirstIngredients()
    {
        foreach (DragAndDropItem item in RootTransform.GetComponentsInChildren<DragAndDropItem>())
        {
            item.RemoveTheItem();
        }
    }
}
