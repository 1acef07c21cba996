/*
 * Empty MonoBehaviour, which can still be attached and found by type.
 */
using UnityEngine;

public class Tip : MonoBehaviour
{
}
