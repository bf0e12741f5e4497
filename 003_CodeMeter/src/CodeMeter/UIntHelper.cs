/*
 * Static helpers that assign a uint or return it unchanged; the private constructor prevents
 * instances.
 */
namespace CodeMeter
{
	internal class UIntHelper
	{
		public static void Assign(ref uint target, uint value)
		{
			target = value;
		}

		public static uint Identity(uint value)
		{
			return value;
		}

		private UIntHelper()
		{
		}
	}
}
