/*
 * Sprite animator that adds nothing to SpriteAnimator.
 */
namespace Garnorex.KebabWorld
{
    public class LavasAnimator : SpriteAnimator
    {
    }
}
