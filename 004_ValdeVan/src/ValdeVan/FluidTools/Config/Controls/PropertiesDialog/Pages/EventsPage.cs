/*
 * Builds a properties-dialog page for a component's event handlers. The static factory returns
 * null instead of throwing when the component is null or construction throws. The constructor
 * turns the given styles, a header and one "Events" subsection into a six-column page description
 * and stores its XML form. When cells are created later, only the cell with ident "Events" gets
 * double-click turned on.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Collections.Generic;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using GalriVia;
using OptionsPage = ValdeVan.FluidTools.Config.Base.OptionsPage;
using OptionsPageBuilder = ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    public class EventsPage : OptionsPage.OptionsPage
    {
        private FTComponent _component;

        public static EventsPage Create(List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent component)
        {
            try
            {
                if (component != null)
                {
                    return new EventsPage(pageStyles, component);
                }
            }
            catch (Exception) {}
            return null;
        }

        protected EventsPage(List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent component) : base("events")
        {
            _component = component;
            DisplayName = "~TabEventHandlers";
            Image = "dialog-comp-props-tab-events";
            var mainPage = new Base.OptionsPageBuilder.Page(Ident) {DisplayName = DisplayName, Image = Image, Columns = 6};
            // A null style list is allowed and just means no styles are added.
            if (pageStyles != null)
            {
                foreach (var style in pageStyles)
                {
                    mainPage.AddStyle(style);
                }
            }

            mainPage.Body.Text = DisplayName;
            mainPage.Body.Style.Ident = "header";
            mainPage.Body.AddRow().AddSubsection("Events");
            // Built only after all styles and rows are added, so the stored node holds the
            // complete page; the local builder page is not kept.
            XmlNode = mainPage.CreateXmlNode(false);
        }

        public override void OptionCellCreated(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            // The base handling runs first, so the double-click flag set below is applied on top
            // of it.
            base.OptionCellCreated(sender, eventArgs);
            var control = sender as BrineVio.CustomCell;
            // The match is exact and case-sensitive; every other cell is left as the base call set
            // it.
            if (control != null && control.Ident == "Events")
            {
                control.EnableDoubleClick = true;
            }
        }

        public void ApplyValuesTo(FTComponent c)
        {
        }
    }
}
