using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The settings for placing terminals (MainFrame, "draw terminal"): the terminal strip (<see cref="TerminalStrip"/>, one of
	/// the page's strips or a new name) and the first terminal's designation (<see cref="FirstNumber"/>), whether the
	/// terminals are designated automatically (<see cref="AutoDesignation"/>), show their designation (<see cref="_f28dd_"/>)
	/// and the strip label (<see cref="ShowStripLabel"/>), label direction bottom/right (<see cref="_f28fd_"/>), direction arrow
	/// (<see cref="_f1285_"/>), level shown (<see cref="ShowLevel"/>), layer (<see cref="Layer"/>) and level
	/// (<see cref="Level"/>). The drawing window takes them for each terminal placed.
	/// </summary>
	public class Terminalauswahldialog : Form
	{
		private readonly ComboBox strip = new ComboBox { Location = new Point(150, 12), Size = new Size(198, 21) };
		private readonly TextBox first = new TextBox { Text = "1", Location = new Point(150, 40), Size = new Size(198, 20) };
		private readonly CheckBox auto = new CheckBox { Text = "~OptionAutoDesignation", Checked = true };
		private readonly CheckBox show_designation = new CheckBox { Text = "~OptionShowTerminalDesignation", Checked = true };
		private readonly CheckBox show_strip = new CheckBox { Text = "~OptionShowTerminalStripLabel" };
		private readonly CheckBox bottom_right = new CheckBox { Text = "~OptionLabelDirectionBottomRight" };
		private readonly CheckBox arrow = new CheckBox { Text = "~OptionShowDirectionArrow", Checked = true };
		private readonly CheckBox show_level = new CheckBox { Text = "~OptionShowLevel" };
		private readonly NumericUpDown layer = new NumericUpDown { Minimum = 1, Maximum = 255, Value = 1, Location = new Point(150, 236), Size = new Size(60, 20) };
		private readonly NumericUpDown level = new NumericUpDown { Minimum = 1, Maximum = 99, Value = 1, Location = new Point(288, 236), Size = new Size(60, 20) };

		public string TerminalStrip { get { return strip.Text.Trim(); } }
		public string FirstNumber { get { return first.Text.Trim(); } }
		public bool _f28dd_ { get { return show_designation.Checked; } }
		public bool ShowStripLabel { get { return show_strip.Checked; } }
		public bool _f28fd_ { get { return bottom_right.Checked; } }
		public bool AutoDesignation { get { return auto.Checked; } }
		public bool _f1285_ { get { return arrow.Checked; } set { arrow.Checked = value; } }
		public bool ShowLevel { get { return show_level.Checked; } set { show_level.Checked = value; } }
		public int Layer { get { return (int)layer.Value; } }
		public int Level { get { return (int)level.Value; } }

		public Terminalauswahldialog(FTCircuit circ, MainFrame main)
		{
			Text = "~MenuItemDrawTerm";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 300);
			Controls.Add(new Label { Text = "~LabelTerminalStrip", Location = new Point(12, 15), AutoSize = true });
			Controls.Add(new Label { Text = "~LabelTerminalDesignation", Location = new Point(12, 43), AutoSize = true });
			Controls.Add(new Label { Text = "~LabelLayer", Location = new Point(12, 239), AutoSize = true });
			Controls.Add(new Label { Text = "~LabelLevel", Location = new Point(220, 239), AutoSize = true });
			CheckBox[] options = { auto, show_designation, show_strip, bottom_right, arrow, show_level };
			for (int i = 0; i < options.Length; i++)
				options[i].SetBounds(12, 70 + 26 * i, 336, 20);
			// The strips already on the page are offered; a new name makes a new strip.
			FTComponent[] strips = circ != null ? circ._f30a5_() : null;
			if (strips != null)
				foreach (FTComponent s in strips)
					if (s != null && !string.IsNullOrEmpty(s.designation) && !strip.Items.Contains(s.designation))
						strip.Items.Add(s.designation);
			if (strip.Items.Count > 0) strip.SelectedIndex = 0;
			first.Enabled = auto.Checked;
			auto.CheckedChanged += (s, e) => first.Enabled = auto.Checked;
			// The layer is one of the page's drawing layers (layer 0 holds none).
			if (circ != null && circ.DrawingLayers != null && circ.DrawingLayers.Layers != null && circ.DrawingLayers.Layers.Length > 1)
				layer.Maximum = circ.DrawingLayers.Layers.Length - 1;
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(192, 268), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 268), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { strip, first, auto, show_designation, show_strip, bottom_right, arrow, show_level, layer, level, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			SharedResources.TranslateControls(this);
		}
	}
}
