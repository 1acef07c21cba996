using UnityEngine;

public class Customer : MonoBehaviour
{
    public enum Direction { EAST, WEST }

    /// <summary>
    /// Wwise gender switch state of the customer's voice.
    /// </summary>
    public enum CustomerType { Male, Female }

    public Direction direction;
    public CustomerType customerType;

    public Transform CustomerSpritesTransform;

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
