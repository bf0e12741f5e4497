using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;

namespace ValdeVan.FluidTools.Config.Base.Options {
    /// <summary>
    /// Owns its Image: copies clone it, and Dispose releases it, so a copy and its source can be
    /// disposed independently.
    /// </summary>
    public class ImageBoolOption : BoolOption, IDisposable {
        #region public interface
        /// <summary>
        /// Gets or sets the associated image
        /// </summary>
        public Image Image { get; set; }

        #endregion

        #region constructors
        public ImageBoolOption(string ident, bool value, Image image)
            : base(ident, value) {
                Image = image;
            }

        internal ImageBoolOption(string ident)
            : this(ident, false, null) { }

        protected ImageBoolOption(ImageBoolOption copy)
            : base(copy) {
                // copy by value
                if(copy.Image != null)
                    Image = (Image)copy.Image.Clone();
                }
        #endregion

        #region overrides
        /// <summary>
        /// Creates a deep copy of this instance. Make sure not to have cross references so that
        /// when disposing this copy it doesn't also destroy this instance or its related data.
        /// </summary>
        /// <returns></returns>
        public override IOption CreateCopy() {
            return new ImageBoolOption(this);
            }
        #endregion

        #region IDisposable members
        private bool m_Disposed;

        /// <summary>
        /// The image is disposed even when called from the finalizer, where the disposing flag is
        /// false. A second call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if(m_Disposed == false) {
                if(Image != null) {
                    Image.Dispose();
                    Image = null;
                    }

