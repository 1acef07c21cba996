/*
 * Abstract tutorial step linked both ways through NextState and PreviousState. Subclasses start a
 * step from a source and destination object and return a bool from EndState for each event.
 * GetLast walks forward to the chain's end, and GetPrevious returns the nearest earlier state of
 * type T, or null.
 */
using UnityEngine;

public abstract class TutorialState
{
    public TutorialState NextState;
    public TutorialState PreviousState;

    public abstract void StartState(GameObject source, GameObject destination);
    public abstract bool EndState(TutorialEvent tutorialEvent, GameObject source, GameObject destination);

    protected virtual void ChangeRaycast(FoodTypeData foodType, SlotType slotType, bool condition)
    {
        GameTutorialManager.ChangeRaycastAll(foodType, slotType, condition);
    }

    public TutorialState GetLast()
    {
        return NextState == null ? this : NextState.GetLast();
    }

    public T GetPrevious<T>() where T : TutorialState
    {
        if (PreviousState == null)
        {
            return null;
        }
        
        if (PreviousState is T)
        {
            return (T) PreviousState;
        }

        return PreviousState.GetPrevious<T>();
    }
}
