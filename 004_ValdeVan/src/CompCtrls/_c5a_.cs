using System.Windows.Forms;
using GalriVia;

namespace CompCtrls
{
    // RealParameterControl under the name the main window uses (one file each, so that each builds as soon as its dialog does).
    public class _c5a_ : RealParameterControl
    {
        public bool _f901_ { get { return LabelVisible; } set { LabelVisible = value; } }
        public bool _f902_ { get { return ValueEnabled; } set { ValueEnabled = value; } }
        /// <summary>No curve point is selected: the value cannot be edited (the voltage profile page's name for !_f902_).</summary>
        public bool ShowNothing { get { return !ValueEnabled; } set { ValueEnabled = !value; } }
        public bool _f903_ { get { return UnitEnabled; } set { UnitEnabled = value; } }
        public void _f904_(double value) { SetValue(value); }
        public void _f905_(double new_min, double new_max) { SetMinMax(new_min, new_max); }
    }
}
