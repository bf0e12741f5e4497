/*
 * Attribute holding one byte flag, allowed once per class, struct, method, interface or delegate,
 * and not inherited.
 */
using System;

using System.Diagnostics.CodeAnalysis;

#pragma warning disable CA1019

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Readonly, so the constructor's value stays fixed afterwards.
        /// </summary>
        public readonly byte Flag;

        public NullableContextAttribute(byte a)
        {
            this.Flag = a;
        }
    }
}
