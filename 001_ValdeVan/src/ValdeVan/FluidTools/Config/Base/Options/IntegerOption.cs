/*
 * Holds a 32-bit integer setting with optional lower and upper bounds. When no bounds are given,
 * the full Int32 range is used. The extreme values themselves mean "no bound", so HasMinValue,
 * HasMaxValue and the bound-enabled checks built on them report false for those values. Bounds and
 * step sizes are handed out as doubles for callers that treat all numeric options alike. Visitors
 * that know integer options get a typed callback.
 */
using ValdeVan.FluidTools.Config.Base.IO;
using System;

namespace ValdeVan.FluidTools.Config.Base.Options
{
    public class IntegerOption : ConstrainedGenericOption<Int32>
    {
        // Definition type identifier.
        public static readonly string TypeIdent = "int";
        public static readonly string Xml_option_type = TypeIdent;

        #region Construction
        /// <summary>
        /// The one value is passed for both value arguments of the base, together with the two
        /// bounds.
        /// </summary>
        public IntegerOption(string ident, Int32 value, Int32 minValue, Int32 maxValue) 
            : base(ident, value, value, minValue, maxValue)
        {
        }

        /// <summary>
        /// Unbounded form: int.MinValue and int.MaxValue are later read by HasMinValue and
        /// HasMaxValue as "no bound".
        /// </summary>
        public IntegerOption(string ident, Int32 value) 
            : this(ident, value, int.MinValue, int.MaxValue)
        {
        }

        /// <summary>
        /// Constructs a non initialized option.
        /// </summary>
        /// <param name="ident">The unique ident of the option.</param>
        internal IntegerOption(string ident) 
            : this(ident, 0)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="copy"></param>
        protected IntegerOption(IntegerOption copy)
            : base(copy)
        {
        }
        #endregion
        #region IOption members
        public override IOption CreateCopy()
        {
            return new IntegerOption(this);
        }

        protected override Int32 CreateCopyOf(int value)
        {
            return value;
        }

        /// <summary>
        /// A visitor implementing IIntegerOptionVisitor gets the typed Visit call; any other
        /// visitor falls back to the base dispatch.
        /// </summary>
        public override void Accept(IOptionVisitor visitor)
        {
            if(visitor is IIntegerOptionVisitor)
            {
                ((IIntegerOptionVisitor)visitor).Visit(this);
            }
            else
            {
                base.Accept(visitor);
            }
        }

        public override bool HasDefaultValue()
        {
            return Value == DefaultValue;
        }

        public override void Reset()
        {
            Value = DefaultValue;
        }
        
        /// <summary>
        /// A minimum set exactly to int.MinValue cannot be told apart from no minimum. The same
        /// holds below for a maximum of int.MaxValue.
        /// </summary>
        public override bool HasMinValue()
        {
            return MinValue != int.MinValue;
        }
        public override bool HasMaxValue()
        {
            return MaxValue != int.MaxValue;
        }

        /// <summary>
        /// Int32 widens to double exactly, so a bound of -5 comes back as -5.0.
        /// </summary>
        public override double GetMinValue()
        {
            return MinValue;
        }

        public override double GetMaxValue()
        {
            return MaxValue;
        }

        public override string GetPositionInGeneralOptions()
        {
            return "int";
        }

        public override bool IsMinBoundEnabled()
        {
            return HasMinValue();
        }

        public override bool IsMaxBoundEnabled()
        {
            return HasMaxValue();
        }

        /// <summary>
        /// Integers move in whole units, so both the normal step and the small step are 1.
        /// </summary>
        public override double BoundSteps()
        {
            return 1.0;
        }

        public override double BoundSmallSteps()
        {
            return 1.0;
        }
        #endregion
    }
}
