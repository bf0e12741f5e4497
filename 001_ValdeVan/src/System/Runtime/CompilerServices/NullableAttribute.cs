/*
 * Attribute storing byte flags, allowed once on a class, property, field, event, parameter, return
 * value or generic parameter.
 */
using System;

using System.Diagnostics.CodeAnalysis;

#pragma warning disable CA1019 

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        /// <summary>
        /// Wraps the single byte in a one-element array, so both constructors expose flags alike.
        /// </summary>
        public NullableAttribute(byte a)
        {
            this.NullableFlags = new byte[]
            {
                a
            };
        }

        /// <summary>
        /// Stores the caller's array itself, not a copy.
        /// </summary>
        public NullableAttribute(byte[] a)
        {
            this.NullableFlags = a;
        }
    }
}
