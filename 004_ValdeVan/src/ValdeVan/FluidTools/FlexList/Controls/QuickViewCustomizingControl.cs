/*
 * Lets the user adjust how a list definition's table is laid out and see the result right away.
 * Three numeric boxes show the font size, extra line spacing and extra cell spacing factors as
 * percentages, and a check box with a second box sets a lines-per-page count. Each edit goes
 * through a property into ListDefinition.TableMetrics, and each such setter calls UpdateView.
 * UpdateView copies the stored values back into the boxes and re-evaluates the list to redraw the
 * tableView preview. The m_updateView flag keeps the boxes' own change events from feeding back
 * while UpdateView writes to them, and nothing is refreshed until OnLoad has set m_isInitialised.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.FlexList.Controls;
using ValdeVan.FluidTools.Table.Base;

using GalriVia;
using System.Diagnostics;
using ValdeVan.FluidTools.Table.Controls;
using ValdeVan.Common;
using TableMetrics = ValdeVan.FluidTools.Table.Base.TableDisplayProperties;
using DefaultContentTranslator = ValdeVan.Common.EmptyContentTranslator;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// This user control should be used to insert in the Quick View Dialog. It allow to continue the process. Alter
    /// the list and see the changes by refreshing the list.
    /// </summary>
    public partial class QuickViewCustomizingControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Stays false until OnLoad, so property setters called while the host is still configuring
        /// the control only store values and do not evaluate the list.
        /// </summary>
        private bool m_isInitialised = false;
        /// <summary>
        /// Inputs to the list evaluation; setting this field, the list definition or the selected
        /// circuits through their properties triggers a refresh.
        /// </summary>
        private IFlexListObject m_RootObject;
        private FlexListDefinition m_ListDefinition;
        private long[] m_SelectedCircuits;
        /// <summary>
        /// True only while UpdateView is writing into the numeric boxes and the check box; every
        /// change handler returns at once while it is set, so those writes do not loop back into
        /// the setters.
        /// </summary>
        private bool m_updateView = false;

        /// <summary>
        /// Backing field for Translator; null means the default is filled in on the next read.
        /// </summary>
        private IContentTranslator m_translator;
        #endregion

        #region Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FlexListDefinition ListDefinition
        {
            get
            {
                return this.m_ListDefinition;
            }
            set
            {
                this.m_ListDefinition = value;
                this.UpdateView();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFlexListObject RootObject
        {
            get
            {
                return this.m_RootObject;
            }
            set
            {
                this.m_RootObject = value;
                this.UpdateView();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long[] SelectedCircuits
        {
            get
            {
                return this.m_SelectedCircuits;
            }
            set
            {
                this.m_SelectedCircuits = value;
                this.UpdateView();
            }
        }

        /// <summary>
        /// Returns the circuit that was last clicked
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long CurrentCircuitID
        {
            // Read only by DetermineDkiLanguageOfCurrentCircuit, where 0 yields no language;
            // setting it does not refresh the preview.
            get;
            set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Keys ZoomKey
        {
            get
            {
                return this.tableView.ZoomKey;
            }
            set
            {
                this.tableView.ZoomKey = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CursorRow
        {
            // Read only when the preview is rebuilt, so setting it alone changes nothing on
            // screen; 0 or below shows no cursor row.
            get;
            set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double FontSizeFactor
        {
            get
            {
                // Without a list definition the shared defaults are reported, so the boxes still
                // show meaningful percentages.
                if (this.ListDefinition == null)
                {
                    return TableMetrics.Default.FontSizeFactor;
                }
                return this.ListDefinition.TableMetrics.FontSizeFactor;
            }
            set
            {
                // With no list definition the value is dropped, but the preview is still
                // refreshed.
                if (this.ListDefinition != null)
                {
                    this.ListDefinition.TableMetrics.FontSizeFactor = value;
                }
                this.UpdateView();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double AdditionalLineSpaceFactor
        {
            get
            {
                if (this.ListDefinition == null)
                {
                    return TableMetrics.Default.AdditionalLineSpaceFactor;
                }
                return this.ListDefinition.TableMetrics.AdditionalLineSpaceFactor;
            }
            set
            {
                if (this.ListDefinition != null)
                {
                    this.ListDefinition.TableMetrics.AdditionalLineSpaceFactor = value;
                }
                this.UpdateView();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double AdditionalCellSpaceFactor
        {
            get
            {
                if (this.ListDefinition == null)
                {
                    return TableMetrics.Default.AdditionalCellSpaceFactor;
                }
                return this.ListDefinition.TableMetrics.AdditionalCellSpaceFactor;
            }
            set
            {
                if (this.ListDefinition != null)
                {
                    this.ListDefinition.TableMetrics.AdditionalCellSpaceFactor = value;
                }
                this.UpdateView();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int NumberOfLinesPerPage
        {
            get
            {
                if (this.ListDefinition != null)
                {
                    return this.ListDefinition.TableMetrics.NumberOfLinesPerPage;
                }
                // 0 means the lines-per-page option is off; UpdateView unchecks the box for any
                // value of 0 or below.
                return 0;
            }
            set
            {
                if (this.ListDefinition != null)
                {
                    this.ListDefinition.TableMetrics.NumberOfLinesPerPage = value;
                }
                this.UpdateView();
            }
        }

        /// <summary>
        /// Gets or sets optional translator to be used when the list is evaluated to populate the preview.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IContentTranslator Translator
        {
            get
            {
                // Falls back lazily to the DefaultContentTranslator instance, so assigning null
                // restores the default on the next read.
                return this.m_translator ?? (this.m_translator = DefaultContentTranslator.Instance);
            }
            set
            {
                this.m_translator = value;
            }
        }
        #endregion

        #region Methods

        public QuickViewCustomizingControl()
        {
            this.InitializeComponent();

            // Translate
            GalriVia.SharedResources.TranslateControls(this);

            // Initialise the table renderer.
            this.tableView.TableRenderer = new FlexListViewBitmapRenderer();

            // update some settings manually (cannot be set on design time
            this.numericUpDownFontSizeFactor.TextChanged += new EventHandler(this.numericUpDownFontSizeFactor_TextChanged);
            // Together with the ValueChanged handlers wired in InitializeComponent, each of these
            // boxes has two paths into the same property: one on typed text and one on the
            // committed value.
            this.numericUpDownAdditionalLineSpacing.TextChanged += new EventHandler(this.numericUpDownAdditionalLineSpacing_TextChanged);
            this.numericUpDownAdditionalCellSpacing.TextChanged += new EventHandler(this.numericUpDownAdditionalCellSpacing_TextChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
                // Cleared through the property, so UpdateView also runs here, subject to its usual
                // guards.
                this.ListDefinition = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Update the user interface according to the other properties.
        /// </summary>
        public void UpdateView()
        {
            // On disposed or not initialised doing nothing
            if (this.IsDisposed || !this.m_isInitialised)
            {
                return;
            }

            try
            {
                // Avoid some errors on the text change of some numeric up/downs
                this.m_updateView = true;

                // Update preview. Here we are on the UI thread.
                this.numericUpDownFontSizeFactor.Value = (decimal)Math.Round(this.FontSizeFactor * 100d, 0);
                // Factors are shown as whole percentages: 1.25 becomes 125 and 0.333 becomes 33. A
                // rounded value outside a box's Minimum or Maximum makes the Value setter throw,
                // which the catch below logs.
                this.numericUpDownAdditionalLineSpacing.Value = (decimal)Math.Round(this.AdditionalLineSpaceFactor * 100d, 0);
                this.numericUpDownAdditionalCellSpacing.Value = (decimal)Math.Round(this.AdditionalCellSpaceFactor * 100d, 0);
                // The count is copied into the box even when it is 0; the check box and the
                // Enabled state then follow whether it is positive.
                this.numericUpDownLinesPerPage.Value = this.NumberOfLinesPerPage;

                if (this.NumberOfLinesPerPage > 0)
                {
                    this.checkBoxLinesPerPages.Checked = true;
                    this.numericUpDownLinesPerPage.Enabled = true;
                }
                else
                {
                    this.checkBoxLinesPerPages.Checked = false;
                    this.numericUpDownLinesPerPage.Enabled = false;
                }

                // Runs after the boxes are filled, so the preview and the boxes reflect the same
                // stored values.
                this.UpdatePreviewWithListEvaluationResult();

                // Both branches here reset the flag.
                if (this.ListDefinition == null || this.ListDefinition.View == null)
                {
                    this.m_updateView = false;
                    return;
                }
            }
            catch (Exception err)
            {
                // Errors only go to debug output; execution falls through so the flag is still
                // cleared.
                Debug.WriteLine(err.Message + "\n" + err.StackTrace);
            }

            this.m_updateView = false;
        }

        /// <summary>
        /// Builds evaluation parameters from the current properties, evaluates the list, and pushes
        /// the resulting table and the layout factors into tableView. Any exception is written to
        /// debug output and the remaining steps are skipped.
        /// </summary>
        private void UpdatePreviewWithListEvaluationResult()
        {
            try
            {
                // The DKI language may be null; it is passed on unchanged.
                FlexListEvaluationParams paramsEval = new FlexListEvaluationParams
                {
                    ListDefinition = this.ListDefinition,
                    RootObject = this.RootObject,
                    circuitIDs = this.SelectedCircuits,
                    Translator = this.Translator,
                    DKILanguage = this.DetermineDkiLanguageOfCurrentCircuit()
                };

                FlexListResult result = FlexListEvaluator.Evaluate(paramsEval);

                // Create the table view columns information for the previewed table.
                this.tableView.UpdateTable(result.Table, false);

                // Add position row if the table has no data rows.
                int numberOfHeaderRows = result.Table == null ? 0 : result.Table.GetNumberOfHeaderRows();
                // When the table holds only header rows, the view's position row cells are
                // appended to the result. For example, a table with 1 header row and 1 row in
                // total gets the extra row. This needs both a list definition and a View.
                if (result.Table != null && result.Table.Rows.Count == numberOfHeaderRows && this.ListDefinition != null && this.ListDefinition.View != null)
                {
                    result.AppendAdditionalRow(this.ListDefinition.View.GetPositionRowCells());
                }

                // Offsets the cursor past the header rows: 2 header rows and CursorRow 3 give row
                // 5, while CursorRow 0 or less gives -1.
                int rowForCursor = this.CursorRow > 0 ? (numberOfHeaderRows + this.CursorRow): -1;

                // Factors come from the same getters as the boxes, so a missing definition yields
                // the defaults here too.
                this.tableView.AdditionalLineSpaceFactor = this.AdditionalLineSpaceFactor;
                this.tableView.AdditionalCellSpaceFactor = this.AdditionalCellSpaceFactor;
                this.tableView.FontSizeFactor = this.FontSizeFactor;
                this.tableView.CursorRow = rowForCursor;
                this.tableView.SelectRows(true);
            }
            catch (Exception err)
            {
                Debug.WriteLine(err);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Must be set before UpdateView, or the first refresh would be skipped and the boxes
            // would keep their designer values (font box 100, the others 0).
            this.m_isInitialised = true;

            this.UpdateView();

            base.OnLoad(e);
        }

        /// <summary>
        /// Fires while the user types, before the box commits its Value, so the preview follows
        /// keystrokes. For example, the text 150 sets FontSizeFactor to 1.5. Text that does not
        /// parse as a double in the current culture, such as an empty box, is ignored.
        /// </summary>
        private void numericUpDownFontSizeFactor_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.m_updateView)
                {
                    return;
                }

                double val = 0f;
                if (double.TryParse(this.numericUpDownFontSizeFactor.Text, out val))
                {
                    this.FontSizeFactor = val / 100d;
                }
            }
            catch (Exception err)
            {
                Debug.WriteLine(err.Message + "\n" + err.StackTrace);
            }
        }

        private void numericUpDownFontSizeFactor_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.m_updateView)
                {
                    return;
                }

                // Decimal division keeps the percentage exact before conversion: 125 gives 1.25.
                // The box's 1 to 1000 range keeps the factor between 0.01 and 10.
                this.FontSizeFactor = (double)(this.numericUpDownFontSizeFactor.Value / 100M);
            }
            catch (Exception err)
            {
                Debug.WriteLine(err.Message + "\n" + err.StackTrace);
            }
        }

        private void numericUpDownAdditionalLineSpacing_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.m_updateView)
                {
                    return;
                }

                double val = 0f;
                // Same text path as for the font size; the value is used as typed, before the box
                // clamps it to its range.
                if (double.TryParse(this.numericUpDownAdditionalLineSpacing.Text, out val))
                {
                    this.AdditionalLineSpaceFactor = val / 100d;
                }
            }
            catch (Exception err)
            {
                Debug.WriteLine(err.Message + "\n" + err.StackTrace);
            }
        }

        private void numericUpDownAdditionalLineSpacing_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.m_updateView)
                {
                    return;
                }

                // A committed value of 50 gives an extra line space factor of 0.5; the box allows
                // 0 to 1000.
                this.AdditionalLineSpaceFactor = (double)(this.numericUpDownAdditionalLineSpacing.Value / 100M);
            }
            catch (Exception err)
            {
                Debug.WriteLine(err.Message + "\n" + err.StackTrace);
            }
        }

        private void numericUpDownAdditionalCellSpacing_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.m_updateView)
                {
                    return;
                }

                double val = 0f;
                if (double.TryParse(this.numericUpDownAdditionalCellSpacing.Text, out val))
                {
                    // Same parsing and division by 100 as the other text handlers.
                    this.AdditionalCellSpaceFactor = val / 100d;
                }
            }
            catch (Exception err)
            {
                Debug.WriteLine(err.Message + "\n" + err.StackTrace);
            }
        }

        private void numericUpDownAdditionalCellSpacing_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.m_updateView)
                {
                    return;
                }

                // Same conversion as for line spacing: 20 gives 0.2.
                this.AdditionalCellSpaceFactor = (double)(this.numericUpDownAdditionalCellSpacing.Value / 100M);
            }
            catch (Exception err)
            {
                Debug.WriteLine(err.Message + "\n" + err.StackTrace);
            }
        }

        private void checkBoxLinesPerPages_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.m_updateView)
                {
                    return;
                }

                // The count box is editable only while the option is checked.
                this.numericUpDownLinesPerPage.Enabled = this.checkBoxLinesPerPages.Checked;

                // Writes straight into TableMetrics instead of through NumberOfLinesPerPage, so no
                // UpdateView runs here. Unchecking stores 0; checking stores the count currently
                // in the box.
                if (this.ListDefinition != null)
                {
                    if (this.checkBoxLinesPerPages.Checked)
                    {
                        this.ListDefinition.TableMetrics.NumberOfLinesPerPage = (int)this.numericUpDownLinesPerPage.Value;
                    }
                    else
                    {
                        this.ListDefinition.TableMetrics.NumberOfLinesPerPage = 0;
                    }
                }
            }
            catch (Exception err)
            {
                Debug.WriteLine(err.Message + "\n" + err.StackTrace);
            }
        }

        private void numericUpDownLinesPerPage_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.m_updateView)
                {
                    return;
                }

                // Goes through the property, so unlike the check box handler this one rebuilds the
                // preview.
                this.NumberOfLinesPerPage = (int)this.numericUpDownLinesPerPage.Value;
            }
            catch (Exception err)
            {
                Debug.WriteLine(err.Message + "\n" + err.StackTrace);
            }
        }

        /// <summary>
        /// Returns the DKI language of the current circuit.
        /// </summary>
        private string DetermineDkiLanguageOfCurrentCircuit()
        {
            // Returns null for a new entry (ID 0), a missing root object, a wrapped object that is
            // neither a project nor a circuit, or any exception.
            try
            {
                if (this.CurrentCircuitID == 0 /* new entry */ || this.RootObject == null)
                {
                    return null;
                }

                FTProject project = this.RootObject.WrappedObject as FTProject;
                if (project != null)
                {
                    // In project mode the circuit is looked up by ID and asked for its language
                    // with the project as context. An ID not found among the project's circuits
                    // falls back to the shared default language.
                    foreach (FTCircuit circuit in project.GetFTCircuits())
                    {
                        if (circuit.ID == this.CurrentCircuitID)
                        {
                            return circuit.GetDKILanguage(project);
                        }
                    }

                    return SharedResources.DefaultDKILanguage;
                }

                FTCircuit currentCircuit = this.RootObject.WrappedObject as FTCircuit;
                // A single wrapped circuit is asked for its language without project context.
                if (currentCircuit != null)
                {
                    // Circuit mode
                    return currentCircuit.GetDKILanguage(null);
                }
            }
            catch (Exception)
            {
                // Value will be set to null below on all return paths.
            }

            return null;
        }
        #endregion
    }
}
