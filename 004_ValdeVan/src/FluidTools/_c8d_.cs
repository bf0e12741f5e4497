using System;
using System.IO;
using System.Reflection;

namespace FluidTools
{
	/// <summary>
	/// The program's build information: its version and the year it was built (the start derives the end of
	/// educational and test licences from the build year, MainFrame.FormLoad.cs).
	/// </summary>
	public static class _c8d_
	{
		/// <summary>The version of the program's assembly, e.g. "7.1.0.0".</summary>
		public static string AssemblyVersion
		{
			get { return typeof(_c8d_).Assembly.GetName().Version.ToString(); }
		}

		/// <summary>The installed version as the version history shows it.</summary>
		public static string _fce1_()
		{
			return AssemblyVersion;
		}

		/// <summary>The year the program was built (the date of the program file).</summary>
		public static int _fce3_()
		{
			try
			{
				return File.GetLastWriteTime(typeof(_c8d_).Assembly.Location).Year;
			}
			catch
			{
				return DateTime.Now.Year;
			}
		}
	}
}
