/*
 * Shows a dialog where the user picks technology domains, given a map from domain key to a license
 * value. The constructor stores the map and translates the controls. On Load, UpdateDomainState
 * turns each domain's value into an enabled state and a status label, then checkbox_CheckedChanged
 * sets the OK button's state and ties "auto" to "et". After the dialog closes, the caller reads
 * the OK* properties, plus OpenLicenseDiagnosis or UseOnlineLicenses, since both of those buttons
 * also close with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalriVia;
using _c23_ = CompCtrls.DemoRestrictionsForm;

namespace FluidTools
{
    public partial class DialogSelectTechnology : Form
    {
        /// <summary>
        /// A positive value is a license count, -2 a local license, 0 no license left, -3 no
        /// license stick found, and -1 "not installed".
        /// </summary>
        private Dictionary<string, long> available_domains;

        /// <summary>
        /// True only when the box is checked and the value is -2 or above zero; a missing key gives
        /// false instead of throwing, and a checked box with value 0 also gives false.
        /// </summary>
        public bool OKPneu { get { return checkbox_pneu.Checked && available_domains.ContainsKey("pneu") && (available_domains["pneu"] == -2 || available_domains["pneu"] > 0); } set { checkbox_pneu.Checked = value; } }
        public bool OKHyd { get { return checkbox_hyd.Checked && available_domains.ContainsKey("hyd") && (available_domains["hyd"] == -2 || available_domains["hyd"] > 0); } set { checkbox_hyd.Checked = value; } }
        public bool OKET { get { return checkbox_et.Checked && available_domains.ContainsKey("et") && (available_domains["et"] == -2 || available_domains["et"] > 0); } set { checkbox_et.Checked = value; } }
        public bool OKAuto { get { return checkbox_auto.Checked && available_domains.ContainsKey("auto") && (available_domains["auto"] == -2 || available_domains["auto"] > 0); } set { checkbox_auto.Checked = value; } }

        private bool openLicenseDiagnosis;
        private bool useOnlineLicenses;

        public bool OpenLicenseDiagnosis { get { return openLicenseDiagnosis; } }
        public bool UseOnlineLicenses { get { return useOnlineLicenses; } }

        /// <summary>
        /// Read only in the Load handler, so it must be set before the dialog is shown.
        /// </summary>
        public bool ShowOnlineLicensesButton;

        public DialogSelectTechnology(Dictionary<string, long> ad)
        {
            InitializeComponent();
            available_domains = ad;

            SharedResources.TranslateControls(this);
            SharedResources.ReplaceHelpButton(this, buttonHelp, new System.ComponentModel.CancelEventHandler(HelpButton_Clicked));
            Text = "FluidSIM - " + Text;

            if (SharedResources._f341f_)
            {
                buttonLicenseDiagnosis.Visible = false;
            }
            link_demo.Visible = false;
            // The demo link is hidden, so the diagnosis button takes its place.
            buttonLicenseDiagnosis.Left = link_demo.Left;
        }

        private void UpdateDomainState(string domain, CheckBox checkbox, Label lb)
        {
            // Any exception is swallowed, and the checkbox and label keep their designer state; a
            // key missing from the map is skipped the same way.
            try
            {
                if (available_domains.ContainsKey(domain))
                {
                    // Only -1, -3 and 0 disable the box; for example, a value of 5 leaves it
                    // enabled and the label reads the licenses text with "#" replaced by 5.
                    checkbox.Enabled = lb.Enabled = available_domains[domain] != -1 && available_domains[domain] != -3 && available_domains[domain] != 0;

                    string rs = SharedResources.TransProg("~TechnologyNotInstalled");
                    if (available_domains[domain] > 0)
                    {
                        rs = SharedResources.TransProg("~AvailableSoftwareLicenses").Replace("#", available_domains[domain].ToString());
                    }
                    else if (available_domains[domain] == 0)
                    {
                        rs = SharedResources.TransProg("~NoSoftwareLicenseAvailable");
                    }
                    else if (available_domains[domain] == -2)
                    {
                        rs = SharedResources.TransProg("~LocalSoftwareLicense");
                    }
                    else if (available_domains[domain] == -3)
                    {
                        rs = SharedResources.TransProg("~NoLicenseStickFound");
                    }
                    lb.Text = "(" + rs + ")";
                }
            }
            catch
            {
            }
        }

        private void DialogSelectTechnology_Load(object sender, EventArgs e)
        {
            UpdateDomainState("pneu", checkbox_pneu, labelP);
            UpdateDomainState("hyd", checkbox_hyd, labelH);
            UpdateDomainState("et", checkbox_et, labelE);
            // When this check fails, the auto box is hidden and unchecked, so OKAuto returns
            // false.
            if (SharedResources._f3369_(SharedResources._f3363_.Automotive))
            {
                UpdateDomainState("auto", checkbox_auto, labelA);
            }
            else
            {
                checkbox_auto.Visible = checkbox_auto.Checked = labelA.Visible = false;
            }

            // Auto depends on et, so it cannot be enabled when et is not.
            if (!checkbox_et.Enabled)
            {
                checkbox_auto.Enabled = false;
            }
            // Run once so the OK button reflects the enable flags just set and any checks made
            // through the OK* setters before Load.
            checkbox_CheckedChanged(sender, e);

            if (!ShowOnlineLicensesButton)
            {
                buttonUseOnlineLicenses.Visible = false;
            }
        }

        private void checkbox_CheckedChanged(object sender, EventArgs e)
        {
            // A checked box that is disabled does not count, so OK stays off until at least one
            // usable domain is checked.
            ButtonOK.Enabled = (checkbox_pneu.Checked && checkbox_pneu.Enabled) || (checkbox_hyd.Checked && checkbox_hyd.Enabled) ||
                (checkbox_et.Checked && checkbox_et.Enabled) || (checkbox_auto.Checked && checkbox_auto.Enabled);

            // Setting Checked here raises this handler again with the other checkbox as sender,
            // and that second call recomputes the OK state.
            if (sender == checkbox_auto && checkbox_auto.Checked)
            {
                checkbox_et.Checked = true;
            }
            if (sender == checkbox_et && !checkbox_et.Checked)
            {
                checkbox_auto.Checked = false;
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            SharedResources.OpenHelp(this, "dialog-select-technology");
        }
        private void HelpButton_Clicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Marks the event handled, then opens the same help topic as the Help button.
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        private void link_demo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var dialog = new _c23_();
            dialog.ShowDialog(this);
        }

        private void buttonLicenseDiagnosis_Click(object sender, EventArgs e)
        {
            // The dialog closes with OK, so callers must check this flag before treating the
            // result as a technology choice.
            openLicenseDiagnosis = true;
            DialogResult = DialogResult.OK;
            Close();
        }
        private void useOnlineLicensesButton_Click(object sender, EventArgs e)
        {
            useOnlineLicenses = true;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
