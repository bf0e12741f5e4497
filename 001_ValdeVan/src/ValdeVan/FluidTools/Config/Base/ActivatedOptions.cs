/*
 * Wraps an option sequence and lazily yields only the options whose Activated flag is true, in
 * their original order. The flag is read at enumeration time, so changes made after construction
 * are seen.
 */
using System.Collections;
using System.Collections.Generic;
using ValdeVan.FluidTools.Config.Base.Options;

namespace ValdeVan.FluidTools.Config.Base
{
    // Options enumerator filtering activated options only.

    internal class ActivatedOptions : IEnumerable<IOption>
    {
        private IEnumerable<IOption> m_BaseOptions;

        public ActivatedOptions(IEnumerable<IOption> baseOptions) { m_BaseOptions = baseOptions; }

        public IEnumerator<IOption> GetEnumerator()
        {
            // A null base sequence gives an empty sequence.
            if (m_BaseOptions != null)
            {
                foreach (IOption opt in m_BaseOptions)
                {
                    if (opt.Activated) yield return opt;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

}
