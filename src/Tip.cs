using UnityEngine;

/// <summary>
/// Marks one tip picture under a TipCell; the tip cell shows the one whose index (in hierarchy
/// order) is the tip level.
/// </summary>
public class Tip : MonoBehaviour
{
}
