using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.Options;
using GalriVia;
using static GalriVia.FTKB;
using static GalriVia.FTKB.KBClass;
using FTParameter = GalriVia.FTKB.KBClass.FTParameter;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

// which parameters a parameter page shows (with ShowAllSettings also the hidden ones)
using Display = ValdeVan.FluidTools.Config.Base.OptionDisplayFlags;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog
{
    // ------------------------------------------------------------------
    // Real-FTParameter based
    // ------------------------------------------------------------------
    public class FTParameterRealOption : DoubleOption, IFTParameterOption
    {
		readonly FTParameterReal m_Parameter;
		public FTParameter Parameter => m_Parameter;
		public FTComponent ParentComponent { get; protected set;}
		/// <summary>
		/// When set, GetValueNames labels each unit with its range, for example "bar  (0 .. 10)".
		/// </summary>
		public bool UseUnitInternal { get; set; } = false;

		// a pneumatic component lists the pneumatic units (GetUnitStrings(pneu_units))
		public bool ComponentUsesInternalUnits => (ParentComponent?._f34d1_?.MoName != null) && ParentComponent._f34d1_.MoName.StartsWith("Pneu");

        public override double Value
        {
            // Value, min and max are converted to and from the unit currently chosen on the
            // parameter, so changing Unit changes the numbers they report.
            get => (m_Parameter != null) ? m_Parameter.GetValue(Unit) : base.Value;

			set 
            {
				if (m_Parameter != null) 
					m_Parameter.SetValue(value, Unit);
				else
					base.Value = value;
            } 
        }

        public override double MinValue 
        { 
            get => (m_Parameter != null) ? m_Parameter.getMin(Unit) : base.MinValue;

			set 
            {
				if (m_Parameter != null) 
					m_Parameter.SetMinValue(value, Unit);
				else
					base.MinValue = value;
            } 
        }

        public override double MaxValue 
        {
			get => (m_Parameter != null) ? m_Parameter.getMax(Unit) : base.MaxValue;

			set
            {
				if (m_Parameter != null) 
					m_Parameter.SetMaxValue(value, Unit);
				else
					base.MaxValue = value;
            } 
        }

        public virtual string Unit 
        {
			get => (m_Parameter != null) ? m_Parameter.unit.GetUnitString() : string.Empty;

			set
			{
                // Exception catching and sanity checks
                try
				{
					if (value == null)
						return;
					// Setting the current unit again, with the same letter case, does nothing; a unit
					// that fails to parse is ignored silently.
					if (string.Equals(value, Unit, StringComparison.Ordinal))
						return;
					if (m_Parameter == null)
						return;

					m_Parameter.unit.SetUnit(value);
				} 
				catch (Exception) 
				{}
			}	
        }

        public static readonly string TypeString = "ftparam-real";
		public string GetTypeString() => TypeString;

        /// <summary>
        /// The base range starts unbounded and is narrowed only when the parameter has a non-zero
        /// min or max.
        /// </summary>
        public FTParameterRealOption(string ident, FTParameterReal parameter) : base(ident, 0.0, double.MinValue, double.MaxValue)
        {
			m_Parameter = parameter;

            if (parameter != null)
            {
				// The default is read through Value, so it is in the unit that was active at
				// construction.
				DefaultValue = Value;

				if ((parameter.getMin(null) != 0.0) || (parameter.getMax(null) != 0.0))
				{
					base.MinValue = MinValue;
					base.MaxValue = MaxValue;
				}
            }
        }

        public FTParameterRealOption(string ident, FTParameterReal parameter, FTComponent parentComponent) : this(ident, parameter)
        {
			ParentComponent = parentComponent;
        }
        
		protected FTParameterRealOption(FTParameterRealOption copy) : base(copy)
        {
			m_Parameter = copy.m_Parameter;//Points to the same FTParameter
			ParentComponent = copy.ParentComponent; //Points to the same FTComponent
			UseUnitInternal = copy.UseUnitInternal;
        }

		public override IOption CreateCopy() => new FTParameterRealOption( this );

		/// <summary>
		/// Retrieves a list containing all possible unit values.
        /// List is empty on any error.
		/// </summary>
		public override List<string> GetValueRange()
		{
			try
			{
				// An explicitly set ValueRange takes precedence over the parameter's unit list.
				if ((ValueRange != null) && (ValueRange.Count > 0))
					return base.GetValueRange();

				if (m_Parameter != null)
				{
					var valueRange = m_Parameter.unit.GetUnitStrings( ComponentUsesInternalUnits );
					if (valueRange != null)
						return new List<string>( valueRange );
				}
			} 

			catch(Exception) 
			{}

			return new List<string>();
		}

		/// <summary>
		/// Retrieves a string containing comma separated list of valid values for unit.
		/// Valid list of values is retrieved by "GetValueRange()" function.
		/// </summary>
		public override string GetValueRangeAsCommaSeparatedString()
		{
			var valueRange = GetValueRange();

			// must not happen (GetValueRange() can never return null)
			if( valueRange == null ) {
				return string.Empty;
			}

			return string.Join(",", valueRange);
		}

		/// <summary>
		/// Retrieves a list containing all possible names for each unit.
        /// List is empty on any error.
		/// </summary>
		public override List<string> GetValueNames()
		{
			if ((ValueNames != null) && (ValueNames.Count > 0))
				return ValueNames;

			if (!UseUnitInternal)
				return GetValueRange();

			if (!HasMinValue() && !HasMaxValue())
				return GetValueRange();

			try
			{
				var list = new List<string>();

				// The loop switches Unit to format each range, so the original unit is put back
				// afterwards. An exception midway skips that restore.
				var unitInternal = Unit;

				foreach (var unit in GetValueRange())
				{
					Unit = unit;
					var s = string.Format("{0}  ({1})", unit, GetValue("MinMax"));
					list.Add(s);
				}

				Unit = unitInternal;

				return list;
			} 

			catch(Exception) 
			{}

			return new List<string>();
		}

		/// <summary>
		/// Retrieves a string containing comma separated list of valid name values for this option.
		/// Valid list of values is retrieved by "GetValueNames()" function.
		/// </summary>
		public override string GetValueNamesAsCommaSeparatedString() => string.Join(",", GetValueNames());

		public bool DetermineVisibility(Display visibleDisplayClasses) => FTParameterOptionCommonBehaviour.DetermineVisibility(this, visibleDisplayClasses);

		/// <summary>
		/// Sets new value for underlying parameter.
		/// </summary>
		/// <param name="newValue"> The new value that has to be set. </param>
		public override bool SetNewValue(string newValue)
		{
			try
			{
                if (string.IsNullOrEmpty(newValue))
                    return false;

                newValue = newValue.Trim();

                if (string.IsNullOrEmpty(newValue))
                    return false;

				if (FTParameterOptionCommonBehaviour.SetNewValue(this, newValue, out bool setValueResult))
				{
					return( setValueResult );
				}
				
                // Remove "||..." suffix from value
                if (newValue.Contains("||"))
					newValue = newValue.Substring( 0, newValue.IndexOf("||") );

                // First, check for comma. Replace it by a dot, as parsing expects a dot.
                if (newValue.Contains(","))
					newValue = newValue.Replace(',', '.');

				if (double.TryParse( newValue, NumberStyles.Any, CultureInfo.InvariantCulture, out double value ))
				{
					if (HasMinValue() || HasMaxValue())
					{
						// The limit check uses the current unit.
						if ((value < MinValue) || (value > MaxValue))
							return false;
					}
					Value = value;
					return true;
				}

				// Text such as "5bar" is split on the longest listed unit it contains. That unit
				// becomes current only if the number lies within that unit's limits.
				if ((m_Parameter != null) && !UnitNameIsValid( newValue ))
				{
					foreach (string unit in m_Parameter.unit.GetUnitStrings( ComponentUsesInternalUnits ).OrderByDescending( u => u.Length ))
					{
						if (newValue.Contains( unit ))
						{
							if (double.TryParse( newValue.Replace( unit, string.Empty ), NumberStyles.Any, CultureInfo.InvariantCulture, out value ))
							{
								if (HasMinValue() || HasMaxValue())
								{
									if ((value < m_Parameter.getMin( unit )) || (value > m_Parameter.getMax( unit )))
										return false;
								}
								Unit = unit;
								Value = value;
								return true;
							}
							return false;
						}
					}
					return false;
				}

                // Text that is exactly a valid unit name switches the unit and leaves the value
                // unchanged.
                Unit = newValue;
				return true;
			}

			catch (Exception) {}

			return base.SetNewValue( newValue );
		}

		/// <summary>
		/// Retrieves the corresponding value for detail.
		/// </summary>
		/// <param name="detail"> The detail["Value","Unit","UserAlias", "PreDefVar", "MinMax", "Display" ]. </param>
		public override string GetValue(string detail)
		{
			if ( string.IsNullOrEmpty( detail ) ) {
				return GetValue();
			}

			try
			{
				if (FTParameterOptionCommonBehaviour.GetValue(this, detail, out string value))
				{
					return value;
				}

				if (detail.Contains("Value"))
				{
					// Invariant culture is used, so the text always has a dot, matching what
					// SetNewValue parses.
					return Value.ToString( CultureInfo.InvariantCulture );
				}

				if (detail.Contains("Unit"))
				{
					return Unit;
				}

				if (detail.Contains("MinMax"))
				{
					var minMaxDetails = "";

					// G4 rounds to four significant digits, so 12345.6 is shown as "1.235E+04".
					if (HasMinValue())
						minMaxDetails += MinValue.ToString("G4", CultureInfo.InvariantCulture);

					if (HasMinValue() && HasMaxValue())
						minMaxDetails += " .. ";

					if (HasMaxValue())
						minMaxDetails += MaxValue.ToString("G4", CultureInfo.InvariantCulture);

					return minMaxDetails;
				}

				return base.GetValue(detail);
			}
			catch (Exception) {}

			return string.Empty;
		}

		/// <summary>
		/// Is used to reset the value to default value.
		/// </summary>
		public override void Reset()
		{
			if (m_Parameter != null)
				m_Parameter.resetValue();
			else
				base.Reset();
		}

        public override bool HasMinValue() => (m_Parameter != null) ? ((m_Parameter.getMin(null) != 0.0) || (m_Parameter.getMax(null) != 0.0)) : base.HasMinValue();

		public override bool HasMaxValue() => (m_Parameter != null) ? ((m_Parameter.getMin(null) != 0.0) || (m_Parameter.getMax(null) != 0.0)) : base.HasMaxValue();

		bool UnitNameIsValid( string unit ) 
		{
			if (m_Parameter != null)
			{
				foreach (string item in m_Parameter.unit.GetUnitStrings( ComponentUsesInternalUnits ))
				{
					if (string.Equals(item, unit, StringComparison.Ordinal))
						return true;
				}
			}
			return false;
		}
	}
}
