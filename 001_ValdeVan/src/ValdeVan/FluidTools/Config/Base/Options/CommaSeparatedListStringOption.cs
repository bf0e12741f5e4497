namespace ValdeVan.FluidTools.Config.Base.Options
{
    /// <summary>
    /// String option whose text is a comma-separated list of entries.
    /// </summary>
    public class CommaSeparatedListStringOption : StringOption
    {
        public static new readonly string Xml_option_type = "comma-separated-list";

        public CommaSeparatedListStringOption(string ident)
            : base(ident)
        {
        }

        protected CommaSeparatedListStringOption(CommaSeparatedListStringOption copy)
            : base(copy)
        {
        }

        public override IOption CreateCopy()
        {
            return new CommaSeparatedListStringOption(this);
        }

        public override string GetOptionType()
        {
            return Xml_option_type;
        }
    }
}
