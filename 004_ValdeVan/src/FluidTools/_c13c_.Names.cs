using System;

namespace FluidTools
{
	/// <summary>
	/// Names the pieces of the properties dialog _c13c_ use for its members under another name: the main window
	/// (main_frame, as _f23f_ names it in the other dialogs) and the shared number format.
	/// </summary>
	public partial class _c13c_
	{
		private MainFrame _f23f_ { get { return main_frame; } }
		private static IFormatProvider _f138_ { get { return GalriVia.SharedResources._f138_; } }
	}
}
