using UnityEngine;

/// <summary>
/// A place off the counter where customers appear and to which they walk away. Each area adds
/// itself to GamePlayController.CustomerCreationAreas; a level needs two of them, one further west.
/// </summary>
public class CustomerCreationArea : MonoBehaviour
{
    private void Start()
    {
        // In Start, so the controller's Awake has made the list.
        GamePlayController.Instance.CustomerCreationAreas.Add(this);
    }
}
