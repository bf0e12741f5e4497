using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The symbol variant page of the component properties window (ObjectPropertiesDialog keeps it in _f14ee_ beside
	/// TabPageSymbolVariants): a list of the symbol's variants; <see cref="SelectedVariant"/> is the chosen one, which
	/// ObjectPropertiesDialog._f15c6_ shows on the component.
	/// </summary>
	public class SymbolVariantControl : UserControl
	{
		private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

		public SymbolVariantControl()
		{
			Controls.Add(list);
		}

		/// <summary>The variants offered (the symbol's variant layer names).</summary>
		public ListBox.ObjectCollection Variants { get { return list.Items; } }

		public int SelectedVariant
		{
			get { return list.SelectedIndex; }
			set { list.SelectedIndex = value; }
		}
	}
}
