using System.Drawing;
using System.Windows.Forms;

namespace CompCtrls
{
    /// <summary>
    /// The cylinder's force profile control (the cylinder force profile page of the component properties): this version's
    /// TabForceType, with a canvas provider per stroke direction (extension _f4f0_, retraction _f4f1_; the tab control
    /// _f4f2_ selects one), the constant-force / force-profile choice (_f4eb_ / _f4ec_), the position and force editors
    /// (_f4ef_ / _f353_), the read-only cursor position and force (_f351_ / _f350_) and "retraction equals extension"
    /// (_f4f3_), which hides the retraction tab (_f4ea_).
    /// </summary>
    public class CylinderForceProfileControl : UserControl
    {
        public RadioButton _f4eb_, _f4ec_;
        public _c5a_ _f4ef_, _f353_;
        public TabControl _f4f2_;
        public CanvasProvider.CanvasProvider _f4f0_, _f4f1_;
        public TextBox _f351_, _f350_;
        public CheckBox _f4f3_;
        private readonly TabPage tabPageExtraction, tabPageRetraction;

        public CylinderForceProfileControl()
        {
            SuspendLayout();
            _f4eb_ = new RadioButton { Anchor = AnchorStyles.Bottom | AnchorStyles.Left, AutoSize = true, Location = new Point(3, 280), Name = "radioButtonConstantForce", TabIndex = 23, TabStop = true, Text = "~OptionApplyCylinderConstantForce", UseVisualStyleBackColor = true };
            _f4ec_ = new RadioButton { Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, AutoSize = true, Location = new Point(153, 280), Name = "radioButtonForceProfile", TabIndex = 22, TabStop = true, Text = "~OptionApplyCylinderForceProfile", UseVisualStyleBackColor = true };
            _f353_ = new _c5a_ { Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Label = "~PhysicalForce", Location = new Point(7, 328), Margin = new Padding(0), Name = "physicalForce", Size = new Size(423, 21), TabIndex = 20 };
            _f4ef_ = new _c5a_ { Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Label = "~PhysicalPosition", Location = new Point(7, 302), Margin = new Padding(0), Name = "physicalPosition", Size = new Size(423, 21), TabIndex = 19 };
            _f4f0_ = new CanvasProvider.CanvasProvider { Dock = DockStyle.Fill, Name = "forceProfileExtraction" };
            _f4f1_ = new CanvasProvider.CanvasProvider { Dock = DockStyle.Fill, Name = "forceProfileRetraction" };
            tabPageExtraction = new TabPage { BackColor = SystemColors.Control, Name = "tabPageExtraction", Padding = new Padding(3), TabIndex = 0, Text = "~TabCylinderExtraction" };
            tabPageExtraction.Controls.Add(_f4f0_);
            tabPageRetraction = new TabPage { BackColor = SystemColors.Control, Name = "tabPageRetraction", Padding = new Padding(3), TabIndex = 1, Text = "~TabCylinderRetraction" };
            tabPageRetraction.Controls.Add(_f4f1_);
            _f4f2_ = new TabControl { Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(3, 3), Name = "tabControl", Size = new Size(513, 272), TabIndex = 21 };
            _f4f2_.TabPages.Add(tabPageExtraction);
            _f4f2_.TabPages.Add(tabPageRetraction);
            _f351_ = new TextBox { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(433, 302), Name = "textBoxPosition", ReadOnly = true, Size = new Size(83, 20), TabIndex = 24 };
            _f350_ = new TextBox { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(433, 328), Name = "textBoxForce", ReadOnly = true, Size = new Size(83, 20), TabIndex = 25 };
            _f4f3_ = new CheckBox { Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, AutoSize = true, Location = new Point(310, 281), Name = "checkBoxForceEquals", TabIndex = 26, Text = "~OptionCylinderExtractionForceEqualsRetractionForce", UseVisualStyleBackColor = true };
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.AddRange(new Control[] { _f4ec_, _f4f3_, _f350_, _f351_, _f4eb_, _f4f2_, _f353_, _f4ef_ });
            Name = "TabForceType";
            Size = new Size(519, 351);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>The canvas provider of the selected tab (only the extension one once the retraction tab is hidden).</summary>
        public CanvasProvider.CanvasProvider _f4e9_()
        {
            return _f4f2_.SelectedTab == tabPageExtraction ? _f4f0_ : _f4f1_;
        }

        /// <summary>Shows or hides the retraction tab; the hidden page keeps its profile for when it comes back.</summary>
        public bool _f4ea_
        {
            set
            {
                if (value)
                {
                    if (!_f4f2_.TabPages.Contains(tabPageRetraction))
                    {
                        GalriVia.SharedResources.TranslateControls(tabPageRetraction);
                        _f4f2_.TabPages.Add(tabPageRetraction);
                    }
                }
                else if (_f4f2_.TabPages.Contains(tabPageRetraction))
                {
                    _f4f2_.TabPages.Remove(tabPageRetraction);
                }
            }
        }
    }
}
