/*
 * Edits a presentation, which is an ordered list of slide files kept in listBoxPresentation, plus
 * a one-line description. Files dropped onto the list become SlideItem entries, with a description
 * taken from the circuit header or from the parsed circuit. Previews are built on demand, first
 * from the packedBinary archive and then by rendering the file, and are cached on each item until
 * the form closes. OK writes the description and one line per slide to presentationFile. When
 * there is no path or the write throws, a save dialog asks for a name, and this repeats until a
 * write succeeds or the user cancels.
 */
namespace FluidTools
{
    using GalriVia;
    using DevExpress.XtraBars.Alerter;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    public partial class PresentationEdit : Form
    {
        /// <summary>
        /// Target file of the presentation. When it is empty, buttonOK_Click proposes an unused
        /// "nonameN.shw" name and then asks for a path with a save dialog.
        /// </summary>
        private string presentationFile;
        private string [ ] presentationLines;
        private XMLInOut xml;
        private FTKB knowledgeBase;
        /// <summary>
        /// This list and presentationItems are the lists whose cached previews
        /// PresentationEdit_FormClosed disposes.
        /// </summary>
        private List <SlideItem> availableItems = new List <SlideItem> ( );
        private List <SlideItem> presentationItems = new List <SlideItem> ( );
        private Dictionary <string, List <SlideItem> > AllDomainTopicItems = new Dictionary <string, List <SlideItem> > ( );
        /// <summary>
        /// The archive is searched first for previews, and its DirectoryName also decides how paths
        /// of slides lying in that folder are written out.
        /// </summary>
        private PackedBinary packedBinary;
        private Dictionary <string, string> FileIds;
        /// <summary>
        /// Holds the written path only after a successful save in buttonOK_Click; otherwise it
        /// stays null.
        /// </summary>
        public string SavedFileName = null;
        private MainFrame mainFrame;

        public PresentationEdit (
            MainFrame mwnd, FTKB kb, PackedBinary bdb, Dictionary <string,
            string> fileIds, string cs, string [ ] lines
        )
        {
            // InitializeComponent must run first so that translation and help-button replacement
            // find the created controls.
            InitializeComponent ( );
            SharedResources. TranslateControls (this );
            SharedResources. TranslateControls (toolStrip4 .Items );
            SharedResources. ReplaceHelpButton (this, buttonHelp, Form_HelpButtonClicked );
            // Wraps the translated caption in arrows, for example "Add" becomes "--> Add -->". The
            // Contains check keeps a caption that already has arrows from getting a second pair.
            if ( buttonAdd .Text .Contains ("-->") == false )
                buttonAdd. Text = "--> " +buttonAdd. Text + " -->";
            mainFrame = mwnd;
            knowledgeBase = kb;
            xml = new XMLInOut (knowledgeBase );
            packedBinary = bdb;
            FileIds = fileIds;
            presentationFile = cs;
            presentationLines = lines;

            // Centres the up/down strip beside the split container, and PresentationEdit_Resize
            // repeats the same formula. For example, Top 65, Height 215 and a strip height of 60
            // give 65 + 107 - 30 = 142.
            toolStrip4 .Top =splitContainer .Top +splitContainer .Height / 2 - toolStrip4 .Height / 2;
        }

        private void PresentationEdit_Load (object sender, EventArgs e )
        {

        }

        /// <summary>
        /// One slide entry: a file path, an optional title, an optional id and a cached preview
        /// bitmap.
        /// </summary>
        class SlideItem
        {
            public string file, title, id;
            public Bitmap preview;

            /// <summary>
            /// Lists display the title, falling back to the file path when no title was given.
            /// </summary>
            public override string ToString ( )
            {
                if ( title == null )
                    return file;
                return title;
            }

            /// <summary>
            /// Strips leading separators and switches the extension, so "\slides\a.shw" becomes
            /// "slides\a.bin". Any exception, such as one from a null file, yields null.
            /// </summary>
            public string BinFileName
            {
                get
                {
                    try
                    {
                        return Path.ChangeExtension (file .TrimStart (Path .DirectorySeparatorChar ), ".bin");
                    }
                    catch {}
                    return null;
                }
            }

            public string RelativeFileName
            {
                get
                {
                    try
                    {
                        // Same separator trimming as BinFileName, with the extension kept.
                        return file .TrimStart (Path .DirectorySeparatorChar );
                    }
                    catch {}
                    return null;
                }
            }

            /// <summary>
            /// Tries the path as stored, then relative to SharedResources.inst_path, then relative
            /// to SharedResources._f1726_, and returns the first one that exists, or null.
            /// </summary>
            public string FullPath
            {
                get
                {
                    string path = file;
                    if ( File .Exists (path ) == false )
                        path = Path .Combine (SharedResources .inst_path , path .TrimStart (Path .DirectorySeparatorChar ));
                    if ( File .Exists (path ) == false )
                        path = Path .Combine (SharedResources ._f1726_ , file .TrimStart (Path .DirectorySeparatorChar ));
                    if ( File .Exists (path ) )
                        return path;
                    return null;
                }
            }

            public SlideItem (string f, string t, string itemId, Bitmap bmp )
            {
                file = f;
                title = t;
                id = itemId;
                preview = bmp;
            }

            /// <summary>
            /// If the item is collected while still holding a preview, that bitmap is disposed
            /// here.
            /// </summary>
            ~SlideItem ( )
            {
                if ( preview != null )
                {
                    preview. Dispose ( );
                    preview = null;
                }
            }
        }

        /// <summary>
        /// Prefers descr1 from the file header. Otherwise it reads the circuit, falling back to a
        /// new FTCircuit, and uses its description only when that is non-empty and the circuit has
        /// at least one component; failing that, the file name itself is the description.
        /// </summary>
        private string GetDescription (string fileName )
        {
            string des = null;
            LegacyCircuitReader.CircuitHeader sInfo = LegacyCircuitReader .ReadHeader (fileName );
            if ( string .IsNullOrEmpty (sInfo .descr1 ) == false )
                des = sInfo .descr1;
            else
            {
                FTCircuit oc = xml .ReadCircuitFile (fileName, SharedResources.shw_path );
                if (oc == null )
                    oc = new FTCircuit (fileName, knowledgeBase );
                if ( oc != null && string .IsNullOrEmpty (oc .description ) == false &&
                    oc .Components .Count > 0 )
                    des = oc .description;
                else
                    des = fileName;
            }
            return des;
        }
        private void listBox_SelectedIndexChanged (object sender, EventArgs e )
        {

        }

        /// <summary>
        /// Any exception while building the preview leaves the picture box empty instead of
        /// propagating.
        /// </summary>
        void UpdatePreview (PictureBox pictureBox, SlideItem item )
        {
            try
            {
                pictureBox. Image = GetPreviewBitmap (pictureBox. Size, item );
            }
            catch
            { pictureBox .Image = null; }
        }

        /// <summary>
        /// Returns the cached preview, or builds one and stores it in item.preview. Locking on the
        /// item keeps two callers from building it at once. It returns null when nothing is found
        /// or an exception occurs.
        /// </summary>
        Bitmap GetPreviewBitmap (Size size, SlideItem item )
        {
            try
            {
                lock (item )
                {
                    if ( item .preview != null )
                        return item .preview;

                    // The case-insensitive comparison holds when the .bin path equals the archive
                    // directory joined with the file's own name, meaning the .bin sits directly in
                    // that directory.
                    if (item .BinFileName != null 
                        && string .Compare (
                        Path .Combine (
                        packedBinary .DirectoryName,
                        Path .GetFileName (item .BinFileName )), 
                        item .BinFileName,
                        true ) == 0 )
                    {
                        if (packedBinary .Contains (item .BinFileName ) )
                            return item .preview = packedBinary .ReadImage (item .BinFileName );
                    }
                    if (packedBinary .Contains (item .BinFileName ) )
                        return item .preview = packedBinary .ReadImage (item .BinFileName );

                    // As a last resort the slide file is rendered with xml._f3c82_ at the
                    // requested width and height.
                    if ( item .FullPath != null )
                    {
                        return item .preview = xml ._f3c82_ (
                            item .FullPath, size. Width, size. Height );
                    }
                    return null;
                }
            }
            catch {}
            return null;
        }

        private void backgroundWorker_DoWork (object sender, DoWorkEventArgs e )
        {}

        private void backgroundWorker_RunWorkerCompleted (object sender, RunWorkerCompletedEventArgs e )
        {}

        private void PresentationEdit_FormClosing (object sender, FormClosingEventArgs e )
        {}

        private void buttonAdd_Click (object sender, EventArgs e )
        {

        }

        private void buttonRemove_Click (object sender, EventArgs e )
        {

        }

        /// <summary>
        /// A double-click counts as Add only when the selection is a SlideItem.
        /// </summary>
        private void listBoxAvailable_MouseDoubleClick (object sender, MouseEventArgs e )
        {
            if (listBoxAvailable .SelectedItem != null
                && listBoxAvailable .SelectedItem is SlideItem )
            {
                buttonAdd_Click (sender, e );
            }
        }

        /// <summary>
        /// Probes prefix1.shw, prefix2.shw and so on; if noname1 and noname2 exist, it returns
        /// noname3.shw. Any exception, for example from an invalid directory, yields null.
        /// </summary>
        private string GetUnusedFileName (string prefix, string dir )
        {
            try
            {
                int i = 1;
                while ( true )
                {
                    string f = Path .Combine (dir, $"{prefix}{i}.shw");
                    if ( File .Exists (f ) == false )
                        return f;
                    i ++;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// A successful write returns with the OK button's DialogResult still set, so the form
        /// closes. A missing path or a failed write opens a save dialog and loops with the chosen
        /// name.
        /// </summary>
        private void buttonOK_Click (object sender, EventArgs e )
        {
            while ( true )
            {
                try
                {
                    // create the slideset file

                    List <string> lines = new List <string> ( );
                    // The first line is always the description, even when it is empty.
                    lines .Add (textBoxDescription .Text );

                    // Every list item is cast to SlideItem, and items with an empty file are
                    // skipped.
                    foreach ( SlideItem sih in listBoxPresentation .Items )
                    {
                        if ( string .IsNullOrEmpty (sih .file ) )
                            continue;
                        bool found = false;

                        // An id takes precedence and is written as a colon followed by the id, so
                        // id 42 becomes ":42".
                        if ( string .IsNullOrEmpty (sih .id ) == false )
                        {
                            found = true;
                            lines .Add (":" + $"{sih .id}");
                        }
                        else if (string .Compare (
                            Path .Combine (
                            packedBinary .DirectoryName,
                            Path .GetFileName (sih .file )), 
                            sih .file,
                            true ) == 0 )
                        {
                            found = true;
                            // A file lying directly in the archive directory is written relative
                            // to that directory's last "\html\" segment. For example, directory
                            // "C:\x\html\set" and file "a.shw" give "\html\set\a.shw". Substring
                            // throws when "\html\" is absent, and the catch then leads to the save
                            // dialog.
                            lines .Add (
                                packedBinary .DirectoryName .Substring (
                                packedBinary .DirectoryName .LastIndexOf ("\\html\\")) + "\\" +
                                Path. GetFileName (sih .file ));
                        }

                        // Any other file keeps its path exactly as stored.
                        if ( found == false )
                            lines .Add (sih .file ); 
                    }

                    if (string .IsNullOrEmpty (presentationFile ) == false )
                    {
                        File .WriteAllLines (presentationFile, lines .ToArray (),
                            Encoding. Default );
                        SavedFileName = presentationFile;
                        return;
                    }
                }
                catch { }

                // Only a pass without any path proposes an unused name in the last .SHW directory;
                // after that, the user's choice is kept.
                if ( string. IsNullOrEmpty (presentationFile ) )
                    presentationFile = GetUnusedFileName ("noname", mainFrame .GetInitialDirectory (".SHW" ) );

                // The dialog previews files with the same rendering method that GetPreviewBitmap
                // uses.
                UIFileDialog dlg = new UIFileDialog (
                    new XMLInOut .GetBitmapFromFileDelegate (new XMLInOut (knowledgeBase ) ._f3c82_ ), true, "" );
                dlg. SaveFile. FileName = presentationFile ;
                dlg. PreviewControl = GalriVia .Controls .OptionControlPosition. Bottom;

                dlg. SaveFile .InitialDirectory = mainFrame .GetInitialDirectory (".SHW" );
                dlg. SaveFile .AddExtension = true;
                dlg. SaveFile .Filter = SharedResources .TransProg ("~FileTypePresentationFiles") + " (*.shw)|*.shw|" +
                        SharedResources .TransProg ("~FileTypeAllFiles") + "|*.*";
                // Cancel leaves the loop without saving.
                if ( dlg. ShowDialog (this) != System. Windows. Forms. DialogResult .OK )
                { dlg. Dispose ( ); break; }

                string fileName = dlg .SaveFile .FileName;
                dlg. Dispose ( );

                // Remembers the chosen folder for the next .SHW dialog before retrying the write.
                mainFrame .SetInitialDirectory (fileName );
                presentationFile = fileName;
            }
            // Reached only after a cancel. None stops the close that the OK button's DialogResult
            // would otherwise cause.
            DialogResult = DialogResult .None;
        }

        private void RowsScroll (object sender, ScrollEventArgs e )
        {}

        /// <summary>
        /// The up and down buttons reach RowsScroll as small decrement and small increment scroll
        /// events.
        /// </summary>
        private void toolStripButtonWiresRowsUp_Click (object sender, EventArgs e )
        {
            RowsScroll (sender, new ScrollEventArgs (
                ScrollEventType. SmallDecrement, 0, 0 ) );
        }

        private void toolStripButtonWiresRowsDown_Click (object sender, EventArgs e )
        {
            RowsScroll (sender, new ScrollEventArgs (
                ScrollEventType. SmallIncrement, 0, 0 ) );
        }

        private void PresentationEdit_Resize (object sender, EventArgs e )
        {
            toolStrip4 .Top =splitContainer .Top
                + splitContainer .Height / 2 - toolStrip4 .Height / 2;
        }

        private void listBoxPresentation_DragDrop (object sender, DragEventArgs e )
        {
            try
            {
                if ( e. Data .GetDataPresent (DataFormats .FileDrop ) )
                {
                    // Drops insert at the selected row, or at the top when nothing is selected.
                    int index = listBoxPresentation .SelectedIndex;
                    if ( index < 0 )
                        index = 0;

                    // Assign the file names to a string array, in 
                    // case the user has selected multiple files.
                    string [ ] files = (string [ ] )e. Data. GetData (
                        DataFormats .FileDrop );

                    int index2 = 0;
                    foreach ( string fp in files )
                    {
                        // A folder contributes only its top-level files, since GetFiles without a
                        // pattern does not recurse. Each insert goes at the same index, so
                        // dropping a then b at 0 leaves b above a.
                        if ( Directory .Exists (fp ) )
                        {
                            foreach ( string fp2 in Directory .GetFiles (fp ) )
                            {
                                if ( File .Exists (fp2 ) == false )
                                    continue;
                                string des = GetDescription (fp2 );
                                SlideItem sih = new SlideItem (
                                    fp2, des, null, null );
                                listBoxPresentation .Items .Insert (index, sih );
                                index2 ++;
                            }
                        }
                        else if ( File .Exists (fp ) )
                        {
                            string des = GetDescription (fp );
                            SlideItem sih = new SlideItem (fp, des, null, null );
                            listBoxPresentation .Items .Insert (index, sih );
                            index2 ++;
                        }
                    }
                    // Selection moves past the inserted entries; index 2 with 3 files inserted
                    // ends on 5.
                    listBoxPresentation .SelectedIndex = index;
                    listBoxPresentation .SelectedIndex = index + index2;
                }
            }
            catch {}
        }

        /// <summary>
        /// Only file drops are accepted, and they are shown as a copy.
        /// </summary>
        private void listBoxPresentation_DragEnter (object sender, DragEventArgs e )
        {
            try
            {
                if ( e. Data. GetDataPresent (DataFormats .FileDrop ) )
                    e. Effect = DragDropEffects .Copy;
                else
                    e. Effect = DragDropEffects .None;
            }
            catch
            { e. Effect = DragDropEffects .None; }
        }

        private void buttonHelp_Click (object sender, EventArgs e )
        {
            SharedResources .OpenHelp (this, "dialog-edit-presentation" );
        }
        
        /// <summary>
        /// Cancelling suppresses the default help-button behaviour and opens the help topic
        /// instead.
        /// </summary>
        private void Form_HelpButtonClicked (object sender, System.ComponentModel.CancelEventArgs e )
        {
            e .Cancel = true;
            buttonHelp_Click (sender, new EventArgs ( ) );
        }

        /// <summary>
        /// Only nodes whose Tag is a SlideItem trigger Add.
        /// </summary>
        private void treeViewAvailable_NodeMouseDoubleClick (object sender, TreeNodeMouseClickEventArgs e )
        {
            if ( e. Node != null
                && e. Node. Tag is SlideItem )
            {
                buttonAdd_Click (sender, e );
            }
        }

        private void treeViewAvailable_AfterSelect (object sender, TreeViewEventArgs e )
        {}

        /// <summary>
        /// Each preview is detached before it is disposed, so SlideItem's finalizer later finds
        /// null. Exceptions are ignored.
        /// </summary>
        private void PresentationEdit_FormClosed (object sender, FormClosedEventArgs e )
        {
            // Dispose of the bitmaps that store the current preview.
            try
            {
                foreach ( SlideItem item in availableItems )
                {
                    if ( item .preview != null )
                    {
                        Bitmap temp = item .preview;
                        item. preview = null;
                        temp. Dispose ( );
                    }
                }
                
                foreach ( SlideItem item in presentationItems )
                {
                    if ( item .preview != null )
                    {
                        Bitmap temp = item .preview;
                        item. preview = null;
                        temp. Dispose ( );
                    }
                }
            }
            catch {}
        }
    }
}
