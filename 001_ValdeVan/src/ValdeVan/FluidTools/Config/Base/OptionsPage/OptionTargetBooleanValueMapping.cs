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
