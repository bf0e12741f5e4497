/*
 * Module-level attribute, at most one per module, holding an integer version set only by its
 * constructor.
 */
using System;

using System.Diagnostics.CodeAnalysis;

#pragma warning disable CA1019

namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
	internal sealed partial class RefSafetyRulesAttribute : Attribute
	{
		public readonly int Version;

		public RefSafetyRulesAttribute(int a)
		{
			this.Version = a;
		}
	}
}
