/*
 * Wraps a boolean FTParameter as a BoolOption so that edits in the properties dialog write
 * straight to the parameter. When no parameter is given, it falls back to the base option's own
 * storage. Alias and display settings go through FTParameterOptionCommonBehaviour, and copies
 * share the same parameter and parent component.
 */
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
    // Boolean-FTParameter
    // ------------------------------------------------------------------
    public class FTParameterBoolOption : BoolOption, IFTParameterOption
    {
		readonly FTParameterBool m_Parameter;
		public FTParameter Parameter => m_Parameter;
		public FTComponent ParentComponent { get; protected set;}

        public override bool Value
        {
            // Reads the parameter live, so the shown value follows changes made through any other
            // option that shares the same parameter.
            get => m_Parameter?.bool_val ?? base.Value;

			set 
			{
				if (m_Parameter == null) 
					base.Value = value;
				else
					m_Parameter.bool_val = value;
			} 
        }

        public FTParameterBoolOption(string ident, FTParameterBool parameter) : base(ident, false)
        {
			m_Parameter = parameter;

			if (parameter != null)
			{
				// The parameter's value at construction becomes the default; with a null parameter
				// the default stays false from the base constructor.
				DefaultValue = parameter.bool_val;
			}
        }

        public FTParameterBoolOption(string ident, FTParameterBool parameter, FTComponent parentComponent) : this(ident, parameter)
        {
			ParentComponent = parentComponent;
        }

        protected FTParameterBoolOption(FTParameterBoolOption copy) : base(copy)
        {
			m_Parameter = copy.m_Parameter;//Points to the same FTParameter
			ParentComponent = copy.ParentComponent; //Points to the same FTComponent
        }

		public override IOption CreateCopy() => new FTParameterBoolOption( this );

		public bool DetermineVisibility(Display visibleDisplayClasses) => FTParameterOptionCommonBehaviour.DetermineVisibility(this, visibleDisplayClasses);

		public override bool SetNewValue(string newValue)
		{
			// The common handler claims strings such as "x||UserAlias" or "True||DisplayValue";
			// plain values such as "True" fall through to the base parser.
			if (FTParameterOptionCommonBehaviour.SetNewValue(this, newValue, out bool setValueResult))
			{
				return( setValueResult );
			}
			return base.SetNewValue( newValue );
		}

		public override string GetValue(string detail)
		{
			try
			{
				// A non-empty base answer wins; the common getters only fill the gaps, and any
				// exception yields an empty string.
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

		public static readonly string TypeString = "ftparam-bool";
		public string GetTypeString() => TypeString;
    }
}
