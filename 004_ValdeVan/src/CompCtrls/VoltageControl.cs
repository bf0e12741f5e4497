using System.Drawing;
using System.Windows.Forms;

namespace CompCtrls
{
    /// <summary>
    /// The voltage profile control of the waveform generator (VoltageProfilePage): the profile's canvas (m_canvas), the
    /// editors of the selected point's time and voltage (unitValueEditCtrlS / unitValueEditCtrlF), "repeat the profile"
    /// (checkBoxRepeat) and the read-only cursor position (textBoxX / textBoxY). Laid out like the force profile control (CylinderForceProfileControl).
    /// </summary>
    public class VoltageControl : UserControl
    {
        public VoltageProfileCanvas m_canvas;
        public _c5a_ unitValueEditCtrlS, unitValueEditCtrlF;
        public CheckBox checkBoxRepeat;
        public TextBox textBoxX, textBoxY;

        public VoltageControl()
        {
            SuspendLayout();
            m_canvas = new VoltageProfileCanvas { Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(3, 3), Name = "m_canvas", Size = new Size(513, 272), TabIndex = 0 };
            checkBoxRepeat = new CheckBox { Anchor = AnchorStyles.Bottom | AnchorStyles.Left, AutoSize = true, Location = new Point(3, 281), Name = "checkBoxRepeat", TabIndex = 1, Text = "~checkBoxRepeat", UseVisualStyleBackColor = true };
            unitValueEditCtrlS = new _c5a_ { Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(7, 302), Margin = new Padding(0), Name = "unitValueEditCtrlS", Size = new Size(423, 21), TabIndex = 2 };
            unitValueEditCtrlF = new _c5a_ { Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(7, 328), Margin = new Padding(0), Name = "unitValueEditCtrlF", Size = new Size(423, 21), TabIndex = 3 };
            textBoxX = new TextBox { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(433, 302), Name = "textBoxX", ReadOnly = true, Size = new Size(83, 20), TabIndex = 4 };
            textBoxY = new TextBox { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(433, 328), Name = "textBoxY", ReadOnly = true, Size = new Size(83, 20), TabIndex = 5 };
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.AddRange(new Control[] { m_canvas, checkBoxRepeat, unitValueEditCtrlS, unitValueEditCtrlF, textBoxX, textBoxY });
            Name = "VoltageControl";
            Size = new Size(519, 351);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
