namespace Garnorex.KebabWorld
{
    /// <summary>
    /// Preparation animation of a tap station: the frames of a SpriteAnimator, found by its own type.
    /// </summary>
    public class LavasAnimator : SpriteAnimator
    {
    }
}
