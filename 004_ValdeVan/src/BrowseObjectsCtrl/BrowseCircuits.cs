using System;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace BrowseObjectsCtrl
{
    /// <summary>
    /// Asks for the circuit of a project that a new object (cable, terminal strip, virtual object)
    /// is placed in. The message key is translated and shown above the list; Result is the chosen
    /// circuit after OK.
    /// </summary>
    public class BrowseCircuits : Form
    {
        private readonly ListBox listBoxCircuits;
        private readonly Button buttonOK;

        public FTCircuit Result { get; private set; }

        /// <param name="includeProjectCircuit">Also offers the project-wide circuit, if the project has one.</param>
        public BrowseCircuits(FTProject project, string messageKey, bool includeProjectCircuit)
        {
            Text = SharedResources.TransProg("~TitleSelectCircuit");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(320, 300);

            var label = new Label { Text = SharedResources.TransProg(messageKey), Dock = DockStyle.Top, Height = 40, Padding = new Padding(6) };
            listBoxCircuits = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(3) };
            var buttonCancel = new Button { Text = SharedResources.TransProg("~ButtonCancel"), DialogResult = DialogResult.Cancel };
            buttonOK = new Button { Text = SharedResources.TransProg("~ButtonOK"), DialogResult = DialogResult.OK, Enabled = false };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOK);
            Controls.Add(listBoxCircuits);
            Controls.Add(label);
            Controls.Add(buttons);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;

            if (project != null)
            {
                if (includeProjectCircuit)
                {
                    FTCircuit projectCircuit = project._f43b6_(false);
                    if (projectCircuit != null)
                        listBoxCircuits.Items.Add(projectCircuit);
                }
                foreach (FTCircuit circ in project._f43b1_(false))
                    if (!listBoxCircuits.Items.Contains(circ))
                        listBoxCircuits.Items.Add(circ);
            }
            listBoxCircuits.SelectedIndexChanged += (s, e) => buttonOK.Enabled = listBoxCircuits.SelectedItem != null;
            listBoxCircuits.DoubleClick += (s, e) => { if (listBoxCircuits.SelectedItem != null) { DialogResult = DialogResult.OK; Close(); } };
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK) Result = listBoxCircuits.SelectedItem as FTCircuit; };
        }
    }
}
