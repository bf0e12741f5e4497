using System.Collections.Generic;

using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// Names the drawing window's pieces use for its methods that stand in the other pieces under another name
	/// (matched by their full parameter list); each one hands its call on unchanged.
	/// </summary>
	public partial class _c95_
	{
		private FTConnector _ff5e_(double x, double y, bool flag1, bool flag2, FTObject._c2f4_ type) { return FindConnector(x, y, flag1, flag2, type); }
		private bool _f10f7_(bool flag1, bool flag2, bool flag3) { return GroupSelectedObjects(flag1, flag2, flag3); }
		private bool _f10f9_(bool flag1, bool flag2) { return UngroupSelectedObjects(flag1, flag2); }
		private bool _f1062_(FTComponent._c1bc_ obj) { return HighlightEventObject(obj); }
		private void _f118a_(bool b1, bool b2, bool b3, bool b4, bool b5, bool b6, string filter, FTCircuit._c162_<FTComponent> components,
			List<_s7_> drive_components, Dictionary<long, FTComponent> component_dictionary, List<FTLine> skipped_lines, List<_s7_> line_components,
			Dictionary<long, FTLine> line_dictionary)
		{
			CollectSelectableObjects(b1, b2, b3, b4, b5, b6, filter, components, drive_components, component_dictionary, skipped_lines, line_components, line_dictionary);
		}
	}
}
