namespace ValdeVan.FluidTools.Config.Base.OptionsPage
{
    /// <summary>
    /// Ties a boolean property (enabled, visible) of a target option's cell to the value of a
    /// source option, written as "[!]SourceOption.Value" in the page definition.
    /// </summary>
    public class OptionTargetBooleanValueMapping
    {
        /// <summary>
        /// The option whose cell the property belongs to.
        /// </summary>
        public string TargetOptionIdent { get; private set; }

        /// <summary>
        /// The source option's ident followed by the value it must hold, e.g. "Grid.Show.true".
        /// </summary>
        public string FullQualifiedOptionIdent { get; private set; }

        /// <summary>
        /// When the target itself names a value of an enum option ("Enum.Value"), that ident; else null.
        /// </summary>
        public string FullQualifiedOptionIdentOfBoundenum { get; private set; }

        /// <summary>
        /// True for "!SourceOption.Value": the property holds when the source has another value.
        /// </summary>
        public bool Negated { get; private set; }

        /// <summary>
        /// TargetOptionIdent under the name the options dialog reads.
        /// </summary>
        public string TargetIdent { get { return TargetOptionIdent; } }

        /// <summary>
        /// Whether the source option holds the value the expression names (the reverse when
        /// Negated); the part after the last dot is the value, "Grid.Show.true" asks Grid.Show for
        /// "true". Without options, or when the source cannot be read, it holds.
        /// </summary>
        public bool MeetsCriteria(ValdeVan.FluidTools.Config.Base.Options.OptionsCollection options)
        {
            if (options == null || options.Count == 0)
                return true;
            try
            {
                int dot = FullQualifiedOptionIdent.LastIndexOf('.');
                string ident = dot > 0 ? FullQualifiedOptionIdent.Substring(0, dot) : FullQualifiedOptionIdent;
                string value = dot > 0 ? FullQualifiedOptionIdent.Substring(dot + 1) : bool.TrueString;
                ValdeVan.FluidTools.Config.Base.Options.IOption option = options[ident];
                string current = option.Indeterminate ? bool.FalseString : option.GetValue(OptionsPageInfo.GetValueRange(ident));
                return string.Equals(value, current, System.StringComparison.OrdinalIgnoreCase) != Negated;
            }
            catch (System.Exception) { }
            return true;
        }

        /// <summary>
        /// Returns null when the target or the expression is empty.
        /// </summary>
        public static OptionTargetBooleanValueMapping Create(string targetOptionIdent, string booleanValueInfo)
        {
            if (string.IsNullOrEmpty(targetOptionIdent) || string.IsNullOrEmpty(booleanValueInfo))
            {
                return null;
            }

            string expression = booleanValueInfo.Trim();
            bool negated = expression.StartsWith("!");
            if (negated)
            {
                expression = expression.Substring(1).Trim();
            }
            if (expression.Length == 0)
            {
                return null;
            }

            return new OptionTargetBooleanValueMapping
            {
                TargetOptionIdent = targetOptionIdent,
                FullQualifiedOptionIdent = expression,
                FullQualifiedOptionIdentOfBoundenum = targetOptionIdent.Contains(".") ? targetOptionIdent : null,
                Negated = negated
            };
        }
    }
}
