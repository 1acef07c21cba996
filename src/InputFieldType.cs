/*
 * Caches the InputField on the same GameObject during Awake and exposes it read-only, so it is
 * null before Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputFieldType : MonoBehaviour
{
    private InputField inputField;

    #region Accessors

    public InputField InputField
    {
        get
        {
            return inputField;
        }
    }
    #endregion

    #region UnityMethods

    private void Awake()
    {
        inputField = GetComponent<InputField>();
    }

    #endregion
}
