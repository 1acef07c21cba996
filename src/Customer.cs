using UnityEngine;

/// <summary>
/// Sits on the root of a customer prefab (Resources "Customers/Customer_N"). The customer cell
/// walks it in and out, bounces CustomerSpritesTransform while it walks and shows its mood.
/// </summary>
public class Customer : MonoBehaviour
{
    public enum Direction { EAST, WEST }

    /// <summary>
    /// Wwise gender switch state of the customer's voice.
    /// </summary>
    public enum CustomerType { Male, Female }

    /// <summary>
    /// Way the customer faces. EAST customers come in from a random creation area; WEST customers
    /// come in from the east one and leave to the west one.
    /// </summary>
    public Direction direction;
    public CustomerType customerType;

    /// <summary>
    /// Child holding the customer's pictures; it bounces while the customer walks.
    /// </summary>
    public Transform CustomerSpritesTransform;

    /// <summary>
    /// Faces by mood: 0 happy, 1 impatient, 2 angry. Only the active mood's object is shown.
    /// </summary>
    public GameObject[] moodObjects = new GameObject[0];

    private void OnEnable()
    {
        // A pooled customer comes back happy.
        ActivateTheMood(0);
        GamePlayController.OnResetGameMechanics += Leave;
    }

    private void OnDisable()
    {
        GamePlayController.OnResetGameMechanics -= Leave;
    }

    /// <summary>
    /// A restart, quit or level end takes every customer of the run away, also one walking in or
    /// out, whom no cell holds. Objects that did not come from the pool are destroyed instead.
    /// </summary>
    private void Leave()
    {
        if (MF_AutoPool.Despawn(gameObject) == false)
        {
            Destroy(gameObject);
        }
    }

    public void ActivateTheMood(int mood)
    {
        for (int i = 0; i < moodObjects.Length; i++)
        {
            moodObjects[i].SetActive(i == mood);
        }
    }
}
