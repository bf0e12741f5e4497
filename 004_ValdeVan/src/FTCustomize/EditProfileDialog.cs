/*
 * A dialog for editing one custom profile. Each row in the settings grid carries a SettingType in
 * its Tag and has save and show-all check boxes plus a configure button. The button passes the
 * row's SettingType to the OpenSetting callback. SaveProfile copies the two check box columns back
 * into profile.Settings, and fills in the Windows user name when a reset for that user is
 * requested. The password group's check boxes enable or disable each other and the text boxes as
 * the user types and toggles.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FTCustomize
{
    public partial class EditProfileDialog : Form
    {
        /// <summary>
        /// Called with the SettingType taken from a row's Tag when that row's configure button is
        /// clicked; the bool it returns is ignored at that call.
        /// </summary>
        public delegate bool OpenSettingDelegate(GalriVia.XMLInOut.CustomProfile.SettingType open_setting);

        private string AppName;
        public GalriVia.XMLInOut.CustomProfile Profile;
        public OpenSettingDelegate OpenSetting;

        /// <summary>
        /// InitializeComponent has to run first, because the SharedResources calls walk the
        /// controls and grid columns it creates. The help button's CancelEventHandler is routed to
        /// buttonHelp_HelpButtonClicked.
        /// </summary>
        public EditProfileDialog(string appname, GalriVia.XMLInOut.CustomProfile profile, OpenSettingDelegate open_setting)
        {
            this.InitializeComponent();
            this.AppName = appname;
            this.Profile = profile;
            this.OpenSetting = open_setting;
            GalriVia.SharedResources.TranslateControls(this);
            GalriVia.SharedResources.TransProg(this.gridSettings.Columns);
            GalriVia.SharedResources.ReplaceHelpButton(this, this.ButtonHelp, new System.ComponentModel.CancelEventHandler(this.buttonHelp_HelpButtonClicked));
        }

        /// <summary>
        /// Shows Password if it is set, else PasswordHash, else an empty string. The check box is
        /// checked only when the shown text is non-empty, and the text box's Enabled state follows
        /// the check box.
        /// </summary>
        private void LoadPassword(GalriVia.XMLInOut.CustomProfile.Properties.PasswordInfo password, CheckBox checkBox, TextBox textBox)
        {
            textBox.Text = (password.Password ?? password.PasswordHash ?? "");
            checkBox.Checked = !string.IsNullOrEmpty(textBox.Text);
            textBox.Enabled = checkBox.Checked;
        }

        private void EditProfileDialog_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cells are added in grid column order: label, save, show-all, configure. SaveProfile and
        /// gridSettings_CellContentClick read them by those indexes and read the Tag as a
        /// SettingType. The label is "~" plus the text passed through TransProg, with trailing
        /// periods trimmed, so a result of "Options..." is shown as "Options".
        /// </summary>
        private static void AddRow(List<DataGridViewRow> rows, string text, GalriVia.XMLInOut.CustomProfile.SettingEntry setting)
        {
            DataGridViewTextBoxCell textcell = new DataGridViewTextBoxCell()
            {
                Value = GalriVia.SharedResources.TransProg("~" + text).TrimEnd(new[] { '.' })
            };
            DataGridViewCheckBoxCell savecell = new DataGridViewCheckBoxCell()
            {
                Value = setting.save
            };
            DataGridViewCheckBoxCell showallcell = new DataGridViewCheckBoxCell()
            {
                Value = setting.showAll
            };
            DataGridViewButtonCell buttoncell = new DataGridViewButtonCell()
            {
                Value = GalriVia.SharedResources.TransProg("~ButtonConfigure")
            };
            DataGridViewRow row = new DataGridViewRow()
            {
                Tag = setting.setting
            };
            row.Cells.AddRange(new DataGridViewCell[] { textcell, savecell, showallcell, buttoncell });
            rows.Add(row);
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            GalriVia.SharedResources.OpenHelp(this, "custom-profiles-create");
        }

        private void buttonHelp_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling stops the default help-button handling, so only the help page from
            // buttonHelp_Click opens.
            e.Cancel = true;
            this.buttonHelp_Click(sender, new EventArgs());
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// If ForWindowsUser is set and no user name is stored yet, the current user's name is
        /// filled in. Rows whose Tag is not a SettingType are skipped. The (bool) casts expect
        /// cells 1 and 2 to hold booleans, as AddRow creates them.
        /// </summary>
        private void SaveProfile(GalriVia.XMLInOut.CustomProfile profile)
        {
            if (profile.Reset.ForWindowsUser && string.IsNullOrEmpty(profile.Reset.WindowsUser))
            {
                profile.Reset.WindowsUser = GalriVia.Utilities.GetCurrentUserName();
            }
            foreach (DataGridViewRow row in this.gridSettings.Rows)
            {
                object tag = row.Tag;
                if (tag is GalriVia.XMLInOut.CustomProfile.SettingType)
                {
                    GalriVia.XMLInOut.CustomProfile.SettingType setting = (GalriVia.XMLInOut.CustomProfile.SettingType)tag;
                    profile.Settings[setting].save = ((bool)row.Cells[1].Value);
                    profile.Settings[setting].showAll = ((bool)row.Cells[2].Value);
                }
            }
        }

        /// <summary>
        /// Check boxes are toggled here by hand. Unchecking one of save or show-all forces the
        /// other on, so a row never ends with both false. For example, with save true and show-all
        /// false, clicking save sets save to false and show-all to true. RowIndex &gt;= 0 excludes
        /// header clicks. Any exception thrown inside is caught and discarded.
        /// </summary>
        private void gridSettings_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 1 && e.RowIndex >= 0)
                {
                    DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)this.gridSettings.Rows[e.RowIndex].Cells[1];
                    cell.Value = !(bool)cell.Value;
                    if (!(bool)cell.Value)
                    {
                        this.gridSettings.Rows[e.RowIndex].Cells[2].Value = true;
                    }
                }
                if (e.ColumnIndex == 2 && e.RowIndex >= 0)
                {
                    DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)this.gridSettings.Rows[e.RowIndex].Cells[2];
                    cell.Value = !(bool)cell.Value;
                    if (!(bool)cell.Value)
                    {
                        this.gridSettings.Rows[e.RowIndex].Cells[1].Value = true;
                    }
                }
                if (e.ColumnIndex == 3 && e.RowIndex >= 0)
                {
                    object tag = this.gridSettings.Rows[e.RowIndex].Tag;
                    if (tag is GalriVia.XMLInOut.CustomProfile.SettingType)
                    {
                        GalriVia.XMLInOut.CustomProfile.SettingType setting = (GalriVia.XMLInOut.CustomProfile.SettingType)tag;
                        this.OpenSetting?.Invoke(setting);
                    }
                }
            }
            catch
            {
            }
        }

        private void checkBoxEditPassword_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxEditPassword.Enabled = this.checkBoxEditPassword.Checked;
            // The three dependent options are enabled only while edit is checked and its text is
            // not blank or whitespace.
            this.checkBoxResetForWindowsUser.Enabled = this.checkBoxLoadPassword.Enabled = this.checkBoxUnloadPassword.Enabled = (this.checkBoxEditPassword.Checked && !string.IsNullOrWhiteSpace(this.textBoxEditPassword.Text));
            if (!this.checkBoxEditPassword.Checked)
            {
                // Clearing checkBoxLoadPassword raises its CheckedChanged, which disables
                // textBoxLoadPassword.
                this.checkBoxLoadPassword.Checked = this.checkBoxShowUnloadPassword.Checked = false;
            }
        }

        private void checkBoxLoadPassword_CheckedChanged(object sender, EventArgs e)
        {
            // The text box is enabled only if its check box is both checked and enabled.
            this.textBoxLoadPassword.Enabled = (this.checkBoxLoadPassword.Checked && this.checkBoxLoadPassword.Enabled);
        }

        private void checkBoxUnloadPassword_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxUnloadPassword.Enabled = (this.checkBoxUnloadPassword.Checked && this.checkBoxUnloadPassword.Enabled);
        }

        private void checkBoxShowEditPassword_CheckedChanged(object sender, EventArgs e)
        {
            // A checked show toggle turns off the password mask so the text can be read.
            this.textBoxEditPassword.UseSystemPasswordChar = !this.checkBoxShowEditPassword.Checked;
        }

        private void checkBoxShowLoadPassword_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxLoadPassword.UseSystemPasswordChar = !this.checkBoxShowLoadPassword.Checked;
        }

        private void checkBoxShowUnloadPassword_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxUnloadPassword.UseSystemPasswordChar = !this.checkBoxShowUnloadPassword.Checked;
        }

        private void textBoxEditPassword_TextChanged(object sender, EventArgs e)
        {
            // The same rule as in checkBoxEditPassword_CheckedChanged is re-checked on every text
            // change. With edit checked, deleting all the text disables the dependent options and
            // unchecks the load and show-unload boxes.
            this.checkBoxResetForWindowsUser.Enabled = this.checkBoxLoadPassword.Enabled = this.checkBoxUnloadPassword.Enabled = (this.checkBoxEditPassword.Checked && !string.IsNullOrWhiteSpace(this.textBoxEditPassword.Text));
            if (!this.checkBoxEditPassword.Checked || string.IsNullOrWhiteSpace(this.textBoxEditPassword.Text))
            {
                this.checkBoxLoadPassword.Checked = this.checkBoxShowUnloadPassword.Checked = false;
            }
        }
    }
}
