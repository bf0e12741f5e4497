/*
 * Shows a fixed-size dialog with four answers about a CodeMeter update, each button carrying a
 * distinct DialogResult: Yes, Retry for remind later, No for never remind, and Cancel. The
 * constructor fills the caption, message and every button text from its arguments. On Load the
 * picture box gets the Windows stock warning icon through SHGetStockIconInfo, falling back to
 * SystemIcons.Exclamation, and the bitmap made there is disposed on FormClosed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VellaZo
{
    /// <summary>
    /// Dialog asking the user whether to update CodeMeter
    /// </summary>
    public class AskForTeldevelUpdate : Form
    {
        private System.ComponentModel.IContainer components;
        private Label MessageText;
        private Button buttonYes;
        private Button buttonRemindLater;
        private Button buttonNeverRemind;
        private Button buttonCancel;
        private PictureBox pictureBox1;

        /// <summary>
        /// button1, button2 and button3 label the Yes, remind-later and never-remind buttons in
        /// that order, replacing the keys set by InitializeComponent.
        /// </summary>
        public AskForTeldevelUpdate(string message, string caption, string button1, string button2, string button3, string buttonCancelText)
        {
            this.InitializeComponent();
            this.Text = caption;
            this.MessageText.Text = message;
            this.buttonYes.Text = button1;
            this.buttonRemindLater.Text = button2;
            this.buttonNeverRemind.Text = button3;
            this.buttonCancel.Text = buttonCancelText;
        }

        public static class Win32Wrapper
        {
            /// <summary>
            /// Flag values for uFlags; only SHGSI_ICON is used here, which asks for an icon handle
            /// in hIcon, and since LARGEICON is zero the large size is returned unless
            /// SHGSI_SMALLICON is added.
            /// </summary>
            [Flags]
            public enum SHGSI : uint
            {
                SHGSI_ICONLOCATION = 0,
                SHGSI_ICON = 0x000000100,
                SHGSI_SYSICONINDEX = 0x000004000,
                SHGSI_LINKOVERLAY = 0x000008000,
                SHGSI_SELECTED = 0x000010000,
                SHGSI_LARGEICON = 0x000000000,
                SHGSI_SMALLICON = 0x000000001,
                SHGSI_SHELLICONSIZE = 0x000000004
            };

            /// <summary>
            /// Stock icon ids that GetSystemIcon can request; NONE means the given icon has no
            /// mapping.
            /// </summary>
            public enum SYS_ICON_ID : uint
            {
                NONE = 0,
                QUESTION = 23,
                SHIELD = 77,
                WARNING = 78,
                INFO = 79,
                ERROR = 80
            };

            /// <summary>
            /// Returns an HRESULT instead of throwing; GetSystemIcon checks it with
            /// Marshal.ThrowExceptionForHR.
            /// </summary>
            [DllImport("Shell32.dll", SetLastError = false)]
            public static extern int SHGetStockIconInfo(
                SYS_ICON_ID siid,
                SHGSI uFlags,
                ref SHSTOCKICONINFO psii);

            /// <summary>
            /// Sequential Unicode layout so the struct marshals like the native one; cbSize must
            /// hold its marshalled size before the call.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            public struct SHSTOCKICONINFO
            {
                public uint cbSize;
                public IntPtr hIcon;
                public int iSysIconIndex;
                public int iIcon;

                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
                public string szPath;
            }

            /// <summary>
            /// Maps a system icon to a stock icon id with == on the Icon objects, which is
            /// reference equality, so only the exact SystemIcons instances match; e.g.
            /// SystemIcons.Hand maps to ERROR. Unmapped icons and any failure return sys_icon
            /// unchanged.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "any exception is ok for this painting method")]
            public static Icon GetSystemIcon(Icon sys_icon)
            {
                try
                {
                    SYS_ICON_ID icon = SYS_ICON_ID.NONE;
                    if (sys_icon == SystemIcons.Exclamation)
                    {
                        icon = SYS_ICON_ID.WARNING;
                    }

                    if (sys_icon == SystemIcons.Warning)
                    {
                        icon = SYS_ICON_ID.WARNING;
                    }

                    if (sys_icon == SystemIcons.Information)
                    {
                        icon = SYS_ICON_ID.INFO;
                    }

                    if (sys_icon == SystemIcons.Asterisk)
                    {
                        icon = SYS_ICON_ID.INFO;
                    }

                    if (sys_icon == SystemIcons.Error)
                    {
                        icon = SYS_ICON_ID.ERROR;
                    }

                    if (sys_icon == SystemIcons.Hand)
                    {
                        icon = SYS_ICON_ID.ERROR;
                    }

                    if (sys_icon == SystemIcons.Question)
                    {
                        icon = SYS_ICON_ID.QUESTION;
                    }

                    if (sys_icon == SystemIcons.Shield)
                    {
                        icon = SYS_ICON_ID.SHIELD;
                    }

                    if (icon != SYS_ICON_ID.NONE)
                    {
                        SHSTOCKICONINFO info = new SHSTOCKICONINFO();
                        info.cbSize = (uint)Marshal.SizeOf(typeof(SHSTOCKICONINFO));
                        // A failing HRESULT throws here and lands in the catch, which falls back
                        // to the icon passed in.
                        Marshal.ThrowExceptionForHR(Win32Wrapper.SHGetStockIconInfo(icon, Win32Wrapper.SHGSI.SHGSI_ICON, ref info));
                        return Icon.FromHandle(info.hIcon);
                    }
                }
                catch
                {
                    // ignore, use Standard system icon
                }

                return sys_icon;
            }
        }

        /// <summary>
        /// Runs before the form is first shown; ToBitmap makes a new Bitmap that the picture box
        /// holds until FormClosed disposes it, and any failure leaves the picture box empty.
        /// </summary>
        private void AskForTeldevelUpdate_Load(object sender, EventArgs e)
        {
            try
            {
                // draw icon
                this.pictureBox1.Image = Win32Wrapper.GetSystemIcon(SystemIcons.Exclamation).ToBitmap();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposes the bitmap made in Load and clears the reference so the picture box cannot
        /// paint a disposed image; if Load failed, Image is null and the exception is swallowed.
        /// </summary>
        private void AskForTeldevelUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                this.pictureBox1.Image.Dispose();
            }
            catch
            {
            }

            this.pictureBox1.Image = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton is Yes and CancelButton is Cancel, so Enter and Esc give those results; the
        /// fixed dialog border and disabled maximize and minimize boxes keep the size fixed.
        /// </summary>
        private void InitializeComponent()
        {
            this.MessageText = new Label();
            this.buttonYes = new Button();
            this.buttonRemindLater = new Button();
            this.buttonNeverRemind = new Button();
            this.buttonCancel = new Button();
            this.pictureBox1 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();

            // MessageText
            this.MessageText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.MessageText.Location = new Point(50, 9);
            this.MessageText.Name = "MessageText";
            this.MessageText.Size = new Size(417, 101);
            this.MessageText.TabIndex = 0;
            this.MessageText.Text = "MessageText";
            this.MessageText.TextAlign = ContentAlignment.MiddleLeft;

            // buttonYes
            this.buttonYes.DialogResult = DialogResult.Yes;
            this.buttonYes.Location = new Point(34, 128);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new Size(403, 23);
            this.buttonYes.TabIndex = 1;
            this.buttonYes.Text = "~ButtonYesOpenDownloadPage";
            this.buttonYes.UseVisualStyleBackColor = true;

            // buttonRemindLater
            this.buttonRemindLater.DialogResult = DialogResult.Retry;
            this.buttonRemindLater.Location = new Point(34, 157);
            this.buttonRemindLater.Name = "buttonRemindLater";
            this.buttonRemindLater.Size = new Size(403, 23);
            this.buttonRemindLater.TabIndex = 2;
            this.buttonRemindLater.Text = "~ButtonRemindMeLater";
            this.buttonRemindLater.UseVisualStyleBackColor = true;

            // buttonNeverRemind
            this.buttonNeverRemind.DialogResult = DialogResult.No;
            this.buttonNeverRemind.Location = new Point(34, 186);
            this.buttonNeverRemind.Name = "buttonNeverRemind";
            this.buttonNeverRemind.Size = new Size(403, 23);
            this.buttonNeverRemind.TabIndex = 3;
            this.buttonNeverRemind.Text = "~ButtonNeverRemindAboutCodeMeterUpdates";
            this.buttonNeverRemind.UseVisualStyleBackColor = true;

            // buttonCancel
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(375, 236);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(92, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;

            // pictureBox1
            this.pictureBox1.Location = new Point(12, 28);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(32, 32);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 21;
            this.pictureBox1.TabStop = false;

            // AskForTeldevelUpdate
            this.AcceptButton = this.buttonYes;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(479, 271);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonNeverRemind);
            this.Controls.Add(this.buttonRemindLater);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.MessageText);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AskForTeldevelUpdate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "AskForTeldevelUpdate";
            this.FormClosed += new FormClosedEventHandler(this.AskForTeldevelUpdate_FormClosed);
            this.Load += new EventHandler(this.AskForTeldevelUpdate_Load);
            ((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
