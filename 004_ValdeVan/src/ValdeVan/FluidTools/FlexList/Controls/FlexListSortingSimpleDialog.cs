/*
 * Modal dialog that edits the first sort level of a flex list view through a sort criteria
 * control. The constructor loads the control with the view's column headings and a copy of the
 * level-0 criteria, so edits reach the view only on OK. The OK handler clears every sorting level
 * and adds a fresh copy of the edited list as level 0; Cancel leaves the view's sorting untouched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ValdeVan.Common;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.Common.Controls;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// Stellt einen Dialog für die Einstellungen des Flexlists zur Verfügung
    /// </summary>
    public class FlexListSortingSimpleDialog : Form
    {
        #region Lifecycle

        /// <summary>
        /// The view has to be stored before InitializeSortingControl, which reads it. A null view
        /// leaves the control unfilled and makes OK do nothing.
        /// </summary>
        public FlexListSortingSimpleDialog(FlexListView flexListView)
        {
            InitializeComponent();

            GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, buttonHelp_Click);
            GalriVia.SharedResources.TranslateControls(this);

            _flexListView = flexListView;
            InitializeSortingControl();
        }

        private void InitializeSortingControl()
        {
            if (_flexListView != null)
            {
                _sortCriteriaControl.SetExportColumnHeadings(_flexListView.GetAllColumnHeadings());

                var sortingCriteria = _flexListView.Sorting.GetCriteriaFor(0, false);
                // A missing level 0 gives the control a null list.
                _sortCriteriaControl.CriteriaList = (sortingCriteria != null ? sortingCriteria.CreateCopy() : null);
                _sortCriteriaControl.UpdateView();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        #region Control events

        private void FlexListSortingSimpleDialog_Load(object sender, System.EventArgs e)
        {
            // Publishes this dialog's window handle in a shared static when the form loads.
            GalriVia.SharedResources.global_dlg_handle = this.Handle;
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                GalriVia.SharedResources.OpenHelp(this, "rpt-partslist-sort");
            }
            catch (Exception)
            {
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (_flexListView == null)
                {
                    return;
                }
                // Any other levels the view had are dropped, so after OK the view sorts by this
                // one level only.
                _flexListView.Sorting.Levels.Clear();
                _flexListView.Sorting.Levels.Add(0, _sortCriteriaControl.CriteriaList.CreateCopy());
            }
            catch (Exception)
            {
            }
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the sorting.
        /// </summary>
        /// <value>The sorting.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FlexListSortCriteriaList SortCriteriaList
        {
            // Returns the control's working list, which is the copy, not the view's own criteria.
            get { return _sortCriteriaControl.CriteriaList; }
            set { _sortCriteriaControl.CriteriaList = value; }
        }

        /// <summary>
        /// Gets or sets the translator used for the content inside the list. This is used for
        /// header and contents e.g.
        /// </summary>
        /// <value>
        /// The translator.
        /// </value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IContentTranslator Translator
        {
            get { return _translator ?? (_translator = GalriVia.ListAndTables.ContentTranslatorFactory.GetTranslator((GalriVia.FTProject)null)); }
            set 
            { 
                // The setter also hands the translator to the sort criteria control; the lazily
                // created default is never passed to it.
                _translator = value; 
                _sortCriteriaControl.Translator = value; 
            }
        }

        #endregion


        #region Designer

        private void InitializeComponent()
        {
            buttonHelp = new Button();
            buttonOK = new Button();
            buttonCancel = new Button();
            _sortCriteriaControl = new SortCriteriaControl();
            SuspendLayout();

            buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonHelp.Location = new Point(463, 161);
            buttonHelp.Name = "buttonHelp";
            buttonHelp.Size = new Size(75, 23);
            buttonHelp.TabIndex = 14;
            buttonHelp.Text = "~ButtonHelp";
            buttonHelp.UseVisualStyleBackColor = true;
            buttonHelp.Click += buttonHelp_Click;

            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(301, 161);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 13;
            buttonOK.Text = "~ButtonOK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += buttonOK_Click;

            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(382, 161);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 12;
            buttonCancel.Text = "~ButtonCancel";
            buttonCancel.UseVisualStyleBackColor = true;

            _sortCriteriaControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _sortCriteriaControl.Location = new Point(12, 12);
            _sortCriteriaControl.MinimumSize = new Size(492, 137);
            _sortCriteriaControl.Name = "_sortCriteriaControl";
            _sortCriteriaControl.Size = new Size(532, 137);
            _sortCriteriaControl.TabIndex = 15;

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(557, 196);
            Controls.Add(_sortCriteriaControl);
            Controls.Add(buttonHelp);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(533, 234);
            Name = "FlexListSortingSimpleDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "~TitleSortReport";
            Load += FlexListSortingSimpleDialog_Load;
            ResumeLayout(false);
        }

        #endregion


        #region Fields

        /// <summary>
        /// The flex list view.
        /// </summary>
        private readonly FlexListView _flexListView;

        private IContentTranslator _translator;

        private IContainer components;
        private Button buttonHelp;
        private Button buttonOK;
        private Button buttonCancel;
        private SortCriteriaControl _sortCriteriaControl;

        #endregion
    }
}
