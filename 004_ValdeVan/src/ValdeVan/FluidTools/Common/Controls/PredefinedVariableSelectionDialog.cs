using System;
using System.Windows.Forms;
using GalriVia;

namespace ValdeVan.FluidTools.Common.Controls
{
    /// <summary>
    /// Lets the user pick one of the predefined variables (page number, page description, file name, user name ...)
    /// that a table cell can show.
    /// </summary>
    public class PredefinedVariableSelectionDialog : Form
    {
        private readonly ListBox listBoxVariables = new ListBox { Dock = DockStyle.Fill };

        public PredefinedVariableSelectionDialog()
        {
            Text = "~TitlePredefinedVariables";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(300, 320);
            listBoxVariables.Items.AddRange(new object[]
            {
                FTConst.PlaceholderPageNumber, FTConst.PlaceholderTotalPages, FTConst.PlaceholderPageDescription,
                FTConst.PlaceholderPageCircuit, FTConst.PlaceholderPageLocation, FTConst.PlaceholderPageInstallation,
                FTConst.PlaceholderParentDescription, FTConst.PlaceholderProjectDescription, FTConst.PlaceholderPageFileName,
                FTConst.PlaceholderPageFullFilePath, FTConst.PlaceholderProjectFullFilePath, FTConst.PlaceholderPageFileDate,
                FTConst.PlaceholderPageFileTime, FTConst.PlaceholderPageFileDateTime, FTConst.PlaceholderUserName
            });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var buttonCancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel };
            var buttonOK = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { buttonCancel, buttonOK });
            Controls.Add(listBoxVariables);
            Controls.Add(buttons);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            listBoxVariables.DoubleClick += (s, e) => { if (listBoxVariables.SelectedItem != null) DialogResult = DialogResult.OK; };
            SharedResources.TranslateControls(this);
        }

        /// <summary>
        /// The variable chosen, or null.
        /// </summary>
        public string SelectedVariable
        {
            get { return listBoxVariables.SelectedItem as string; }
        }

        /// <summary>The variable chosen (SelectedVariable), under the name the text page reads.</summary>
        public string selectedVariableIdent => SelectedVariable;
    }
}
