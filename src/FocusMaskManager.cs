using UnityEngine;

/// <summary>
/// While one is in the scene, MenuSystem ignores the back key in the main menu.
/// </summary>
public class FocusMaskManager : MonoBehaviour
{
}
