/*
 * Holds a folder path as text. Both setters expand a leading "%MyDocuments%" to the user's
 * Personal folder and turn the result into a full path. GetValue or GetDefaultValue with detail
 * "Variable" turns the Personal folder prefix back into "%MyDocuments%". SetNewValue stores
 * whatever text it is given but reports success only if that folder exists.
 */
using System;
using System.IO;
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Config.Base.IO;

namespace ValdeVan.FluidTools.Config.Base.Options
{
    public class PathOption : GenericOption<string>
    {
        static public readonly string Xml_option_type = "path";        
        
        public PathOption(string ident, string value) : base( ident, value, value)
        {                        
        }        
        public PathOption(string ident) : this(ident, string.Empty)
        {
        }

        public string Description { get; set; }

        /// <summary>
        /// Only the setter is overridden; reading uses the inherited getter. Because the base
        /// constructor assigns through these setters, constructor values are expanded too.
        /// </summary>
        public override string Value
        {
            set
            {
                base.Value = ReplaceFolderVariables(value);
            }
        }

        public override string DefaultValue
        {
            set
            {
                base.DefaultValue = ReplaceFolderVariables(value);
            }
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="copy"></param>
        protected PathOption(PathOption copy):base( copy)
        {
            this.Description = copy.Description;
        }

        public override IOption CreateCopy()
        {
            return new PathOption(this);
        }

        protected override string CreateCopyOf(string value)
        {
            return value;
        }

        public override bool IsEqualTo(IOption other)
        {
            PathOption compareLong = other as PathOption;
            if (compareLong == null )
            {
                // not of the same type, exit here
                return false;
            }
            if (compareLong == this)
            {
                return true;
            }
            
            // Description is compared ordinally before the inherited comparison of ident, flags
            // and values.
            if (!String.Equals (this.Description, compareLong.Description, StringComparison.Ordinal))
            {
                return false;
            }
            return base.IsEqualTo(other);            
        }
        
        public override void Accept(IOptionVisitor visitor)
        {
            if (visitor is IPathOptionVisitor)
            {
                ((IPathOptionVisitor)visitor).Visit(this);
            }
            else
            {
                base.Accept(visitor);
            }
        }
        public override bool SetNewValue(string newValueInStr)
        {
            try
            {
                // Value is set before the existence check, so a missing folder is still stored
                // while false is returned; ValueRange is not consulted.
                Value = newValueInStr;
                if (Directory.Exists(Value))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        public override string GetValue(string detail)
        {            
            // The detail is compared ignoring case. Other details go to the base, where any
            // non-empty one gives an empty string.
            if (string.Equals(detail, "Variable", StringComparison.OrdinalIgnoreCase))
            {
                return RestoreFolderVariables(Value);
            }
            return base.GetValue(detail);   
        }
        public override string GetDefaultValue(string detail)
        {            
            if (string.Equals(detail, "Variable", StringComparison.OrdinalIgnoreCase))
            {
                return RestoreFolderVariables(DefaultValue);
            }
            return base.GetDefaultValue(detail);
        }
        public override void Reset()
        {
            // Direct assignment, so the setter expands the default again and no existence check is
            // made.
            Value = DefaultValue;
        }
        public override string GetOptionType()
        {
            return Xml_option_type;
        }
        /// <summary>
        /// Returns null or empty input unchanged, and returns the original input if the expansion
        /// or Path.GetFullPath throws.
        /// </summary>
        string ReplaceFolderVariables(string value)
        {
            try
            {
                string result = value;
                if (!string.IsNullOrEmpty(result))
                {
                    // The token is recognised only at the start: "%MyDocuments%\Data" becomes the
                    // Personal folder followed by "\Data". A relative path such as "Data" is
                    // resolved against the process's current directory.
                    if (result.StartsWith("%MyDocuments%"))
                    {
                        result = result.Replace("%MyDocuments%", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                    }
                    result = Path.GetFullPath(result);
                }
                return result;
            }
            catch (Exception)
            {
            }
            return value;
        }

        string RestoreFolderVariables(string value)
        {
            try
            {
                string result = value;
                if (!string.IsNullOrEmpty(value))
                {
                    string tmp = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    if (value.StartsWith(tmp))
                    {
                        // String.Replace swaps every occurrence of the folder path, not only the
                        // leading one.
                        result = value.Replace(tmp, "%MyDocuments%");
                    }
                }
                return result;
            }
            catch (Exception)
            {
            }
            return value;
        }
    }
}
