using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalriVia;

namespace CompCtrls
{
    /// <summary>
    /// The dialog of the format brush for lines: which groups of a line's properties the brush takes over to the
    /// next lines (designation, report flags, catalogue and user attributes, geometry, attribute texts). It starts
    /// with the groups given; after OK, _f88a_ holds the groups chosen.
    /// </summary>
    public class LineFormatBrushDialog : Form
    {
        static readonly (FTCircuit._f2ff1_ flag, string text)[] Groups =
        {
            (FTCircuit._f2ff1_.Designation_props, "~LabelDesignation"),
            (FTCircuit._f2ff1_.Report_flags, "~LabelReportFlags"),
            (FTCircuit._f2ff1_.DKI_attribs, "~LabelCatalogAttributes"),
            (FTCircuit._f2ff1_.User_attribs, "~LabelUserAttributes"),
            (FTCircuit._f2ff1_.Geom_props, "~LabelGeometry"),
            (FTCircuit._f2ff1_.Attrib_texts, "~LabelAttributeTexts")
        };

        readonly CheckBox[] checkBoxes;

        public LineFormatBrushDialog(FTCircuit._f2ff1_ groups)
        {
            Text = "~TitleFormatBrush";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
            checkBoxes = Groups.Select(g => new CheckBox { Text = g.text, AutoSize = true, Checked = (groups & g.flag) == g.flag }).ToArray();
            layout.Controls.AddRange(checkBoxes);
            var buttons = new FlowLayoutPanel { AutoSize = true };
            var ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel };
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            layout.Controls.Add(buttons);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
            SharedResources.TranslateControls(this);
        }

        /// <summary>The property groups chosen.</summary>
        public FTCircuit._f2ff1_ _f88a_
        {
            get
            {
                FTCircuit._f2ff1_ groups = FTCircuit._f2ff1_.None;
                for (int i = 0; i < Groups.Length; i++)
                    if (checkBoxes[i].Checked)
                        groups |= Groups[i].flag;
                return groups;
            }
        }
    }

    /// <summary>
    /// Chooses the main (parent) object among the objects that carry a designation: the objects are listed in the
    /// order given; after OK, ChosenObject is the one chosen.
    /// </summary>
    public class SelectMainObjectDlg : Form
    {
        readonly ListBox listObjects = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        readonly FTComponent[] objects;

        public SelectMainObjectDlg(string designation, FTComponent[] objects)
        {
            this.objects = objects ?? new FTComponent[0];
            Text = "~TitleSelectParentSymbol";
            Size = new Size(360, 300);
            MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            var label = new Label { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(6), Text = designation };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(listObjects);
            Controls.Add(label);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            foreach (FTComponent c in this.objects)
                listObjects.Items.Add(Describe(c));
            if (listObjects.Items.Count > 0)
                listObjects.SelectedIndex = 0;
            listObjects.DoubleClick += (s, e) => { if (listObjects.SelectedIndex >= 0) { DialogResult = DialogResult.OK; Close(); } };
            SharedResources.TranslateControls(this);
            label.Text = designation;
        }

        /// <summary>The object chosen (null when none).</summary>
        public FTComponent ChosenObject => listObjects.SelectedIndex >= 0 ? objects[listObjects.SelectedIndex] : null;

        static string Describe(FTComponent c)
        {
            string description = c.DKI?.description;
            return string.IsNullOrEmpty(description) ? c.designation + " (" + c.ID + ")" : c.designation + " - " + description;
        }
    }
}

namespace CompCtrls
{
    /// <summary>
    /// The pop-up window of a four-channel oscilloscope component. The main window finds an open one among its
    /// companion windows by the id of its component (_f23e_); nothing in this version opens one.
    /// </summary>
    public class Oscilloscope4ChPopUpDlg : System.Windows.Forms.Form
    {
        public Oscilloscope4ChPopUpDlg(long componentId)
        {
            _f23e_ = componentId;
        }

        /// <summary>The id of the oscilloscope component.</summary>
        public long _f23e_ { get; }
    }
}
