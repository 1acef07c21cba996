/*
 * Marks a menu screen as a pop-up, shown over the current screen.
 */
using UnityEngine;
public class PopUpMenu : MenuScreen
{
    protected override void Awake()
    {
        base.Awake();
    }
}
