using System.Windows.Forms;

namespace FunctionDiagramGUI
{
    /// <summary>
    /// The mm/inch unit box (FT_FunctionDiagram.mm_in_combobox) under the name the dialogs of the editor place it by.
    /// </summary>
    public class _c32d_ : FT_FunctionDiagram.mm_in_combobox
    {
        /// <summary>The mm/inch choice new unit boxes start with (mm_mode_global).</summary>
        public static bool _f57d0_
        {
            get => mm_mode_global;
            set => mm_mode_global = value;
        }

        /// <summary>The text box whose value is converted when the unit changes (num_txt_box).</summary>
        public TextBox _f57d2_
        {
            get => num_txt_box;
            set => num_txt_box = value;
        }

        /// <summary>Whether mm is chosen (mm_mode).</summary>
        public bool _f57d4_ => mm_mode;

        /// <summary>Sets every unit box of the control and its children to mm or inch (set_mm_in_control_form).</summary>
        public static void _f57d6_(Control control, bool mm_mode_new) => set_mm_in_control_form(control, mm_mode_new);
    }
}
