/*
 * Keeps a store of images embedded in a document under string identifiers, plus a cache of
 * size-reduced bitmaps, and hands out images for CellImage objects that point either to an
 * embedded identifier or to a file path. The sized GetImage looks in the cache first, then in the
 * embedded store, then at the file, and otherwise draws a red-cross error bitmap.
 * ChangeToEmbeddedImage loads a file, shrinks it if needed and stores whichever is smallest of the
 * original, a JPEG or a PNG. The XML methods write the store as Base64 "binary" elements, and
 * LoadEmbeddedImages reads them back. Returned images are copies the caller owns, while stored
 * ones are disposed by Clear or Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// Public methods catch every exception and report failure through null, false, an empty Size
    /// or by simply returning, so callers must check results rather than expect exceptions.
    /// </summary>
    public class ImageManager
    {
        /// <summary>
        /// Upper bound used when embedding from a file. Larger pictures are scaled with ZoneImageSizeMode.Zoom
        /// before the format test. Pictures within it keep their own size.
        /// </summary>
        private readonly Size m_MaximumSizeForEmbeddedImages = new Size(1000, 1000);

        #region [ private -> Structures & Classes ]

        /// <summary>
        /// One stored image. OldFileReference is the path it was embedded from, or an empty string
        /// for images inserted directly or loaded from XML, and ChangeToEmbeddedImage matches on it
        /// to reuse an entry instead of embedding the same file twice.
        /// </summary>
        private class EmbeddedImageEntry : IDisposable
        {
            /// <summary>
            /// Old file reference used to optimize storage size.
            /// </summary>
            public string OldFileReference { get; set; }
            public Image Image                { get; set; }

            public void Dispose()
            {
                // Setting Image to null after disposing makes a second Dispose call do nothing.
                if (Image != null)
                {
                    Image.Dispose();
                    Image = null;
                }
            }
        }

        /// <summary>
        /// A reduced bitmap with the source size it came from and the size it was scaled to.
        /// GetImage reuses it only when the size mode yields CachedSize again for the new maximum.
        /// </summary>
        private class CachedImageEntry : IDisposable
        {
            public Size OriginalSize { get; set; }
            public Size CachedSize   { get; set; }
            public Bitmap Image      { get; set; }

            public void Dispose()
            {
                if (Image != null)
                {
                    Image.Dispose();
                    Image = null;
                }
            }
        }

        #endregion

        #region [ private -> XML-Tags ]

        /// <summary>
        /// Each image is written as a "binary" element carrying "ident" and "size" attributes, with
        /// the Base64 data as its text.
        /// </summary>
        private static class XmlTags
        {
            public const string Binary = "binary";
            public const string Ident  = "ident";
            public const string Size   = "size";
        }

        #endregion

        #region >> Constructors <<

        public ImageManager() { }

        /// <summary>
        /// Copies only the embedded store, cloning each image so the copy owns its own instances.
        /// The cache starts empty, and OldFileReference becomes empty, so the copy cannot reuse
        /// entries by file path. An exception ends the loop silently and leaves a partial copy.
        /// </summary>
        protected ImageManager(ImageManager imageManager)
        {
            try
            {
                foreach (KeyValuePair<string, EmbeddedImageEntry> kvp in imageManager.m_EmbeddedImages)
                    this.InsertEmbeddedImage((Image)kvp.Value.Image.Clone(), kvp.Key);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The finalizer reaches the same Clear as Dispose(true). The m_IsDisposed flag keeps it
        /// from running twice.
        /// </summary>
        ~ImageManager() => this.Dispose(false);

        #endregion

        #region >> Members <<

        /// <summary>
        /// CellImage.Name holds one of these keys when IsEmbedded is true.
        /// </summary>
        private readonly Dictionary<string, EmbeddedImageEntry> m_EmbeddedImages = new Dictionary<string, EmbeddedImageEntry>();
        /// <summary>
        /// Keyed by Name for embedded images and by SourcePath for file images (see
        /// s_GetInternalImageIdentifier), so each picture has at most one reduced bitmap, replaced
        /// whenever a different size is built.
        /// </summary>
        private readonly Dictionary<string, CachedImageEntry> m_ImageCache = new Dictionary<string, CachedImageEntry>();

        #endregion

        #region >> Methods & Events <<

        public ImageManager CreateCopy()
        {
            return new ImageManager(this);
        }

        /// <summary>
        /// Returns the full-size image. For an embedded image it returns a clone, so disposing the
        /// result leaves the store intact. An unknown identifier makes GetEmbeddedImage return
        /// null, Clone then throws, and the catch turns that into null. File images are read fresh
        /// from SourcePath, bypassing the cache.
        /// </summary>
        public Image GetImage(CellImage cellImage)
        {
            try
            {
                if (cellImage == null)
                    return null;

                if (cellImage.IsEmbedded)
                    return (Image)this.GetEmbeddedImage(cellImage.Name).Clone();

                if (File.Exists(cellImage.SourcePath))
                    return Image.FromFile(cellImage.SourcePath);
            }
            catch (Exception) { }

            return null;
        }

        public Image GetImage(CellImage cellImage, Size maxSize)
        {
            try
            {
                #region [ Cached?                          ]/*======================================*/

                // A 0×0 request returns null rather than an error bitmap.
                if (maxSize.IsEmpty)
                    return null;

                if (cellImage == null)
                    return this.GetErrorImage(maxSize);

                // Cache hit example: an 800×600 original was cached at 400×300. If the size mode
                // turns 800×600 and the new maxSize into 400×300 again, a clone is returned. Any
                // other result falls through and rebuilds the entry, which replaces it.
                string imageIdentifier = this.s_GetInternalImageIdentifier(cellImage);
                if (!string.IsNullOrEmpty(imageIdentifier) && this.m_ImageCache.ContainsKey(imageIdentifier))
                {
                    Size originalSize = this.m_ImageCache[imageIdentifier].OriginalSize;
                    Size effectiveSize = cellImage.SizeMode.CalculateImageSize(originalSize, maxSize);
                    if (this.m_ImageCache[imageIdentifier].CachedSize == effectiveSize)
                        return (Bitmap)this.m_ImageCache[imageIdentifier].Image.Clone();
                }

                #endregion

                #region [ Embedded?                        ]/*======================================*/

                if (cellImage.IsEmbedded)
                {
                    Image originalImage = this.GetEmbeddedImage(cellImage.Name);
                    if (originalImage == null)
                        return this.GetErrorImage(maxSize);

                    // m_GetReducedImage also refreshes the cache entry for this cell, so a repeat
                    // call with the same size is served from the cache.
                    return this.m_GetReducedImage(cellImage, originalImage, maxSize, cellImage.SizeMode);
                }

                #endregion

                #region [ File reference?                  ]/*======================================*/

                if (File.Exists(cellImage.SourcePath))
                {
                    // The file image is disposed once reduced. Only the reduced bitmap survives,
                    // in the cache.
                    using (Image originalImage = Image.FromFile(cellImage.SourcePath))
                        return this.m_GetReducedImage(cellImage, originalImage, maxSize, cellImage.SizeMode);
                }

                #endregion

                #region [ Error Image                      ]/*======================================*/

                // Reached when the cell is not embedded and its file does not exist.
                return this.GetErrorImage(maxSize);

                #endregion
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Changes image from file sourced to a previously embedded image.
        /// </summary>
        /// <param name="cellImage">CellImage to change.</param>
        /// <remarks>This method optimizes file-size for output.</remarks>
        public bool ChangeToEmbeddedImage(CellImage cellImage)
        {
            try
            {
                #region [ Precondition check               ]/*======================================*/

                // A null cell fails, an already embedded cell counts as success, and a cell
                // without a path fails.
                if (cellImage == null)
                    return false;
                if (cellImage.IsEmbedded)
                    return true;
                if (string.IsNullOrEmpty(cellImage.SourcePath))
                    return false;

                #endregion

                #region [ Is image already embedded?       ]/*======================================*/

                // string.Equals compares ordinally, so two spellings of the same path (different
                // case, or relative and absolute) are not recognised as the same file.
                foreach (KeyValuePair<string, EmbeddedImageEntry> kvp in this.m_EmbeddedImages)
                {
                    if (string.Equals(cellImage.SourcePath, kvp.Value.OldFileReference))
                    {
                        cellImage.Name = kvp.Key;
                        cellImage.IsEmbedded = true;
                        return true;
                    }
                }

                #endregion

                #region [ No image file?                   ]/*======================================*/

                if (!File.Exists(cellImage.SourcePath))
                    return false;

                #endregion

                #region [ Embedded Image                    ]/*======================================*/

                {
                    // The identifier is chosen before loading. Nothing is stored under it unless
                    // the whole sequence succeeds.
                    string internalIdentifier = m_GetNewIdentifier();

                    {
                        long fileLength = new FileInfo(cellImage.SourcePath).Length;
                        using (Image fileImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(cellImage.SourcePath))))
                        {
                            // Example: a 1200×800 picture exceeds the 1000-pixel width, so it is
                            // reduced with Zoom; a 900×1000 picture is cloned unchanged. The
                            // reduction also writes a cache entry keyed by SourcePath, because the
                            // cell is still file-referenced at this point.
                            Image embeddedImage = fileImage.Size.Width <= this.m_MaximumSizeForEmbeddedImages.Width &&
                                                  fileImage.Size.Height <= this.m_MaximumSizeForEmbeddedImages.Height
                                ? (Image)fileImage.Clone()
                                : this.m_GetReducedImage(cellImage, fileImage, this.m_MaximumSizeForEmbeddedImages, ZoneImageSizeMode.Zoom);

                            #region >   Save Test                  <<</*======================================*/

                            // Both encodings are made at quality 100. The intermediate image is
                            // disposed afterwards because only the streams' lengths and contents
                            // are needed from here on.
                            long jpegLength;
                            MemoryStream jpegFile = SaveToMemoryStream(embeddedImage, ImageFormat.Jpeg, out jpegLength);
                            long pngLength;
                            MemoryStream pngFile = SaveToMemoryStream(embeddedImage, ImageFormat.Png, out pngLength);
                            embeddedImage.Dispose();
                            embeddedImage = null;
                            // The comparison receives fileImage, not the reduced image. When the
                            // source file is smaller than both encodings, the full-size file image
                            // is what gets stored.
                            Image destImage = m_GetOptimalImage(fileImage, fileLength, jpegFile, jpegLength, pngFile, pngLength);
                            // Recording SourcePath as OldFileReference lets later calls for the
                            // same path reuse this entry.
                            this.InsertEmbeddedImage(destImage, internalIdentifier, cellImage.SourcePath);

                            #endregion
                        }

                        // The cell is switched only after the store succeeded. An exception
                        // earlier leaves it file-referenced and returns false.
                        cellImage.Name = internalIdentifier;
                        cellImage.IsEmbedded = true;
                        return true;
                    }
                }

                #endregion
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Because the stream starts empty, its Position after Save equals the number of bytes
        /// written. The stream is left at its end, not rewound. On failure it returns null with
        /// streamSize 0. Derived classes may override the encoding.
        /// </summary>
        protected virtual MemoryStream SaveToMemoryStream(Image image, ImageFormat imageFormat, out long streamSize)
        {
            streamSize = 0;

            try
            {
                #region [ Save image to memory             ]/*======================================*/

                MemoryStream saveStream = new MemoryStream();
                ImageCodecInfo ici = GetEncoderInfo(imageFormat);

                EncoderParameters ep = new EncoderParameters(1);
                ep.Param[0] = new EncoderParameter(Encoder.Quality, 100L);
                image.Save(saveStream, ici, ep);

                #endregion

                #region [ < MemoryStream                   ]/*======================================*/

                streamSize = saveStream.Position;
                return saveStream;

                #endregion
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Keeps the smallest representation. The original is cloned when the file length is
        /// strictly below every available encoding; otherwise the smaller encoding wins. Example:
        /// file 50,000, JPEG 40,000, PNG 120,000 gives JPEG, while a 30,000-byte file with the same
        /// encodings keeps the original. If the JPEG and PNG lengths are equal, PNG is chosen. A
        /// null stream (a failed encoding) drops out of the comparison. Losing streams are
        /// disposed, and the winner is passed to Image.FromStream.
        /// </summary>
        private static Image m_GetOptimalImage(Image originalImage, long fileLength, MemoryStream jpegFile, long jpegLength, MemoryStream pngFile, long pngLength)
        {
            Image optimalImage;

            if (jpegFile == null && pngFile == null)
                optimalImage = (Image)originalImage.Clone();
            else if (jpegFile == null)
            {
                if (fileLength < pngLength)
                {
                    optimalImage = (Image)originalImage.Clone();
                    pngFile.Dispose();
                    pngFile = null;
                }
                else
                    optimalImage = Image.FromStream(pngFile);
            }
            else if (pngFile == null)
            {
                if (fileLength < jpegLength)
                {
                    optimalImage = (Image)originalImage.Clone();
                    jpegFile.Dispose();
                    jpegFile = null;
                }
                else
                    optimalImage = Image.FromStream(jpegFile);
            }
            else if (fileLength < pngLength && fileLength < jpegLength)
            {
                optimalImage = (Image)originalImage.Clone();
                pngFile.Dispose();
                pngFile = null;
                jpegFile.Dispose();
                jpegFile = null;
            }
            else if (jpegLength < pngLength)
            {
                optimalImage = Image.FromStream(jpegFile);
                pngFile.Dispose();
                pngFile = null;
            }
            else
            {
                optimalImage = Image.FromStream(pngFile);
                jpegFile.Dispose();
                jpegFile = null;
            }

            return optimalImage;
        }

        /// <summary>
        /// The manager takes ownership of the image, and Clear later disposes it. The entry
        /// replaces any existing one under that identifier and has no file reference, so it is
        /// never matched by path.
        /// </summary>
        public void InsertEmbeddedImage(Image image, string identifier)
        {
            try
            {
                if (image == null)
                    return;
                if (string.IsNullOrEmpty(identifier))
                    return;

                this.InsertEmbeddedImage(image, identifier, "");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Changes image from an embedded image back to file sourced.
        /// </summary>
        /// <param name="cellImage">CellImage to change.</param>
        /// <remarks>This operation is only possible, if there is a file reference available. Otherwise this operation will fail.</remarks>
        public bool ChangeToFileReferenceImage(CellImage cellImage)
        {
            // Only the IsEmbedded flag changes. The stored entry stays in the store, and if it
            // came from this path a later ChangeToEmbeddedImage reuses it without reloading the
            // file. It returns true if the cell is already file-referenced and false if there is
            // no SourcePath to fall back on.
            try
            {
                if (cellImage == null)
                    return false;
                if (!cellImage.IsEmbedded)
                    return true;
                if (string.IsNullOrEmpty(cellImage.SourcePath))
                    return false;

                cellImage.IsEmbedded = false;
                return true;
            }
            catch (Exception) { }

            return false;
        }

        public void AppendEmbeddedImages(XmlNode node, string[] identifierList)
        {
            try
            {
                // A null list writes every stored image. Otherwise only the listed identifiers
                // found in the store are written, unknown ones are skipped, and an identifier
                // listed twice is written twice.
                if (identifierList == null)
                {
                    foreach (KeyValuePair<string, EmbeddedImageEntry> kvp in this.m_EmbeddedImages)
                        this.AppendEmbeddedImage(node, kvp.Key, kvp.Value);
                }
                else
                {
                    foreach (string identifier in identifierList)
                    {
                        if (this.m_EmbeddedImages.ContainsKey(identifier))
                            this.AppendEmbeddedImage(node, identifier, this.m_EmbeddedImages[identifier]);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same selection rules as the XmlNode overload, but the bytes are streamed into the writer
        /// instead of being built into one Base64 string.
        /// </summary>
        public void AppendEmbeddedImages(XmlWriter writer, string[] identifierList)
        {
            try
            {
                if (identifierList == null)
                {
                    foreach (KeyValuePair<string, EmbeddedImageEntry> kvp in this.m_EmbeddedImages)
                        this.AppendEmbeddedImage(writer, kvp.Key, kvp.Value);
                }
                else
                {
                    foreach (string identifier in identifierList)
                    {
                        if (this.m_EmbeddedImages.ContainsKey(identifier))
                            this.AppendEmbeddedImage(writer, identifier, this.m_EmbeddedImages[identifier]);
                    }
                }
            }
            catch (Exception) { }
        }

        public bool LoadEmbeddedImages(XmlNode node)
        {
            try
            {
                #region [ Precondition check               ]/*======================================*/

                if (node == null)
                    return false;
                if (node.OwnerDocument == null)
                    return false;

                #endregion

                string xmlPath = XmlTags.Binary;
                // The expression is relative, so only direct "binary" children of node are read.
                XmlNodeList nodeList = node.SelectNodes(xmlPath);

                foreach (XmlNode imageNode in nodeList)
                {
                    string identifier = imageNode.GetAttributeAsString(XmlTags.Ident, "");
                    // An identifier already in the store keeps its current image, and the XML copy
                    // is ignored. Undecodable data or a missing ident yields a null image or an
                    // empty key, which InsertEmbeddedImage skips, so the method still returns
                    // true.
                    if (!this.m_EmbeddedImages.ContainsKey(identifier))
                    {
                        Image image = ImageFromBase64String(imageNode.InnerXml);
                        this.InsertEmbeddedImage(image, identifier, "");
                    }
                }

                return true;
            }
            catch (Exception){ }

            return false;
        }


        public void Clear()
        {
            try
            {
                // Entries are disposed before the dictionaries are emptied. Images handed out
                // earlier are clones and stay usable.
                foreach (EmbeddedImageEntry entry in this.m_EmbeddedImages.Values)
                    entry.Dispose();
                this.m_EmbeddedImages.Clear();

                foreach (CachedImageEntry entry in this.m_ImageCache.Values)
                    entry.Dispose();
                this.m_ImageCache.Clear();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Looks in the embedded store first and then at the cache's original size. An empty or
        /// unknown identifier gives a 0×0 Size.
        /// </summary>
        public Size CalculateEffectiveImageSize(string imageIdentifier, Size maxSize, ZoneImageSizeMode sizeMode)
        {
            try
            {
                if (!string.IsNullOrEmpty(imageIdentifier))
                {
                    Size originalSize = Size.Empty;
                    if (this.m_EmbeddedImages.ContainsKey(imageIdentifier))
                        originalSize = this.m_EmbeddedImages[imageIdentifier].Image.Size;
                    else if (this.m_ImageCache.ContainsKey(imageIdentifier))
                        originalSize = this.m_ImageCache[imageIdentifier].OriginalSize;

                    if (!originalSize.IsEmpty)
                        return sizeMode.CalculateImageSize(originalSize, maxSize);
                }
            }
            catch (Exception) { }

            return new Size();
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy. Callers clone it or only read it,
        /// because disposing it would break the store.
        /// </summary>
        private Image GetEmbeddedImage(string internalIdentifierForEmbeddedImages)
        {
            try
            {
                if (this.m_EmbeddedImages.ContainsKey(internalIdentifierForEmbeddedImages))
                    return this.m_EmbeddedImages[internalIdentifierForEmbeddedImages].Image;
            }
            catch (Exception) { }

            return null;
        }

        private void InsertEmbeddedImage(Image image, string identifier, string oldFileReference)
        {
            try
            {
                if (image == null)
                    return;
                if (string.IsNullOrEmpty(identifier))
                    return;

                // Assigning through the indexer overwrites an existing entry with the same
                // identifier.
                this.m_EmbeddedImages[identifier] = new EmbeddedImageEntry
                {
                    Image = image,
                    OldFileReference = oldFileReference
                };
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The "size" attribute is the byte length of the encoded image before Base64 encoding.
        /// OwnerDocument is needed to create the new element and text node.
        /// </summary>
        private void AppendEmbeddedImage(XmlNode node, string identifier, EmbeddedImageEntry embeddedImageEntry)
        {
            try
            {
                if (node == null)
                    return;
                if (node.OwnerDocument == null)
                    return;

                #region [ Raw Base64 Data                  ]

                long outputSize;
                string baseImageString = ImageToBase64String(embeddedImageEntry.Image, out outputSize);

                #endregion

                #region [ Write XML                        ]

                XmlElement binaryNode = node.OwnerDocument.CreateElement(XmlTags.Binary);
                binaryNode.AddAttribute(XmlTags.Ident, identifier);
                binaryNode.AddAttribute(XmlTags.Size, (double)outputSize);
                binaryNode.AppendChild(node.OwnerDocument.CreateTextNode(baseImageString));
                node.AppendChild(binaryNode);

                #endregion
            }
            catch (Exception) { }
        }

        private void AppendEmbeddedImage(XmlWriter writer, string identifier, EmbeddedImageEntry embeddedImageEntry)
        {
            try
            {
                if (embeddedImageEntry.Image == null)
                    return;

                writer.WriteStartElement(XmlTags.Binary);

                // Encoding goes into memory first so that the byte length can be written as the
                // "size" attribute before the data.
                using (MemoryStream memory = new MemoryStream())
                {
                    saveToMemoryStream(embeddedImageEntry.Image, memory);

                    writer.WriteAttributeString(XmlTags.Ident, identifier);
                    writer.WriteAttributeString(XmlTags.Size, memory.Length.ToString());

                    // The stream is rewound because saving leaves its position at the end.
                    memory.Position = 0;

                    int loadSize = 1000;
                    byte[] buffer = new byte[loadSize];
                    int readSize = 0;
                    BinaryReader reader = new BinaryReader(memory);
                    // The data is copied in 1000-byte chunks until a short read. Example: 2500
                    // bytes are written as 1000, 1000 and 500. For exactly 2000 bytes the third
                    // read returns 0, writes nothing, and ends the loop.
                    do
                    { 
                        readSize = reader.Read(buffer, 0, loadSize);
                        writer.WriteBase64(buffer, 0, readSize);

                    } while (loadSize <= readSize);
                }

                writer.WriteEndElement();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Works like ChangeToEmbeddedImage but stores the full image, with no reduction and no
        /// format test. It returns the existing identifier for a known path, and null when the file
        /// is missing or cannot be loaded.
        /// </summary>
        private string GetImageIdentifier(string fileReference)
        {
            try
            {
                foreach (KeyValuePair<string, EmbeddedImageEntry> kvp in this.m_EmbeddedImages)
                {
                    if (string.Equals(fileReference, kvp.Value.OldFileReference))
                        return kvp.Key;
                }

                if (File.Exists(fileReference))
                {
                    string identifier = m_GetNewIdentifier();
                    Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileReference)));
                    this.InsertEmbeddedImage(image, identifier, fileReference);
                    return identifier;
                }
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Scales the image to the size the mode computes, stores the bitmap as the cell's cache
        /// entry (disposing the previous one), and returns a clone so the caller can dispose its
        /// copy without touching the cache. It has no catch, so errors reach the caller's handler.
        /// </summary>
        private Image m_GetReducedImage(CellImage cellImage, Image originalImage, Size maxSize, ZoneImageSizeMode sizeMode)
        {
            Size   originalSize  = originalImage.Size;
            Size   effectiveSize = sizeMode.CalculateImageSize(originalSize, maxSize);
            Bitmap bitmap        = new Bitmap(originalImage, effectiveSize);

            {
                #region [ Dispose old Reduced image        ]/*======================================*/

                string imageIdentifier = this.s_GetInternalImageIdentifier(cellImage);
                if (!string.IsNullOrEmpty(imageIdentifier))
                {
                    if (this.m_ImageCache.ContainsKey(imageIdentifier))
                        this.m_ImageCache[imageIdentifier].Dispose();

                    this.m_ImageCache[imageIdentifier] = new CachedImageEntry
                    {
                        OriginalSize = originalSize,
                        CachedSize = effectiveSize,
                        Image = bitmap
                    };
                }

                #endregion
            }

            return (Bitmap)bitmap.Clone();
        }

        /// <summary>
        /// Embedded cells are keyed by Name and file cells by SourcePath. The same key serves both
        /// m_ImageCache and the embedded store.
        /// </summary>
        private string s_GetInternalImageIdentifier(CellImage cellImage)
        {
            string resultIdentifier;

            if (cellImage.IsEmbedded)
                resultIdentifier = cellImage.Name;
            else
                resultIdentifier = cellImage.SourcePath;

            return resultIdentifier;
        }

        /// <summary>
        /// Returns the first free name from bin1 to bin1000. Example: with bin1 and bin2 taken it
        /// returns bin3. If all 1000 are taken, it falls back to Path.GetRandomFileName.
        /// </summary>
        private string m_GetNewIdentifier()
        {
            int counter = 0;
            bool condition = true;
            string internalIdentifier;

            do
            {
                internalIdentifier = "bin" + ++counter;
                condition = !this.m_EmbeddedImages.ContainsKey(internalIdentifier);
            } while (!condition && counter < 1000);
            
            if (!condition)
                return Path.GetRandomFileName();

            return internalIdentifier;
        }

        /// <summary>
        /// Draws a red border with both diagonals. Subtracting 1 keeps the strokes on the last
        /// pixel row and column, whose index is Width-1 or Height-1. A zero width or height makes
        /// the Bitmap constructor throw, which gives null.
        /// </summary>
        private Image GetErrorImage(SizeF size)
        {
            try
            {
                Bitmap bitmap = new Bitmap((int)size.Width,(int)size.Height);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    using (Pen pen = new Pen(Color.Red))
                    {
                        graphics.DrawLine(pen, 0, 0, size.Width - 1, size.Height - 1);
                        graphics.DrawLine(pen, size.Width - 1, 0, 0, size.Height - 1);
                        graphics.DrawRectangle(pen, 0, 0, size.Width - 1, size.Height - 1);
                    }
                }

                return bitmap;
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Returns an empty string and size 0 for a null image or a failed encoding.
        /// </summary>
        private static string ImageToBase64String(Image image, out long size)
        {
            size = 0;

            if (image == null)
                return "";

            try
            {
                using (MemoryStream memory = new MemoryStream())
                {
                    saveToMemoryStream(image, memory);
                    size = memory.Length;

                    return Convert.ToBase64String(memory.ToArray());
                }
            }
            catch (Exception) { }

            return "";
        }

        /// <summary>
        /// Only bitmap-type sources (in-memory, BMP, TIFF) are converted; other images keep their
        /// raw format's encoder.
        /// </summary>
        private static void saveToMemoryStream(Image image, MemoryStream memory)
        {
            if (ImageFormat.MemoryBmp.Equals(image.RawFormat) || ImageFormat.Bmp.Equals(image.RawFormat) || ImageFormat.Tiff.Equals(image.RawFormat))
            {
                // Save image as JPEG
                EncoderParameters ep = new EncoderParameters(1);
                ep.Param[0] = new EncoderParameter(Encoder.Quality, 100L);
                image.Save(memory, GetEncoderInfo(ImageFormat.Jpeg), ep);
            }
            else
            {
                // Use original format
                image.Save(memory, image.RawFormat);
            }
        }

        /// <summary>
        /// Returns the installed codec whose FormatID equals the format's Guid, or null when none
        /// matches.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(ImageFormat format)
        {
            foreach (ImageCodecInfo icf in ImageCodecInfo.GetImageDecoders())
            {
                if (icf.FormatID == format.Guid)
                {
                    return icf;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null for empty input, and also when the text is not valid Base64 or not an
        /// image, because the catch swallows the exception.
        /// </summary>
        private static Image ImageFromBase64String(string imageString)
        {
            try
            {
                if (string.IsNullOrEmpty(imageString))
                    return null;

                byte[] bytes = Convert.FromBase64String(imageString);
                // The stream is not disposed here; the returned Image reads from it for as long as
                // it exists.
                MemoryStream memory = new MemoryStream(bytes);
                return Image.FromStream(memory);
            }
            catch (Exception) { }

            return null;
        }

        #region [ IDisposable                      ]/*======================================*/

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool m_IsDisposed = false;

        /// <summary>
        /// Both Dispose paths funnel into Clear, and the flag makes repeat calls no-ops.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.m_IsDisposed)
            {
                this.Clear();

                this.m_IsDisposed = true;
            }
        }

        #endregion

        #endregion
    }
}
