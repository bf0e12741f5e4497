/*
 * Holds a listing as plain properties: a version string, lists of archives and files each with a
 * name, length and hash, and folders each with a hash.
 */
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO.Compression;

namespace SymbolServiceDataDownloader {
  class JsonFoldersAndFiles {
    public string version { get; set; }
    public List<Archives> archives { get; set; }
    public List<Folders> folders { get; set; }
    public List<Files> files { get; set; }

    public class Archives {
      public string archive { get; set; }
      public int length { get; set; }
      public string hash { get; set; }
    }

    public class Folders {
      public string folder { get; set; }
      public string hash { get; set; }
    }

    public class Files {
      public string file { get; set; }
      public int length { get; set; }
      public string hash { get; set; }
    }
  }
}
