namespace VellaZo.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.8.1.0")]
    internal sealed class UserSettings : global::System.Configuration.ApplicationSettingsBase
    {
        
        private static UserSettings defaultInstance = ((UserSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new UserSettings())));

        public static UserSettings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
