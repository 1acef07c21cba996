using UnityEngine;

/// <summary>
/// Empty marker component used to find the price texts by type.
/// </summary>
public class PriceInfoText : MonoBehaviour
{
}
