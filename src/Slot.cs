using UnityEngine;

namespace Garnorex.UpgradeMenu
{
    /// <summary>
    /// Its children are shown once the slot's upgrade level unlocks the machine, except children
    /// named "...Lock...", which are shown while it is locked.
    /// </summary>
    public class Slot : MonoBehaviour
    {
    }
}
