using System.Collections;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.Config.Base.Options
{
    /// <summary>
    /// The options of a collection, as handed to a settings writer.
    /// </summary>
    internal class OptionsEnumeration : IEnumerable<IOption>
    {
        private readonly OptionsCollection m_Options;

        public OptionsEnumeration(OptionsCollection options) { m_Options = options; }

        public IEnumerator<IOption> GetEnumerator()
        {
            if (m_Options != null)
            {
                foreach (IOption option in m_Options)
                {
                    yield return option;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// The options whose value differs from their default; the others need not be saved.
    /// </summary>
    internal class OptionsWithoutDefaultValueEnumeration : IEnumerable<IOption>
    {
        private readonly IEnumerable<IOption> m_BaseOptions;

        public OptionsWithoutDefaultValueEnumeration(IEnumerable<IOption> baseOptions) { m_BaseOptions = baseOptions; }

        public IEnumerator<IOption> GetEnumerator()
        {
            if (m_BaseOptions != null)
            {
                foreach (IOption option in m_BaseOptions)
                {
                    if (option != null && !option.IsDefault()) yield return option;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// An option that only names a group of options in an options page; it holds no value of its own.
    /// </summary>
    public class GroupOption : StringOption
    {
        public GroupOption(string ident) : base(ident) { }

        protected GroupOption(GroupOption copy) : base(copy) { }

        public override IOption CreateCopy() { return new GroupOption(this); }
    }

    /// <summary>
    /// An option that belongs to the program's configuration and counts as visible wherever a page shows it.
    /// </summary>
    public class ConfigOption : StringOption
    {
        public ConfigOption(string ident) : base(ident) { }

        protected ConfigOption(ConfigOption copy) : base(copy) { }

        public override IOption CreateCopy() { return new ConfigOption(this); }
    }
}
