/*
 * Edits the name and comment of a FlexListDefinition through two text boxes. Setting
 * ListDefinition shows its translated values through UpdateView. Each change in either box runs
 * UpdateData, which writes the box text back, and then runs UpdateView again. While UpdateView
 * fills the boxes it sets _isUpdatingView, so the TextChanged events that filling raises write
 * nothing back. UpdateView does nothing while the control is disposed or hidden, and OnLoad calls
 * it again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    public class NameAndCategoryControl : UserControl
    {
        #region Designer fields

        private System.ComponentModel.IContainer components;
        private Panel panelMain;
        private Label label1;
        private Label labelComment;
        private TextBox textBoxName;
        private TextBox textBoxComment;

        #endregion Designer fields

        #region Constructor

        public NameAndCategoryControl()
        {
            InitializeComponent();
            SharedResources.TranslateControls(this);

            textBoxName.TextChanged += new EventHandler(TextBox_TextChanged);
            textBoxComment.TextChanged += new EventHandler(TextBox_TextChanged);
        }

        #endregion Constructor

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Goes through the property, so UpdateView also runs and clears both boxes for the
                // null definition. _isUpdatingView keeps the TextChanged events from that clearing
                // out of UpdateData.
                ListDefinition = null;
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Properties

        private FlexListDefinition _listDefinition;

        // Set while the view is updated, so that no data update takes place.
        private bool _isUpdatingView;

        public FlexListDefinition ListDefinition
        {
            get { return _listDefinition; }
            set
            {
                _listDefinition = value;
                UpdateView();
            }
        }

        #endregion Properties

        #region Event handlers

        public void UpdateView()
        {
            // A disposed or hidden control is left unchanged. OnLoad calls this method again, so a
            // definition set before loading is still shown.
            if (IsDisposed || !Visible)
            {
                return;
            }

            try
            {
                // Avoid data update during update of view
                _isUpdatingView = true;

                if (ListDefinition != null && ListDefinition.Name != null)
                {
                    textBoxName.Text = SharedResources.TransProg(ListDefinition.Name);
                }
                else
                {
                    textBoxName.Text = null;
                }

                if (ListDefinition != null && ListDefinition.Comment != null)
                {
                    textBoxComment.Text = SharedResources.TransProg(ListDefinition.Comment);
                }
                else
                {
                    textBoxComment.Text = null;
                }
            }
            catch (Exception)
            {
            }
            // Reset outside the try, so an exception while filling the boxes does not leave
            // UpdateData blocked for good.
            _isUpdatingView = false;
        }
        public void UpdateData()
        {
            if (ListDefinition == null)
                return;

            // Avoid updating in case of update of view
            if (_isUpdatingView)
                return;

            try
            {
                // The stored name is compared in translated form, which is how the box shows it.
                // The box text is written back when no name is stored or when it differs. Example:
                // stored name empty and box "A" sets Name to "A". A box equal to the translated
                // stored name leaves Name untouched, so the untranslated value is kept.
                string name = string.IsNullOrEmpty(ListDefinition.Name) ? null : SharedResources.TransProg(ListDefinition.Name);
                if (name == null || (name != null && !name.Equals(textBoxName.Text)))
                {
                    ListDefinition.Name = textBoxName.Text;
                }

                string comment = string.IsNullOrEmpty(ListDefinition.Comment) ? null : SharedResources.TransProg(ListDefinition.Comment);
                if (comment == null || (comment != null && !comment.Equals(textBoxComment.Text)))
                {
                    ListDefinition.Comment = textBoxComment.Text;
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            UpdateView();
            base.OnLoad(e);
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingView)
            {
                UpdateData();
                // Refreshes both boxes from the values just written, shown in translated form.
                UpdateView();
            }
        }
        #endregion Event handlers

        #region InitializeComponent

        private void InitializeComponent()
        {
            panelMain = new Panel();
            label1 = new Label();
            labelComment = new Label();
            textBoxName = new TextBox();
            textBoxComment = new TextBox();
            panelMain.SuspendLayout();
            SuspendLayout();
            // 
            // panelMain
            // 
            panelMain.Location = new Point(0, 0);
            panelMain.Name = "panelMain";
            panelMain.Size = new Size(490, 158);
            panelMain.Dock = DockStyle.Fill;
            panelMain.Controls.Add(textBoxComment);
            panelMain.Controls.Add(textBoxName);
            panelMain.Controls.Add(labelComment);
            panelMain.Controls.Add(label1);
            panelMain.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(3, 6);
            label1.Name = "label1";
            label1.Size = new Size(93, 13);
            label1.TabIndex = 1;
            label1.Text = "~LabelDescription";
            // 
            // labelComment
            // 
            labelComment.AutoSize = true;
            labelComment.Location = new Point(3, 44);
            labelComment.Name = "labelComment";
            labelComment.Size = new Size(84, 13);
            labelComment.TabIndex = 2;
            labelComment.Text = "~LabelComment";
            // 
            // textBoxName
            // 
            textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxName.Location = new Point(161, 3);
            textBoxName.Name = "textBoxName";
            textBoxName.Size = new Size(326, 20);
            textBoxName.TabIndex = 3;
            // 
            // textBoxComment
            // 
            textBoxComment.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxComment.Location = new Point(161, 41);
            textBoxComment.Multiline = true;
            textBoxComment.Name = "textBoxComment";
            textBoxComment.Size = new Size(326, 113);
            textBoxComment.TabIndex = 4;
            // 
            // NameAndCategoryControl
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelMain);
            MinimumSize = new Size(400, 66);
            Name = "NameAndCategoryControl";
            Size = new Size(490, 158);
            panelMain.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion InitializeComponent
    }
}
