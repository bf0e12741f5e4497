/*
 * Provides a properties-dialog options page that hosts a valve configuration control for
 * directional valve components. Create builds a page only when the component's model name is a
 * directional valve with two to ten pins, under a prefix that matches its hydraulic or pneumatic
 * kind; in every other case it returns null. The constructor builds the page XML around one custom
 * cell and creates the control, and OptionCellCreated later puts that control into the cell.
 * Control changes call the label and preview callbacks unless SetupWayValve is loading a
 * component, and ApplyValuesTo rebuilds the valve symbol from the control.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using GalriVia;
using BrineVio;
using CompCtrls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    // 02/06/2022 Création
    public class ValveConfigurationPage : OptionsPage
    {
        // Variables
        private FTComponent _prive_component;

        /// <summary>
        /// Optional callback that refreshes the preview after a change; when null it is skipped.
        /// </summary>
        private readonly System.Action _prive_updatePreview;

        /// <summary>
        /// Raised only while SetupWayValve loads a component into the control, so that
        /// OnConfigChanged ignores the changes this loading raises.
        /// </summary>
        private Boolean _prive_updatingConfig = false;


        /// <summary>
        /// Built once by CreateValveCtrl and handed to the matching custom cell in
        /// OptionCellCreated.
        /// </summary>
        private ValveConfigCtrl _prive_valveCtrl;

        private System.Action _updateConnectorLabels;

        // Methods
        //----------------------------------------
        // 03/08/2020 Création
        //++++++++++++++++++++++++++++++++++++++++
        public static ValveConfigurationPage Create(List<Style> pageStyles, FTComponent comp,
            System.Action updatePreview, System.Action updateConnectorLabels)
        {
            // Any exception in the model checks is swallowed and falls through to return null, so
            // callers must handle a null page.
            try
            {
                if (comp == null)
                    return null;

                // Stays 0 when there is no model or no name matches, which fails the test below.
                // For example, a hydraulic component with MoName "Hyd.DirectionalValve.FourPins"
                // gets 4 and a page, while a pneumatic one with that name keeps 0 and gets null.
                int nbWay = 0;
                if (comp._prop_model != null)
                {
                    // The name prefix follows whether the component is a hydraulic valve, so a
                    // hydraulic model name never matches on a pneumatic component.
                    string prefix = "Pneu";
                    if (comp.is_directional_valve_hyd)
                        prefix = "Hyd";
                    if (comp._prop_model.MoName == prefix + ".DirectionalValve.TwoPins")
                        nbWay = 2;
                    else if (comp._prop_model.MoName == prefix + ".DirectionalValve.ThreePins")
                        nbWay = 3;
                    else if (comp._prop_model.MoName == prefix + ".DirectionalValve.FourPins")
                        nbWay = 4;
                    else if (comp._prop_model.MoName == prefix + ".DirectionalValve.FivePins")
                        nbWay = 5;
                    else if (comp._prop_model.MoName == prefix + ".DirectionalValve.SixPins")
                        nbWay = 6;
                    else if (comp._prop_model.MoName == prefix + ".DirectionalValve.SevenPins")
                        nbWay = 7;
                    else if (comp._prop_model.MoName == prefix + ".DirectionalValve.EightPins")
                        nbWay = 8;
                    else if (comp._prop_model.MoName == prefix + ".DirectionalValve.NinePins")
                        nbWay = 9;
                    else if (comp._prop_model.MoName == prefix + ".DirectionalValve.TenPins")
                        nbWay = 10;
                }

                // The pin count only decides whether a page is built; it is not passed on.
                if (nbWay > 1)
                    return new ValveConfigurationPage(pageStyles, comp, updatePreview, updateConnectorLabels);
            }
            catch (System.Exception)
            {
            }

            return null;
        }

        //----------------------------------------
        // 02/06/2022 Création
        //----------------------------------------
        protected ValveConfigurationPage(List<Style> pageStyles, FTComponent component,
            System.Action updatePreview, System.Action updateConnectorLabels) : base("valve-config")
        {
            _prive_component = component;
            _prive_updatePreview = updatePreview;
            _updateConnectorLabels = updateConnectorLabels;

            // CreatePageXml reads DisplayName and _Page_Ident, so both must be set before it runs.
            DisplayName = "~TabConfigureValve";
            _Page_Ident = "dialog-comp-props-tab-conf-valve";

            CreatePageXml(pageStyles);
            // CreateValveCtrl builds the control from the _prive_component field rather than its
            // parameter, so the field assignment above must come first.
            CreateValveCtrl(component);
        }

        //----------------------------------------
        // 02/06/2022 Création
        //----------------------------------------
        private void CreatePageXml(List<Style> pageStyles)
        {
            // The page has six columns, a header text and one row with a single custom cell whose
            // ident "ValveConfiguration" is what OptionCellCreated looks for.
            Page page = new Page(Ident)
            {
                DisplayName = this.DisplayName,
                Path = _Page_Ident,
                Columns = 6
            };

            // A null style list simply adds no styles.
            if (pageStyles != null)
                foreach (Style style in pageStyles) page.AddStyle(style);

            page.Body.Text = this.DisplayName;
            page.Body.Style.Ident = "header";

            Row row = page.Body.AddRow();
            row.AddCustom("ValveConfiguration");

            _Page_Xml = page.CreateXmlNode(false);
        }

        //----------------------------------------
        // 02/06/2022 Création
        //----------------------------------------
        private void CreateValveCtrl(FTComponent component)
        {
            // The guard keeps the first control, so repeated calls subscribe OnConfigChanged only
            // once.
            if (_prive_valveCtrl == null)
            {
                _prive_valveCtrl = new ValveConfigCtrl(_prive_component);
                _prive_valveCtrl.ConfigChanged += OnConfigChanged;
                GalriVia.SharedResources.TranslateControls(_prive_valveCtrl);
            }
        }

        //----------------------------------------
        // 02/06/2022 Création
        //----------------------------------------
        public override void OptionCellCreated(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            base.OptionCellCreated(sender, eventArgs);

            // Only a custom cell with the matching ident receives the control; other cells get
            // just the base handling.
            BrineVio.CustomCell cell = sender as BrineVio.CustomCell;
            if (cell != null)
            {
                if (cell.Ident == "ValveConfiguration")
                {
                    cell.CellControl = _prive_valveCtrl;
                    cell.OriginalMinWidth = -1;
                    cell.KeepFullWidth = true;
                }
            }
        }

        //----------------------------------------
        // 02/06/2022 Création
        //----------------------------------------
        public void OnConfigChanged(object sender, EventArgs e)
        {
            // Changes raised while SetupWayValve is loading the control are dropped, so neither
            // callback runs for them.
            if (_prive_updatingConfig)
                return;

            if (_updateConnectorLabels != null)
                _updateConnectorLabels();

            if (_prive_updatePreview != null)
                _prive_updatePreview();
        }

        //----------------------------------------
        // 02/06/2022 Création
        //----------------------------------------
        public void SetupWayValve(FTComponent c)
        {
            // The flag is held for the whole call so that changes raised by the control during
            // loading are not treated as user edits.
            _prive_updatingConfig = true;
            if (_prive_valveCtrl != null)
                _prive_valveCtrl.SetupWayValve(c);
            _prive_updatingConfig = false;
        }

        //----------------------------------------
        // 02/06/2022 Création
        //----------------------------------------
        public void ApplyValuesTo(FTComponent c, FTCircuit circ, FTProject prj, FTKB kb)
        {
            // Nothing is rebuilt if the control was never created.
            if (_prive_valveCtrl != null)
                _prive_valveCtrl.RebuildValveSymbol(c, circ);
        }
    }
}
