/*
 * Implements ITemplateItemService for profile files, reading their properties through XMLInOut.
 * Any existing file counts as valid, and the name is the properties Title, falling back to the
 * file name. Renaming is allowed only while EditProtection is empty. Previews are a drawn
 * placeholder text, info holds only file dates, and new templates cannot be created.
 */
namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    using System;
    using System.Drawing;
    using System.Drawing.Text;
    using System.IO;

    using ValdeVan.FluidTools.Config.Base.Templates;

    using GalriVia;

    internal class TemplateItemServiceForProfiles : ITemplateItemService
    {
        /// <summary>
        /// No content check is made: any existing file is accepted.
        /// </summary>
        public bool IsValidTemplate(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) {
                return false;
            }

            if (!File.Exists(fileName)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// "Pump.xml" gives "Pump" unless the properties carry a Title that is not blank.
        /// </summary>
        public string GetTemplateName(string fileName)
        {
            string templatePath = string.Empty;
            try {
                templatePath = Path.GetFileNameWithoutExtension(fileName);

                XMLInOut xmlInOut = new XMLInOut(null);
                var properties = xmlInOut.ReadXMLProperties(fileName);
                if (properties != null && !string.IsNullOrWhiteSpace(properties.Title)) {
                    templatePath = properties.Title;
                }
            }
            catch (Exception) { }

            return templatePath;
        }

        /// <summary>
        /// Requires the file not to be read-only and EditProtection to be empty. If Edit is null,
        /// the exception is caught and the result is false.
        /// </summary>
        public bool Renamable(string fileName)
        {
            try {
                if (string.IsNullOrEmpty(fileName)) {
                    return false;
                }

                FileInfo fileInfo = new FileInfo(fileName);
                if (fileInfo.IsReadOnly) {
                    return false;
                }

                XMLInOut xmlInOut = new XMLInOut(null);
                var properties = xmlInOut.ReadXMLProperties(fileName);
                return properties != null && string.IsNullOrEmpty(properties.Edit.EditProtection);
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Rejects blank names, then returns whatever SaveTitleEdit reports, and only when
        /// EditProtection is empty.
        /// </summary>
        public bool RenameTemplate(string fileName, string name)
        {
            try {
                if (string.IsNullOrEmpty(fileName)) {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(name)) {
                    return false;
                }

                if (!File.Exists(fileName)) {
                    return false;
                }

                XMLInOut xmlInOut = new XMLInOut(null);
                var properties = xmlInOut.ReadXMLProperties(fileName);
                if (properties != null && string.IsNullOrEmpty(properties.Edit.EditProtection)) { 
                    return xmlInOut.SaveTitleEdit(fileName, name);
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Draws centred text on a new bitmap of the requested size. A zero or negative size makes
        /// the Bitmap constructor throw, and the method then returns null.
        /// </summary>
        public Bitmap CreatePreview(string fileName, Size size)
        {
            try {
                Bitmap preview = new Bitmap(size.Width, size.Height);
                using (Graphics g = Graphics.FromImage(preview)) {
                    // The second argument is used twice, putting a blank line between the message
                    // and the full path.
                    string text = string.Format("{0}{1}{1}{2}", "Preview not available", Environment.NewLine, fileName);

                    StringFormat format = new StringFormat() {
                        LineAlignment = StringAlignment.Center,
                        Alignment = StringAlignment.Center
                    };

                    g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                    g.DrawString(text, SystemFonts.DefaultFont, Brushes.Black, new RectangleF(0, 0, size.Width, size.Height), format);
                }

                return preview;
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Only Date entries are added, so the general list in TemplateInfoControl stays empty for
        /// these files.
        /// </summary>
        public TemplateInfo CollectTemplateInfo(string fileName)
        {
            TemplateInfo info = new TemplateInfo();
            try {
                if (string.IsNullOrEmpty(fileName)) {
                    return info;
                }

                if (!File.Exists(fileName)) {
                    return info;
                }

                FileInfo fileInfo = new FileInfo(fileName);
                info.Add("~LabelFileCreated", fileInfo.CreationTime.ToShortDateString() + " " + fileInfo.CreationTime.ToShortTimeString(), TemplateInfo.Category.Date);
                info.Add("~LabelFileLastChange", fileInfo.LastWriteTime.ToShortDateString() + " " + fileInfo.LastWriteTime.ToShortTimeString(), TemplateInfo.Category.Date);
            }
            catch (Exception) { }

            return info;
        }

        /// <summary>
        /// Not user-manageable; CanCreateNewTemplate follows this, and CreateNewTemplate returns
        /// null.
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
    }
}
