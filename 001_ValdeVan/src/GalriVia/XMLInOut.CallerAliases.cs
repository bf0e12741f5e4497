using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace GalriVia
{
    // Members of the reader/writer and of its catalogue entries that callers in other files use
    // under a name no piece declares; each reaches the member that holds the same job or datum.
    public partial class XMLInOut
    {
        /// <summary>Name and version of the writing program (written into and read from a file's root element).</summary>
        public string AppName { get { return creator_app; } set { creator_app = value; } }
        public string app_name { get { return creator_app; } set { creator_app = value; } }
        public string app_version { get { return creator_version; } set { creator_version = value; } }
        /// <summary>Folder of the calling program, set by the catalogue readers' callers.</summary>
        public string AppDir { get; set; }


        /// <summary>Preview of a drawing file for the file dialogs (GetBitmapFromFileDelegate).</summary>
        public Bitmap _f3c82_(string filename, int w, int h, BackgroundWorker worker) { return MakeThumb(filename, w, h, worker); }

        // The element and attribute writers under the names OutputXMLToHTML (XMLInOut.HtmlExport.cs) uses.
        private bool WriteStartElement(string internal_name) { return OpenElement(internal_name); }
        private bool WriteAttributeString(string internal_name, string value) { return WriteStringAttribute(internal_name, value); }

        /// <summary>Prepares reading a drawing held in memory; ReadXMLFile(null, ...) then reads it.</summary>
        public bool ReadXmlFromByteArray(byte[] all) { return OpenInputFromData(all); }
        public FTCircuit ReadXMLFile(string filename, string base_path) { return ReadCircuitFile(filename, base_path); }

        public partial class DkiDbStruct
        {
            /// <summary>Background colour and info id of the entry, beside their _s twins.</summary>
            public Color bg_color { get { return detail_color; } set { detail_color = value; } }
            public string info_id { get { return contact_info; } set { contact_info = value; } }
            /// <summary>Designation, description and the customer's article number of the entry.</summary>
            public string name { get { return _f1f2a_; } set { _f1f2a_ = value; } }
            public string descrip { get { return _f1f2b_; } set { _f1f2b_ = value; } }
            public string custNo { get { return article_no; } set { article_no = value; } }
            /// <summary>Further part numbers under which the entry is found.</summary>
            public List<AdditionalKey> AdditionalKeys;

            /// <summary>
            /// One additional search key of an entry: the added part number, the part number of
            /// the entry it leads to, and the group (id and name) it belongs to.
            /// </summary>
            public class AdditionalKey
            {
                public string AddKeyPartNo;
                public string BasePartNo;
                public string GroupId;
                public string GroupName;

                public AdditionalKey(string addkey_partno, string base_partno, string group_id, string groupname)
                {
                    AddKeyPartNo = addkey_partno;
                    BasePartNo = base_partno;
                    GroupId = group_id;
                    GroupName = groupname;
                }
            }
        }
    }
}
