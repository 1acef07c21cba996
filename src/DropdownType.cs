/*
 * Caches the Dropdown on the same object in Awake and exposes it together with its option count,
 * which reads the live options list on each get.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropdownType : MonoBehaviour
{
    private Dropdown dropdown;

    #region Accessors

    public Dropdown Dropdown
    {
        get
        {
            return dropdown;
        }
    }

    public int dropdownCount
    {
        get
        {
            return dropdown.options.Count;
        }
    }
    #endregion

    #region UnityMethods

    private void Awake()
    {
        dropdown = GetComponent<Dropdown>();
    }

    #endregion
}
