/*
 * Shows a TemplateInfo in two headerless, two-column list views placed side by side: general
 * properties on the left and date properties on the right. Each list has one translated group, and
 * every key and value passes through SharedResources.TransProg before it is shown. A footnote row
 * with a warning picture and a label can be shown under the lists. Toggling it re-runs the resize
 * layout so the lists give up room for the row.
 */
namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    using ValdeVan.FluidTools.Config.Base.Templates;
    using ValdeVan.FluidTools.Config.Controls.Properties;

    using GalriVia;

    public class TemplateInfoControl : UserControl
    {
        private TemplateInfo _templateInfo;
        private const int _padding = 10;
        private IContainer components;
        private ListView _listViewCI;
        private ColumnHeader _platformHeader;
        private ColumnHeader _fTCHeader;
        private ListView _listViewDates;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Panel panel2;
        private Label _labelFootNote;
        private PictureBox pictureBoxFootNote;

        /// <summary>
        /// Write-only. Each assignment clears and refills both lists at once; null leaves them
        /// empty.
        /// </summary>
        public TemplateInfo TemplateInfo
        {
            set
            {
                _templateInfo = value;
                UpdateTemplateInfo();
            }
        }

        public string FootNote
        {
            get { return _labelFootNote.Text; }
            // Clearing the text also hides the warning row, but setting non-empty text does not
            // show it; ProtectionWarning must be set on its own.
            set
            {
                _labelFootNote.Text = value;
                if (string.IsNullOrEmpty(value)) {
                    ProtectionWarning = false;
                }
            }
        }

        public Image FootNoteImage { get; set; }

        // The names the template tree control's designer sets these under.
        public string FootNoteText { get { return FootNote; } set { FootNote = value; } }
        public Image FootNoteIcon { get { return FootNoteImage; } set { FootNoteImage = value; } }
        public bool ShowProtectionWarning { get { return ProtectionWarning; } set { ProtectionWarning = value; } }

        /// <summary>
        /// The picture box's visibility is the stored state, and the label follows it. The resize
        /// handler is called directly with null arguments so the layout is recomputed for the
        /// current size.
        /// </summary>
        public bool ProtectionWarning {
            get { return pictureBoxFootNote.Visible; }
            set {
                pictureBoxFootNote.Visible = value;
                _labelFootNote.Visible = value;

                TemplateInfoControl_Resize(null, null);
            }
        }

        public TemplateInfoControl()
        {
            InitializeComponent();

            // Each list gets exactly one group, and UpdateTemplateInfo depends on that by always
            // using Groups[0].
            SharedResources.TranslateControls(this);
            this._listViewCI.Groups.Add(new ListViewGroup(SharedResources.TransProg("~LabelProperties")));
            this._listViewDates.Groups.Add(new ListViewGroup(SharedResources.TransProg("~LabelDateProperties")));
        }

        private void TemplateInfoControl_Resize(object sender, EventArgs e)
        {
            this.SuspendLayout();

            // When the footnote is visible, its icon height and vertical margins are taken off.
            // Example: 120 - 16 - (3 + 3) = 98.
            int listViewHeight = (!this.pictureBoxFootNote.Visible) ?
                this.Height :
                this.Height - this.pictureBoxFootNote.Height - this.pictureBoxFootNote.Margin.Vertical;
 
            // The width minus padding is cut into tenths with integer division, and each list
            // takes five. Example: width 490 gives 480 / 10 = 48, so each list is 240 wide and the
            // dates list starts at 250. Each column then gets half its list's width, 120 here.
            int listWidth = (this.Width - _padding) / _padding;
            this._listViewCI.Width = listWidth * 5;
            this._listViewCI.Height = listViewHeight;
            this._listViewDates.Width = listWidth * 5;
            this._listViewDates.Height = listViewHeight;
            this._listViewDates.Location = new Point(this._listViewCI.Right + _padding, 0);

            foreach (ColumnHeader col in this._listViewCI.Columns) {
                col.Width = this._listViewCI.Width / 2;
            }

            foreach (ColumnHeader col in this._listViewDates.Columns) {
                col.Width = this._listViewDates.Width / 2;
            }

            // The icon sits below the left list, offset by its margins, and the label sits to its
            // right with both controls' margins added.
            this.pictureBoxFootNote.Location = new Point(
                this.pictureBoxFootNote.Margin.Left, 
                this._listViewCI.Bottom + this.pictureBoxFootNote.Margin.Top);

            this._labelFootNote.Location = new Point(
                this.pictureBoxFootNote.Right + this.pictureBoxFootNote.Margin.Right + this._labelFootNote.Margin.Left,
                this.pictureBoxFootNote.Top + this._labelFootNote.Margin.Top);

            this.ResumeLayout();
        }

        private void UpdateTemplateInfo()
        {
            // EndUpdate is called after the try block, so repainting resumes even when filling
            // throws and the exception is swallowed.
            this._listViewCI.BeginUpdate();
            this._listViewDates.BeginUpdate();
            try {
                this._listViewCI.Items.Clear();
                this._listViewDates.Items.Clear();

                ListViewGroup groupCI = this._listViewCI.Groups[0];
                ListViewGroup groupDate = this._listViewDates.Groups[0];

                if (_templateInfo != null) {
                    foreach (var item in _templateInfo.GetDictionaryFor(TemplateInfo.Category.General)) {
                        string key = SharedResources.TransProg(item.Key, true);
                        string val = SharedResources.TransProg(item.Value, true);

                        ListViewItem li = new ListViewItem(key, groupCI);
                        // Items.Add returns the added item, so the translated value becomes its
                        // second column.
                        this._listViewCI.Items.Add(li).SubItems.Add(val);
                    }


                    foreach (var item in _templateInfo.GetDictionaryFor(TemplateInfo.Category.Date)) {
                        string key = SharedResources.TransProg(item.Key, true);
                        string val = SharedResources.TransProg(item.Value, true);

                        ListViewItem li = new ListViewItem(key, groupDate);
                        this._listViewDates.Items.Add(li).SubItems.Add(val);
                    }
                }
            }
            catch (Exception) { }

            this._listViewCI.EndUpdate();
            this._listViewDates.EndUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer widths (two 240-wide lists at x 0 and x 250, in a 490-wide control) match
        /// what the resize handler computes for that width.
        /// </summary>
        private void InitializeComponent()
        {
            this._listViewCI = new System.Windows.Forms.ListView();
            this._platformHeader = new System.Windows.Forms.ColumnHeader();
            this._fTCHeader = new System.Windows.Forms.ColumnHeader();
            this._listViewDates = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this._labelFootNote = new System.Windows.Forms.Label();
            this.pictureBoxFootNote = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // _listViewCI
            // 
            this._listViewCI.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._listViewCI.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._platformHeader,
            this._fTCHeader});
            this._listViewCI.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._listViewCI.Location = new System.Drawing.Point(0, 0);
            this._listViewCI.MultiSelect = false;
            this._listViewCI.Name = "_listViewCI";
            this._listViewCI.Size = new System.Drawing.Size(240, 95);
            this._listViewCI.TabIndex = 1;
            this._listViewCI.UseCompatibleStateImageBehavior = false;
            this._listViewCI.View = System.Windows.Forms.View.Details;
            // 
            // _platformHeader
            // 
            this._platformHeader.Width = 120;
            // 
            // _fTCHeader
            // 
            this._fTCHeader.Width = 120;
            // 
            // _listViewDates
            // 
            this._listViewDates.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._listViewDates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this._listViewDates.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._listViewDates.Location = new System.Drawing.Point(250, 0);
            this._listViewDates.MultiSelect = false;
            this._listViewDates.Name = "_listViewDates";
            this._listViewDates.Size = new System.Drawing.Size(240, 95);
            this._listViewDates.TabIndex = 2;
            this._listViewDates.UseCompatibleStateImageBehavior = false;
            this._listViewDates.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 120;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 120;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 16);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(490, 120);
            this.panel2.TabIndex = 3;
            // 
            // _labelFootNote
            // 
            this._labelFootNote.AutoSize = true;
            this._labelFootNote.Location = new System.Drawing.Point(30, 103);
            this._labelFootNote.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this._labelFootNote.Name = "_labelFootNote";
            this._labelFootNote.Size = new System.Drawing.Size(313, 13);
            this._labelFootNote.TabIndex = 3;
            this._labelFootNote.Text = "~MessageThisFileCannotBeModifiedWithTheDrawingframeEditor";
            this._labelFootNote.Visible = false;
            // 
            // pictureBoxFootNote
            // 
            this.pictureBoxFootNote.Image = global::ValdeVan.FluidTools.Config.Controls.Properties.Resources.Sheet_Warning;
            this.pictureBoxFootNote.Location = new System.Drawing.Point(8, 101);
            this.pictureBoxFootNote.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.pictureBoxFootNote.Name = "pictureBoxFootNote";
            this.pictureBoxFootNote.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxFootNote.TabIndex = 4;
            this.pictureBoxFootNote.TabStop = false;
            this.pictureBoxFootNote.Visible = false;
            // 
            // TemplateInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxFootNote);
            this.Controls.Add(this._labelFootNote);
            this.Controls.Add(this._listViewDates);
            this.Controls.Add(this._listViewCI);
            this.MinimumSize = new System.Drawing.Size(30, 30);
            this.Name = "TemplateInfoControl";
            this.Size = new System.Drawing.Size(490, 120);
            this.Resize += new System.EventHandler(this.TemplateInfoControl_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
