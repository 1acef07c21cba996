using System;
using UnityEngine;

namespace Garnorex.KebabWorld
{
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
