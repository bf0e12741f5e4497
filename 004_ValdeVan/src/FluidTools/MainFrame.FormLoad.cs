/*
 * Runs the main window's whole startup in one load handler, in a fixed order: registry settings,
 * hiding of features that are not present, conversion of XML data files to .db, symbol
 * specifications and language tables, a license search loop, and then data loading, layout restore
 * and timers. State is shared mainly through SharedResources static fields and the options object
 * _f1aa9_, so later steps depend on values set by earlier ones. Each conversion has to finish
 * before the matching .db file is read, and the language table has to be complete before the
 * program language is chosen and the frame is translated. Symbol loading runs on a background
 * worker, and the main thread waits for both symbol trees before it builds the library window.
 * When the license search ends without a license, the form is closed and the handler returns
 * before data loading starts.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Messaging;
using System.Net.Http;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.Utils;
using FTDataBase;
using TelriBex;
using GalriVia;
using LantaLix;
using SymbolServiceDataDownloader;
using ValdeVan.Common.Controls;
using ValdeVan.FluidTools.Network;
using ValdeVan.FluidTools.Network.Rla;
using System.Net.Http.Headers;

using RegistryKey = Microsoft.Win32.RegistryKey;
using Registry = Microsoft.Win32.Registry;
using View = DevExpress.XtraGrid.Views.Grid.GridView;
using CderHandle = System.IntPtr;
using Options = GalriVia.Options;

namespace FluidTools
{
  public partial class MainFrame : Form
  {
    /// <summary>
    /// The handler uses neither sender nor e. Every path that calls Close returns at once, so the
    /// code after the license loop runs only once a license has been found.
    /// </summary>
    private void _f1bcc_(object sender, EventArgs e)
    {
      SharedResources._f33ea_ = _f1a2e_;
      // _f33bb_ is later compared with _f33bc_ for the educational and test product types, and a
      // value at or below it sets the remaining license time to zero.
      SharedResources._f33bb_ = _c8d_._fce3_() - 1965 + 3;
      // The symbol-folder setting comes from the current user's registry. If the key is missing,
      // create_symbol_folder keeps its current value and no dialog is shown.
      RegistryKey fest_reg = Registry.CurrentUser.OpenSubKey(RegKeyZallevia);
      if (fest_reg != null)
      {
        try
        {
          // When the value name is absent, GetValue returns the current field value as the
          // default. A registry value that is not a string makes the cast throw, and the catch
          // below then clears the setting.
          SharedResources.create_symbol_folder = (string)fest_reg.GetValue(RegStringCreateSymbolFolder, SharedResources.create_symbol_folder);
          if (!string.IsNullOrEmpty(SharedResources.create_symbol_folder))
          {
            if (Directory.Exists(SharedResources.create_symbol_folder))
            {
              // Only subfolders count here. A folder that holds files but no subfolders is still
              // treated as empty, and the user is asked whether to build the structure.
              if (Directory.GetDirectories(SharedResources.create_symbol_folder).Length != 0)
              {
                _fd00_(SharedResources.create_symbol_folder + Environment.NewLine + "is not empty", _f1a2a_, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
              }
              else if (_fd00_(SharedResources.create_symbol_folder + Environment.NewLine + "Create component library folder structure?", _f1a2a_, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
              {
                // This only records the request. The folder structure is not built in this method.
                SharedResources.create_symbol_folder_requested = true;
              }
            }
            else
            {
              _fd00_(SharedResources.create_symbol_folder + Environment.NewLine + "does not exist", _f1a2a_, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
          }
        }
        catch
        {
          // Any failure while reading or checking the folder clears the setting, so later code
          // sees no folder at all.
          SharedResources.create_symbol_folder = null;
        }
        fest_reg.Close();
      }
      try
      {
        // In a 64-bit process both 3D delegates are switched to the 64-bit entry points before the
        // first call. In a 32-bit process they keep the value they had before this handler ran.
        if (Environment.Is64BitProcess == true)
        {
          Init3D = new Init3D_delegate(Init3D_64);
          Handle3DEvent = new Handle3DEvent_delegate(Handle3DEvent_64);
        }

        // The result of Init3D is kept in _f1a3c_. If Init3D or a step before it throws, the outer
        // catch sets _f1a3c_ to 0.
        _f1a3c_ = Init3D(Handle, 1U);

        string preRegKey_DownloadLib = "Software\\Zallevia\\CreateDownloadData";
        string keyUseLocalFiles = "UseLocalFiles";
        string keyTestServer = "UseTestServer";

        try
        {
          RegistryKey regKey_DownloadLib = Registry.CurrentUser.OpenSubKey(preRegKey_DownloadLib);

          if (regKey_DownloadLib != null)
          {
            // Both values are read as strings and parsed with Boolean.TryParse, so only true or
            // false in any letter case take effect. A missing or unparsable value changes nothing
            // and adds nothing to the title suffix.
            if (Boolean.TryParse((string)regKey_DownloadLib.GetValue(keyTestServer), out Boolean isTestServer))
            {
              _f1a2d_ = isTestServer;
              // _f1a2c_ is appended to AppName for the window title later in this method. For
              // example, UseTestServer=true adds "  -  Server: Test".
              _f1a2c_ += "  -  Server: " + (isTestServer ? "Test" : "Prod");
            }
            if (Boolean.TryParse((string)regKey_DownloadLib.GetValue(keyUseLocalFiles), out Boolean useLocalFiles))
            {
              // The flag is inverted: UseLocalFiles=true switches prefer_user_folders off. Further down,
              // prefer_user_folders can only be narrowed again, by checking that the library files exist.
              SharedResources.prefer_user_folders = !useLocalFiles;
              _f1a2c_ += "  -  Data Path: " + SharedResources.db_path;
            }
            // The key is closed only if no cast above threw. A throw jumps past Close into the
            // empty catch.
            regKey_DownloadLib.Close();
          }
        }
        catch { }
      }
      catch
      {
        _f1a3c_ = 0;
      }
      SharedResources.creator_app = AppName;
      SharedResources._f1fb8_ = _f1fb8_;
      _f21fc_.Visible = false;

      // Proxy credential handling gets the registry key for saved credentials, the program's
      // translation function for its texts, and this form as its parent.
      HttpClientFactory.Instance.ProxyCredentialManager = new ProxyCredentialManager(RegKeyProxyCredentials, text => SharedResources.TransProg(text)) { ParentForm = this };

      HttpClientFactory.Instance.UserAgent = $"FluidDraw Professional/{_f1a2e_}";

      try
      {
        // The older menu files are copied only when the user data folder did not exist before this
        // start. Later starts find the folder and skip the copy.
        if (!Directory.Exists(SharedResources.user_data_path))
        {
          Directory.CreateDirectory(SharedResources.user_data_path);
          if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
          {
            try
            {
              // TrimEnd('7') removes every trailing '7', so a path ending in "Data7" gives "Data".
              // A path with no trailing 7 gives the folder that was just created, which holds no
              // XML files yet.
              string menu_folder = SharedResources.user_data_path.TrimEnd('7');
              if (Directory.Exists(menu_folder))
              {
                // _f1a43_ records that an older folder was found. At the end of loading it shows
                // the new-feature settings dialog for the V7 product.
                _f1a43_ = true;
                string[] xmlfiles = Directory.GetFiles(menu_folder, "*.xml");
                foreach (string menu_file in xmlfiles)
                {
                  string file_name = Path.GetFileName(menu_file);
                  // menu config
                  if (file_name.ToLower() == "menuconfig.xml")
                  {
                    // The older MenuConfig.xml, matched in any letter case, is copied as
                    // MenuConfig7.xml, and every other XML file keeps its name. File.Copy does not
                    // overwrite, so an existing target throws and the catch stops the remaining
                    // copies.
                    file_name = "MenuConfig7.xml";
                  }
                  File.Copy(menu_file, Path.Combine(SharedResources.user_data_path, file_name));
                }
              }
            }
            catch { }
          }
        }
      }
      catch { }

      if (!SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
      {
        // not an error, just some ctomisation for the P7 product
        try
        {
          toolStripLineEnd.DropDownItems.Remove(MenuItemLineEnd9);
          toolStripLineEnd.DropDownItems.Remove(MenuItemLineEnd8);
          toolStripLineEnd.DropDownItems.Remove(MenuItemLineEnd7);
          toolStripLineStart.DropDownItems.Remove(MenuItemLineStart9);
          toolStripLineStart.DropDownItems.Remove(MenuItemLineStart8);
          toolStripLineStart.DropDownItems.Remove(MenuItemLineStart7);
        }
        catch { }
      }

      // These drawing menu entries and toolbar items are hidden at every start, whatever features
      // are present.
      MenuItemDrawTerminalAssignmentDiagram.Visible = false;
      MenuItemDrawCableList.Visible = false;
      MenuItemDrawCableMap.Visible = false;
      MenuItemDrawTubeList.Visible = false;
      MenuItemDrawWiringList.Visible = false;
      _f21ff_.Visible = false;
      ToolStripButtonDrawPartsList.Visible = false;

      // The icon is loaded from an embedded resource resolved relative to MainFrame's type. The
      // same Icon object is then handed to SharedResources._f33a3_.
      Icon = new Icon(typeof(MainFrame), "Resources.FluidTools_B.ico");
      SharedResources._f1ba0_ = _f1ba0_;
      SharedResources._f33a3_ = Icon;
      string ft_path = Path.Combine(SharedResources.bin_path, "license.txt");
      if (File.Exists(ft_path))
      {
        string[] lines = File.ReadAllLines(ft_path);
        // Only the first line of license.txt is used, cut to at most 14 characters. For example, a
        // 20-character line keeps its first 14. An empty file or an empty first line leaves
        // _f1bb0_ unchanged.
        if (lines.Length != 0 && lines[0].Length > 0)
        {
          SharedResources._f1bb0_ = lines[0].Substring(0, Math.Min(lines[0].Length, 14));
        }
      }

      string transString = "";
      transString = SharedResources.TransProg("Searching for license servers...");
      AboutBoxFluidDraw2 aboutBoxWait = null;

      SearchInfoWindow searchDlg = null;
      // A wait window is shown only when Program._f2702_ is null. Otherwise that form is already
      // on screen, and it is closed near the end of loading. The FluidDrawV6 feature decides which
      // wait window is used, and whichever one was shown is hidden and disposed near the end.
      if (Program._f2702_ == null)
      {
        if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
        {
          aboutBoxWait = new AboutBoxFluidDraw2(transString, true, SharedResources.language_program);
          aboutBoxWait.StartPosition = FormStartPosition.CenterScreen;
          aboutBoxWait.Show();
          aboutBoxWait.Refresh();
        }
        else
        {
          searchDlg = new SearchInfoWindow(transString);
          searchDlg.StartPosition = FormStartPosition.CenterScreen;
          searchDlg.Show();
          searchDlg.Refresh();
        }
      }

      using (Graphics graphics = CreateGraphics())
      {
        // The scale is DpiX divided by 96. For example, 144 DPI gives 1.5 and 96 DPI gives 1.0.
        SharedResources.dpi_scale = (double)graphics.DpiX / 96.0;
      }

      // _f1aa9_ holds the user options for the rest of loading. Its custom designations, program
      // language and layout fields are read and changed further down.
      _f1aa9_ = new UserOptions(this, RegKeyOptions, true);
      // The side panels' widths as saved: a start that ends at the licence check saves them again at its closing.
      _f1b6a_ = Options.FTOptions.LeftDockWidth.Value;
      _f1b6b_ = Options.FTOptions.RightDockWidth.Value;

      if (Options.FTOptions.EnableLicenseLogFile.Value)
      {
        // _f1c48_ is called here when license logging is enabled. It is called again later if a
        // debug marker file from an earlier start is found.
        _f1c48_();
      }


      // skip_first_connection_error starts as true and becomes false only when symbol translations
      // are merged into the language list. While it is still true, lang.db is read again without
      // merging, which replaces the list.
      bool skip_first_connection_error = true;

      // Each block hides the controls of a feature that _f3369_ reports as absent. Controls of
      // present features are left as they are.
      if (!SharedResources._f3369_(SharedResources._f3363_.DrawingFrameEditor))
      {
        _f2277_.Visible = false;
        _f2278_.Visible = false;
      }
      if (!SharedResources._f3369_(SharedResources._f3363_.DefineAndDeleteConnector))
      {
        _f2247_.Visible = false;
        _f21fd_.Visible = false;
        _f21fe_.Visible = false;
      }
      if (!SharedResources._f3369_(SharedResources._f3363_.CurrentPathDisplay))
      {
        _f2274_.Visible = false;
      }
      if (!SharedResources._f3369_(SharedResources._f3363_.Diagnosis))
      {
        MenuItemDiagnosis.Visible = false;
      }
      if (!SharedResources._f3369_(SharedResources._f3363_.Grafcet))
      {
        MenuItemViewGrafcet.Visible = false;
      }

      // This worker and the next one are only created and wired here. Nothing in this method
      // starts them.
      _f1b36_ = new BackgroundWorker();
      _f1b36_.WorkerSupportsCancellation = true;
      _f1b36_.DoWork += _f1f7d_;
      _f1b36_.RunWorkerCompleted += _f1f80_;

      _f1b34_ = new BackgroundWorker();
      _f1b34_.WorkerSupportsCancellation = true;
      _f1b34_.DoWork += UpdateCheckWorker_DoWork;
      _f1b34_.RunWorkerCompleted += UpdateCheckWorker_RunWorkerCompleted;

      //get and convert databases from .xml to .db
      {
        // Mode passed to GetTeldevelInfo: 2 when the Teldevel log-file registry value is "1" or "true",
        // otherwise 1. A value that cannot be read falls back to 1.
        int int_lib_type = 1;

        RegistryKey key = Registry.CurrentUser.OpenSubKey(RegKeyTeldevelServer);

        if (key != null)
        {
          try
          {
            string teldevel_logfile = (string)key.GetValue(RegStringLogFile, "0");

            if (teldevel_logfile == "1" || teldevel_logfile.ToLower() == "true")
            {
              int_lib_type = 2;
            }
          }
          catch
          {
            int_lib_type = 1;
          }

          key.Close();
        }

        _c273_.GetTeldevelInfo(SharedResources.bin_path, int_lib_type);
        SharedResources.LicenseRuntime = LicenseRuntimeAnswer;

        try
        {
          // Each BMP in the extensions folder becomes a toolbar button. Its file name without
          // extension is used as tag and tooltip, and the first run of digits in that name gives
          // the insert position.
          string symbolbmppath = SharedResources.extensions_path;
          if (Directory.Exists(symbolbmppath))
          {
            string[] bmpfiles = Directory.GetFiles(symbolbmppath, "*.bmp");
            foreach (string bmpfile in bmpfiles)
            {
              ToolStripButton item = new ToolStripButton("", new Bitmap(bmpfile), UserToolButton_Click);
              item.Tag = Path.GetFileNameWithoutExtension(bmpfile);
              item.ToolTipText = Path.GetFileNameWithoutExtension(bmpfile);
              int indexInsert = 0;
              // For example, "Tool12abc" captures 12, and the button is inserted at index 12. A
              // name without digits leaves the pos group empty, so TryParse fails and the button
              // goes to index 0. An index above the current item count makes Insert throw, and the
              // catch then ends the loop.
              var match = Regex.Match(Path.GetFileNameWithoutExtension(bmpfile), @"\D*?(?<pos>\d+)");
              if (match != null && match.Groups.Count == 2)
                int.TryParse(match.Groups["pos"].ToString(), out indexInsert);
              toolStripFileEdit.Items.Insert(indexInsert, item);
            }
          }
        }
        catch { }

        // Each ConvertDatabaseFile call converts one named XML database to .db. These calls must run before
        // the matching .db files are read below.
        ConvertDatabaseFile("sym_conv");

        ConvertDatabaseFile("X_VARIANTS");
        ConvertDatabaseFile("X_PART_NUMBER_MAPPING");
        ConvertDatabaseFile("X_FDDATA");
        ConvertDatabaseFile("X_FDRULES");
        ConvertDatabaseFile("X_UNPLACED_SYMBOLS");
        ConvertDatabaseFile("X_VARIANTS2D");
        ConvertDatabaseFile("X_CONTACT_IMAGE_MAP");
        ConvertDatabaseFile("X_CIRCTYPES");
        ConvertDatabaseFile("X_CLASS2SYM");
        ConvertDatabaseFile("X_MATID2SYM");
        ConvertDatabaseFile("X_OBJ2MAIN");
        ConvertDatabaseFile("X_SYM2CONN");
        ConvertDatabaseFile("X_DOCK");
        ConvertDatabaseFile("X_IMXPARTS");
        ConvertDatabaseFile("X_SYMGROUPS");

        string[] domainfilesxml = null;
        try
        {
          // Every xdki*.xml in the data folder is converted by PackXmlFile into a file with the
          // same name and a .db extension, so xdki_ENUS.xml becomes xdki_ENUS.db. A failure on one
          // file stops the remaining ones.
          domainfilesxml = Directory.GetFiles(SharedResources.db_path, "xdki*.xml", SearchOption.TopDirectoryOnly);
          if (domainfilesxml != null)
            foreach (string domainfile in domainfilesxml)
            {
              XMLInOut.PackXmlFile(domainfile, Path.ChangeExtension(domainfile, "db"));
            }
        }
        catch { }

        // Runs inside the progress dialog. The JPGs are first processed to 360x240 with progress
        // capped at 100. The embedded tool is then extracted into the pic folder and run with
        // /auto, with that folder as the working directory. Its AllInOne.bin output replaces
        // img.bin, which is converted to img.db. Finally the temporary tool, the .bin and the
        // source JPGs are deleted, so the next start skips this step. If ShrinkImages returns false,
        // nothing is deleted.
        Func<CancellableProgressDialog, CancellationToken, Task> convertImageContent = (dlg, token) =>
        {
          try
          {
            string binImgFolder = Path.Combine(SharedResources.db_path, "pic");
            string[] binImgFiles = Directory.GetFiles(binImgFolder, "*.jpg", SearchOption.TopDirectoryOnly);
            if ((binImgFiles != null) && (binImgFiles.Length > 0))
            {
              // The size and the progress callback are passed straight through. A callback value
              // of 150 is shown as 100.
              if (ImageUtils.ShrinkImages(binImgFiles, 360, 240, (n) => { dlg.ProgressPosition = Math.Min(100, n); }, token))
              {
                string fhpath = Path.Combine(binImgFolder, "FluidToolsPicManager.exe");
                using (Stream strm = Assembly.GetExecutingAssembly().GetManifestResourceStream("FluidTools.Resources.FluidToolsPicManager.exe"))
                using (FileStream fs = new FileStream(fhpath, FileMode.Create))
                using (BinaryWriter w = new BinaryWriter(fs))
                {
                  // The embedded tool is copied in chunks of up to 32000 bytes until Read returns
                  // 0.
                  byte[] terms = new byte[32000];
                  int cnt = 0;
                  while ((cnt = strm.Read(terms, 0, terms.Length)) > 0)
                  {
                    w.Write(terms, 0, cnt);
                  }
                  w.Flush();
                }
                // The working directory is changed for the tool. The caller saves the previous
                // directory and restores it in its finally block.
                Directory.SetCurrentDirectory(binImgFolder);
                Process api_fh = Process.Start(new ProcessStartInfo(fhpath, "/auto") { UseShellExecute = true });
                api_fh.WaitForExit();
                File.Delete(fhpath);
                string imgbinpath = Path.Combine(SharedResources.db_path, "img.bin");
                if (File.Exists(imgbinpath))
                {
                  File.Delete(imgbinpath);
                }
                // If the tool produced no AllInOne.bin, File.Move throws. The catch then skips the
                // conversion and keeps the JPGs, so this step runs again on the next start.
                File.Move(Path.Combine(binImgFolder, "AllInOne.bin"), imgbinpath);
                XMLInOut.PackXmlFile(imgbinpath, Path.ChangeExtension(imgbinpath, "db"));
                File.Delete(imgbinpath);

                foreach (string f in binImgFiles)
                {
                  File.Delete(f);
                }
              }
            }
          }
          catch { }

          // Cancellation is reported only after the work has ended. ShrinkImages also receives the
          // token.
          token.ThrowIfCancellationRequested();
          return Task.CompletedTask;
        };

        // The previous directory is saved because the conversion changes it, and the finally block
        // restores it even when the dialog throws.
        string prevDir = Directory.GetCurrentDirectory();
        try
        {
          string binImgFolder = Path.Combine(SharedResources.db_path, "pic");
          if (Directory.Exists(binImgFolder))
          {
            string[] binImgFiles = Directory.GetFiles(binImgFolder, "*.jpg", SearchOption.TopDirectoryOnly);
            if ((binImgFiles != null) && (binImgFiles.Length > 0))
            {
              // The dialog runs convertImageContent modally, owned by Program._f2702_. It is shown
              // only when the pic folder still holds JPG files.
              using (CancellableProgressDialog dlg = new CancellableProgressDialog(AppName, "Cancel", convertImageContent))
              {
                dlg.OperationName = "Converting data bases and pictures";
                dlg.InfoText = "Please wait...";
                dlg.ShowDialog(Program._f2702_);
              }
            }
          }
        }
        catch { }
        finally { Directory.SetCurrentDirectory(prevDir); }

        // domain knowledge file
        XMLInOut inout = new XMLInOut(_f132f_);
        using (Stream strm = SharedResources.OpenPackedInstallFile(Path.Combine(SharedResources.kb_path, "domain-kb.xml")))
        {
          // The specs from domain-kb.xml form the base dictionary. Specs built from the converted
          // database files below replace entries that have the same name.
          FTSymbolSpecs = inout.XMLReadSymbolSpecs(strm, null, null);
        }

        // symbol specification
        byte[] domainxdki = null;
        byte[] domainxfdrules = null;
        byte[] domainxunplaced = null;
        byte[] domainxcontactimagemap = null;
        try
        {
          domainxdki = XMLInOut.ReadFileBytes(Path.Combine(SharedResources.db_path, "X_FDDATA.db"), null);
          domainxfdrules = XMLInOut.ReadFileBytes(Path.Combine(SharedResources.db_path, "X_FDRULES.db"), null);
          domainxunplaced = XMLInOut.ReadFileBytes(Path.Combine(SharedResources.db_path, "X_UNPLACED_SYMBOLS.db"), null);
          domainxcontactimagemap = XMLInOut.ReadFileBytes(Path.Combine(SharedResources.db_path, "X_CONTACT_IMAGE_MAP.db"), null);
          // Only X_FDDATA and X_UNPLACED_SYMBOLS are checked for null. A null array for either of
          // the other two makes its MemoryStream constructor throw, and the catch then keeps only
          // the domain-kb specs.
          if ((domainxdki != null) && (domainxunplaced != null))
          {
            using (MemoryStream strm0 = new MemoryStream(domainxdki),
                   strm1 = new MemoryStream(domainxunplaced),
                   strm2 = new MemoryStream(domainxcontactimagemap),
                   strm3 = new MemoryStream(domainxfdrules))
            {
              // _f3428_ holds the combined XML stream built from the four files. It is read once
              // here and rewound to position 0, so the next reader starts at the beginning.
              SharedResources._f3428_ = SymbolSpecificationExporter.CreateFluidToolsXml(strm0, strm1, strm2, strm3);

              var list0 = inout.XMLReadSymbolSpecs(SharedResources._f3428_, null, null);
              SharedResources._f3428_.Position = 0;
              if (list0 != null)
                foreach (SymbolSpec sd in list0.Values)
                {
                  // The indexer overwrites an existing name or adds a new one. A spec present in
                  // both sources therefore ends up with the database version.
                  FTSymbolSpecs[sd.name] = sd;
                }
            }
          }
        }
        catch { }
        // SymbolSpecification is published only after the merge, so later readers see the combined
        // dictionary.
        SharedResources.SymbolSpecification = FTSymbolSpecs;

        //look for language file
        string dbfile = Path.Combine(SharedResources._f33e6_, "lang_zallevia.xml");
        // The settings folder copy of lang_zallevia.xml wins. If both copies exist, the user is
        // warned which one is loaded.
        if (!File.Exists(dbfile))
        {
          dbfile = Path.Combine(SharedResources.db_path, "lang_zallevia.xml");
        }
        else if (File.Exists(Path.Combine(SharedResources.db_path, "lang_zallevia.xml")))
        {
          _fd00_("Two different versions of \"lang_zallevia.xml\" found." + "\n" + "Loading file: " + dbfile);
        }

        //apply zallevia language file if found
        bool useSymLanguageFile = false;

        if (File.Exists(dbfile))
        {
          useSymLanguageFile = true;

          // _f3400_ is cleared here. The fill-in of empty translations further down runs only if
          // it is non-null again by then.
          SharedResources._f3400_ = null;
          try
          {
            // lang_sym is converted first so that lang_sym.db exists and is current before it is
            // read.
            ConvertDatabaseFile("lang_sym");

            XMLInOut inout_db = new XMLInOut(null);
            // lang_sym.db is loaded first. lang_zallevia.xml is then merged over it, and the result
            // is written to lang_sym.xml and converted again, so the symbol translations include
            // the user's edits.
            Dictionary<String, SharedResources.LanguageTexts> idlist2 = inout_db.ReadLanguageTable(Path.Combine(SharedResources.db_path, "lang_sym.db"),
              out List<String> c0, out String[] p0, out List<String> lbl, out String[] v0, out List<String> d19e_idents, out String[] d4, null, out _f1b7c_);
            // The second read receives idlist2 and lbl, so lang_zallevia.xml entries are merged
            // into the existing table. A null result skips writing and the second conversion.
            idlist2 = inout_db.ReadLanguageTable(dbfile, idlist2, lbl);
            if (idlist2 != null)
            {
              //safe modified file anyway
              inout_db.WriteSymbolStringTable(Path.Combine(SharedResources.db_path, "lang_sym.xml"), lbl, v0, idlist2);

              if (inout_db != null)
              {
                //use modified languagefile
                ConvertDatabaseFile("lang_sym");
              }
              else
              {
                _fd00_("Failed to import \"lang_sym.xml\".");
              }
            }
          }
          catch
          {
            _fd00_("Failed to import \"lang_sym.xml\".");
          }
        }

        // lang is converted after the optional lang_sym step and before the language tables are
        // read below.
        ConvertDatabaseFile("lang");

        // The downloader gets the user data, database, symbol and update folders, the app name and
        // version, and InitializeSymbolService as a callback. It is used below to install staged
        // updates and to start the update check.
        ss_downloader = new SymbolServiceDataDownloader.SymbolServiceDownloader(
          true,
          SharedResources._f33f7_,
          SharedResources.user_data_path,
          SharedResources.user_db_path,
          SharedResources.user_sym_path,
          SharedResources.update_path,
          AppName,
          _f1a2e_,
          InitializeSymbolService);

        try
        {
          // Both user folders are created if they are missing, so the later check for server data
          // depends only on the two library files being present.
          if (!Directory.Exists(SharedResources.user_sym_path))
            Directory.CreateDirectory(SharedResources.user_sym_path);
          if (!Directory.Exists(SharedResources.user_db_path))
            Directory.CreateDirectory(SharedResources.user_db_path);

          bool bad_download = false;

          // A staged update is installed only when the update folder exists. A true result from
          // InstallStagedUpdate shows the corruption warning, and startup goes on.
          if (Directory.Exists(SharedResources.update_path))
            bad_download = ss_downloader.InstallStagedUpdate();

          if (bad_download)
          {
            _fd00_(_f1a86_, "Some library files may be corrupted. Please restart FluidDraw Professional", AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
          // Server data stays enabled only if both download folders exist and hold zallevia.lib and
          // xdki_xx.db. Otherwise startup falls back to local data.
          if (SharedResources.prefer_user_folders)
          {
            SharedResources.prefer_user_folders = Directory.Exists(SharedResources.user_sym_path) && Directory.Exists(SharedResources.user_db_path) &&
              File.Exists(Path.Combine(SharedResources.user_sym_path, "zallevia.lib")) && File.Exists(Path.Combine(SharedResources.user_db_path, "xdki_xx.db"));
          }
        }
        catch
        { }

        try
        {
          // AutomaticUpdates is 0 for off. A value of 2 passes true to StartCheck, and 1 passes
          // false.
          if (Options.FTOptions.AutomaticUpdates.Value > 0)
          {
            ss_downloader.StartCheck(Options.FTOptions.AutomaticUpdates.Value == 2);
          }
        }
        catch { }
        {
          // lbl from this read is passed to the merges below so they use the same labels. _f1b7c_
          // receives the language entries that later decide which program languages are valid.
          XMLInOut inout_db = new XMLInOut(null);
          SharedResources.language_list = inout_db.ReadLanguageTable(Path.Combine(SharedResources.inst_db_path, "lang.db"),
            out List<String> c0, out string[] p0, out List<string> lbl, out string[] v0, out List<String> d19e_idents, out string[] d4, null, out _f1b7c_);

          // Symbol translations are merged into the program language list. lang_sym.db in the data
          // folder is used only when no lang_zallevia.xml was applied, otherwise the install-folder
          // copy is used. A successful merge clears skip_first_connection_error.
          if ((!useSymLanguageFile) && File.Exists(Path.Combine(SharedResources.db_path, "lang_sym.db"))) // load new symbol translations
          {
            SharedResources.language_list = inout_db.ReadLanguageTable(Path.Combine(SharedResources.db_path, "lang_sym.db"), SharedResources.language_list, lbl);
            if (SharedResources.language_list != null)
            {
              skip_first_connection_error = false;
            }
          }
          else if (File.Exists(Path.Combine(SharedResources.inst_db_path, "lang_sym.db"))) // load new symbol translations
          {
            SharedResources.language_list = inout_db.ReadLanguageTable(Path.Combine(SharedResources.inst_db_path, "lang_sym.db"), SharedResources.language_list, lbl);
            if (SharedResources.language_list != null)
            {
              skip_first_connection_error = false;
            }
          }


          XMLInOut inout_file = new XMLInOut(null);
          if (skip_first_connection_error)
          {
            // This read passes no table to merge into, so it replaces the list and refreshes
            // _f1b7c_.
            SharedResources.language_list = inout_file.ReadLanguageTable(Path.Combine(SharedResources.inst_db_path, "lang.db"), out _f1b7c_);
          }

          _f1c1f_(Path.Combine(SharedResources.sym_path, "zallevia.lib"));
          _f1c1f_(Path.Combine(SharedResources.sym_path, "sym.lib"));

          SharedResources.reference_device = this;

          new LibraryWindow(inout_file.InputXMLDB(Path.Combine(SharedResources.bin_path, "compat.kb")), _f1aa9_.language_program, SharedResources.SymbolSpecification);

          // _f346e_ is true only for RegionAndUnits value 1, and only then does _f133f_ run.
          SharedResources._f346e_ = Options.FTOptions.RegionAndUnits.Value == 1;

          if (SharedResources._f346e_)
            _f133f_();

          // Symbol loading starts here and overlaps the license search. The main thread waits for
          // both symbol trees further down before it builds the library window.
          BackgroundWorker symLoadWorker = new BackgroundWorker();
          symLoadWorker.DoWork += symLoadWorker_DoWork;
          symLoadWorker.RunWorkerCompleted += symLoadWorker_RunWorkerCompleted;
          symLoadWorker.RunWorkerAsync();

          // If the font helper check fails, the warning is shown owned by _f1a86_, and startup
          // goes on either way.
          if (!FTPdfDoc.ValidateFontHelper(Path.Combine(SharedResources.bin_path, "FontHelper.exe")))
          {
            if (_f1a86_ != null)
            {
              MessageBox.Show(_f1a86_, "Some program files may be corrupted. Please re-install FluidDraw Professional", AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
              _fd00_(_f1a86_, "Some program files may be corrupted. Please re-install FluidDraw Professional", AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
          }

          // The part number mapping is loaded only if its converted .db file exists.
          if (File.Exists(Path.Combine(SharedResources.db_path, "X_PART_NUMBER_MAPPING.db")))
          {
            XMLInOut xml_in = new XMLInOut(null);
            xml_in._f49d9_(Path.Combine(SharedResources.db_path, "X_PART_NUMBER_MAPPING.db"), true);
          }

          var symStringUpdates = LibraryWindow.LoadSymStringUpdates();

          try
          {
            // Per-language updates from LibraryWindow overwrite existing strings or add new ones. A
            // language with no entry for an ident keeps its current text.
            if ((symStringUpdates != null) && (symStringUpdates.Count > 0))
            {
              foreach (string lang in SharedResources.language_list.Keys)
              {
                var sdlist = SharedResources.language_list[lang];
                foreach (string ident in symStringUpdates.Keys)
                {
                  if (symStringUpdates[ident].ContainsKey(lang))
                  {
                    if (sdlist.ContainsKey(ident))
                    {
                      sdlist[ident] = symStringUpdates[ident][lang];
                    }
                    else
                    {
                      sdlist.Add(ident, symStringUpdates[ident][lang]);
                    }
                  }
                }
              }
            }
          }
          catch { }

          try
          {
            // Registry text overrides: each subkey of the text-replacement key names a language.
            // Only value names starting with "~" that have a non-empty value replace texts, and
            // subkeys for languages not in the list are ignored. For example, a value "~Title"
            // under ENUS replaces that text for ENUS.
            if (SharedResources.language_list != null)
            {
              RegistryKey key_pr_tr = RegistryHelper.OpenSubKey(RegKeyTextReplacement);

              if (key_pr_tr != null)
              {
                try
                {
                  foreach (string lang in key_pr_tr.GetSubKeyNames())
                  {
                    if (SharedResources.language_list.ContainsKey(lang))
                    {
                      SharedResources.LanguageTexts langStrings = SharedResources.language_list[lang];

                      RegistryKey key_lang = key_pr_tr.OpenSubKey(lang);

                      if (key_lang != null)
                      {
                        try
                        {
                          foreach (string ident in key_lang.GetValueNames())
                          {
                            // Each value has its own try block, so one unreadable value does not
                            // stop the others.
                            try
                            {
                              if (ident != null && ident.StartsWith("~"))
                              {
                                string newstring = key_lang.GetValue(ident).ToString();
                                if (!string.IsNullOrEmpty(newstring))
                                {
                                  langStrings[ident] = newstring;
                                }
                              }
                            }
                            catch { }
                          }
                        }
                        catch { }

                        key_lang.Close();
                      }
                    }
                  }
                }
                catch { }

                key_pr_tr.Close();
              }
            }
          }
          catch { }

          try
          {
            // A custom designation from the options replaces the designation of the symbol spec
            // with the same ident.
            if (_f1aa9_.custom_designations != null)
            {
              if (SharedResources.SymbolSpecification != null)
              {
                foreach (string ident in _f1aa9_.custom_designations.Keys)
                {
                  if (SharedResources.SymbolSpecification.ContainsKey(ident))
                  {
                    SharedResources.SymbolSpecification[ident].designation = _f1aa9_.custom_designations[ident];
                  }
                  else if (!Options.FTOptions.ReferenceDesignationEN81346_2.Value)
                  {
                    SharedResources.SymbolSpecification[ident].designation = SharedResources.SymbolSpecification[ident]._designation_1;
                  }
                }
              }
            }
          }
          catch { }

          // replace empty symbol translations with another language
          try
          {
            if ((SharedResources._f3400_ != null) && (SharedResources.language_list != null))
            {
              // Idents are collected into keylist first and written after the scan, so the Keys
              // enumeration is not changed while it runs. For example, if ~X is empty in one
              // language but set in the _f3400_ language, the first language gets that text.
              List<String> keylist = new List<string>();
              SharedResources.LanguageTexts symIDs = SharedResources.language_list[SharedResources._f3400_];
              foreach (string lang in SharedResources.language_list.Keys)
              {
                if (SharedResources._f3400_ != lang)
                {
                  keylist.Clear();
                  SharedResources.LanguageTexts langIDs = SharedResources.language_list[lang];
                  foreach (string ident0 in langIDs.Keys)
                  {
                    if (string.IsNullOrEmpty(langIDs[ident0]) && !string.IsNullOrEmpty(symIDs[ident0]))
                    {
                      keylist.Add(ident0);
                    }
                  }
                  foreach (string ident1 in keylist)
                  {
                    langIDs[ident1] = symIDs[ident1];
                  }
                }
              }
            }
          }
          catch { }

          // Each entry of _f1abd_ is upper-cased and searched for PROGLANG= followed by letters.
          // The language is taken only if an entry in _f1b7c_ has that ident, so "proglang=dede"
          // selects DEDE only when DEDE is listed.
          if ((_f1abd_ != null) && (_f1abd_.Length > 0))
          {
            foreach (string t in _f1abd_)
            {
              try
              {
                Match match0 = Regex.Match(t.ToUpper(), "PROGLANG=([A-Z]+)");
                if (match0.Groups.Count > 1)
                {
                  string val = match0.Groups[1].ToString();

                  var x = _f1b7c_;
                  for (int u = 0; u < x.Length; u++)
                  {
                    if (x[u].ident == val)
                    {
                      string key1 = val;
                      _f1aa9_.language_program = key1;
                      SharedResources.language_program = key1;
                      break;
                    }
                  }
                }
              }
              catch { }
            }
          }

          try
          {
            if (_f1b7c_ != null)
            {
              bool foundlang = false;
              var x = _f1b7c_;
              for (int u = 0; u < x.Length; u++)
              {
                if (x[u].ident == _f1aa9_.language_program)
                {
                  foundlang = true;
                  break;
                }
              }
              // The program language falls back to ENUS when it is not in _f1b7c_, is missing from
              // language_list, or has fewer than 1000 texts. A table with 950 entries is therefore
              // treated as incomplete.
              if ((!foundlang) || (!SharedResources.language_list.ContainsKey(_f1aa9_.language_program)) || (SharedResources.language_list[_f1aa9_.language_program].Count < 1000))
              {
                string key0 = "ENUS";
                _f1aa9_.language_program = key0;
                SharedResources.language_program = key0;
              }
            }
          }
          catch { }

          // With FluidDrawV6 the DevExpress UI is set up, and the ribbon is built unless _f257a_
          // is already set.
          if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
          {
            InitDevExpressUI();
            if (!_f1aa9_._f257a_)
            {
              SetupRibbon();
            }
          }

          // If CheckAndConvertPopupMenuItems fails and _f257a_ is not set yet, _f257a_ is set and SetupRibbon runs. SetupRibbon
          // runs at most once more here, because _f257a_ is now true.
          if ((!CheckAndConvertPopupMenuItems()) && (!_f1aa9_._f257a_))
          {
            _f1aa9_._f257a_ = true;
            SetupRibbon();
          }

          // Ribbon mapping and translation run after the language choice above, so every text uses
          // the final language_program.
          LoadRibbonMenuMapping(null);
          TranslateMainFrame();

          //find debug log
          string debuglog = Path.Combine(Path.GetTempPath(), "FluidToolsDebug.log");
          try
          {
            debuglog = Path.Combine(Path.GetTempPath(), "FluidDrawDebug.log");
            if (File.Exists(debuglog))
            {
              _f1c48_();
            }
            else
            {
              File.WriteAllText(debuglog, DateTime.Now.ToLongDateString() + ", " + DateTime.Now.ToLongTimeString());
            }
          }
          catch { }

          // totalnet_waittime starts at 60. It drops to 5 only in the no-license branch, when
          // start-free was not chosen and _f341f_ is set.
          int totalnet_waittime = 60;
          bool license_found = false;

          {
            bool use_rla_login = false;
            bool fm2_fail = false;

            // The loop repeats the license search after each step that can change the license
            // state: renewal, activation, RLA login or retry. It ends with break once a license is
            // found, with break on an admin dialog result it does not handle, or with a return
            // after Close.
            while (true)
            {
              string allreadused = null;
              string AllLicFilteredOut = null;
              int total = 0;

              // A new worker and a new args object are built on every pass. The worker fills args,
              // and args is read only after the wait dialog returns OK.
              _f1c24_ = new BackgroundWorker();
              _f1c24_.WorkerSupportsCancellation = true;
              _f1c24_.DoWork += _f1c27_;
              _f1c24_.RunWorkerCompleted += _f1c29_;

              if (total < 1)
              {
                _f1a86_ = new PleaseWaitForm(SharedResources.TransProg("~TitleWaitWhileSearchingLicenseServers"), true, null);
                _ced_ args = new _ced_();
                _f1c24_.RunWorkerAsync(args);
                // Any dialog result other than OK cancels the search, sets the product type to
                // None and closes the form.
                if (_f1a86_.ShowDialog(this) != DialogResult.OK)
                {
                  _f1c24_.CancelAsync();
                  // in case of cancel, free everything up
                  total = 0;
                  _f1bb9_ = _c273_._f45f9_.None;
                  Close();
                  return;
                }

                // A total below 1 sends this pass through the no-license branches below.
                total = args.total;
                _f1bb9_ = args._f1c25_;
                allreadused = args._f1c26_;
              }

              // These flags are set straight from the search result and set again once the license
              // has been accepted.
              if (_f1bb9_ == _c273_._f45f9_.PRODUCT_TYPE_EDU_UFC)
              {
                SharedResources._f2da9_ = true;
              }
              if (_f1bb9_ == _c273_._f45f9_.PRODUCT_TYPE_TEST_UFC)
              {
                SharedResources._f2daa_ = true;
              }
              // The user is offered renewal, activation or a free start only when nothing was
              // found, neither RLA login nor start-free has been chosen, and _f1c2b_ reports one
              // of the two subscription types.
              if (total < 1 && use_rla_login == false && fm2_fail == false)
              {
                if (_f1c2b_(_c273_._f45f9_.PRODUCT_TYPE_365_UFC) || _f1c2b_(_c273_._f45f9_.PRODUCT_TYPE_365_OLD_FC))
                {
                  if (Options.FTOptions.UpdateLicenseAutomatically.Value)
                  {
                    // With automatic license updates on, a renewal that returns a positive count
                    // restarts the search without showing the dialog.
                    if (_f1c3f_(this, out string[] text) > 0)
                    {
                      continue;
                    }
                  }
                  _caf_ dlg1 = new _caf_(this, -1);
                  DialogResult ret = dlg1.ShowDialog(this);
                  if (ret == DialogResult.Retry) // license update
                  {
                    if (_f1c3f_(this, out string[] text) > 0)
                    {
                      _fd00_(SharedResources.TransProg("~MessageSubscriptionRenewed"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    continue;
                  }
                  else if (ret == DialogResult.Ignore) // online activation
                  {
                    _f1f6a_(true);
                    continue;
                  }
                  else if (ret == DialogResult.OK) // start free
                  {
                    // fm2_fail records the start-free choice, which keeps this branch from running
                    // on later passes.
                    fm2_fail = true;
                  }
                  else
                  {
                    // Any other result closes the form, unless Program._f2708_ is set, in which
                    // case this pass goes on.
                    if (!Program._f2708_)
                    {
                      this.Close();
                      return;
                    }
                  }
                }

                if (!fm2_fail && SharedResources._f341f_)
                {
                  totalnet_waittime = 5;
                }
              }

              // Built-in RLA login runs once, when its registry path exists or the user chose it.
              // A successful start passes the license JSON to GetTeldevelInfo and loops to search
              // again. Cancel falls through, and any other failure closes the form.
              if (total < 1 && (_c11b_.RegistryPathPresent || use_rla_login) && rlaBuildInHandler == null)
              {
                _f1a22_();

                rlaBuildInHandler = new _c11b_(AppName, _f1a2e_);
                // Login and StartLicenses are awaited by blocking with GetAwaiter().GetResult(),
                // so the form waits for them. rlaBuildInHandler stays set after the attempt, which
                // keeps this branch from running again until the admin dialog's Ignore disposes
                // it.
                var (licInfo, cancelPressed) = rlaBuildInHandler._f27ec_.Login(this).GetAwaiter().GetResult();
                if (licInfo == null || cancelPressed)
                {
                  if (!cancelPressed)
                  {
                    Close();
                    return;
                  }
                }
                else
                {
                  // let the user select the products to start
                  var productCodes = rlaBuildInHandler._f27eb_.SelectProductsToStart(licInfo);
                  var licenseJson = string.Empty;
                  var licenseResult = rlaBuildInHandler._f27ec_.StartLicenses(productCodes).GetAwaiter().GetResult();
                  if (!licenseResult.IsSuccess)
                  {
                    Close();
                    return;
                  }

                  // success
                  licenseJson = licenseResult.Data;
                  // The license JSON is applied and the search repeated only when no product type
                  // was found, that is when _f1bb9_ is 0. Otherwise this pass goes on with the
                  // current type.
                  if (licenseJson != null && _f1bb9_ == 0)
                  {
                    _c273_.GetTeldevelInfo(licenseJson, null, 8);
                    rlaBuildInHandler.Initialize(licenseJson);
                    continue;
                  }
                }
              }

              // The product type is counted down from 999999 to form a code string. Type 0 gives
              // "999999" and type 5 gives "999994".
              _f1a67_ = (999999 - (int)_f1bb9_).ToString();

              if (SharedResources._f33bd_)
              {
                _f1aa9_._f2322_ = true;
              }

              toolStripSplitButtonCodeMeter.Visible = false;

              // When _f33ba_ is set, the search ends at once as found, and the usage-date check is
              // skipped.
              if (SharedResources._f33ba_)
              {
                license_found = true;
                break;
              }

              bool no_free = false;

              try
              {
                string lastUsageDate = FTConst._f4015_;

                // The last-usage date is queried only for a real product. Both sentinel results,
                // StateReady and _f4015_, go through the network wait of totalnet_waittime seconds.
                if (_f1a67_ != "999999")
                {
                  lastUsageDate = _c273_.GetTeldevelInfo(SharedResources.bin_path, _f1a67_, -2);
                  if (lastUsageDate == FTConst.StateReady)
                  {
                    lastUsageDate = _f1d59_(totalnet_waittime);
                  }
                  else if (lastUsageDate == FTConst._f4015_)
                  {
                    lastUsageDate = _f1d59_(totalnet_waittime);
                  }
                }

                // When _f45e9_ accepts the usage date against _f1b7e_, the license counts as
                // found, and the remaining time is checked per product type.
                if (_c273_._f45e9_(lastUsageDate, _f1b7e_))
                {
                  toolStripSplitButtonCodeMeter.Visible = true;
                  try
                  {
                    int remainingsec = _f1c33_();
                    // Seconds become whole days and hours by integer division, and the hours are a
                    // total, not a remainder. For example, 200000 s gives 2 days and 55 hours.
                    int remainingday = remainingsec / 24 / 60 / 60;
                    int remaininghour = remainingsec / 60 / 60;

                    // For subscription types a background renewal worker gets the remaining days.
                    // _f45ef_ is set to true when automatic license updates are off.
                    if (_f1bb9_ == _c273_._f45f9_.PRODUCT_TYPE_365_UFC || _f1bb9_ == _c273_._f45f9_.PRODUCT_TYPE_365_OLD_FC)
                    {
                      _f1a3b_ = true;
                      _c273_._f45ef_ = !Options.FTOptions.UpdateLicenseAutomatically.Value;
                      BackgroundWorker renewWorker = new BackgroundWorker();
                      renewWorker.DoWork += _f1c3a_;
                      renewWorker.RunWorkerCompleted += _f1c3b_;
                      renewWorker.RunWorkerAsync(new _cef_(this, remainingday));
                    }

                    if (_f1bb9_ == _c273_._f45f9_.PRODUCT_TYPE_EDU_UFC)
                    {
                      SharedResources._f2da9_ = true;
                      // For the educational type, an expired count or no remaining time shows the
                      // expiry message and closes the form.
                      if (SharedResources._f33bb_ <= SharedResources._f33bc_)
                      {
                        remainingsec = 0;
                      }
                      if (remainingsec > 0)
                      {
                        char license_char = XMLInOut.stat_str[11][1];
                        SharedResources._f33be_ = license_char.ToString();
                      }
                      else
                      {
                        _fd00_(SharedResources.TransProg("~EducationalVersionExpired"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Close();
                        return;
                      }
                    }
                    if (_f1bb9_ == _c273_._f45f9_.PRODUCT_TYPE_TEST_UFC)
                    {
                      SharedResources._f2daa_ = true;
                      if (SharedResources._f33bb_ <= SharedResources._f33bc_)
                      {
                        remainingsec = 0;
                      }
                      if (remainingsec > 0)
                      {
                        char license_char = XMLInOut.stat_str[11][1];
                        SharedResources._f33be_ = license_char.ToString();
                        // While time remains, Math.Max shows at least one hour. For example, 1800
                        // s left gives 0 hours, which is shown as 1.
                        _c13a_ dlg_trial_expire = new _c13a_(remainingday, Math.Max(remaininghour, 1));
                        dlg_trial_expire.ShowDialog(this);
                      }
                      else
                      {
                        _c13a_ dlg_trial_expire = new _c13a_(remainingday, remaininghour);
                        dlg_trial_expire.ShowDialog(this);
                        Close();
                        return;
                      }
                    }
                  }
                  catch { }
                  license_found = true;
                  break;
                }
                else if (lastUsageDate == FTConst.StateReady)
                {
                  // A StateReady result that _f45e9_ rejects sets no_free. The next check clears
                  // no_free again when neither usage file path is set.
                  no_free = true;
                }
              }
              catch { }

              if (allreadused == null && AllLicFilteredOut == null)
              {
                no_free = false;
              }

              if (no_free)
              {
                string extramessage = SharedResources.TransProg("~MessageNoFreeLicenses");
                try
                {
                  // The rows of both usage files are collected and the files deleted. Each row
                  // that matches used-license with two quoted values adds "second on first" once,
                  // compared without letter case, so two rows for user1 on host1 add a single
                  // line.
                  List<string> alloc_lic_xml_rows = new List<string>();
                  if (allreadused != null && File.Exists(allreadused))
                  {
                    alloc_lic_xml_rows.AddRange(File.ReadAllLines(allreadused));
                    File.Delete(allreadused);
                  }
                  if (AllLicFilteredOut != null && File.Exists(AllLicFilteredOut))
                  {
                    alloc_lic_xml_rows.AddRange(File.ReadAllLines(AllLicFilteredOut));
                    File.Delete(AllLicFilteredOut);
                  }

                  if (alloc_lic_xml_rows.Count > 0)
                  {
                    extramessage += Environment.NewLine;
                    Dictionary<string, bool> alloc_lic_host = new Dictionary<string, bool>();
                    foreach (string row in alloc_lic_xml_rows)
                    {
                      Match match = Regex.Match(row, "<used-license.*?\"(?<s>.*?)\".*?\"(?<u>.*?)\"");
                      if (match.Groups.Count > 2 && match.Groups["s"] != null && match.Groups["u"] != null)
                      {
                        string alloc_host = Environment.NewLine + match.Groups["u"].ToString() + " on " + match.Groups["s"].ToString();
                        if (!alloc_lic_host.ContainsKey(alloc_host.ToUpper()))
                        {
                          alloc_lic_host.Add(alloc_host.ToUpper(), true);
                          extramessage += alloc_host;
                        }
                      }
                    }
                  }
                }
                catch { }

                // Any answer other than Cancel searches again. Cancel closes the form.
                if (_fd00_(extramessage, AppName, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) != DialogResult.Cancel)
                {
                  // Retry resets the Teldevel state with mode MaxLRUItems before searching again.
                  _c273_.GetTeldevelInfo(SharedResources.bin_path, null, MaxLRUItems);
                  continue;
                }

                Close();
                return;
              }

              // With no license found, the admin dialog decides what follows. Cancel closes the
              // form, OK runs the setup wizard and then searches again, Ignore switches to RLA
              // login, Retry searches again, and any other result leaves the loop without a
              // license.
              TeldevelWebAdminDlg dlg2 = new TeldevelWebAdminDlg(AppName);
              DialogResult ret2 = dlg2.ShowDialog(this);
              if (ret2 == DialogResult.Cancel)
              {
                Close();
                return;
              }
              else if (ret2 == DialogResult.OK)
              {
                // start wizard
                try
                {
                  using (var windizard = new VellaZo.WizardFrame())
                  {
                    windizard.StartPosition = FormStartPosition.CenterScreen;
                    windizard.ShowDialog();
                    use_rla_login = false;
                  }
                }
                catch { }
                ret2 = DialogResult.Retry;
              }
              else if (ret2 == DialogResult.Ignore)
              {
                use_rla_login = true;
                if (rlaBuildInHandler != null)
                {
                  rlaBuildInHandler.Dispose();
                  rlaBuildInHandler = null;
                }
                continue;
              }
              else if (ret2 != DialogResult.Retry)
              {
                break;
              }
            }

            if (!license_found)
            {
              _fd00_(SharedResources.TransProg("~MessageNoLicenseConnectorWarning"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
              Close();
              return;
            }
          }

          // The loading progress window stays on screen until the data and windows are set up, and
          // it is closed at 100 after the project tabs are updated.
          progressDialog = new ProgressForm(SharedResources.TransProg("~TitleWaitWhileLoading"), Program._fd01_);
          progressDialog.Show(this);
          progressDialog.SetValue(0);

          // The language databases are rebuilt only when xdki_ENUS.db is missing and lang.xml
          // exists.
          if (!File.Exists(Path.Combine(SharedResources.db_path, "xdki_ENUS.db")))
          {
            if (File.Exists(Path.Combine(SharedResources.db_path, "lang.xml")))
            {
              if (SharedResources._f3369_(SharedResources._f3363_.ProductCatalog))
              {
                // With the product catalog feature, the database version, the languages and the
                // default language index come from AdoDb, and a non-negative index locks the
                // product subset. Each language gets its own lock object in ReadDBLock, and Add
                // throws if an ident repeats.
                AdoDb ado = new AdoDb();
                _f1b7b_ = ado.GetDbVersion();
                _f11f2_ = ado.GetLanguages();

                int gloabl_default_lang = ado.GetDefaultLanguageIndex();
                if (gloabl_default_lang >= 0)
                {
                  _f1aa9_._f235f_ = gloabl_default_lang;
                  productSubsetLocked = true;
                }
                if (_f11f2_ != null)
                {
                  foreach (AdoDb.LanguageDef item in _f11f2_)
                    ReadDBLock.Add(item.ident, new object());
                }
              }

              progressDialog.Close();
              progressDialog = new ProgressForm(SharedResources.TransProg("~TitleWaitWhileLoading"), Program._fd01_);
              progressDialog.Show(this);
              progressDialog.SetValue(0);

              string[] dkiFiles = Directory.GetFiles(SharedResources.db_path, "xdki_*.db");
              foreach (string domainfile in dkiFiles)
              {
                // Each existing xdki_*.db is renamed to .old, replacing any older backup, before
                // the reader writes new files.
                File.Delete(domainfile + ".old");
                File.Move(domainfile, domainfile + ".old");
              }

              {
                int n = 0;
                FTDataBase.DataBaseReader dkiReader = new DataBaseReader(AppName, _f1a2e_, _f1b7b_, _f1aa9_._f22fe_);
                // The reader runs once with no language and then once per language. With 4
                // languages the progress shows 0, 25, 50 and 75.
                dkiReader.ReadDkiDb(null, SharedResources.db_path, false);
                if (!string.IsNullOrEmpty(dkiReader._f2b8e_))
                {
                  _fd00_(dkiReader._f2b8e_ + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (_f11f2_ != null)
                foreach (AdoDb.LanguageDef item in _f11f2_)
                {
                  dkiReader.ReadDkiDb(item.ident, SharedResources.db_path, true);
                  progressDialog.SetValue(n++ * 100 / _f11f2_.Length);
                }
              }
            }
          }

          try
          {
            if (Directory.Exists(SharedResources.db_path))
            {
              // An xdki_ file adds a language when its upper-cased ident is not already known and
              // TransProg returns a translated ISO name for it, one that does not start with "~".
              // New entries are joined with the known languages, sorted with LanguageDef.Compare,
              // and replace _f11f2_ only when at least one was added.
              string[] files = Directory.GetFiles(SharedResources.db_path, "xdki_*.db");
              if (files.Length > 0)
              {
                List<AdoDb.LanguageDef> cs2l = new List<AdoDb.LanguageDef>();
                foreach (string f in files)
                {
                  string ident = Path.GetFileNameWithoutExtension(f).Substring("xdki_".Length).ToUpper();
                  bool found = false;
                  if (_f11f2_ != null)
                    foreach (AdoDb.LanguageDef item in _f11f2_)
                    {
                      if (item.ident == ident)
                      {
                        found = true;
                        break;
                      }
                    }
                  if (!found && !SharedResources.TransProg("~P_LANGUAGE_ISO_" + ident).StartsWith("~"))
                  {
                    AdoDb.LanguageDef ad4 = default(AdoDb.LanguageDef);
                    ad4.ident = ident;
                    ad4.name_id = "~P_LANGUAGE_ISO_" + ident;
                    cs2l.Add(ad4);
                  }
                }
                if (cs2l.Count > 0)
                {
                  if (_f11f2_ != null)
                  {
                    cs2l.AddRange(_f11f2_);
                  }
                  if (cs2l.Count > 1)
                  {
                    cs2l.Sort(new Comparison<AdoDb.LanguageDef>(AdoDb.LanguageDef.Compare));
                  }
                  _f11f2_ = cs2l.ToArray();
                }
              }
            }
          }
          catch { }

          // DKILANG= works like PROGLANG= above, but it picks the database language from _f11f2_.
          // If _f11f2_ is null, reading x.Length throws and the catch skips that entry.
          if ((_f1abd_ != null) && (_f1abd_.Length > 0))
          {
            foreach (string t in _f1abd_)
            {
              try
              {
                Match match0 = Regex.Match(t.ToUpper(), "DKILANG=([A-Z]+)");
                if (match0.Groups.Count > 1)
                {
                  string val = match0.Groups[1].ToString();

                  var x = _f11f2_;
                  for (int u = 0; u < x.Length; u++)
                  {
                    if (x[u].ident == val)
                    {
                      string key1 = val;
                      _f1aa9_._f22fb_ = key1;
                      SharedResources._f3420_ = key1;
                      break;
                    }
                  }
                }
              }
              catch { }
            }
          }

          _f1b33_ = new BackgroundWorker();
          _f1b33_.WorkerSupportsCancellation = true;
          _f1b33_.DoWork += backgroundWorkerFUllLoader_DoWork;
          _f1b33_.RunWorkerCompleted += backgroundWorkerFUllLoader_RunWorkerCompleted;
          // The full loader starts here when _f1b6c_ is at least 2, and otherwise after the
          // documents have been opened near the end, so it is started once either way.
          if (_f1b6c_ >= 2)
          {
            _f1b33_.RunWorkerAsync(_f1aa9_._f22fb_);
          }

          Text = AppName + _f1a2c_;

          // The chained assignment hides all four buttons.
          _f2279_.Visible = RightRlaButton.Visible = _f21f8_.Visible = _f21fb_.Visible = false;

          // now prepare for backround tasks: search files/database index, load list of recent files

          _f1b32_ = new BackgroundWorker();
          _f1b32_.WorkerSupportsCancellation = true;
          _f1b32_.DoWork += backgroundWorkerFiller_DoWork;
          _f1b32_.RunWorkerCompleted += backgroundWorkerFiller_RunWorkerCompleted;

          _f1b35_ = new BackgroundWorker();
          _f1b35_.WorkerSupportsCancellation = true;
          _f1b35_.DoWork += CheckWorker_DoWork;
          _f1b35_.RunWorkerCompleted += CheckWorker_RunWorkerCompleted;

          _f1d98_ = new BackgroundWorker();
          _f1d98_.DoWork += _f1d99_;
          _f1d98_.RunWorkerCompleted += _f1d9a_;

          _f1d9b_ = new BackgroundWorker();
          _f1d9b_.DoWork += _f1d9c_;
          _f1d9b_.RunWorkerCompleted += _f1d9d_;

          InitializeToolstripZoom();
          toolStripTriConStyles_load();

          // get line width menu liste
          double[] thicknessList = SharedResources.thickness_list();
          var widthItems = new ToolStripMenuItem[thicknessList.Length];
          // One owner-drawn item is built for each line width and tagged with its index. Its text
          // is only spaces, and _f203e_ paints the item.
          for (int ind = 0; ind < thicknessList.Length; ind++)
          {
            ToolStripMenuItem newitem = new ToolStripMenuItem();
            newitem.Tag = ind;
            newitem.BackColor = SystemColors.Menu;
            newitem.Size = new Size(toolStripPenWidth.Width, toolStripPenWidth.Height);
            newitem.Text = "        ";
            newitem.Paint += _f203e_;
            widthItems[ind] = newitem;
          }
          toolStripPenWidth.DropDownItems.Clear();
          toolStripPenWidth.DropDownItems.AddRange(widthItems);

          // get linie color menu liste
          Color[] colorList = SharedResources._f3465_();
          var colorItems = new ToolStripMenuItem[colorList.Length];
          // Each color item is tagged with its Color, and _f204c_ paints it. Its text is only
          // spaces.
          for (int ind = 0; ind < colorList.Length; ind++)
          {
            ToolStripMenuItem newitem = new ToolStripMenuItem();
            newitem.Tag = colorList[ind];
            newitem.BackColor = SystemColors.Menu;
            newitem.Size = new Size(toolStripPenColor.Width, toolStripPenColor.Height);
            newitem.Text = "      ";
            newitem.Paint += _f204c_;
            colorItems[ind] = newitem;
          }
          toolStripPenColor.DropDownItems.Clear();
          toolStripPenColor.DropDownItems.AddRange(colorItems);

          // get line end menu liste
          foreach (ToolStripMenuItem item in toolStripLineStart.DropDownItems)
          {
            item.Text = "        ";
          }
          foreach (ToolStripMenuItem item in toolStripLineEnd.DropDownItems)
          {
            item.Text = "        ";
          }
          foreach (ToolStripMenuItem item in toolStripPenStyle.DropDownItems)
          {
            item.Text = "        ";
          }

          UpdateRibbonControlGroup();

          // _f4884_ is on only while pic.kb is read and is switched off right after.
          inout_file._f4884_ = true;

          //pic knowledge file
          FTCircuit sketchIn = inout_file.ReadCircuitFile(Path.Combine(SharedResources.bin_path, "pic.kb"), null);
          if (sketchIn != null)
          {
            foreach (FTComponent comptmp in sketchIn.Components)
            {
              // Components are keyed by their upper-cased _f358e_, so names that differ only in
              // letter case share one key.
              _f22ea_.Add(comptmp._f358e_.ToUpper(), comptmp);
            }
          }

          inout_file._f4884_ = false;

          // compat.kb is read only if _f132f_ is still null. Connection rules are loaded once from
          // PermittedLinks.xml, and only when _f401_ is null.
          if (_f132f_ == null)
          {
            _f132f_ = inout_file.InputXMLDB(Path.Combine(SharedResources.bin_path, "compat.kb"));
          }

          if (_f132f_ != null)
          {
            _f132f_._f22ea_ = _f22ea_;

            if (_f401_ == null)
            {
              _f401_ = new ConnectionRules();
              using (Stream strm = SharedResources.OpenPackedInstallFile(Path.Combine(SharedResources.kb_path, "PermittedLinks.xml")))
                _f401_.intitialize(strm);
            }
          }

          _f1c6f_();
          AddDocumentMenuItemsLRUPjt();
          AddDocumentMenuItemsLRUPrj();

          // The window layout comes from the registry, and the saved window and dock options are
          // copied into _f1aa9_ fields. A dock string of "Left" or "Right" sets one of two flags,
          // and any other value leaves both false.
          _f1aba_ = new WindowLayout(RegKeyWindowLayout);
          _f1aa9_._f2326_ = Options.FTOptions.WindowMaximized.Value;

          _f1aa9_._f2324_ = Options.FTOptions.Window.Value.Location;
          _f1aa9_._f2325_ = Options.FTOptions.Window.Value.Size;

          _f1aa9_._f233e_ = Options.FTOptions.ComponentLibraryWindow.Value.Location;
          _f1aa9_._f233f_ = Options.FTOptions.ComponentLibraryWindow.Value.Size;
          string dock = Options.FTOptions.ComponentLibraryDock.Value;
          _f1aa9_._f233c_ = dock == "Left";
          _f1aa9_._f233d_ = dock == "Right";
          _f1aa9_._f25b7_ = Options.FTOptions.ComponentLibraryTopMost.Value;
          _f1aa9_._f2340_ = Options.FTOptions.ComponentLibrarySymbolSize.Value;

          _f1aa9_._f2343_ = Options.FTOptions.ProjectTree.Value.Location;
          _f1aa9_._f2344_ = Options.FTOptions.ProjectTree.Value.Size;
          dock = Options.FTOptions.ProjectTreeDock.Value;
          _f1aa9_._f2341_ = dock == "Left";
          _f1aa9_._f2342_ = dock == "Right";
          _f1aa9_._f25b8_ = Options.FTOptions.ProjectTreeTopMost.Value;

          // object browser
          _f1aa9_._f25bc_ = Options.FTOptions.ObjectBrowserTree.Value.Location;
          _f1aa9_._f25bd_ = Options.FTOptions.ObjectBrowserTree.Value.Size;
          dock = Options.FTOptions.ObjectBrowserTreeDock.Value;
          _f1aa9_._f25b9_ = dock == "Left";
          _f1aa9_._f25ba_ = dock == "Right";
          _f1aa9_._f25bb_ = Options.FTOptions.ObjectBrowserTreeTopMost.Value;

          _f1aa9_._f2345_ = Options.FTOptions.LeftDockWidth.Value;
          _f1aa9_._f2346_ = Options.FTOptions.RightDockWidth.Value;
          _f1aa9_._f2347_ = Options.FTOptions.LeftDockActiveTab.Value;
          _f1aa9_._f2348_ = Options.FTOptions.RightDockActiveTab.Value;

          _f1c87_();

          SharedResources.reference_device = this;

          // The dock panels get their saved widths, and _f1b6a_ and _f1b6b_ take the panels'
          // actual widths, replacing the values stored at the start.
          _f3cd_.Width = _f1aa9_._f2345_;
          _f1b6a_ = _f3cd_.Width;

          _fd08_.Width = _f1aa9_._f2346_;
          _f1b6b_ = _fd08_.Width;

          _f1aae_ = new TabSettings(RegKeyCompLib);

          _f1ab3_ = new ManageDataBase.DataBaseOptions(Options.FTOptions.TranslationTables.Value, Options.FTOptions.DataBases.Value);

          _f1c56_();

          // The UI thread sleeps in 250 ms steps until both symbol trees are set, and only then
          // rebuilds the library window.
          while (SharedResources.FullSymbolTree == null || SharedResources.StandardSymbolTree == null)
            Thread.Sleep(250);

          RecreateLibraryWindow();
          _f1a93_ = new ProjectForm(this);
          // Each open project is added to the project form, and also to the object browser when
          // that feature is present.
          foreach (FTProject sketch in Projects)
          {
            _f1a93_._f2455_(sketch);
          }
          if (SharedResources._f3369_(SharedResources._f3363_.ObjectBrowser))
          {
            _f1a94_ = new ObjectBrowserForm(this);
            foreach (FTProject sketch in Projects)
            {
              _f1a94_._f2455_(sketch);
            }
          }
          else
          {
            MenuItemViewObjectBrowser.Visible = false;
          }

          // P7 standard symbols
          string p7_standsym = Path.Combine(SharedResources.inst_path, @"sym\sym5.lib");
          // sym5.lib gets a new library tab only if no tab already holds it, and then its texts
          // are translated into the program language.
          if (File.Exists(p7_standsym))
          {
            FTProject proj = libraryWindow.FindLibraryByFileName(p7_standsym);
            if (proj == null)
            {
              proj = libraryWindow.AddLibraryTab(p7_standsym);
            }
            if (proj != null)
            {
              libraryWindow.TranslateTexts(_f1aa9_.language_program, proj, true);
            }
          }

          RegisterHelpAnchorAliases();

          // For V7, the Hide option calls _f130d_(false) and the Delete option calls
          // _f130d_(true). With both options set, both calls run in that order.
          if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
          {
            if (Options.FTOptions.HideZalleviaLogoWithinSymbols.Value)
            {
              libraryWindow._f130d_(false);
            }
            if (Options.FTOptions.DeleteZalleviaLogoWithinSymbols.Value)
            {
              libraryWindow._f130d_(true);
            }
          }

          UpdateProjectTabs();

          progressDialog.SetValue(100);
          progressDialog.Close();

          _f1a23_();

          try
          {
            if (Program._f2702_ != null)
            {
              AboutBoxFluidDraw6 dlgbox = Program._f2702_;
              // Closing goes through Invoke so it runs on the thread that owns dlgbox. After that,
              // start_finished and _f1bba_ are both set to true.
              dlgbox.Invoke(new Action(() => { dlgbox.Close(); }));
              this.Activate();
              Program._f2702_.start_finished = _f1bba_ = true;
            }
          }
          catch { }
          _f1b6d_();

          try
          {
            // The working directory saved in the options is restored. A missing folder is ignored.
            Directory.SetCurrentDirectory(_f1aa9_._f231a_);
          }
          catch { }

          InitFormSizeLocation();

          // Files are recovered and the last session's projects and windows reopened only when
          // _f1ac3_ is set.
          if (_f1ac3_)
          {
            RecoverFiles();
          }

          if ((_f1ac3_) && (_f1aba_.projects != null) && (_f1aba_.projects.Count > 0))
          {
            try
            {
              foreach (string a in _f1aba_.projects)
              {
                OpenProjectFile(a, false, true);
              }
            }
            catch { }
          }

          // The active tab index is 0 for the library, 1 for the project tree and 2 for the object
          // browser. A panel is opened only when it is docked on that side, its button is visible
          // and the button is not yet checked. The right side follows the same rules.
          if (_f1aa9_._f233c_ && _f1aa9_._f2347_ == 0 && LeftLibraryButton.Visible && !LeftLibraryButton.Checked)
          {
            ToggleLibraryWindow();
          }
          else if (_f1aa9_._f2341_ && _f1aa9_._f2347_ == 1 && LeftCircuitButton.Visible && !LeftCircuitButton.Checked)
          {
            ToggleProjectView();
          }
          else if (_f1aa9_._f25b9_ && _f1aa9_._f2347_ == 2 && _f2279_.Visible && !_f2279_.Checked)
          {
            _f20d8_();
          }

          if (_f1aa9_._f233d_ && _f1aa9_._f2348_ == 0 && RightLibraryButton.Visible && !RightLibraryButton.Checked)
          {
            ToggleLibraryWindow();
          }
          else if (_f1aa9_._f2342_ && _f1aa9_._f2348_ == 1 && RightCircuitButton.Visible && !RightCircuitButton.Checked)
          {
            ToggleProjectView();
          }
          else if (_f1aa9_._f25ba_ && _f1aa9_._f2348_ == 2 && RightRlaButton.Visible && !RightRlaButton.Checked)
          {
            _f20d8_();
          }

          try
          {
            if ((_f1aa9_._f25b7_) && (libraryWindow != null))
            {
              libraryWindow.TopMost = true;
            }
            if ((_f1aa9_._f25b8_) && (_f1a93_ != null))
            {
              _f1a93_.TopMost = true;
            }
            if ((_f1aa9_._f25bb_) && (_f1a94_ != null))
            {
              _f1a94_.TopMost = true;
            }
          }
          catch { }

          if (_f1ac3_)
          {
            foreach (XMLInOut.WindowLayoutEntry sketch_plc in _f1aba_.windows)
            {
              try
              {
                DrawingView pg = null;
                bool created;
                // Each saved window is reopened with its saved state, and a normal window's
                // position goes through ForceToMainScreen. Zoom is stored as a percentage, so 150
                // becomes 1.5.
                pg = OpenDocument(sketch_plc.@file, sketch_plc._f229f_, out created, false, false, null);
                if (pg != null && pg._fdac_ != null)
                {
                  pg._fdb9_ = sketch_plc.maximized;
                  if (sketch_plc.maximized)
                  {
                    pg.WindowState = FormWindowState.Maximized;
                  }
                  else if (sketch_plc.minimized)
                  {
                    pg.WindowState = FormWindowState.Minimized;
                  }
                  else
                  {
                    pg.Location = WindowPlacement.ForceToMainScreen(sketch_plc.position);
                    pg.Size = sketch_plc.size;
                  }
                  pg.SetZoomAndOffset(sketch_plc.zoom / 100.0, new PointD(sketch_plc.xoffset, sketch_plc.yoffset), true);
                  // _f11c4_ is called only when _f229f_ is positive.
                  if (sketch_plc._f229f_ > 0)
                  {
                    pg._f11c4_(sketch_plc._f229f_);
                  }
                }
              }
              catch { }
            }
          }

          if ((_f1abd_ != null) && (_f1abd_.Length > 0))
          {
            foreach (string a in _f1abd_)
            {
              // Entries of _f1abd_ that start with "TECH=" are not opened as documents.
              if (!a.StartsWith("TECH="))
              {
                try
                {
                  bool mdiserver;
                  DrawingView pg = OpenDocument(a, out mdiserver, false, false, null);
                  // When mdiserver is set, the view is maximized if _f1aca_ is maximized, and it
                  // is then brought to the front.
                  if (mdiserver)
                  {
                    if (_f1aca_ != null && _f1aca_.WindowState == FormWindowState.Maximized)
                    {
                      pg.WindowState = FormWindowState.Maximized;
                    }
                    pg.BringToFront();
                  }
                }
                catch { }
              }
            }
          }

          if (_f1b6c_ < 2)
          {
            _f1b33_.RunWorkerAsync(_f1aa9_._f22fb_);
          }

          // The wait windows shown before the license search are removed only here, after loading.
          if (searchDlg != null)
          {
            searchDlg.Hide();
            searchDlg.Dispose();
          }

          if (aboutBoxWait != null)
          {
            aboutBoxWait.Hide();
            aboutBoxWait.Dispose();
          }

          _f1aeb_();

          LoadCustomDatabaseLibraries();

          try
          {
            // A temp file is created and deleted to test the temp folder. If creating it fails,
            // the user is told. If cleanmgr.exe exists, a Yes answer runs it with the temp
            // folder's drive letter, for example "/dC" for a temp path on C:.
            string tempFile = Path.GetTempFileName();
            try
            {
              File.Delete(tempFile);
            }
            catch { }
          }
          catch
          {
            string cleanmgr = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "cleanmgr.exe");

            if (File.Exists(cleanmgr))
            {
              if (_fd00_(Path.GetTempPath() + "\n" + SharedResources.TransProg("~MessageFailedToCreateTemporaryFile") + Environment.NewLine + Environment.NewLine + SharedResources.TransProg("~QuestionRunDiskCleanUp"), AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
              {
                Process.Start(cleanmgr, "/d" + Path.GetTempPath().Substring(0, 1).ToUpper());
              }
            }
            else
            {
              _fd00_(Path.GetTempPath() + "\n" + SharedResources.TransProg("~MessageFailedToCreateTemporaryFile") + Environment.NewLine + Environment.NewLine + SharedResources.TransProg("~MessageRunDiskCleanUp"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
          }

          // The five timers tick every 100, 133, 566, 990 and 10000 ms. They start only after
          // loading, so their handlers see a form that is fully set up.
          _f8fc_.Tick += OnTimerTick;
          _f8fc_.Interval = 100;
          _f8fc_.Start();

          _f1b66_.Tick += ViewRefreshTimer_Tick;
          _f1b66_.Interval = 133;
          _f1b66_.Start();

          _f1b67_.Tick += StatusTimer_Tick;
          _f1b67_.Interval = 566;
          _f1b67_.Start();

          _f1b68_.Tick += ShowUpdateResults;
          _f1b68_.Interval = 990;
          _f1b68_.Start();

          _f1b69_.Tick += new EventHandler(_f22a3_);
          _f1b69_.Interval = 10000;
          _f1b69_.Start();

          try
          {
            // _f1a79_ runs when _f2328_ is positive, and its first argument is true only for
            // values above 1. If it throws, _f1a73_ is cleared.
            if (_f1aa9_._f2328_ > 0)
            {
              _f1a79_(_f1aa9_._f2328_ > 1, true, out bool opened);
            }
          }
          catch
          {
            _f1a73_ = null;
          }

          // Deleting the debug marker here tells the next start that this one got this far.
          TryDeleteFile(debuglog);

          if (_f1b7f_ != null)
          {
            try
            {
              // When an expiration time is available, the remaining minutes are shown only if they
              // are above 5. With 3 minutes left no message appears, but _f1b57_ still runs.
              if (_f1b7f_.GetExpirationTime())
              {
                TimeSpan remaining = _f1b7f_._f1b8c_.Subtract(DateTime.Now);
                int mins = (int)remaining.TotalMinutes;
                if (mins > 5)
                {
                  _fd00_(_f1c1e_(mins), AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                _f1b57_();
              }
            }
            catch { }
          }

          // Shown only on V7 when an older menu folder was copied during this start. Each
          // unchecked choice in the dialog switches off line enumeration, vertical auto-connect
          // for all three kinds, or keeping lines when a component is deleted.
          if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) && _f1a43_)
          {
            // avoid old P7 behaviour
            try
            {
              SelectNewFeatureSettingsDlg seldlg = new SelectNewFeatureSettingsDlg(AppName);
              if (seldlg.ShowDialog() == DialogResult.OK)
              {
                if (!seldlg.EnumerateLines)
                {
                  Options.FTOptions.AutoDesignationEnumLinesV7.Value = false;
                }

                if (!seldlg.AutoConnectComponents)
                {
                  _f1aa9_._f2311_ = Options.FTOptions.AutoConnectPneumaticVertical.Value = false;
                  _f1aa9_._f2598_ = Options.FTOptions.AutoConnectHydraulicVertical.Value = false;
                  _f1aa9_._f259c_ = Options.FTOptions.AutoConnectGrafcetVertical.Value = false;
                }

                if (!seldlg.KeepLines)
                {
                  Options.FTOptions.KeepLinesOnDeleteComponentV7.Value = false;
                }
              }
            }
            catch { }
          }
        }
      }
    }
    /// <summary>
    /// Language definitions for the database languages. This stays null when no rebuild ran and no
    /// xdki_ file added a language.
    /// </summary>
    public AdoDb.LanguageDef[] _f11f2_;
    /// <summary>
    /// Set from the UseTestServer registry value when that value parses.
    /// </summary>
    private bool _f1a2d_;
    /// <summary>
    /// Set to true when a renewal worker is started for a subscription license.
    /// </summary>
    private bool _f1a3b_;
    /// <summary>
    /// Holds the result of Init3D, or 0 when initialization threw.
    /// </summary>
    private uint _f1a3c_;
    /// <summary>
    /// Set when menu files were copied from an older user folder during this start.
    /// </summary>
    private bool _f1a43_;
    public ProjectForm _f1a93_;
    public ObjectBrowserForm _f1a94_;
    /// <summary>
    /// Set when AdoDb reports a non-negative default language index.
    /// </summary>
    public bool productSubsetLocked;
    public TabSettings _f1aae_;
    public MainFrame.WindowLayout _f1aba_;
    private BackgroundWorker _f1b32_;
    /// <summary>
    /// Started once per load, either before or after the documents are opened, depending on
    /// _f1b6c_.
    /// </summary>
    public BackgroundWorker _f1b33_;
    private BackgroundWorker _f1b34_;
    private BackgroundWorker _f1b35_;
    private BackgroundWorker _f1b36_;
    /// <summary>
    /// Set together with start_finished once the startup form has been closed.
    /// </summary>
    private bool _f1bba_;
    private BackgroundWorker _f1c24_;
    private BackgroundWorker _f1d98_;
    private BackgroundWorker _f1d9b_;
    /// <summary>
    /// Filled once from PermittedLinks.xml, and only when it is null and _f132f_ is set.
    /// </summary>
    public ConnectionRules _f401_;
  }
}
