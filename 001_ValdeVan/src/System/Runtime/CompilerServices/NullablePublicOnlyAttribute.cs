/*
 * Module-level attribute, at most one per module and not inherited, carrying a single boolean
 * fixed when constructed.
 */
using System;

using System.Diagnostics.CodeAnalysis;

#pragma warning disable CS0169

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullablePublicOnlyAttribute : Attribute
    {
        public readonly bool IncludesInternals;

        public NullablePublicOnlyAttribute(bool a)
        {
            this.IncludesInternals = a;
        }
    }
}
