/*
 * Describes a cell background image, either by file path or by the identifier of binary data
 * stored in the document, together with a size mode; CellBase fills it when loading styles and
 * writes its fields as XML attributes.
 */
using System;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.Table.Base
{
    public class CellImage
    {
        private string _fileName;
        private string _binaryIdentifier;

        public bool IsBinaryData { get; set; }

        /// <summary>
        /// Never returns null: a null field or a null assignment becomes an empty string, so
        /// callers can test or compare the value directly.
        /// </summary>
        public string FileName
        {
            get { return _fileName ?? (_fileName = ""); }
            set { _fileName = value ?? ""; }
        }

        public string BinaryIdentifier
        {
            get { return _binaryIdentifier ?? (_binaryIdentifier = ""); }
            set { _binaryIdentifier = value ?? ""; }
        }

        public ZoneImageSizeMode SizeMode { get; set; }

        /// <summary>
        /// True when the image is embedded in the table (binary data) rather than referenced by file.
        /// </summary>
        public bool IsEmbedded { get { return IsBinaryData; } set { IsBinaryData = value; } }

        /// <summary>
        /// The image file, which an embedded image was taken from.
        /// </summary>
        public string SourcePath { get { return FileName; } set { FileName = value; } }

        /// <summary>
        /// The name of the embedded image in the table's image manager.
        /// </summary>
        public string Name { get { return BinaryIdentifier; } set { BinaryIdentifier = value; } }

        public CellImage()
        {
        }

        /// <summary>
        /// Copies the raw fields, so a string never read or set stays null in the copy and still
        /// reads as an empty string.
        /// </summary>
        protected CellImage(CellImage copy)
        {
            try
            {
                IsBinaryData = copy.IsBinaryData;
                if (copy._fileName != null)
                {
                    _fileName = copy._fileName;
                }

                if (copy._binaryIdentifier != null)
                {
                    _binaryIdentifier = copy._binaryIdentifier;
                }

                SizeMode = copy.SizeMode;
            }
            catch (Exception)
            {
            }
        }

        public CellImage CreateCopy()
        {
            return new CellImage(this);
        }

        /// <summary>
        /// Compares all four values, with file name and identifier compared ordinally, so case
        /// matters; null and empty strings count as equal because both getters return an empty
        /// string.
        /// </summary>
        public bool IsEqualTo(CellImage other)
        {
            try
            {
                if (other == null)
                {
                    return false;
                }

                if (other == this)
                {
                    return true;
                }

                if (IsBinaryData != other.IsBinaryData)
                {
                    return false;
                }

                if (!String.Equals(FileName, other.FileName, StringComparison.Ordinal))
                {
                    return false;
                }

                if (!String.Equals(BinaryIdentifier, other.BinaryIdentifier, StringComparison.Ordinal))
                {
                    return false;
                }

                if (SizeMode != other.SizeMode)
                {
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
