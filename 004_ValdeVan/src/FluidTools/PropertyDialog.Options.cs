using System;

using ValdeVan.FluidTools.Config.Base.Options;

namespace FluidTools
{
	/// <summary>
	/// The property dialog's check-box option: the options library's BoolOption under the name the dialog uses.
	/// </summary>
	public class BooleanOption : BoolOption
	{
		public BooleanOption(string ident, bool value) : base(ident, value) { }
	}

	/// <summary>
	/// The property dialog's choice option (one value of an enumeration): the options library's EnumOption under the
	/// name the dialog uses.
	/// </summary>
	public class LookupOption<TEnum> : EnumOption<TEnum> where TEnum : struct, IConvertible
	{
		public LookupOption(string ident, TEnum value) : base(ident, value) { }
	}
}
