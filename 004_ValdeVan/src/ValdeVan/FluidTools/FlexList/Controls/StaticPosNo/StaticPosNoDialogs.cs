using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.FlexList.Base.StaticPosNo;

namespace ValdeVan.FluidTools.FlexList.Controls.StaticPosNo
{
    /// <summary>
    /// A small dialog of check boxes with OK and Cancel, for the option dialogs of the
    /// position-number control. Texts are "~" text ids, translated when the dialog is built.
    /// </summary>
    public class CheckBoxOptionsDialog : Form
    {
        private readonly List<CheckBox> boxes = new List<CheckBox>();

        protected CheckBoxOptionsDialog(string title, params string[] labels)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            var column = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(10), AutoSize = true };
            foreach (string label in labels)
            {
                var box = new CheckBox { Text = label, AutoSize = true };
                boxes.Add(box);
                column.Controls.Add(box);
            }
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(8) };
            var cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK };
            ok.Click += (s, e) => Accept();
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(column);
            Controls.Add(buttons);
            ClientSize = new Size(420, 70 + 26 * labels.Length);
            SharedResources.TranslateControls(this);
        }

        /// <summary>The check box at <paramref name="index"/> (order of the labels).</summary>
        public CheckBox Box(int index) => boxes[index];

        /// <summary>Called when OK is pressed: writes the boxes back.</summary>
        protected virtual void Accept() { }
    }

    /// <summary>
    /// The renumbering dialog: how to renumber (reset user-defined numbers, leave out the numbers
    /// of objects that cannot be identified). The chosen mode is UpdateMode.
    /// </summary>
    public class RenumberDialog : CheckBoxOptionsDialog
    {
        /// <summary>The chosen renumbering mode (a copy; the one passed in stays unchanged).</summary>
        public StaticPosNoProvider.RenumberSettings UpdateMode { get; private set; }

        public RenumberDialog(StaticPosNoProvider.RenumberSettings mode)
            : base("~Renumber", "~ResetUserDefinedPositionNumbers", "~ExcludeNumbersOfIdentifiable")
        {
            UpdateMode = mode != null ? mode.CreateCopy() : new StaticPosNoProvider.RenumberSettings();
            Box(0).Checked = UpdateMode.ResetUserDefined;
            Box(1).Checked = UpdateMode.ExcludeNumbersOfIdentifiable;
        }

        protected override void Accept()
        {
            UpdateMode.ResetUserDefined = Box(0).Checked;
            UpdateMode.ExcludeNumbersOfIdentifiable = Box(1).Checked;
        }
    }

    /// <summary>
    /// The detail options of the position numbering. Edits a copy of the provider; after OK the
    /// edited copy is Provider.
    /// </summary>
    public class DetailedOptionsDialog : CheckBoxOptionsDialog
    {
        /// <summary>The edited provider (a copy of the one passed in).</summary>
        public StaticPosNoProvider Provider { get; private set; }

        public DetailedOptionsDialog(StaticPosNoProvider provider)
            : base("~DetailedOptions",
                   "~ConsiderMaximumPosNoOfEntriesWithUserDefinedPosNo",
                   "~ConsiderMaximumPosNoOfEntriesNotIdentifiable",
                   "~StorePositionNumbers",
                   "~AssignPositionNumbersAutomatically",
                   "~KeepOldPositionNumbers")
        {
            Provider = provider.CreateCopy();
            Box(0).Checked = Provider.ConsiderMaximumPosNoOfEntriesWithUserDefinedPosNo;
            Box(1).Checked = Provider.ConsiderMaximumPosNoOfEntriesNotIdentifiable;
            Box(2).Checked = Provider.StorePositionNumbers;
            Box(3).Checked = Provider.AssignAutomatically;
            Box(4).Checked = Provider.KeepOldNumbers;
        }

        protected override void Accept()
        {
            Provider.ConsiderMaximumPosNoOfEntriesWithUserDefinedPosNo = Box(0).Checked;
            Provider.ConsiderMaximumPosNoOfEntriesNotIdentifiable = Box(1).Checked;
            Provider.StorePositionNumbers = Box(2).Checked;
            Provider.AssignAutomatically = Box(3).Checked;
            Provider.KeepOldNumbers = Box(4).Checked;
        }
    }

    /// <summary>
    /// The sorting dialog of the position-number list (FlexListSortingSimpleDialog); the edited
    /// criteria are EditedSortCriteria.
    /// </summary>
    public class StaticPosNoSortingDialog : FlexListSortingSimpleDialog
    {
        public StaticPosNoSortingDialog(FlexListView flexListView) : base(flexListView) { }

        /// <summary>The edited sort criteria.</summary>
        public FlexListSortCriteriaList EditedSortCriteria => SortCriteriaList;
    }
}
