using System;
using ValdeVan.FluidTools.Config.Base.Templates;

namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    // The names the template management dialog uses for the members of the template tree control.
    public partial class TemplateTreeOptionControl
    {
        public void Initialize(TemplateTree templateTree, string basePath, string templateTreeOptionIdent)
        {
            _f5cb3_(templateTree, basePath, templateTreeOptionIdent);
        }

        public event EventHandler EditTemplateButtonPressHandler { add { _f5ca6_ += value; } remove { _f5ca6_ -= value; } }

        public event EventHandler CreateNewTemplateButtonPressHandler { add { _f5ca7_ += value; } remove { _f5ca7_ -= value; } }

        public event EventHandler GeneralDoubleclickHandler { add { _f5ca8_ += value; } remove { _f5ca8_ -= value; } }

        public partial class SelectedTemplateChangedEventArgs
        {
            public string FileName => _f5cb0_;
            public string SelectedTemplate => _f1863_;
            public string FullPathWithinTree => _f5cb1_;
            public string ToolTipText => _f5cb2_;
        }
    }
}
