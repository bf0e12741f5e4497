using System.Drawing;

namespace SteeringWheelCtrl
{
    /// <summary>
    /// The steering wheel control under the names the joystick dialogs use.
    /// </summary>
    public class _c2ba_ : steeringWheel
    {
        public Color _f4e0e_ { get { return WheelColor; } set { WheelColor = value; } }
        public double _f4e0f_ { get { return Offset; } set { Offset = value; } }
        public bool _f4e10_ { get { return Animate; } set { Animate = value; } }
        public bool _f4e11_ { get { return ScrollEnabled; } set { ScrollEnabled = value; } }
        public double _f4e12_ { get { return PreviewAngle; } set { PreviewAngle = value; } }

        /// <summary>DIRECTION and STYLE under the names the dialogs use (same members, same values).</summary>
        public enum _f4e03_ { Clockwise, Anticlockwise }
        public enum _f3e08_ { none, Wheel, lever }
        public new _f4e03_ Orientation { get { return (_f4e03_)base.Orientation; } set { base.Orientation = (DIRECTION)value; } }
        public new _f3e08_ Style { get { return (_f3e08_)base.Style; } set { base.Style = (STYLE)value; } }
    }
}
