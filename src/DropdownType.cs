using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Caches the Dropdown on the same object so callers avoid repeated GetComponent lookups, and
/// tells how many entries it offers.
/// </summary>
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

    /// <summary>
    /// Number of options of the dropdown, read when asked so options added later count.
    /// </summary>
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
