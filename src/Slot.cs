using UnityEngine;

namespace Garnorex.UpgradeMenu
{
    /// <summary>
    /// Marks one machine of a SlotUpgrader. Its children are shown when the machine is unlocked by
    /// the slot's upgrade level, except children named "...Lock...", which are shown while it is
    /// locked.
    /// </summary>
    public class Slot : MonoBehaviour
    {
    }
}
