using UnityEngine;

/// <summary>
/// A level needs two areas, one further west than the other.
/// </summary>
public class CustomerCreationArea : MonoBehaviour
{
    private void Start()
    {
        // In Start, so the controller's Awake has made the list.
        GamePlayController.Instance.CustomerCreationAreas.Add(this);
    }
}