                m_Disposed = true;
                }
            }

        ~ImageBoolOption() {
            Dispose(false);
            }

        public void Dispose() {
            Dispose(true);

            GC.SuppressFinalize(this);
            }
        #endregion
        }


    /// <summary>
    /// StringArrayOption represents a string array option.
    /// </summary>
    public class StringArrayOption : GenericOption<string[]> {
        #region public interface

        public static readonly string CONST_STRINGARRAY = "string-array";

        public override string[] Value {
            get {
                // Never returns null to callers, even when the stored value is null. The null
                // checks in IsEqualTo therefore never trigger.
                return base.Value ?? new string[] { };
                }
            set {
                // Copies are stored on set, so later changes to the caller's array do not reach
                // the option.
                base.Value = CreateCopyOf(value);
                }
        }

        public override string[] DefaultValue {
            set {
                base.DefaultValue = CreateCopyOf(value);
                }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of a StringArrayOption class.
        /// </summary>
        public StringArrayOption(string ident)
            : base(ident, new string[] { }, new string[] { }) {
                Editable = true;
                // Registers the converter globally for every string[] through TypeDescriptor. It
                // runs again on each construction, and each run adds the attribute again.
                TypeDescriptor.AddAttributes(typeof(string[]), new Attribute[] { new TypeConverterAttribute(typeof(StringArrayConverter)) });
                }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        protected StringArrayOption(StringArrayOption copy)
            : base(copy) {
                // nothing else to copy
                }
        #endregion

        #region overrides
        /// <summary>
        /// Creates a deep copy of this instance. Make sure not to have cross references so that
        /// when disposing this copy it doesn't also destroy this instance or its related data.
        /// </summary>
        /// <returns></returns>
        public override IOption CreateCopy() {
            return new StringArrayOption(this);
            }

        /// <summary>
        /// Creates a deep copy of the given Value object. Used for value getter and setter.
        /// </summary>
        protected override string[] CreateCopyOf(string[] value) {
            // Null stays null, and empty gives a new empty array. Elements are copied shallowly,
            // which is enough because strings are immutable.
            if(value == null)
                return null;

            if(value.Length == 0)
                return new string[] { };

            var ret = new string[value.Length];
            Array.Copy(value, ret, value.Length);
            return ret;
            }

        /// <summary>
        /// Elements are compared in order with ordinal, case-sensitive equality. The base
        /// comparison runs last.
        /// </summary>
        public override bool IsEqualTo(IOption other) {
            var otherT = other as StringArrayOption;

            // type != this type
            if(otherT == null)
                return false;

            // same instance
            if(otherT == this)
                return true;

            // empty or NULL arrays
            if (Value == null && otherT.Value != null)
                return false;
            if (Value != null && otherT.Value == null)
                return false;

            // different lengths
            if (Value != null && Value.Length != otherT.Value.Length)
                return false;

            // all values
            if(Value != null && otherT.Value != null) {
                for(int i = 0; i < Value.Length; i++) {
                    if(!string.Equals(Value[i], otherT.Value[i], StringComparison.Ordinal))
                        return false;
                    }
                }

            return base.IsEqualTo(other);
            }

        /// <summary>
        /// Sets new string value of StringArrayOption.
        /// Converts the passed string to its representing value cast to type (StringArrayOption.Value).
        /// </summary>
        public override bool SetNewValue(string val) {
            // empty value means empty list
            if(string.IsNullOrEmpty(val)) {
                // Null clears the stored value, and the getter still returns an empty array. An
                // empty string gives an explicit empty array.
                Value = val == null ? null : new string[] { };
                return true;
                }

            // else validate content as normal
            return base.SetNewValue(val);
            }

        public override string PersistenceKeyWord() {
            return CONST_STRINGARRAY;
            }
        #endregion
        }


    /// <summary>
    /// FileOption models a file path which has a link to open a file dialog, however, the value
    /// is no longer relative but contains an absolute path!!
    /// </summary>
    public class FileOption : GenericOption<string> {
        #region public interface
        public static readonly string CONST_FILEOPTION = "file";
        public static readonly string Xml_option_type = CONST_FILEOPTION;

        /// <summary>
        /// Title of file dialog.
        /// </summary>
        public string DialogTitle { get; set; }

        /// <summary>
        /// Filter of file dialog with string of following format "name1|*.pattern1|name2|*.pattern2".
        /// </summary>
        public string Filter { get; set; }
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of a FileOption class.
        /// </summary>
        public FileOption(string ident, string value)
            : base(ident, value, value) {
            }

        public FileOption(string ident)
            : this(ident, string.Empty) {
            }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        protected FileOption(FileOption copy)
            : base(copy) {
                DialogTitle = copy.DialogTitle;
                Filter      = copy.Filter;
            }
        #endregion

        #region overrides
        /// <summary>
        /// Creates a deep copy of this instance. Make sure not to have cross references so that
        /// when disposing this copy it doesn't also destroy this instance or its related data.
        /// </summary>
        /// <returns></returns>
        public override IOption CreateCopy() {
            return new FileOption(this);
            }

        /// <summary>
        /// Creates a deep copy of the given Value object. Used for value getter and setter.
        /// </summary>
        protected override string CreateCopyOf(string value) {
            return value; // string is immutable, so this is a fake deep copy
            }

        public override bool IsEqualTo(IOption other) {
            var otherT = other as FileOption;

            // type != this type
            if (otherT == null)
                return false;

            // same instance
            if (otherT == this)
                return true;

            // compare style parameters
            if (!string.Equals(DialogTitle, otherT.DialogTitle, StringComparison.Ordinal))
                return false;
            if (!string.Equals(Filter, otherT.Filter, StringComparison.Ordinal))
                return false;

            return base.IsEqualTo(other);
            }

        /// <summary>
        /// The value is stored even when the file does not exist. The return value only reports
        /// whether File.Exists found it. An invalid path also gives false.
        /// </summary>
        public override bool SetNewValue(string val) {
            try {
                Value = val;
                if (File.Exists(Value))
                    return true;
                }
            catch (Exception) { }

            return false;
        }

        public override string PersistenceKeyWord() {
            return CONST_FILEOPTION;
        }
        #endregion
        }
    }
