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
        public string ToggleMemberName;

        public ToggleGroupAttribute(string toggleMemberName)
        {
            ToggleMemberName = toggleMemberName;
        }
    }

    /// <summary>Draws an object behind the toggle named by its bool member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ToggleAttribute : Attribute
    {
        public string ToggleMemberName;

        public ToggleAttribute(string toggleMemberName)
        {
            ToggleMemberName = toggleMemberName;
        }
    }

    /// <summary>A button beside a field calling the named method; a field may carry several.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class InlineButtonAttribute : Attribute
    {
        public string Action;

        public InlineButtonAttribute(string action)
        {
            Action = action;
        }
    }

    /// <summary>Calls the named method when the value is changed in the inspector.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class OnValueChangedAttribute : Attribute
    {
        public string Action;

        public OnValueChangedAttribute(string action)
        {
            Action = action;
        }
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
        public string Name;
        public ButtonSizes Size;

        public ButtonAttribute(string name)
        {
            Name = name;
        }

        public ButtonAttribute(string name, ButtonSizes size)
        {
            Name = name;
            Size = size;
        }
    }

    /// <summary>Tints a member in the inspector.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class GUIColorAttribute : Attribute
    {
        public float R, G, B;

        public GUIColorAttribute(float r, float g, float b)
        {
            R = r;
            G = g;
            B = b;
        }
    }

    /// <summary>Hides a member while the named member is true.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class HideIfAttribute : Attribute
    {
        public string MemberName;
        public bool Animate;

        public HideIfAttribute(string memberName, bool animate)
        {
            MemberName = memberName;
            Animate = animate;
        }
    }

    /// <summary>Moves a member up or down in the inspector.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class PropertyOrderAttribute : Attribute
    {
        public int Order;

        public PropertyOrderAttribute(int order)
        {
            Order = order;
        }
    }

    /// <summary>Offers the values returned by the named member in a dropdown.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ValueDropdownAttribute : Attribute
    {
        public string ValuesGetter;

        public ValueDropdownAttribute(string valuesGetter)
        {
            ValuesGetter = valuesGetter;
        }
    }
}
