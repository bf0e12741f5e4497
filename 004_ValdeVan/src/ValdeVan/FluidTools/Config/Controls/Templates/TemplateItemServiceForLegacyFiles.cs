/*
 * Implements ITemplateItemService for XML template files. A file is accepted when the reader from
 * TemplateFileReader finds an element whose name starts with "fluidtools", together with section
 * elements of type properties, symbol-graphics and circuit-objects. Collecting info, validating
 * and renaming run this check first. The display name comes from the properties section's name
 * attribute, with the file name as a fallback. Renaming rewrites that attribute through a
 * temporary file. These templates are not user-manageable, so creating new ones is not offered.
 */
namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Xml;

    using ValdeVan.Common.Extensions;
    using ValdeVan.FluidTools.Config.Base.Templates;

    using GalriVia;
    // the template files' reader (opens plain or compressed XML)
    using XmlFileUtil = TemplateFileReader;

    public class TemplateItemServiceForLegacyFiles : ValdeVan.FluidTools.Config.Base.Templates.ITemplateItemService
    {
        /// <summary>
        /// Returns an empty info for rejected files. After an exception, the entries added so far
        /// are kept.
        /// </summary>
        public TemplateInfo CollectTemplateInfo(string fileName)
        {
            TemplateInfo info = new TemplateInfo();
            try {
                if (!DoesAcceptTemplateFrom(fileName)) {
                    return info;
                }

                FileInfo fileInfo = new FileInfo(fileName);
                info.Add("~LabelFileCreated", fileInfo.CreationTime.ToShortDateString() + " " + fileInfo.CreationTime.ToShortTimeString(), TemplateInfo.Category.Date);
                info.Add("~LabelFileLastChange", fileInfo.LastWriteTime.ToShortDateString() + " " + fileInfo.LastWriteTime.ToShortTimeString(), TemplateInfo.Category.Date);

                XmlDocument xmlDocument = new XmlDocument();
                bool loaded = false;
                bool hasUnicodeStreamBom;
                using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
                    // This Load overload comes from the imported extensions; it reports success
                    // and whether the stream had a Unicode byte-order mark, and only the success
                    // flag is used here.
                    loaded = xmlDocument.Load(stream, out hasUnicodeStreamBom);
                }

                if (loaded) {
                    // Only the first drawing-size element found is read.
                    string xpath = "//section[@type='properties']/drawing-size";
                    XmlNode node = xmlDocument.SelectSingleNode(xpath);
                    if (node != null) {
                        string width = node.GetAttributeAsString("width", string.Empty);
                        string height = node.GetAttributeAsString("height", string.Empty);
                        string unit = node.GetAttributeAsString("unit", string.Empty);
                        bool landscape = node.GetAttributeAsBool("landscape", false);

                        // Landscape swaps the two values. Example: width 210, height 297, unit mm,
                        // landscape true gives width "297 mm" and height "210 mm".
                        info.Add("~LabelPaperWidth", (landscape ? height : width) + " " + unit, TemplateInfo.Category.General);
                        info.Add("~LabelPaperHeight", (landscape ? width : height) + " " + unit, TemplateInfo.Category.General);
                    }
                }
            }
            catch (Exception) { }

            return info;
        }

        /// <summary>
        /// Checks only for an empty name, not acceptance. There is no try block, so exceptions from
        /// the preview loader reach the caller.
        /// </summary>
        public Bitmap CreatePreview(string fileName, Size size)
        {
            if (string.IsNullOrEmpty(fileName)) {
                return null;
            }

            XMLInOut xmlInOut = new XMLInOut(null);
            return xmlInOut.LoadGraficsFromXMLFileForPreview(fileName, size.Width, size.Height);
        }

        /// <summary>
        /// Does not run the acceptance check; any non-empty name goes to GetCircFileName.
        /// </summary>
        public string GetTemplateName(string fileName)
        {
            string templatePath = string.Empty;
            try {
                if (string.IsNullOrEmpty(fileName)) {
                    return templatePath;
                }

                return GetCircFileName(fileName);
            }
            catch (Exception) { }

            return templatePath;
        }

        public bool IsValidTemplate(string fileName)
        {
            return DoesAcceptTemplateFrom(fileName);
        }

        /// <summary>
        /// Renamable means accepted and not marked read-only.
        /// </summary>
        public bool Renamable(string fileName)
        {
            try {
                if (string.IsNullOrEmpty(fileName)) {
                    return false;
                }

                if (DoesAcceptTemplateFrom(fileName)) {
                    FileInfo fileInfo = new FileInfo(fileName);
                    return !fileInfo.IsReadOnly;
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Loads the document, sets the name, saves beside the original with a .tmp extension, then
        /// deletes the original and moves the temporary file into its place. Example: "a/b.xml" is
        /// saved as "a/b.tmp" first.
        /// </summary>
        public bool RenameTemplate(string fileName, string name)
        {
            try {
                if (string.IsNullOrEmpty(name)) {
                    return false;
                }

                if (!DoesAcceptTemplateFrom(fileName)) {
                    return false;
                }

                XmlDocument xmlDocument = new XmlDocument();
                bool loaded = false;
                bool hasUnicodeStreamBom;
                using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
                    loaded = xmlDocument.Load(stream, out hasUnicodeStreamBom);
                }

                if (!loaded) {
                    return false;
                }

                string xpath = "//section[@type='properties']";
                XmlElement propertyNode = xmlDocument.SelectSingleNode(xpath) as XmlElement;
                if (propertyNode != null) {
                    // When there is no properties section, the document is still saved and swapped
                    // in unchanged, and the method returns true.
                    propertyNode.SetAttribute("name", name);
                }

                string tempFileName = Path.ChangeExtension(fileName, "tmp");
                // The byte-order-mark flag read at load is passed back so the saved file keeps the
                // same encoding marker.
                bool saved = xmlDocument.Save(tempFileName, hasUnicodeStreamBom);
                if (saved) {
                    if (File.Exists(fileName)) {
                        File.Delete(fileName);
                    }

                    File.Move(tempFileName, fileName);
                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Both this and CanCreateNewTemplate return false, and CreateNewTemplate returns null.
        /// </summary>
        public bool IsUserManageable()
        {
            return false;
        }

        public bool CanCreateNewTemplate()
        {
            return IsUserManageable();
        }

        public TemplateFile CreateNewTemplate()
        {
            return null;
        }

        /// <summary>
        /// Falls back to the file name without extension, so "Frame A.xml" gives "Frame A". That is
        /// replaced by the properties section's name attribute when one is present and non-empty.
        /// </summary>
        private string GetCircFileName(string fileName)
        {
            string templatePath = string.Empty;

            try {
                templatePath = Path.GetFileNameWithoutExtension(fileName);

                using (XmlReader reader = XmlFileUtil.CreateXmlReaderFor(fileName)) {
                    if (reader != null) {
                        string name = ReadPageName(reader);
                        if (!string.IsNullOrEmpty(name)) {
                            templatePath = name;
                        }

                        reader.Close();
                    }
                }
            }
            catch (Exception) { }

            return templatePath;
        }

        /// <summary>
        /// Only this method's caller catches exceptions. IsValidTemplate calls it without a try
        /// block, so an exception while creating the reader reaches its caller.
        /// </summary>
        private bool DoesAcceptTemplateFrom(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) {
                return false;
            }

            if (fileName.IndexOfAny(Path.GetInvalidPathChars()) > 0) {
                return false;
            }

            if (!File.Exists(fileName)) {
                return false;
            }

            // The reader is not in a using block, so it is closed explicitly once the scan
            // returns.
            XmlReader reader = XmlFileUtil.CreateXmlReaderFor(fileName);
            if (reader != null) {
                bool result = DoesContainCircData(reader);
                reader.Close();

                return result;
            }

            return false;
        }

        /// <summary>
        /// Reads element by element and returns true as soon as all four markers have been seen, so
        /// a valid file is read only up to its last marker. Otherwise it reads to the end and
        /// returns false, which it also returns on any read error.
        /// </summary>
        private bool DoesContainCircData(XmlReader reader)
        {
            try {
                if (reader == null) {
                    return false;
                }

                bool containsFluidToolsCI = false;
                bool containsSectionProperties = false;
                bool containsSymbolGraphics = false;
                bool containsCircuitObjects = false;

                while (reader.Read()) {
                    if (reader.NodeType == XmlNodeType.Element) {
                        if (string.IsNullOrEmpty(reader.Name)) {
                            continue;
                        }

                        if (reader.Name.StartsWith("fluidtools")) {
                            containsFluidToolsCI = true;
                        }

                        if (reader.Name == "section") {
                            // The type values are compared exactly and with case, so "Properties"
                            // does not count.
                            if (string.Equals(reader.GetAttribute("type"), "properties")) {
                                containsSectionProperties = true;
                            }

                            if (string.Equals(reader.GetAttribute("type"), "symbol-graphics")) {
                                containsSymbolGraphics = true;
                            }

                            if (string.Equals(reader.GetAttribute("type"), "circuit-objects")) {
                                containsCircuitObjects = true;
                            }
                        }
                    }

                    if (containsFluidToolsCI && containsSectionProperties && containsSymbolGraphics && containsCircuitObjects) {
                        return true;
                    }
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Returns the name attribute of the first properties section in document order, or null
        /// when it has none, none is found, or reading fails; the caller then keeps the file-name
        /// fallback.
        /// </summary>
        private string ReadPageName(XmlReader reader)
        {
            try {
                while (reader != null ? reader.Read() : false) {
                    if (reader.NodeType == XmlNodeType.Element) {
                        if (reader.Name == "section") {
                            if (string.Equals(reader.GetAttribute("type"), "properties")) {
                                return reader.GetAttribute("name");
                            }
                        }
                    }
                }
            }
            catch (Exception) { }

            return null;
        }
    }
}
