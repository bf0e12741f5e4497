using System;
using System.Windows.Forms;

using GalriVia;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// Defines dialog to be used for saving the custom template as template or for saving as new template.
    /// It contains a textbox to have the template name as first line and the others to show the commentary
    /// for the template according to the border size. It has also a maximum line length.
    /// </summary>
    public partial class SaveTemplateDialog : Form
    {
        /// <summary>
        /// Both values are read from the definition the name control edits, so they show the user's
        /// text after the dialog closes.
        /// </summary>
        public string TemplateName { get { return m_ListDefinition.Name; } } // Name
        public string TemplateComment { get { return m_ListDefinition.Comment; } } // Comment

        private FlexListDefinition m_ListDefinition = new FlexListDefinition();

        #region Methods
        public SaveTemplateDialog(string initialName, string initialComment)
        {
            this.InitializeComponent();

            // Translate
            GalriVia.SharedResources.TranslateControls(this);

            // Translated menu captions may end in an ellipsis, which is removed here so the dialog
            // title shows the bare text.
            if (!String.IsNullOrEmpty(Text) && Text.EndsWith("..."))
            {
                Text = Text.Substring(0, Text.Length - 3);
            }

            this.m_ListDefinition.Name = initialName;
            this.m_ListDefinition.Comment = initialComment;
            // The definition is assigned only after name and comment are set, so the control shows
            // the initial values when it binds.
            this.templateNameControl.ListDefinition = this.m_ListDefinition;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
