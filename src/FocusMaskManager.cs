using UnityEngine;

/// <summary>
/// Focus mask of the menu tutorial; while one is in the scene MenuSystem ignores the back key in
/// the main menu.
/// </summary>
public class FocusMaskManager : MonoBehaviour
{
}
