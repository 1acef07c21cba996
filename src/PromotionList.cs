/*
 * Serializable type in the Stores namespace that declares no members.
 */
using System;

namespace Stores
{
    [Serializable]
    public class PromotionList
    {
    }
}
