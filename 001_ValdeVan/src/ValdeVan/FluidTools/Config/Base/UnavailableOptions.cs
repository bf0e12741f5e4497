/*
 * Filters lazily, keeping the base order and re-checking both conditions on each enumeration; a
 * null base sequence yields nothing.
 */
using System.Collections;
using System.Collections.Generic;
using ValdeVan.FluidTools.Config.Base.Options;

namespace ValdeVan.FluidTools.Config.Base
{
    // Options enumerator returning options that are not both available and visible.

    internal class UnavailableOptions : IEnumerable<IOption>
    {
        private IEnumerable<IOption> m_BaseOptions;

        public UnavailableOptions(IEnumerable<IOption> baseOptions) { m_BaseOptions = baseOptions; }

        public IEnumerator<IOption> GetEnumerator()
        {
            if (m_BaseOptions != null)
            {
                foreach (IOption opt in m_BaseOptions)
                {
                    // Either failing condition is enough, e.g. an option that is available but
                    // hidden is returned.
                    if (!opt.IsAvailable() || !opt.Visible) yield return opt;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

}
