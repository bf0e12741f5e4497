using System.Drawing;
using System.Windows.Forms;

namespace CompCtrls
{
    /// <summary>
    /// The cylinder's force profile control (the cylinder force profile page of the component properties): this version's
    /// TabForceType, with a canvas provider per stroke direction (extension forceProfileExtraction, retraction forceProfileRetraction; the tab control
    /// tabControl selects one), the constant-force / force-profile choice (radioButtonConstantForce / radioButtonForceProfile), the position and force editors
    /// (physicalPosition / physicalForce), the read-only cursor position and force (textBoxPosition / textBoxForce) and "retraction equals extension"
    /// (checkBoxForceEquals), which hides the retraction tab (RetractionTabVisible).
    /// </summary>
    public class CylinderForceProfileControl : UserControl
    {
        public RadioButton radioButtonConstantForce, radioButtonForceProfile;
        public _c5a_ physicalPosition, physicalForce;
        public TabControl tabControl;
        public CanvasProvider.CanvasProvider forceProfileExtraction, forceProfileRetraction;
        public TextBox textBoxPosition, textBoxForce;
        public CheckBox checkBoxForceEquals;
        private readonly TabPage tabPageExtraction, tabPageRetraction;

        public CylinderForceProfileControl()
        {
            SuspendLayout();
            radioButtonConstantForce = new RadioButton { Anchor = AnchorStyles.Bottom | AnchorStyles.Left, AutoSize = true, Location = new Point(3, 280), Name = "radioButtonConstantForce", TabIndex = 23, TabStop = true, Text = "~OptionApplyCylinderConstantForce", UseVisualStyleBackColor = true };
            radioButtonForceProfile = new RadioButton { Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, AutoSize = true, Location = new Point(153, 280), Name = "radioButtonForceProfile", TabIndex = 22, TabStop = true, Text = "~OptionApplyCylinderForceProfile", UseVisualStyleBackColor = true };
            physicalForce = new _c5a_ { Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Label = "~PhysicalForce", Location = new Point(7, 328), Margin = new Padding(0), Name = "physicalForce", Size = new Size(423, 21), TabIndex = 20 };
            physicalPosition = new _c5a_ { Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Label = "~PhysicalPosition", Location = new Point(7, 302), Margin = new Padding(0), Name = "physicalPosition", Size = new Size(423, 21), TabIndex = 19 };
            forceProfileExtraction = new CanvasProvider.CanvasProvider { Dock = DockStyle.Fill, Name = "forceProfileExtraction" };
            forceProfileRetraction = new CanvasProvider.CanvasProvider { Dock = DockStyle.Fill, Name = "forceProfileRetraction" };
            tabPageExtraction = new TabPage { BackColor = SystemColors.Control, Name = "tabPageExtraction", Padding = new Padding(3), TabIndex = 0, Text = "~TabCylinderExtraction" };
            tabPageExtraction.Controls.Add(forceProfileExtraction);
            tabPageRetraction = new TabPage { BackColor = SystemColors.Control, Name = "tabPageRetraction", Padding = new Padding(3), TabIndex = 1, Text = "~TabCylinderRetraction" };
            tabPageRetraction.Controls.Add(forceProfileRetraction);
            tabControl = new TabControl { Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(3, 3), Name = "tabControl", Size = new Size(513, 272), TabIndex = 21 };
            tabControl.TabPages.Add(tabPageExtraction);
            tabControl.TabPages.Add(tabPageRetraction);
            textBoxPosition = new TextBox { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(433, 302), Name = "textBoxPosition", ReadOnly = true, Size = new Size(83, 20), TabIndex = 24 };
            textBoxForce = new TextBox { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(433, 328), Name = "textBoxForce", ReadOnly = true, Size = new Size(83, 20), TabIndex = 25 };
            checkBoxForceEquals = new CheckBox { Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, AutoSize = true, Location = new Point(310, 281), Name = "checkBoxForceEquals", TabIndex = 26, Text = "~OptionCylinderExtractionForceEqualsRetractionForce", UseVisualStyleBackColor = true };
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.AddRange(new Control[] { radioButtonForceProfile, checkBoxForceEquals, textBoxForce, textBoxPosition, radioButtonConstantForce, tabControl, physicalForce, physicalPosition });
            Name = "TabForceType";
            Size = new Size(519, 351);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>The canvas provider of the selected tab (only the extension one once the retraction tab is hidden).</summary>
        public CanvasProvider.CanvasProvider GetSelectedCanvasProvider()
        {
            return tabControl.SelectedTab == tabPageExtraction ? forceProfileExtraction : forceProfileRetraction;
        }

        /// <summary>Shows or hides the retraction tab; the hidden page keeps its profile for when it comes back.</summary>
        public bool RetractionTabVisible
        {
            set
            {
                if (value)
                {
                    if (!tabControl.TabPages.Contains(tabPageRetraction))
                    {
                        GalriVia.SharedResources.TranslateControls(tabPageRetraction);
                        tabControl.TabPages.Add(tabPageRetraction);
                    }
                }
                else if (tabControl.TabPages.Contains(tabPageRetraction))
                {
                    tabControl.TabPages.Remove(tabPageRetraction);
                }
            }
        }
    }
}
