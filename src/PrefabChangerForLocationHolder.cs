using UnityEngine;

namespace Garnorex.KebabWorld
{
    /// <summary>
    /// Put next to a LocationHolder: an item of a listed type dropped there is replaced by a new
    /// item of the linked type (the dropped raw food becomes its on-plate form).
    /// </summary>
    public class PrefabChangerForLocationHolder : MonoBehaviour
    {
        public SerializableDictionary<FoodTypeData, FoodTypeData> PrefabLinkDictionary = new SerializableDictionary<FoodTypeData, FoodTypeData>();
    }
}
