using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.Table.Controls
{
    /// <summary>
    /// This class implements a class that can be used for clipboard operations
    /// </summary>
    public class ClipboardManager
    {
        #region Class members

        public static readonly string DataFormatIdentifier = "FluidTools.Table.XML";
        /// <summary>
        /// Copy and read share this lock, so reads in GetDataFromDataObject cannot overlap a copy
        /// in progress from within this process.
        /// </summary>
        private static readonly object m_ClipboardLock = new object();

        #endregion  Class members

        /// <summary> Whether the current selection is worth to be copied to clipboard.
        /// This is true if (a) the table is selected at all and (b) whether the selection
        /// consists of only a single range.... </summary>
        public static bool CanSelectionBeCopiedToClipboard(Table2D table)
        {
            try
            {
                if (table != null && 
                    table.Selection != null &&
                    !table.Selection.IsEmpty &&
                    table.Selection.Ranges.Length == 1)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary> Whether the current clipboard content holds valid and importable content
        /// </summary>
        public static bool ClipboardContainsValidTableData()
        {
            try
            {
                // check all supported clipboard formats
                if (Clipboard.ContainsData(DataFormatIdentifier))
                {
                    return true;
                }
                if (Clipboard.ContainsData(DataFormats.UnicodeText))
                {
                    return true;
                }
                if (Clipboard.ContainsData(DataFormats.Text))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary> Copy selected cells to clipboard.
        /// Supported formats: XML, text and image.
        /// Order matters here (last added is only fallback if nothing else is useful)!
        /// </summary>
        public static void CopySelectionToClipboard(Table2D table)
        {
            try
            {
                lock (m_ClipboardLock)
                {
                    // Check if the clipboard operation does make sense
                    if (!CanSelectionBeCopiedToClipboard(table))
                    {
                        return;
                    }

                    // Create DataObject to set several copies of the clipboard content
                    Range range = table.Selection.Ranges[0];
                    // The sub-table is disposed after the copy, so the renderer's bitmap and the
                    // XML must be fully built before the using block ends.
                    using (Table2D subTable = table.GetSubTable(range))
                    {
                        DataObject dataObject = new DataObject();

                        // Add XML-representation for data-exchange
                        AddXMLRepresentationToDataObject(dataObject, subTable);

                        // Add text-representation with line breaks and tab separators
                        AddTextRepresentationToDataObject(dataObject, subTable);

                        // Add image-representation for e.g. Excel document support
                        AddImageRepresentationToDataObject(dataObject, subTable);

                        // Copy all alternatives to the clipboard
                        Clipboard.SetDataObject(dataObject, true);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary> Create a table from the content of the clipboard. Clipboard content preference is
        /// (a) xml (b) unicode text and only ASCII text of none of the forgoing could be converted.
        /// For performance and to preserve link references preference is given to XML</summary>
        public static Table2D GetClipboardTable(Table2D table, out bool ignoreLinks)
        {
            // Links are ignored unless the content came from the own XML format, the only one that
            // carries link references.
            ignoreLinks = true;

            try
            {
                // must be marked for usage
                if (table != null && ClipboardContainsValidTableData())
                {
                    // Use table from IDataObject because it's the only way to be synchronized with the clipboard (multithreading).
                    IDataObject dataObject = Clipboard.GetDataObject();
                    
                    // first try xml
                    if (dataObject.GetDataPresent(DataFormatIdentifier))
                    {
                        string data = GetDataFromDataObject(dataObject, DataFormatIdentifier);
                        ignoreLinks = false;         // the own xml format carries the link references
                        return table.CreateFromXmlString(data);
                    }

                    // or try text (unicode if possible)
                    if (dataObject.GetDataPresent(DataFormats.UnicodeText))
                    {
                        string data = GetDataFromDataObject(dataObject, DataFormats.UnicodeText);
                        return table.CreateFromClipboardText(data);
                    }
                    if (dataObject.GetDataPresent(DataFormats.Text))
                    {
                        string data = GetDataFromDataObject(dataObject, DataFormats.Text);
                        return table.CreateFromClipboardText(data);
                    }                    
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
        
        /// <summary> Helper method for accessing the dataObject with retry-mechanism </summary>
        private static string GetDataFromDataObject(IDataObject dataObject, string format)
        {
            lock (m_ClipboardLock)
            {
                // Up to 10 tries with 100 ms waits, so a read of empty content can block for about
                // one second while holding the lock; it may still return null or empty.
                int iAttempts = 0;
                string result;

                // Retry to get the string, because sometimes it's empty
                do
                {
                    result = dataObject.GetData(format) as string;
                    if (string.IsNullOrEmpty(result))
                    {
                        // Small sleep, so the windows clipboard isn't scanned too often
                        Thread.Sleep(100);
                        iAttempts++;
                    }
                }
                while (string.IsNullOrEmpty(result) && iAttempts < 10);

                return result;
            }
        }

        /// <summary> Add xml representation of the table to the data object </summary>
        private static void AddXMLRepresentationToDataObject(IDataObject dataObject, Table2D selectedSubTable)
        {
            try
            {
                if (dataObject == null)
                {
                    return;
                }
                if (selectedSubTable == null)
                {
                    return;
                }

                // XML (Own FluidTools format)
                string xmlItem = selectedSubTable.WriteToString();

                // When shift is pressed, put the xml text into the normal text clipboard content.
                // This allows simple editing of links, what is normally only possible with CSV import and export.
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    dataObject.SetData(DataFormats.Text, xmlItem);
                }
                else
                {
                    dataObject.SetData(DataFormatIdentifier, xmlItem);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary> Add text representation of the table to the data object </summary>
        private static void AddTextRepresentationToDataObject(IDataObject dataObject, Table2D selectedSubTable)
        {
            try
            {
                if (dataObject == null)
                {
                    return;
                }
                if (selectedSubTable == null)
                {
                    return;
                }

                // Don't overwrite text if already there....
                if (dataObject.GetDataPresent(DataFormats.Text))
                {
                    return;
                }

                // Build string that contains text data with tab and newline separators.                
                string textItem = "";
                // Each row is joined with NewLine and each cell with a tab; cells that are not
                // main cells or hold no text leave an empty field, so the columns stay aligned.
                for (int rowIndex = 0; rowIndex < selectedSubTable.Rows.Count; rowIndex++)
                {
                    if (rowIndex != 0)
                    {
                        textItem += Environment.NewLine;
                    }
                    for (int columnIndex = 0; columnIndex < selectedSubTable.Columns.Count; columnIndex++)
                    {
                        if (columnIndex != 0)
                        {
                            textItem += "\t";
                        }
                        if (selectedSubTable.IsValidMainCell(rowIndex, columnIndex))
                        {
                            // Cell text is written unescaped, so a tab or line break inside a cell
                            // shifts the layout when the text is pasted.
                            string cellContent = selectedSubTable.GetMainCell(rowIndex, columnIndex).Content as string;
                            if (cellContent != null)
                            {
                                textItem += cellContent;
                            }
                        }
                    }
                }

                // Set the string content to the clipboard
                dataObject.SetData(DataFormats.Text, textItem);
            }
            catch (Exception)
            {
            }
        }
        /// <summary> Add image representation of the table to the data object </summary>
        private static void AddImageRepresentationToDataObject(IDataObject dataObject, Table2D selectedSubTable)
        {
            try
            {
                if (dataObject == null)
                {
                    return;
                }
                if (selectedSubTable == null)
                {
                    return;
                }

                // set settings
                TableBitmapRenderer child = new TableBitmapRenderer();
                // Hidden rows and columns are left out of the image, unlike the XML and text
                // forms.
                child.AlsoRenderHidden = false;
                child.BackgroundColor = Color.White;
                child.GridColor = Color.LightGray;

                // Use bitmap renderer to get the render results
                selectedSubTable.Accept(child);
                if (child.Bitmap != null)
                {
                    // The image is set only if the renderer produced a bitmap, which is the last
                    // fallback format.
                    dataObject.SetData(DataFormats.Bitmap, child.Bitmap);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
