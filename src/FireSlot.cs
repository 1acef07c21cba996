using System;
using UnityEngine;

namespace Garnorex.KebabWorld
{
    /// <summary>
    /// A flame of the doner machine that is shown from a given upgrade level on.
    /// </summary>
    [Serializable]
    public class FireSlot
    {
        public GameObject Slot;
        /// <summary>
        /// Lowest upgrade level of the machine that shows this flame.
        /// </summary>
        public int UpgradeIndex;
    }
}
