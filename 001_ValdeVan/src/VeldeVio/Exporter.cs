namespace VeldeVio
{
    /// <summary>
    /// The command line export (GraphicsExporter.ExportFromCommandLine: -in=, -out=, -format=, -res= with the language
    /// database and the component knowledge base) under the name the converter starts it by.
    /// </summary>
    public static class Exporter
    {
        public static bool Run(string[] args, string langDb, string compatKb, string appName, string appVersion, out string message)
        {
            return GraphicsExporter.ExportFromCommandLine(args, langDb, compatKb, appName, appVersion, out message);
        }
    }

    /// <summary>
    /// The same export under the name the drawing program's start calls when it is given export
    /// arguments.
    /// </summary>
    public static class CrossPlattformXMLExport
    {
        public static bool Export(string[] args, string langDb, string compatKb, string appName, string version, out string exportFile)
        {
            return GraphicsExporter.ExportFromCommandLine(args, langDb, compatKb, appName, version, out exportFile);
        }
    }
}
