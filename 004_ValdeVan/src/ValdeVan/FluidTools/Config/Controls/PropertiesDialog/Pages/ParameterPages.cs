using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using GalriVia;
using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells;
using static GalriVia.FTKB.KBClass;
using FTParameter = GalriVia.FTKB.KBClass.FTParameter;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    /// <summary>
    /// The page data under the names of the options framework (OptionsDataMixin), and the parameter list that
    /// the parameter pages build: one row per parameter of the component (description, value and the columns
    /// the display flags ask for), each bound to an option that reads and writes the parameter itself.
    /// </summary>
    public abstract partial class ParameterPageBase
    {
        public XmlNode XmlNode { get => _f5a47_; set => _f5a47_ = value; }
        public XmlNode PageDefinition => _f5a47_;
        public XmlNode DataConnection { get => _f5a47_; set => _f5a47_ = value; }
        public string HelpLinkRef => _f5a33_;
        public string _translatePrefix { get => _f5a33_; set => _f5a33_ = value; }
        /// <summary>The component the page shows (the dialog's working copy).</summary>
        public FTComponent CurrentComponent { get => _component; set => _component = value; }

        public virtual void BeforeOptionCellRemoved(object sender, OptionsDataGridCellEventArgs eventArgs) { }
        public virtual void OptionsPageVisibilityChanged(object sender, OptionsDataGridCellEventArgs eventArgs) { }

        protected List<Style> _pageStyles;
        protected OptionsCollection _options;
        /// <summary>The options of the parameters listed, in row order.</summary>
        protected readonly List<IOption> _parameterOptions = new List<IOption>();

        /// <summary>Whether the page lists the parameter.</summary>
        protected virtual bool ShowsParameter(FTParameter p) => true;

        /// <summary>Values of a read-only page are shown, not edited.</summary>
        protected virtual bool IsReadOnly => false;

        /// <summary>The parameters of the component the page lists, in their display order.</summary>
        protected IEnumerable<FTParameter> ListedParameters(FTComponent c)
        {
            var parameters = c?._f34d1_?.Parameter;
            if (parameters == null)
                return Enumerable.Empty<FTParameter>();
            return parameters.Values.Where(p => p != null && !p.Internal && p.visible && ShowsParameter(p)).OrderBy(p => p.order);
        }

        /// <summary>The option that edits the parameter in place, or null for a kind of parameter no option shows.</summary>
        protected static IOption CreateParameterOption(string ident, FTParameter p, FTComponent c)
        {
            switch (p)
            {
                case FTParameterReal real: return new FTParameterRealOption(ident, real, c);
                case FTParameterInt integer: return new FTParameterIntOption(ident, integer, c);
                case FTParameterBool boolean: return new FTParameterBoolOption(ident, boolean, c);
                case FTParameterString text: return new FTParameterStringOption(ident, text, c);
            }
            return null;
        }

        /// <summary>
        /// Builds the page for the component: an option per listed parameter (added to the dialog's options) and
        /// a row per option.
        /// </summary>
        protected void BuildParameterPage(FTComponent c, ParameterDisplayFlags displayConfig)
        {
            _component = c;
            _parameterDisplayConfig = displayConfig;
            _parameterOptions.Clear();

            bool showUnit = displayConfig.HasFlag(ParameterDisplayFlags._f3d47_);
            bool showRange = displayConfig.HasFlag(ParameterDisplayFlags._f3d48_);
            bool showAlias = displayConfig.HasFlag(ParameterDisplayFlags._f3d49_) && !IsReadOnly;
            bool showDisplay = displayConfig.HasFlag(ParameterDisplayFlags.ShowDisplayParameterColumn) && !IsReadOnly;

            var page = new Page(Ident)
            {
                DisplayName = DisplayName,
                HelpLinkRef = _f5a33_,
                Columns = 3 + (showUnit ? 1 : 0) + (showRange ? 1 : 0) + (showAlias ? 1 : 0) + (showDisplay ? 1 : 0)
            };
            if (_pageStyles != null)
                foreach (Style style in _pageStyles)
                    page.AddStyle(style);
            page.Body.Text = DisplayName;
            page.Body.Style.Ident = "header";

            foreach (FTParameter p in ListedParameters(c))
            {
                string ident = "Parameter." + p.name;
                IOption option = CreateParameterOption(ident, p, c);
                if (option == null)
                    continue;
                _parameterOptions.Add(option);
                _options?.Add(option);

                Row row = page.Body.AddRow();
                Cell label = row.AddLabel(ident + ".Label", p.DisplayLabel, 2);
                if (!string.IsNullOrEmpty(p.description))
                    label.ToolTip = p.description;

                Cell value;
                if (option is BoolOption && !IsReadOnly)
                    value = row.AddCheckBox(ident, string.Empty);
                else
                {
                    TextBox box = row.AddTextBox(ident);
                    box.ReadOnly = IsReadOnly;
                    value = box;
                }
                string range = option.GetValue("MinMax");
                if (displayConfig.HasFlag(ParameterDisplayFlags.ValueRangeToolTipMinMax) && !string.IsNullOrEmpty(range))
                    value.ToolTip = range;

                if (showUnit)
                    row.AddLabel(ident + ".Unit", null);
                if (showRange)
                    row.AddLabel(ident + ".MinMax", null);
                if (showAlias)
                    row.AddTextBox(ident + ".UserAlias");
                if (showDisplay)
                    row.AddCheckBox(ident + ".DisplayValue", "~DoDisplay");
            }
            _f5a47_ = page.CreateXmlNode(false);
        }

        /// <summary>
        /// Writes the values of the listed parameters of the working copy into the component c (the one in the
        /// drawing): value and unit of each parameter that c has too.
        /// </summary>
        protected void ApplyParameterValuesTo(FTComponent c)
        {
            var target = c?._f34d1_?.Parameter;
            if (target == null || _component == null || ReferenceEquals(c, _component))
                return;
            foreach (IFTParameterOption option in _parameterOptions.OfType<IFTParameterOption>())
            {
                FTParameter source = option.Parameter;
                if (source == null || !target.TryGetValue(source.name, out FTParameter dest) || dest == null || dest == source)
                    continue;
                try
                {
                    dest.unit.SetUnit(source.unit.GetUnitString());
                    dest.SetValue(source);
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// The page of the component's parameters: every visible parameter that the user sets (not the simulated
    /// outputs), with value, unit, range and whether the drawing shows it.
    /// </summary>
    public class ComponentParametersPage : ParameterPageBase
    {
        readonly Action _updateCylinderTrackBar;
        readonly Action _updatePreview;

        public static ComponentParametersPage Create(List<Style> pageStyles, ParameterDisplayFlags displayConfig, FTKB kb, FTComponent component,
            FTCircuit circuit, FTProject project, OptionsCollection options, Action updateCylinderTrackBar, Action updatePreview, Action<bool> lockDialog)
        {
            try
            {
                var page = new ComponentParametersPage(pageStyles, displayConfig, kb, component, options, updateCylinderTrackBar, updatePreview, lockDialog);
                return page._parameterOptions.Count > 0 ? page : null;
            }
            catch (Exception)
            {
            }
            return null;
        }

        protected ComponentParametersPage(List<Style> pageStyles, ParameterDisplayFlags displayConfig, FTKB kb, FTComponent component, OptionsCollection options,
            Action updateCylinderTrackBar, Action updatePreview, Action<bool> lockDialog)
        {
            Ident = "comp-params";
            DisplayName = "~TabParameters";
            _f5a33_ = "dlg-tab-comp-params";
            Visible = true;
            _ftkb = kb;
            _lockDialogCallback = lockDialog;
            _pageStyles = pageStyles;
            _options = options;
            _updateCylinderTrackBar = updateCylinderTrackBar;
            _updatePreview = updatePreview;
            BuildParameterPage(component, displayConfig);
        }

        protected override bool ShowsParameter(FTParameter p) => p.Kind != FTParameter.ParameterKind.Output && p.Kind != FTParameter.ParameterKind.State;

        /// <summary>Shows the parameters of the component (after the dialog took a new working copy).</summary>
        public void Update(FTComponent component, ParameterDisplayFlags displayConfig) => BuildParameterPage(component, displayConfig);

        public override void AfterOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            base.AfterOptionValueChanged(sender, eventArgs);
            if (eventArgs?.Option is IFTParameterOption)
            {
                // a new stroke or position moves the cylinder's track bar; any value may change the symbol
                _updateCylinderTrackBar?.Invoke();
                _updatePreview?.Invoke();
            }
        }

        public override void ApplyValuesTo(FTComponent c) => ApplyParameterValuesTo(c);
    }

    /// <summary>
    /// The page of the values the simulation computes for the component (its outputs and states), read only.
    /// </summary>
    public class SimulatedOutputValuesPage : ParameterPageBase
    {
        public static SimulatedOutputValuesPage Create(List<Style> pageStyles, ParameterDisplayFlags displayConfig, FTKB kb, FTComponent component, OptionsCollection options)
        {
            try
            {
                var page = new SimulatedOutputValuesPage(pageStyles, displayConfig, kb, component, options);
                return page._parameterOptions.Count > 0 ? page : null;
            }
            catch (Exception)
            {
            }
            return null;
        }

        protected SimulatedOutputValuesPage(List<Style> pageStyles, ParameterDisplayFlags displayConfig, FTKB kb, FTComponent component, OptionsCollection options)
        {
            Ident = "simulated-values";
            DisplayName = "~TabSimulatedValues";
            _f5a33_ = "dlg-tab-comp-sim-values";
            Visible = true;
            _ftkb = kb;
            _pageStyles = pageStyles;
            _options = options;
            BuildParameterPage(component, displayConfig);
        }

        protected override bool ShowsParameter(FTParameter p) => p.Kind == FTParameter.ParameterKind.Output || p.Kind == FTParameter.ParameterKind.State;

        protected override bool IsReadOnly => true;

        public void Update(FTComponent component, ParameterDisplayFlags displayConfig) => BuildParameterPage(component, displayConfig);

        /// <summary>The values are the simulation's; nothing is written back.</summary>
        public override void ApplyValuesTo(FTComponent c)
        {
        }
    }
}
