// Stand-in for Odin Inspector (namespace Sirenix.OdinInspector): the editor attributes the game's
// files carry, in the shapes they are written. They only mark members for the inspector and have no
// behaviour here.
using System;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes
    {
        Small,
        Large
    }

    /// <summary>Draws a bool with its checkbox on the left.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ToggleLeftAttribute : Attribute
    {
    }

    /// <summary>Groups a member under the toggle named by the group's bool member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ToggleGroupAttribute : Attribute
    {
        public ToggleGroupAttribute(string toggleMemberName) { }
    }

    /// <summary>Draws an object behind the toggle named by its bool member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ToggleAttribute : Attribute
    {
        public ToggleAttribute(string toggleMemberName) { }
    }

    /// <summary>A button beside a field calling the named method; a field may carry several.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class InlineButtonAttribute : Attribute
    {
        public InlineButtonAttribute(string action) { }
    }

    /// <summary>Calls the named method when the value is changed in the inspector.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class OnValueChangedAttribute : Attribute
    {
        public OnValueChangedAttribute(string action) { }
    }

    /// <summary>Draws members side by side.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class HorizontalGroupAttribute : Attribute
    {
    }

    /// <summary>Shows a member without letting it be edited.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ReadOnlyAttribute : Attribute
    {
    }

    /// <summary>Draws a member without its label.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class HideLabelAttribute : Attribute
    {
    }

    /// <summary>Draws a method as a button with the given label.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute(string name) { }

        public ButtonAttribute(string name, ButtonSizes size) { }
    }

    /// <summary>Tints a member in the inspector.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class GUIColorAttribute : Attribute
    {
        public GUIColorAttribute(float r, float g, float b) { }
    }

    /// <summary>Hides a member while the named member is true.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class HideIfAttribute : Attribute
    {
        public HideIfAttribute(string memberName, bool animate) { }
    }

    /// <summary>Moves a member up or down in the inspector.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class PropertyOrderAttribute : Attribute
    {
        public PropertyOrderAttribute(int order) { }
    }

    /// <summary>Offers the values returned by the named member in a dropdown.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ValueDropdownAttribute : Attribute
    {
        public ValueDropdownAttribute(string valuesGetter) { }
    }
}
