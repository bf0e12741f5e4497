using System;
using System.Drawing;
using System.Windows.Forms;

namespace FTFontDialog
{
    /// <summary>
    /// Font dialog of the program: Font in, ShowDialog, Font out, like the common font dialog, but
    /// shown with the program's own font picker (FTFontDialog).
    /// </summary>
    public class FontDialog : System.Windows.Forms.FontDialog
    {
        protected override bool RunDialog(IntPtr hWndOwner)
        {
            using (var form = new Form())
            {
                var picker = new FTFontDialog { SelectedFont = Font, Dock = DockStyle.Fill };
                if (MinSize > 0) picker.MinFontSize = MinSize;
                if (MaxSize > 0) picker.MaxFontSize = MaxSize;
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(3) };
                var buttonCancel = new Button { Text = GalriVia.SharedResources.TransProg("~ButtonCancel"), DialogResult = DialogResult.Cancel };
                var buttonOK = new Button { Text = GalriVia.SharedResources.TransProg("~ButtonOK"), DialogResult = DialogResult.OK };
                buttons.Controls.Add(buttonCancel);
                buttons.Controls.Add(buttonOK);
                form.Text = GalriVia.SharedResources.TransProg("~TitleFont");
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
                form.ClientSize = new Size(Math.Max(picker.Width, 300), picker.Height + buttons.Height);
                form.Controls.Add(picker);
                form.Controls.Add(buttons);
                form.AcceptButton = buttonOK;
                form.CancelButton = buttonCancel;
                if (form.ShowDialog(Control.FromHandle(hWndOwner)) != DialogResult.OK || picker.SelectedFont == null)
                    return false;
                Font = picker.SelectedFont;
                return true;
            }
        }
    }
}
