namespace ValdeVan.FluidTools.Config.Base.Options
{
    /// <summary>
    /// An option whose cell changes the value by a click (the options control updates such cells itself).
    /// </summary>
    public interface OptionWithClickValue : IOption
    {
    }

    /// <summary>
    /// A boolean option switched by clicking its cell, without a dialog.
    /// </summary>
    public class ClickableBoolOption : BoolOption, OptionWithClickValue
    {
        public ClickableBoolOption(string ident, bool value) : base(ident, value) { }

        protected ClickableBoolOption(ClickableBoolOption copy) : base(copy) { }

        public override IOption CreateCopy()
        {
            return new ClickableBoolOption(this);
        }
    }

    /// <summary>
    /// An option that limits the values of its cell; each limit is applied only when Test...ForceBased says it is set.
    /// </summary>
    public interface IMinMaxValueOption
    {
        bool TestMinValueForceBased();
        double GetMinValueForceBased();
        bool TestMaxValueForceBased();
        double GetMaxValueForceBased();
    }
}
