using System;
using System.Collections.Generic;
using System.Drawing;
using GalriVia;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using FTParameterReal = GalriVia.FTKB.KBClass.FTParameterReal;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    /// <summary>
    /// The page of a cylinder's external load: the friction coefficients of the load (mu_B_ext, mu_M_ext),
    /// typed in or taken from a material, in the control CompCtrls.ExternalLoadCtrl. The control edits copies of
    /// the two parameters; ApplyValuesTo writes them into the component.
    /// </summary>
    public class CylinderExternalLoadPage : OptionsPage
    {
        const string StaticFriction = "mu_B_ext";
        const string SlidingFriction = "mu_M_ext";

        /// <summary>The page, for a component that has both friction parameters of an external load; else null.</summary>
        public static CylinderExternalLoadPage Create(List<Style> pageStyles, FTComponent component)
        {
            try
            {
                if (component?._f34d1_?.Parameter == null)
                    return null;
                if (component._f34d1_._f1641_(StaticFriction) is FTParameterReal && component._f34d1_._f1641_(SlidingFriction) is FTParameterReal)
                    return new CylinderExternalLoadPage(pageStyles, component);
            }
            catch (Exception)
            {
            }
            return null;
        }

        CompCtrls.ExternalLoadCtrl _externalLoadCtrl;

        protected CylinderExternalLoadPage(List<Style> pageStyles, FTComponent component) : base("external-load")
        {
            DisplayName = "~CylinderExternalLoad";
            HelpLinkRef = "dlg-tab-cylinder-external-load";
            var page = new Page(Ident) { DisplayName = DisplayName, HelpLinkRef = HelpLinkRef, Columns = 6 };
            if (pageStyles != null)
                foreach (Style style in pageStyles)
                    page.AddStyle(style);
            page.Body.Text = DisplayName;
            page.Body.Style.Ident = "header";
            page.Body.AddRow().AddCustom("ExternalLoad").Style.ContentAlignment = ContentAlignment.TopLeft;
            XmlNode = page.CreateXmlNode(false);
            SetupControl(component);
        }

        public override void OptionCellCreated(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            base.OptionCellCreated(sender, eventArgs);
            if (sender is BrineVio.CustomCell cell && cell.Ident == "ExternalLoad")
            {
                cell.CellControl = _externalLoadCtrl;
                cell.CellControlExtern = true;
            }
        }

        /// <summary>Shows the friction values of the component (copies of its parameters).</summary>
        public void SetupControl(FTComponent c)
        {
            try
            {
                if (_externalLoadCtrl == null)
                {
                    _externalLoadCtrl = new CompCtrls.ExternalLoadCtrl();
                    SharedResources.TranslateControls(_externalLoadCtrl);
                }
                _externalLoadCtrl.mu_B_ext = (FTParameterReal)c._f34d1_._f1641_(StaticFriction).Clone();
                _externalLoadCtrl.mu_M_ext = (FTParameterReal)c._f34d1_._f1641_(SlidingFriction).Clone();
                _externalLoadCtrl.UpdateMaterialSelection();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Writes the friction values of the control into the component's parameters.</summary>
        public void ApplyValuesTo(FTComponent c)
        {
            try
            {
                if (_externalLoadCtrl?.mu_B_ext == null || c?._f34d1_ == null)
                    return;
                c._f34d1_._f1641_(StaticFriction)?.SetValue(_externalLoadCtrl.mu_B_ext);
                c._f34d1_._f1641_(SlidingFriction)?.SetValue(_externalLoadCtrl.mu_M_ext);
            }
            catch (Exception)
            {
            }
        }
    }
}
