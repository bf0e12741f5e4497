using System;
using ValdeVan.FluidTools.Config.Base.Templates;

namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    // The names the template management dialog uses for the members of the template tree control.
    public partial class TemplateTreeOptionControl
    {
        public void Initialize(TemplateTree templateTree, string basePath, string templateTreeOptionIdent)
        {
            InitializeTree(templateTree, basePath, templateTreeOptionIdent);
        }

        public event EventHandler EditTemplateButtonPressHandler { add { UserWantsToEditTemplate += value; } remove { UserWantsToEditTemplate -= value; } }

        public event EventHandler CreateNewTemplateButtonPressHandler { add { UserWantsToCreateNewTemplate += value; } remove { UserWantsToCreateNewTemplate -= value; } }

        public event EventHandler GeneralDoubleclickHandler { add { TemplateDoubleClicked += value; } remove { TemplateDoubleClicked -= value; } }

        public partial class SelectedTemplateChangedEventArgs
        {
            public string FileName => TemplateFileName;
            public string SelectedTemplate => TemplateOptionIdent;
            public string FullPathWithinTree => NodeFullPath;
            public string ToolTipText => TemplateToolTipText;
        }
    }
}
