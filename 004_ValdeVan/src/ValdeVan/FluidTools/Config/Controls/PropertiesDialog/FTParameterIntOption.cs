/*
 * Wraps an integer FTParameter as an IntegerOption so the properties dialog edits the parameter
 * directly, and holds the helper logic every IFTParameterOption shares. With a parameter, value,
 * limits and reset go to it; without one the option falls back to the base IntegerOption storage.
 * Text input and detail queries first pass through FTParameterOptionCommonBehaviour, which handles
 * the "||UserAlias" and "||Display" setters and the PreDefVar, UserAlias and Display getters; only
 * unhandled input reaches the base class. Display settings are kept as marker text in a user
 * attribute of the parent component, named by the display prefix plus the parameter name.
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
    // Integer-FTParameter
    // ------------------------------------------------------------------
    public class FTParameterIntOption : IntegerOption, IFTParameterOption
    {
		readonly FTParameterInt m_Parameter;
		public FTParameter Parameter => m_Parameter;
		public FTComponent ParentComponent { get; protected set;}

        public override int Value
        {
            get => m_Parameter?.int_val ?? base.Value;

			set
            {
				if (m_Parameter == null) 
					base.Value = value;
				else
					m_Parameter.int_val = value;
            }
        }

        public override int MinValue 
        {
            // The parameter's min is used only when HasMinValue sees a limit; with min and max
            // both 0 the base limit applies instead.
            get => ((m_Parameter != null) && HasMinValue()) ? m_Parameter.min : base.MinValue;

			set
            {
				if (m_Parameter == null) 
					base.MinValue = value;
				else
					m_Parameter.min = value;
            } 
        }

        public override int MaxValue 
        { 
            get => ((m_Parameter != null) && HasMaxValue()) ? m_Parameter.max : base.MaxValue;

			set
            {
				if (m_Parameter == null) 
					base.MaxValue = value;
				else
					m_Parameter.max = value;
            } 
        }

        public static readonly string TypeString = "ftparam-int";
		public string GetTypeString() => TypeString;

        public FTParameterIntOption(string ident, FTParameterInt parameter) : base(ident, 0)
        {
			m_Parameter = parameter;

			if (parameter != null)
			{
				DefaultValue = parameter.int_val;

				// A min and max of both 0 means the parameter has no limits, so the base keeps its
				// own range; for example min 0 and max 10 counts as limited and is copied.
				if ((parameter.min != 0) || (parameter.max != 0))
				{
					base.MinValue = parameter.min;
					base.MaxValue = parameter.max;
				}
			}
        }

        public FTParameterIntOption(string ident, FTParameterInt parameter, FTComponent parentComponent) : this(ident, parameter)
        {
			ParentComponent = parentComponent;
        }

        protected FTParameterIntOption(FTParameterIntOption copy) : base(copy)
        {
			m_Parameter = copy.m_Parameter;//Points to the same FTParameter
			ParentComponent = copy.ParentComponent; //Points to the same FTComponent
        }

		public override IOption CreateCopy() => new FTParameterIntOption( this );

		public bool DetermineVisibility(Display visibleDisplayClasses) => FTParameterOptionCommonBehaviour.DetermineVisibility(this, visibleDisplayClasses);

		/// <summary>
		/// Sets new value for underlying parameter.
		/// </summary>
		/// <param name="newValue"> The new value that has to be set. </param>
		public override bool SetNewValue(string newValue)
		{
			// Alias and display strings are consumed here; anything else, such as "42", is parsed
			// by the base class.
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
				// The base answer is returned when non-empty, so the common getters only cover
				// details the base leaves empty; any exception gives an empty string.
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

		/// <summary>
		/// Is used to reset the value to default value.
		/// </summary>
		public override void Reset()
		{
			// With a parameter, the parameter restores its own value and DefaultValue is not used.
			if (m_Parameter != null)
				m_Parameter.resetValue();
			else
				base.Reset();
		}

        /// <summary>
        /// Both checks share one rule, so either limit being nonzero makes both min and max count
        /// as set.
        /// </summary>
        public override bool HasMinValue() => (m_Parameter != null) ? ((m_Parameter.getMin(null) != 0.0) || (m_Parameter.getMax(null) != 0.0)) : base.HasMinValue();

		public override bool HasMaxValue() => (m_Parameter != null) ? ((m_Parameter.getMin(null) != 0.0) || (m_Parameter.getMax(null) != 0.0)) : base.HasMaxValue();
	}

    // ------------------------------------------------------------------
    // Common functionality for "IFTParameterOption"
    // ------------------------------------------------------------------
    internal static class FTParameterOptionCommonBehaviour
    {
        // Processes setter events related to the "IFTParameterOption"
        internal static bool SetNewValue(IFTParameterOption option, string newValue, out bool setValueResult)
        {
            // The return value says whether the string was handled; setValueResult says whether
            // that handling succeeded, and it stays false unless a branch sets it.
            setValueResult = false;

            if ((option == null) || string.IsNullOrEmpty(newValue))
            {
                return false;
            }

            // ".../UserAlias ..."
            if ((option.Parameter != null) && newValue.Contains("||UserAlias"))
            {
                // Everything before the first "||UserAlias" becomes the alias, so
                // "Pump1||UserAlias" sets "Pump1" and "||UserAlias" clears the alias to null.
                var subString = newValue.Substring( 0, newValue.IndexOf("||UserAlias") );
                if (string.IsNullOrEmpty(subString))
                    option.Parameter.alias = null;
                else
                    option.Parameter.alias = subString;
                setValueResult = true;
                return true;
            }

            // ".../Display ..."
            if (newValue.Contains("||Display"))
            {
                // Without a parameter or parent component the string still counts as handled, but
                // setValueResult stays false.
                if ((option.Parameter == null) || (option.ParentComponent == null))
                    return true;

                // Only a case-insensitive "True" before the marker means show; any other text,
                // even empty, means hide.
                var bShow = string.Equals(newValue.Substring( 0, newValue.IndexOf("||Display") ), "True", StringComparison.OrdinalIgnoreCase);
                // The text after "||Display" names the detail, so "True||DisplayUnit" gives
                // "Unit".
                var rest = newValue.Substring( newValue.IndexOf("||Display") + "||Display".Length );

                var searchString = FTConst.UserAttribParamDisplayStringPrefix + option.Parameter.name;

                // Showing any detail also shows the value, so "True||DisplayUnit" sets both the
                // value and unit markers, while "False||DisplayUnit" hides only the unit.
                if (rest.Equals("Value", StringComparison.OrdinalIgnoreCase) || bShow)
                    ShowProperty(option, searchString, FTConst.DisplayValue, bShow);

                if (rest.Equals("Description", StringComparison.OrdinalIgnoreCase))
                    ShowProperty(option, searchString, FTConst.DisplayDescription, bShow);
                
                if (rest.Equals("Variable", StringComparison.OrdinalIgnoreCase))
                    ShowProperty(option, searchString, FTConst.DisplayVariable, bShow);

                if (rest.Equals("Unit", StringComparison.OrdinalIgnoreCase))
                    ShowProperty(option, searchString, FTConst.DisplayUnit, bShow);

                setValueResult = true;
                return true;
            }

            return false;
        }

        // Processes getter events related to the "IFTParameterOption"
		internal static bool GetValue(IFTParameterOption option, string detail, out string getValueResult)
			{
			// Returning false lets the caller fall back to its own handling; PreDefVar is checked
			// first and answers even without a parameter.
			getValueResult = null;

			if ((option == null) || string.IsNullOrEmpty(detail))
                return false;

			// ".../PreDefVar ..."
			if (detail.Contains("PreDefVar"))
			{
				// this model's parameters carry no predefined variables
				getValueResult = string.Empty;
				return true;
			}
			
			// ".../UserAlias ..."
			if (detail.Contains("UserAlias") && (option.Parameter != null))
			{
				// The alias may be null; the callers then return it as is.
				getValueResult = option.Parameter.alias;
				return true;
			}
			
			// ".../Display ..."
			if (detail.Contains("Display"))
			{
				// Without a parameter or parent component, display queries go unanswered, and the
				// caller returns its own result.
				if ((option.Parameter == null) || (option.ParentComponent == null))
					return false;

				var searchString = FTConst.UserAttribParamDisplayStringPrefix + option.Parameter.name;
				var componentAttribute = GetComponentAttributeByName( option.ParentComponent, searchString );

				// The detail name after "Display" picks the flag, so "DisplayDescription" gives
				// "Description"; unknown names fall through to false.
				var from = detail.Substring( detail.IndexOf("Display") + "Display".Length );

				if (from.Equals("Value", StringComparison.OrdinalIgnoreCase))
				{
					// The value counts as shown only when the attribute holds both the value
					// marker and "~DoDisplay", matching what ShowProperty writes and removes.
					getValueResult = ((componentAttribute != null) && componentAttribute.comment.Contains(FTConst.DisplayValue) && componentAttribute.comment.Contains("~DoDisplay")).ToString();
					return true;
				}

				if (from.Equals("Description", StringComparison.OrdinalIgnoreCase))
				{
					getValueResult = ((componentAttribute != null) && componentAttribute.comment.Contains(FTConst.DisplayDescription)).ToString();
					return true;
				}

				if (from.Equals("Variable", StringComparison.OrdinalIgnoreCase))
				{
					getValueResult = ((componentAttribute != null) && componentAttribute.comment.Contains(FTConst.DisplayVariable)).ToString();
					return true;
				}

				if (from.Equals("Unit", StringComparison.OrdinalIgnoreCase))
				{
					getValueResult = ((componentAttribute != null) && componentAttribute.comment.Contains(FTConst.DisplayUnit)).ToString();
					return true;
				}
			}
			return false;
        }

		// Retrieve the ComponentAttribute for the parameter
		static FTComponent.ComponentAttribute GetComponentAttributeByName(FTComponent component, string paramDisplayAttribute)
		{
			// Returns the first attribute whose name matches exactly and case-sensitively, or null
			// when none match or the list is missing.
			if ((component == null) || (component.UserAttributes == null))
				return null;

			foreach (var attribute in component.UserAttributes)
			{
				if (attribute.name == paramDisplayAttribute)
					return attribute;
			}

			return null;
		}

		// Shows or hides a display detail of the parameter
		static void ShowProperty(IFTParameterOption option, string paramDisplayAttribute, string detail, bool showDetail )
		{
			// Relies on option.Parameter being non-null when a new attribute must be created; the
			// Display branch of SetNewValue checks this before calling.
			if ((option == null) || (option.ParentComponent == null) || string.IsNullOrEmpty(detail))
				return;

			var componentAttribute = GetComponentAttributeByName( option.ParentComponent, paramDisplayAttribute );

			if (showDetail)
			{
				// In case ComponentAttribute is not existing it has to be added to the component
				if (componentAttribute == null) 
				{
					if (option.ParentComponent.UserAttributes == null) {
						option.ParentComponent.UserAttributes = new System.Collections.Generic.List< FTComponent.ComponentAttribute >();
					}

					var paramName = option.Parameter.GetParamName();
					var newDetail = detail;

					// A new value attribute gets both the value marker and "~DoDisplay" at once,
					// so the Display getter reports it as shown.
					if (detail == FTConst.DisplayValue) {
						newDetail += "~DoDisplay";
					}

					// The attribute is named by the display prefix plus the parameter name, which
					// is the same name the getter searches for.
					var newComponentAttribute = new FTComponent.ComponentAttribute(paramDisplayAttribute, paramName, newDetail);

					option.ParentComponent.UserAttributes.Add( newComponentAttribute );
				}
				else
				{
					// The marker is appended only once, so repeated show calls leave the comment
					// unchanged.
					if (!componentAttribute.comment.Contains( detail )) {
						componentAttribute.comment += detail;
					}
					
					// separately handle FTParameter value display attribute, to support transition from 6.5 to 7.1
					if( (detail == FTConst.DisplayValue) && !componentAttribute.comment.Contains( "~DoDisplay" ) )
					{
						// just update; set flag like intended in 7.1
						componentAttribute.comment += "~DoDisplay";
					}
				}
			}
			else if (componentAttribute != null)
			{
				// separately handle FTParameter value display attribute, to support transition from 6.5 to 7.1 
				// --> disable by removing the display flag only
				if( (detail == FTConst.DisplayValue) )
					componentAttribute.comment = componentAttribute.comment.Replace( "~DoDisplay", string.Empty );
				else
					componentAttribute.comment = componentAttribute.comment.Replace( detail, string.Empty );
			}
		}

        /// <summary>
        /// A null option or parameter is never visible; ShowAllSettings overrides the parameter's
        /// own visible flag.
        /// </summary>
        internal static bool DetermineVisibility(IFTParameterOption option, Display visibleDisplayClasses)
        {
            if ((option == null) || (option.Parameter == null))
                return false;

            try
            {
                if (visibleDisplayClasses.HasFlag(Display.ShowAllSettings))
                    return true;

                return option.Parameter.visible;
            }
            catch (Exception) { /* Do nothing. */ }

            // Reached only after an exception, which is treated as hidden.
            return false;
        }
    }
}
