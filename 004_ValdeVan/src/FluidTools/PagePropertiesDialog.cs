using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The page properties of the edition without the project properties dialog (MainFrame opens it for the drawing
	/// window when FluidDrawV6 is not licensed; ProjectNodePropertiesDialog has it for a page, too): the page's description and its paper
	/// (standard size or width / height with unit, orientation). On OK the values are in the page; the caller then
	/// refreshes the components and marks the page changed.
	/// </summary>
	public class PagePropertiesDialog : Form
	{
		private readonly FTCircuit circ;
		private readonly TextBox description = new TextBox();
		private readonly ComboBox sizes = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly TextBox width = new TextBox(), height = new TextBox();
		private readonly ComboBox unit = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly RadioButton portrait = new RadioButton { Text = "~OptionPaperOrientationPortrait" };
		private readonly RadioButton landscape = new RadioButton { Text = "~OptionPaperOrientationLandscape" };

		/// <summary>The sizes offered, as in the page properties (ProjectNodePropertiesDialog): A5..A0 in mm, then the US sizes in inches.</summary>
		private static readonly string[] SizeNames = { "A5", "A4", "A3", "A2", "A1", "A0", "Letter", "Legal", "Tabloid", "C", "D", "E" };
		private static readonly double[,] Sizes = {
			{ 148, 210 }, { 210, 297 }, { 297, 420 }, { 420, 594 }, { 594, 841 }, { 841, 1189 },
			{ 8.5, 11 }, { 8.5, 14 }, { 11, 17 }, { 17, 22 }, { 22, 34 }, { 34, 44 } };
		private static readonly FTUnitLength[] Units = { FTUnitLength.Unit_mm, FTUnitLength.Unit_cm, FTUnitLength.Unit_in };

		public PagePropertiesDialog(FTCircuit circuit, List<FTProject> projects)
		{
			circ = circuit;
			Text = "~MenuItemCircuitPage";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 190);

			Controls.Add(new Label { Text = "~LabelDescription", Location = new Point(12, 15), AutoSize = true });
			description.SetBounds(120, 12, 228, 20);
			Controls.Add(new Label { Text = "~OptionStandardSize", Location = new Point(12, 45), AutoSize = true });
			sizes.SetBounds(120, 42, 228, 21);
			sizes.Items.Add("~OptionUserDefined");
			sizes.Items.AddRange(SizeNames);
			Controls.Add(new Label { Text = "~LabelSize", Location = new Point(12, 75), AutoSize = true });
			width.SetBounds(120, 72, 70, 20);
			height.SetBounds(196, 72, 70, 20);
			unit.SetBounds(272, 72, 76, 21);
			unit.Items.AddRange(new object[] { "mm", "cm", "in" });
			portrait.SetBounds(120, 102, 110, 20);
			landscape.SetBounds(236, 102, 112, 20);
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(192, 152), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 152), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { description, sizes, width, height, unit, portrait, landscape, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			sizes.SelectedIndexChanged += (s, e) => width.Enabled = height.Enabled = unit.Enabled = sizes.SelectedIndex == 0;
			ok.Click += OnOK;
			SharedResources.TranslateControls(this);

			PageSettings paper = circ._f26b1_;
			description.Text = circ.description ?? "";
			int standard = 0;
			for (int i = 0; i < SizeNames.Length; i++)
				if (paper.unit == (i < 6 ? FTUnitLength.Unit_mm : FTUnitLength.Unit_in) && Math.Abs(paper.paperWidth - Sizes[i, 0]) < 1e-6 && Math.Abs(paper.paperHeight - Sizes[i, 1]) < 1e-6)
					standard = i + 1;
			sizes.SelectedIndex = standard;
			width.Text = paper.paperWidth.ToString(SharedResources._f138_);
			height.Text = paper.paperHeight.ToString(SharedResources._f138_);
			unit.SelectedIndex = Math.Max(0, Array.IndexOf(Units, paper.unit));
			landscape.Checked = paper.landscape;
			portrait.Checked = !paper.landscape;
		}

		private void OnOK(object sender, EventArgs e)
		{
			double w, h;
			if (sizes.SelectedIndex > 0)
			{
				w = Sizes[sizes.SelectedIndex - 1, 0];
				h = Sizes[sizes.SelectedIndex - 1, 1];
			}
			else if (!double.TryParse(width.Text.Replace(",", "."), System.Globalization.NumberStyles.Float, SharedResources._f138_, out w) || w <= 0
				|| !double.TryParse(height.Text.Replace(",", "."), System.Globalization.NumberStyles.Float, SharedResources._f138_, out h) || h <= 0)
			{
				// A size that is no number keeps the dialog open.
				DialogResult = DialogResult.None;
				return;
			}
			circ.description = description.Text.Length > 0 ? description.Text : null;
			circ._f26b1_.paperWidth = w;
			circ._f26b1_.paperHeight = h;
			circ._f26b1_.unit = sizes.SelectedIndex > 0 ? (sizes.SelectedIndex <= 6 ? FTUnitLength.Unit_mm : FTUnitLength.Unit_in) : Units[Math.Max(0, unit.SelectedIndex)];
			circ._f26b1_.landscape = landscape.Checked;
		}
	}
}
