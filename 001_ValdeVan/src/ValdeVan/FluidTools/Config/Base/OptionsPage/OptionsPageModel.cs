/*
 * Declares a presenter that can fetch option cells by ident and refresh the view, and the contract
 * for an item on an options page.
 */
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using System.ComponentModel;

namespace ValdeVan.FluidTools.Config.Base.OptionsPage
{
    /// <summary>
    /// Interface to a presenter.
    /// </summary>
    public interface IOptionsPresenter
    {
        object GetOptionCell( string ident );
        /// <summary>
        /// The three overloads refresh everything, a single option, or a list of options, each
        /// identified by ident.
        /// </summary>
        void UpdateOptionsView();
        void UpdateOptionsView( string optionIdent );
        void UpdateOptionsView( List<string> optionIdentList );
    }

    public interface IOptionsPageItem
    {
        string Ident { get; }
        string DisplayName { get; set; }
        string ToolTip { get; set; }
        bool Visible { get; set; }
        /// <summary>
        /// The XML node that defines the item; it is settable, so it can be assigned after
        /// construction.
        /// </summary>
        XmlNode DefinitionNode { get; set; }
    }
}
