namespace TortaTro
{
    public class cParameter
    {
        public bool StartDownload;					// Start read thread in 'Get_Webfile'
        // Template string for URL to read. Each %s is replaced with next parameter in 'parameter' list
        public string UrlTemplate = "";

        // Contains return values for query 'FileList'. %s represent filename, %d filesize
        // %x represent a value which is not used, %t represent timestamp (not supported)
        public string ReturnValuesTemplate = "";

        /// <summary>
        /// Stores both templates as given; no placeholder is checked or replaced here.
        /// </summary>
        public cParameter(string url_template, string returnValues_template, bool startDownload)
        {
            UrlTemplate = url_template;
            ReturnValuesTemplate = returnValues_template;
            StartDownload = startDownload;
        }
    }
}
