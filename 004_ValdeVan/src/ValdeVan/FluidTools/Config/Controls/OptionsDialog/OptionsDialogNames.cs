using System;
using System.Drawing;
using ValdeVan.FluidTools.Config.Base.Options;

namespace ValdeVan.FluidTools.Config.Controls.OptionsDialog
{
    // Members of the options dialogs under the names the main window uses.
    public partial class OptionsDialog
    {
        /// <summary>
        /// Version of the program that shows the dialog.
        /// </summary>
        public string AppVersion { get; set; }

        public string _f1a2e_ { get { return AppVersion; } set { AppVersion = value; } }

        public Action<OptionsCollection> _f5b12_ { get { return OpenCustomizedOptionPage; } set { OpenCustomizedOptionPage = value; } }
    }

    public partial class OptionsManagementControl
    {
        public Font _f5b26_ { get { return PageListFont; } set { PageListFont = value; } }
        public Font _f5b28_ { get { return FirstLevelFont; } set { FirstLevelFont = value; } }
        public Font _f5b2a_ { get { return SecondLevelFont; } set { SecondLevelFont = value; } }
    }
}

namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    public partial class TemplateManagementDialog
    {
        /// <summary>
        /// Version of the program that shows the dialog.
        /// </summary>
        public string AppVersion { get; set; }

        public string _f1a2e_ { get { return AppVersion; } set { AppVersion = value; } }

        public SelectionResult _f1862_ { get { return Result; } }

        public SelectionResult selection { get { return Result; } }

        public string _f1863_ { get { return SelectedTemplate; } }

        public void _f5ca9_(string fileName) { AddFileNameAndSelectedTemplate(fileName); }
    }
}
