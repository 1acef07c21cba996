using UnityEngine;

/// <summary>
/// Adds nothing to SpriteAnimator and exists only so the pointer can be found by its own type.
/// </summary>
public class TutorPointer : SpriteAnimator
{
    // ------- Currently no need for additional get set methods -------    
}
