/*
 * Holds a double-valued configuration option with optional bounds and an optional number of
 * decimal places. When DecimalPlaces is zero or more, the Value and DefaultValue setters round
 * every assignment with Math.Round, so text parsed by the inherited SetNewValue, a Reset and the
 * constructor values all end up rounded. Text input may use a comma as decimal separator; it is
 * turned into a dot before the invariant conversion. The double.MinValue and double.MaxValue
 * sentinels mean that no lower or upper bound is set.
 */
using System;

using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Config.Base.IO;


namespace ValdeVan.FluidTools.Config.Base.Options
{
    public class DoubleOption : ConstrainedGenericOption<double>
    {
        static public readonly string Xml_option_type = "double";
        
        /// <summary>
        /// -1 means no rounding. The initializer runs before the base constructor, so assignments
        /// made during base construction are never rounded.
        /// </summary>
        public int DecimalPlaces { get; set; } = -1;


        public DoubleOption(string ident, double value, double min, double max, int decimals)
            : base(ident, value, value, min, max)
        {
            DecimalPlaces = decimals;
            // Assigning each property to itself re-runs the overridden setters now that
            // DecimalPlaces is known. For example, value 3.14159 with 2 decimals is stored as
            // 3.14.
            if (DecimalPlaces != -1)
            {
                this.Value = this.Value;
                this.DefaultValue = this.DefaultValue;
            }
        }
        public DoubleOption(string ident, double value, double min, double max)
        : this(ident, value, min, max, -1)
        {
        }
        public DoubleOption(string ident, double value, int decimals)
            : this(ident, value, Double.MinValue, Double.MaxValue, decimals)
        {
        }
        public DoubleOption(string ident, double value)
            : this(ident, value, Double.MinValue, Double.MaxValue)
        {
        }
        internal DoubleOption(string ident)
            : this(ident, 0.0)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="copy"></param>
        protected DoubleOption(DoubleOption copy) : base(copy)
        {
            DecimalPlaces = copy.DecimalPlaces;
        }

        public override IOption CreateCopy()
        {
            return new DoubleOption(this);
        }

        protected override Double CreateCopyOf(Double value)
        {
            return value;
        }
        public override void Accept(IOptionVisitor visitor)
        {
            if (visitor is IDoubleOptionVisitor)
            {
                ((IDoubleOptionVisitor)visitor).Visit(this);
            }
            else
            {
                base.Accept(visitor);
            }
        }

        public override bool SetNewValue(string newValueInStr)
        {
            // "1,5" becomes "1.5", which the invariant converter reads as 1.5; null or empty text
            // is passed on unchanged.
            if (!string.IsNullOrEmpty(newValueInStr)) newValueInStr = newValueInStr.Replace(',', '.');
            
            return base.SetNewValue(newValueInStr);
        }

        public override double Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                if (DecimalPlaces < 0)
                {
                    base.Value = value;
                }
                else
                {
                    // Math.Round without a MidpointRounding argument rounds halves to even.
                    base.Value = Math.Round(value, DecimalPlaces);
                }
            }
        }

        public override double DefaultValue
        {
            get
            {
                return base.DefaultValue;
            }
            set
            {
                if (DecimalPlaces < 0)
                {
                    base.DefaultValue = value;
                }
                else
                {
                    base.DefaultValue = Math.Round(value, DecimalPlaces);
                }
            }
        }

        public override bool IsValueDefault()
        {
            // Compares the doubles exactly, rather than their invariant texts as the generic base
            // does.
            return this.Value == this.DefaultValue;
        }
        
        public override void Reset()
        {
            // Direct assignment skips the text conversion and the value-range check of
            // SetNewValue; rounding still applies through the setter.
            Value = DefaultValue;
        }

        public override bool HasValueAMinimum()
        {
            // double.MinValue, the default from the shorter constructors, counts as no minimum.
            return !(MinValue == double.MinValue);
        }
        public override bool HasValueAMaximum()
        {
            return !(MaxValue == double.MaxValue);
        }
        public override double GetValueMinimum()
        {
            return MinValue;
        }
        public override double GetValueMaximum()
        {
            return MaxValue;
        }

        public override bool IsMinBoundEnabled()
        {
            return HasValueAMinimum();
        }

        public override bool IsMaxBoundEnabled()
        {
            return HasValueAMaximum();
        }

        public override double BoundSteps()
        {
            return 1.0;
        }

        /// <summary>
        /// One unit of the last decimal place kept, or a tenth when the value is not rounded.
        /// </summary>
        public override double BoundSmallSteps()
        {
            // With DecimalPlaces 3 this gives 10^-3 = 0.001.
            return DecimalPlaces < 0 ? 0.1 : Math.Pow(10.0, -DecimalPlaces);
        }
        public override string GetOptionType()
        {
            return Xml_option_type;
        }
    }
}
