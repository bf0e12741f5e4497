/*
 * Renders a preview from a circuit template whose $$NAME$$ placeholders are filled with nine font
 * names and nine font sizes. Each font property stores its value and, while AutoUpdate is on,
 * calls UpdateFontPreviewBitmap at once. A caller setting many values therefore turns AutoUpdate
 * off, sets them and redraws once, as ConfigOptionCellFactory does.
 * ReplaceTemplateVariablesWithValues, an override of the base PreviewControl, maps every
 * placeholder to the current property value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using GalriVia;
using GalriVia.Extensions;
using ValdeVan.Common.Extensions;
using ValdeVan.Common.Forms;
using FluidTerm46;

using CircLib;
using FluidTermCO;
using FluidTermCO.Controls;

namespace ValdeVan.FluidTools.Config.Controls
{
	public class FontPreviewControl : PreviewControl
	{
		// The fonts under the names of the options they show.
		public float AutoInsertFontSize { get { return AttributeFontSize; } set { AttributeFontSize = value; } }
		/// <summary>
		/// Each alias reads and writes its underlying property, so setting an alias also runs that
		/// setter's redraw.
		/// </summary>
		public float DefaultTextFontSize { get { return TextFontSize; } set { TextFontSize = value; } }
		public float CableIDFontSize { get { return CableFontSize; } set { CableFontSize = value; } }
		public string AutoInsertFont { get { return AttributeFont; } set { AttributeFont = value; } }
		public string DefaultTextFont { get { return TextFont; } set { TextFont = value; } }
		public string CableIDFont { get { return CableFont; } set { CableFont = value; } }

		/// <summary>
		/// Every size and name setter below follows this pattern: the value is stored unchecked,
		/// then the preview is redrawn at once if AutoUpdate is true. Each single change therefore
		/// costs a full redraw.
		/// </summary>
		public float ComponentIDFontSize
		{
			get { return _componentIDFontSize; }
			set		
			{
				_componentIDFontSize = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		/// <summary>
		/// The field initialisers give the values used before any setter runs; the factory's XML
		/// defaults use the same numbers.
		/// </summary>
		private float _componentIDFontSize = 10.0f;
		public float LineIDFontSize
		{
			get { return _lineIDFontSize; }
			set
			{
				_lineIDFontSize = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private float _lineIDFontSize = 8.0f;
		public float ConnectorIDFontSize
		{
			get { return _connectorIDFontSize; }
			set
			{
				_connectorIDFontSize = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private float _connectorIDFontSize = 8.0f;
		public float TerminalIDFontSize
		{
			get { return _terminalIDFontSize; }
			set
			{
				_terminalIDFontSize = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private float _terminalIDFontSize = 10.0f;
		public float AttributeFontSize
		{
			get { return _attributeFontSize; }
			set
			{
				_attributeFontSize = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private float _attributeFontSize = 10.0f;
		public float TextFontSize
		{
			get { return _textFontSize; }
			set
			{
				_textFontSize = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private float _textFontSize = 12.0f;
		public float CrossReferenceFontSize
		{
			get { return _crossReferenceFontSize; }
			set
			{
				_crossReferenceFontSize = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private float _crossReferenceFontSize = 8.0f;
		public float DimensionFontSize
		{
			get { return _dimensionFontSize; }
			set
			{
				_dimensionFontSize = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private float _dimensionFontSize = 10.0f;
		public float CableFontSize
		{
			get { return _cableFontSize; }
			set
			{
				_cableFontSize = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private float _cableFontSize = 10.0f;
		public string ComponentIDFont
		{
			get { return _componentIDFont; }
			set
			{
				_componentIDFont = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		/// <summary>
		/// Font names default to Arial and are written into the template exactly as given.
		/// </summary>
		private string _componentIDFont = "Arial";
		public string LineIDFont
		{
			get { return _lineIDFont; }
			set
			{
				_lineIDFont = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private string _lineIDFont = "Arial";
		public string ConnectorIDFont
		{
			get { return _connectorIDFont; }
			set
			{
				_connectorIDFont = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private string _connectorIDFont = "Arial";
		public string TerminalIDFont
		{
			get { return _terminalIDFont; }
			set
			{
				_terminalIDFont = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private string _terminalIDFont = "Arial";
		public string AttributeFont
		{
			get { return _attributeFont; }
			set
			{
				_attributeFont = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private string _attributeFont = "Arial";
		public string TextFont
		{
			get { return _textFont; }
			set
			{
				_textFont = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private string _textFont = "Arial";
		public string CrossReferenceFont
		{
			get { return _crossReferenceFont; }
			set
			{
				_crossReferenceFont = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private string _crossReferenceFont = "Arial";
		public string DimensionFont
		{
			get { return _dimensionFont; }
			set
			{
				_dimensionFont = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private string _dimensionFont = "Arial";
		public string CableFont
		{
			get { return _cableFont; }
			set
			{
				_cableFont = value;
				if (AutoUpdate) UpdateFontPreviewBitmap();
			}
		}
		private string _cableFont = "Arial";

		/// <summary>
		/// The template file name is handed to the base PreviewControl.
		/// </summary>
		public FontPreviewControl()
			: base("FontPreviewControlTemplate.circ")
		{
		}

		/// <summary>
		/// Builds a map from placeholder name to current value, then replaces each $$NAME$$ in the
		/// template with its mapped value.
		/// </summary>
		protected override string ReplaceTemplateVariablesWithValues(string template)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			// Sizes are formatted with the invariant culture so the decimal separator is always a
			// dot; for example 10.5 becomes "10.5" even under a culture that writes "10,5", and 12
			// becomes "12".
			parameters.Add("OBJECTID-FONTSIZE", ComponentIDFontSize.ToString(CultureInfo.InvariantCulture));
			parameters.Add("LINEID-FONTSIZE", LineIDFontSize.ToString(CultureInfo.InvariantCulture));
			parameters.Add("CONNECTOR-FONTSIZE", ConnectorIDFontSize.ToString(CultureInfo.InvariantCulture));
			parameters.Add("TERMINAL-FONTSIZE", TerminalIDFontSize.ToString(CultureInfo.InvariantCulture));
			parameters.Add("ATTRIBUTE-FONTSIZE", AttributeFontSize.ToString(CultureInfo.InvariantCulture));
			parameters.Add("TEXT-FONTSIZE", TextFontSize.ToString(CultureInfo.InvariantCulture));
			parameters.Add("CROSSREFERENCE-FONTSIZE", CrossReferenceFontSize.ToString(CultureInfo.InvariantCulture));
			parameters.Add("DIMENSION-FONTSIZE", DimensionFontSize.ToString(CultureInfo.InvariantCulture));
			parameters.Add("CABLE-FONTSIZE", CableFontSize.ToString(CultureInfo.InvariantCulture));
			parameters.Add("OBJECTID-FONT", ComponentIDFont);
			parameters.Add("LINEID-FONT", LineIDFont);
			parameters.Add("CONNECTOR-FONT", ConnectorIDFont);
			parameters.Add("TERMINAL-FONT", TerminalIDFont);
			parameters.Add("ATTRIBUTE-FONT", AttributeFont);
			parameters.Add("TEXT-FONT", TextFont);
			parameters.Add("CROSSREFERENCE-FONT", CrossReferenceFont);
			parameters.Add("DIMENSION-FONT", DimensionFont);
			parameters.Add("CABLE-FONT", CableFont);

			// The lazy .+? stops at the first closing $$, so "$$TEXT-FONT$$ $$TEXT-FONTSIZE$$"
			// gives two matches rather than one spanning both. By default $$TEXT-FONTSIZE$$
			// becomes "12". A placeholder name missing from the map makes the dictionary indexer
			// throw KeyNotFoundException.
			return Regex.Replace(template, @"\$\$(.+?)\$\$", m => parameters[m.Groups[1].Value]);
		}
	}
}
