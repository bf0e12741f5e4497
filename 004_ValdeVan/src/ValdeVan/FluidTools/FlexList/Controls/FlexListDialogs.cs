using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.Common;
using ValdeVan.FluidTools.Config.Base.Templates;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.Table.Controls;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// Edits a list definition (a list template): name and comment, the objects listed, the columns, the
    /// sorting and a preview of the list, each on a tab with the list controls of this folder. The dialog edits
    /// a copy; after OK the caller reads ListDefinition.
    /// </summary>
    public class FlexListDefinitionEditingDialog : Form
    {
        protected readonly TabControl tabControl = new TabControl { Dock = DockStyle.Fill };
        protected readonly NameAndCategoryControl nameControl = new NameAndCategoryControl { Dock = DockStyle.Fill };
        protected readonly ObjectSelectionControl objectSelectionControl = new ObjectSelectionControl { Dock = DockStyle.Fill };
        protected readonly ColumnSelectionControl columnSelectionControl = new ColumnSelectionControl { Dock = DockStyle.Fill };
        protected readonly QuickViewCustomizingControl previewControl = new QuickViewCustomizingControl { Dock = DockStyle.Fill };
        protected readonly Button buttonSorting = new Button { Text = "~ButtonSorting...", AutoSize = true };
        protected readonly Button buttonOK = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK };
        protected readonly Button buttonCancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel };
        protected readonly Button buttonHelp = new Button { Text = "~ButtonHelp" };
        protected readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };

        public FlexListDefinitionEditingDialog(Point location, FlexListDefinition listDefinition, IFlexListObject rootObject)
        {
            Text = "~TitleListDefinition";
            Size = new Size(900, 650);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            if (location.X != int.MinValue && location.Y != int.MinValue)
            {
                Location = location;
                StartPosition = FormStartPosition.Manual;
            }

            AddPage("~TabNameAndComment", nameControl);
            AddPage("~TabObjectSelection", objectSelectionControl);
            AddPage("~TabColumns", columnSelectionControl);
            TabPage preview = AddPage("~TabPreview", previewControl);
            var sortingPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            sortingPanel.Controls.Add(buttonSorting);
            preview.Controls.Add(sortingPanel);

            buttonPanel.Controls.AddRange(new Control[] { buttonHelp, buttonCancel, buttonOK });
            Controls.Add(tabControl);
            Controls.Add(buttonPanel);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            SharedResources.ReplaceHelpButton(this, buttonHelp, (s, e) => SharedResources.OpenHelp(this, HelpTopic));
            SharedResources.TranslateControls(this);

            ListDefinition = listDefinition != null ? listDefinition.CreateCopy() : new FlexListDefinition();
            RootObject = rootObject;
            buttonSorting.Click += ButtonSorting_Click;
            buttonOK.Click += (s, e) => nameControl.UpdateData();
            columnSelectionControl.ColumnsChanged += (s, e) => previewControl.UpdateView();
            tabControl.SelectedIndexChanged += (s, e) => UpdateCurrentPage();
        }

        protected virtual string HelpTopic => "rpt-partslist-definition";

        protected TabPage AddPage(string title, Control content)
        {
            var page = new TabPage(title);
            page.Controls.Add(content);
            tabControl.TabPages.Add(page);
            return page;
        }

        FlexListDefinition listDefinition;
        IFlexListObject rootObject;

        /// <summary>The list definition the dialog edits (a copy of the one given).</summary>
        public FlexListDefinition ListDefinition
        {
            get { return listDefinition; }
            set
            {
                listDefinition = value;
                nameControl.ListDefinition = value;
                objectSelectionControl.ListDefinition = value;
                columnSelectionControl.ListDefinition = value;
                previewControl.ListDefinition = value;
            }
        }

        /// <summary>The project or circuit whose objects the list shows.</summary>
        public IFlexListObject RootObject
        {
            get { return rootObject; }
            set
            {
                rootObject = value;
                objectSelectionControl.RootObject = value;
                columnSelectionControl.RootObject = value;
                previewControl.RootObject = value;
            }
        }

        /// <summary>The circuit the list stands in (0 for none); the preview lists its objects.</summary>
        public long CurrentCircuitID
        {
            get { return previewControl.CurrentCircuitID; }
            set { previewControl.CurrentCircuitID = value; UpdatePreviewCircuits(); }
        }

        /// <summary>The circuits the preview evaluates: the current one.</summary>
        protected virtual void UpdatePreviewCircuits()
        {
            previewControl.SelectedCircuits = CurrentCircuitID != 0 ? new[] { CurrentCircuitID } : null;
        }

        /// <summary>The page shown is brought up to date with the definition (another page may have changed it).</summary>
        protected void UpdateCurrentPage()
        {
            nameControl.UpdateData();
            Control content = tabControl.SelectedTab?.Controls.OfType<Control>().FirstOrDefault(c => !(c is FlowLayoutPanel));
            if (content == objectSelectionControl) objectSelectionControl.UpdateView();
            else if (content == columnSelectionControl) columnSelectionControl.UpdateView();
            else if (content == previewControl) previewControl.UpdateView();
            else if (content == nameControl) nameControl.UpdateView();
        }

        void ButtonSorting_Click(object sender, EventArgs e)
        {
            if (ListDefinition?.View == null)
                return;
            using (var dlg = new FlexListSortingSimpleDialog(ListDefinition.View))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    previewControl.UpdateView();
            }
        }
    }

    /// <summary>
    /// The properties of a list placed in a drawing: its definition (the tabs of the editing dialog), which
    /// circuits it lists, its drawing layer, scale and rotation; the list can be saved as a new template of the
    /// list template tree. After OK the caller reads the properties (and TemplateSaved: a template was saved).
    /// </summary>
    public class FlexListPropertiesDialog : FlexListDefinitionEditingDialog
    {
        readonly QuickObjectSelectionControl circuitSelectionControl = new QuickObjectSelectionControl { Dock = DockStyle.Top };
        readonly GeometricPropertiesControl geometricPropertiesControl = new GeometricPropertiesControl { Dock = DockStyle.Top, AutoSize = true };
        readonly NumericUpDown numericDrawingLayer = new NumericUpDown { Minimum = 1, Maximum = 255, Value = 1 };
        readonly Button buttonSaveAsTemplate = new Button { Text = "~ButtonSaveAsTemplate...", AutoSize = true };
        readonly TemplateTree listTemplates;

        public FlexListPropertiesDialog(Point location, FlexListDefinition listDefinition, IFlexListObject rootObject, TemplateTree listTemplates)
            : base(location, listDefinition, rootObject)
        {
            this.listTemplates = listTemplates;
            Text = "~TitleListProperties";

            var general = new TabPage("~TabGeneral");
            var layerPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            layerPanel.Controls.Add(new Label { Text = "~LabelLayer", AutoSize = true, Anchor = AnchorStyles.Left });
            layerPanel.Controls.Add(numericDrawingLayer);
            general.Controls.Add(geometricPropertiesControl);
            general.Controls.Add(layerPanel);
            general.Controls.Add(circuitSelectionControl);
            tabControl.TabPages.Insert(0, general);
            tabControl.SelectedIndex = 0;
            buttonPanel.Controls.Add(buttonSaveAsTemplate);
            SharedResources.TranslateControls(general);
            SharedResources.TranslateControls(buttonPanel);

            circuitSelectionControl.RootObject = rootObject;
            circuitSelectionControl.SelectionChanged += (s, e) => UpdatePreviewCircuits();
            buttonSaveAsTemplate.Click += ButtonSaveAsTemplate_Click;
            buttonSaveAsTemplate.Enabled = listTemplates != null;
        }

        protected override string HelpTopic => "rpt-partslist-properties";

        /// <summary>A template was saved (the caller refreshes its template lists).</summary>
        public bool TemplateSaved { get; private set; }

        public QuickObjectSelectionControl.CircuitSelectionMode CircuitSelection
        {
            get { return circuitSelectionControl.CircuitSelection; }
            set { circuitSelectionControl.CircuitSelection = value; UpdatePreviewCircuits(); }
        }

        public long[] SelectedCircuits
        {
            get { return circuitSelectionControl.SelectedCircuits; }
            set { circuitSelectionControl.SelectedCircuits = value; UpdatePreviewCircuits(); }
        }

        public int DrawingLayer
        {
            get { return (int)numericDrawingLayer.Value; }
            set { numericDrawingLayer.Value = Math.Max(numericDrawingLayer.Minimum, Math.Min(numericDrawingLayer.Maximum, value)); }
        }

        public double ScaleX
        {
            get { return geometricPropertiesControl.ScaleX; }
            set { geometricPropertiesControl.ScaleX = value; }
        }

        public double ScaleY
        {
            get { return geometricPropertiesControl.ScaleY; }
            set { geometricPropertiesControl.ScaleY = value; }
        }

        public double RotationAngleDegrees
        {
            get { return geometricPropertiesControl.RotationAngleDegrees; }
            set { geometricPropertiesControl.RotationAngleDegrees = value; }
        }

        /// <summary>The circuits the preview evaluates: those of the circuit selection (all circuits: null).</summary>
        protected override void UpdatePreviewCircuits()
        {
            circuitSelectionControl.CurrentCircuitID = CurrentCircuitID;
            previewControl.SelectedCircuits = circuitSelectionControl.GetCircuitIDs();
        }

        /// <summary>Saves the list definition as a new template in the user's template folder.</summary>
        void ButtonSaveAsTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                nameControl.UpdateData();
                using (var nameDlg = new SaveTemplateDialog(ListDefinition.Name, ListDefinition.Comment))
                {
                    if (nameDlg.ShowDialog(this) != DialogResult.OK)
                        return;
                    FlexListDefinition template = ListDefinition.CreateCopy();
                    template.Name = nameDlg.TemplateName;
                    template.Comment = nameDlg.TemplateComment;
                    using (var fileDlg = new SaveFileDialog
                    {
                        Title = SharedResources.TransProg("~TitleSaveListTemplate"),
                        Filter = listTemplates.CreateSaveFileDialogFilterString(),
                        DefaultExt = listTemplates.GetDefaultExt(),
                        AddExtension = true,
                        FileName = template.Name,
                        InitialDirectory = listTemplates.GetUserTemplateDirectory()?.Path
                    })
                    {
                        if (fileDlg.ShowDialog(this) == DialogResult.OK && template.Save(fileDlg.FileName))
                            TemplateSaved = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Chooses the circuits a list shows: the circuit it stands in, chosen circuits of the project, or all
    /// circuits of the project.
    /// </summary>
    public class QuickObjectSelectionControl : UserControl
    {
        public enum CircuitSelectionMode
        {
            CurrentCircuit,
            SelectedCircuits,
            AllCircuits
        }

        readonly RadioButton radioCurrent = new RadioButton { Text = "~OptionCurrentCircuit", AutoSize = true, Checked = true };
        readonly RadioButton radioSelected = new RadioButton { Text = "~OptionSelectedCircuits", AutoSize = true };
        readonly RadioButton radioAll = new RadioButton { Text = "~OptionAllCircuits", AutoSize = true };
        readonly CheckedListBox listCircuits = new CheckedListBox { CheckOnClick = true, Height = 120, Width = 360, Enabled = false };
        IFlexListObject rootObject;
        bool updating;

        public event EventHandler SelectionChanged;

        public QuickObjectSelectionControl()
        {
            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            layout.Controls.AddRange(new Control[] { radioCurrent, radioSelected, listCircuits, radioAll });
            Controls.Add(layout);
            AutoSize = true;
            SharedResources.TranslateControls(this);
            foreach (RadioButton radio in new[] { radioCurrent, radioSelected, radioAll })
                radio.CheckedChanged += (s, e) => { if (((RadioButton)s).Checked) OnSelectionChanged(); };
            listCircuits.ItemCheck += (s, e) => BeginInvokeSelectionChanged();
        }

        /// <summary>The project (or circuit) whose circuits are offered.</summary>
        public IFlexListObject RootObject
        {
            get { return rootObject; }
            set
            {
                rootObject = value;
                long[] selected = SelectedCircuits;
                listCircuits.Items.Clear();
                if (value?.WrappedObject is FTProject project)
                    foreach (FTCircuit circuit in project.GetFTCircuits())
                        listCircuits.Items.Add(new CircuitItem(circuit));
                bool hasProject = listCircuits.Items.Count > 0;
                radioSelected.Enabled = radioAll.Enabled = hasProject;
                SelectedCircuits = selected;
            }
        }

        /// <summary>The circuit the list stands in.</summary>
        public long CurrentCircuitID { get; set; }

        public CircuitSelectionMode CircuitSelection
        {
            get { return radioAll.Checked ? CircuitSelectionMode.AllCircuits : radioSelected.Checked ? CircuitSelectionMode.SelectedCircuits : CircuitSelectionMode.CurrentCircuit; }
            set
            {
                (value == CircuitSelectionMode.AllCircuits ? radioAll : value == CircuitSelectionMode.SelectedCircuits ? radioSelected : radioCurrent).Checked = true;
                listCircuits.Enabled = value == CircuitSelectionMode.SelectedCircuits;
            }
        }

        /// <summary>The IDs of the circuits checked in the list.</summary>
        public long[] SelectedCircuits
        {
            get { return listCircuits.CheckedItems.Cast<CircuitItem>().Select(item => item.ID).ToArray(); }
            set
            {
                updating = true;
                for (int i = 0; i < listCircuits.Items.Count; i++)
                    listCircuits.SetItemChecked(i, value != null && value.Contains(((CircuitItem)listCircuits.Items[i]).ID));
                updating = false;
            }
        }

        /// <summary>The circuits the list shows: the current one, the checked ones, or null for all.</summary>
        public long[] GetCircuitIDs()
        {
            switch (CircuitSelection)
            {
                case CircuitSelectionMode.AllCircuits: return null;
                case CircuitSelectionMode.SelectedCircuits: return SelectedCircuits;
                default: return CurrentCircuitID != 0 ? new[] { CurrentCircuitID } : null;
            }
        }

        void OnSelectionChanged()
        {
            listCircuits.Enabled = radioSelected.Checked;
            if (!updating)
                SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>ItemCheck comes before the check changes: the new state is read once it has.</summary>
        void BeginInvokeSelectionChanged()
        {
            if (updating)
                return;
            if (IsHandleCreated)
                BeginInvoke((Action)OnSelectionChanged);
            else
                OnSelectionChanged();
        }

        class CircuitItem
        {
            public readonly long ID;
            readonly string text;

            public CircuitItem(FTCircuit circuit)
            {
                ID = circuit.ID;
                text = string.IsNullOrEmpty(circuit.file_name) ? circuit.ID.ToString() : Path.GetFileNameWithoutExtension(circuit.file_name);
            }

            public override string ToString() => text;
        }
    }
}
