using System;

namespace Stores
{
    /// <summary>
    /// The promoted games a player was rewarded for, saved as "rewarded_games". No screen of the
    /// game fills it yet.
    /// </summary>
    [Serializable]
    public class PromotionList
    {
    }
}
