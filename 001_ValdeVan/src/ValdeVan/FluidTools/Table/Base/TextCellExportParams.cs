/*
 * Holds optional font and border overrides for exporting text cells, with a Has property for each
 * override that tells whether a value was set. Colors count as set when they are not Color.Empty,
 * the family when it is non-empty, the size when it is positive, and the style once it has been
 * assigned.
 */
using System.Drawing;

namespace ValdeVan.FluidTools.Table.Base
{
	public class TextCellExportParams
	{
		protected double m_FontSizeInPoints;
		protected FontStyle m_FontStyle;
		protected bool m_HasFontStyle;

		public Color FontColor { get; set; }
		public Color BorderColor { get; set; }
		public string FontFamily { get; set; }
		public double FontSizeInPoints
		{
			get { return m_FontSizeInPoints; }
			set
			{
				if (value > 0)
					m_FontSizeInPoints = value;
			}
		}
		public FontStyle FontStyle
		{
			get { return m_FontStyle; }
			set
			{
				m_FontStyle = value;
				m_HasFontStyle = true;
			}
		}
		public bool Overwrite { get; set; }

		public bool HasFontColor
		{
			get { return FontColor != Color.Empty; }
		}
		public bool HasBorderColor
		{
			get { return BorderColor != Color.Empty; }
		}
		public bool HasFontFamily
		{
			get { return !string.IsNullOrEmpty(FontFamily); }
		}
		public bool HasFontSizeInPoints
		{
			get { return FontSizeInPoints > 0; }
		}
		public bool HasFontStyle
		{
			get { return m_HasFontStyle; }
		}

		public TextCellExportParams()
		{
			FontColor = Color.Empty;
			BorderColor = Color.Empty;
			FontFamily = null;
			// The setter ignores non-positive values, so this -1 leaves the size at 0 and
			// HasFontSizeInPoints false.
			FontSizeInPoints = -1;
			Overwrite = true;
		}
	}
}
