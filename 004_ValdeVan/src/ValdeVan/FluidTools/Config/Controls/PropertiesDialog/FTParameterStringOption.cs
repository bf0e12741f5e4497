using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.Options;
using GalriVia;
using static GalriVia.FTKB;
using static GalriVia.FTKB.KBClass;
using FTParameter = GalriVia.FTKB.KBClass.FTParameter;
using System;

// which parameters a parameter page shows (with ShowAllSettings also the hidden ones)
using Display = ValdeVan.FluidTools.Config.Base.OptionDisplayFlags;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog
{
    // ------------------------------------------------------------------
    // String-FTParameter
    // ------------------------------------------------------------------
    public class FTParameterStringOption : StringOption, IFTParameterOption
    {
		readonly FTParameterString m_Parameter;

		public FTParameter Parameter => m_Parameter;
		public FTComponent ParentComponent { get; protected set;}

        /// <summary>
        /// The wrapped parameter holds the text value, and the base value is used only when no
        /// parameter is given.
        /// </summary>
        public override string Value
        {
            get => (m_Parameter != null) ? m_Parameter.string_val : base.Value;

			set 
			{
				if (m_Parameter == null) 
					base.Value = value;
				else
					m_Parameter.string_val = value;
			} 
        }
		
        /// <summary>
        /// Without a parameter the default is null, so Reset clears the text to null.
        /// </summary>
        public FTParameterStringOption(string ident, FTParameterString parameter) : base(ident, null)
        {
			m_Parameter = parameter;

            if (parameter != null)
            {
				DefaultValue = parameter.string_val;
            }
        }

        public FTParameterStringOption(string ident, FTParameterString parameter, FTComponent parentComponent) : this(ident, parameter)
        {
			ParentComponent = parentComponent;
        }

        protected FTParameterStringOption(FTParameterStringOption copy) : base(copy)
        {
			// A copy refers to the same parameter and component, so edits through either one reach
			// the same model.
			m_Parameter = copy.m_Parameter;//Points to the same FTParameter
			ParentComponent = copy.ParentComponent; //Points to the same FTComponent
        }

		public override IOption CreateCopy() => new FTParameterStringOption( this );

		public bool DetermineVisibility(Display visibleDisplayClasses) => FTParameterOptionCommonBehaviour.DetermineVisibility(this, visibleDisplayClasses);

		/// <summary>
		/// Sets new value for underlying parameter.
		/// </summary>
		/// <param name="newValue"> The new value that has to be set. </param>
		public override bool SetNewValue(string newValue)
		{
			// Alias and Display commands are tried first; any other text is stored by the base as
			// the string value.
			if (FTParameterOptionCommonBehaviour.SetNewValue(this, newValue, out bool setValueResult))
			{
				return( setValueResult );
			}
			return base.SetNewValue( newValue );
		}

        /// <summary>
        /// Retrieves the corresponding value for detail.
        /// </summary>
        /// <param name="detail"> The detail["UserAlias", "PreDefVar", "Display" ]. </param>
        public override string GetValue(string detail)
		{
			try
			{
				// A non-empty base answer wins, and errors give an empty string.
				var s = base.GetValue(detail);

				if (!string.IsNullOrEmpty(s))
					return s;

				if (FTParameterOptionCommonBehaviour.GetValue(this, detail, out string value))
				{
					return value;
				}
			}
			catch (Exception) {}

			return String.Empty;
		}

		public static readonly string TypeString = "ftparam-string";
		public string GetTypeString() => TypeString;
    }
}
