/*
 * Enumerations describing joystick axes and input kinds, and the value type, access, scope,
 * visibility and editor of a property. Members are numbered from 0 in order.
 */
namespace GalriVia
{
    /// <summary>
    /// None is 0, so an unset axis means no axis; X through ZR follow as 1 to 6.
    /// </summary>
    public enum JoystickAxis
    {
        None,
        X,
        Y,
        Z,
        XR,
        YR,
        ZR
    }

    public enum JoystickInputType
    {
        None,
        Axis,
        AxisOrButton,
        Button,
        Learned,
        Wheel
    }

    public enum PropertyValueType
    {
        Boolean,
        Integer,
        Real,
        Text
    }

    public enum PropertyAccess
    {
        ReadOnly,
        ReadWrite
    }

    public enum PropertyScope
    {
        Component,
        Circuit,
        Project,
        Global
    }

    public enum PropertyVisibility
    {
        Hidden,
        Visible,
        Advanced
    }

    public enum PropertyEditorKind
    {
        TextBox,
        ComboBox,
        CheckBox,
        Spinner,
        ColorPicker
    }

    internal enum PropertyChangeState
    {
        Unchanged,
        Modified
    }
}
