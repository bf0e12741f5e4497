/*
 * Turns a cell type keyword from the XML options resource into an option cell, then applies the
 * extra XML attributes that each cell kind understands. CreateCell compares the type against a
 * chain of keywords, ignoring case, and passes any unmatched type to the base factory.
 * LoadAdditionalCellProperties lets the base load its properties first. It then tests the created
 * cell's runtime type and reads attributes such as min-height, preview sizes, fonts and units onto
 * the cell or its control. Cells of any type not tested here get only what the base loads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ValdeVan.Common.Extensions;
using LineColorOptionCell = ValdeVan.FluidTools.Config.Controls.ColorOptionCell;
using DrawingLayersOptionCell = ValdeVan.FluidTools.Config.Controls.DrawingLayerOptionCell;
using AutoAttribDisplayOptionCell = ValdeVan.FluidTools.Config.Controls.FTPreviewOptionCellModernAttribut;

namespace ValdeVan.FluidTools.Config.Controls
{
	public class ConfigOptionCellFactory : BrineVio.OptionCellFactory
	{
		/// <summary>
		/// Only the first matching keyword returns. The text argument is used only by the
		/// fontsize-spin branch and the base call. Items reach only the font size combo box,
		/// designation format and base branches, itemTexts only designation format and base, and
		/// editable only the two combo box branches and base.
		/// </summary>
		protected override BrineVio.OptionCell CreateCell(string type, string option, string text, string value, string[] items, string[] itemTexts, bool editable)
		{
			if (string.Equals(type, "font-preview", StringComparison.OrdinalIgnoreCase))
			{
				return new FontPreviewOptionCell(option);
			}
			else if (string.Equals(type, "dimension-preview", StringComparison.OrdinalIgnoreCase))
			{
				return new DimensionPreviewOptionCell(option);
			}
			else if (string.Equals(type, "color", StringComparison.OrdinalIgnoreCase))
			{
				return new ColorOptionCell(option, value);
			}
			else if (string.Equals(type, "line-width", StringComparison.OrdinalIgnoreCase))
			{
				return new LineWidthOptionCell(option, value);
			}
			else if (string.Equals(type, "line-style", StringComparison.OrdinalIgnoreCase))
			{
				return new LineStyleOptionCell(option, value);
			}
			else if (string.Equals(type, "line-cap", StringComparison.OrdinalIgnoreCase))
			{
				return new LineCapOptionCell(option, value);
			}
			else if (string.Equals(type, "line-color", StringComparison.OrdinalIgnoreCase))
			{
				// The color and line-color keywords build the same ColorOptionCell type, because
				// LineColorOptionCell is an alias for it.
				return new LineColorOptionCell(option, value);
			}
			else if (string.Equals(type, "drawing-layers", StringComparison.OrdinalIgnoreCase))
			{
				return new DrawingLayersOptionCell(option, value);
			}
			else if (string.Equals(type, "auto-attrib-display", StringComparison.OrdinalIgnoreCase))
			{
				return new AutoAttribDisplayOptionCell(option, value);
			}
			else if (string.Equals(type, "hatching", StringComparison.OrdinalIgnoreCase))
			{
				return new HatchingOptionCell(option, value);
			}
			else if (string.Equals(type, "template-tree", StringComparison.OrdinalIgnoreCase))
			{
				return new ValdeVan.FluidTools.Config.Controls.Templates.TemplateTreeOptionCell(option);
			}
			else if (string.Equals(type, "font-combobox", StringComparison.OrdinalIgnoreCase))
			{
				return new FontComboBoxOptionCell(option, value, editable);
			}
			else if (string.Equals(type, "fontsize-combobox", StringComparison.OrdinalIgnoreCase))
			{
				return new FontSizeComboBoxOptionCell(option, value, items, editable);
			}
			else if (string.Equals(type, "fontsize-spin", StringComparison.OrdinalIgnoreCase))
			{
				// The XML range text is passed as the spin cell's text argument, which that
				// constructor splits into "min;max[;unit]".
				return new BrineVio.FontSizeSpinOptionCell(option, text);
			}
			else if (string.Equals(type, "rich-textbox", StringComparison.OrdinalIgnoreCase))
			{
				return new RichTextBoxOptionCell(option, value);
			}
			else if (string.Equals(type, "designation-format", StringComparison.OrdinalIgnoreCase))
			{
				return new DesignationFormatOptionCell(option, value, items, itemTexts);
			}

			// Every keyword not matched above falls through to the base factory with all arguments
			// unchanged.
			return base.CreateCell(type, option, text, value, items, itemTexts, editable);
		}

		protected override void LoadAdditionalCellProperties(BrineVio.OptionCell cell, System.Xml.XmlElement cellElem, Dictionary<string, BrineVio.CellStyle> globalCellStyles)
		{
			// Base properties are loaded first, so values set below win over anything the base
			// sets on the same members.
			base.LoadAdditionalCellProperties(cell, cellElem, globalCellStyles);

			// The type tests run in order and only the first match applies; each branch works
			// through the typed variable it binds.
			if (cell is FontPreviewOptionCell fontCell)
			{
				// AutoUpdate is switched off so the many setters below do not each redraw the
				// preview. The single UpdateFontPreviewBitmap call at the end draws it once, and
				// then AutoUpdate is turned back on.
				fontCell.CellControl.AutoUpdate = false;

				// min-height is given unscaled and multiplied by the DPI scale; for example 120 at
				// a scale of 1.25 gives 150. The default 0, or any negative value, keeps the
				// cell's current MinimumHeight.
				int min_height = cellElem.GetAttributeAsInt("min-height", 0);
				if (min_height > 0)
				{
					fontCell.MinimumHeight = (int)(min_height * GalriVia.SharedResources.dpi_scale);
				}

				// Preview height and width are passed on unscaled, unlike min-height, and only
				// when positive.
				int preview_height = cellElem.GetAttributeAsInt("preview-height", 0);
				if (preview_height > 0)
				{
					fontCell.CellControl.PreviewHeight = preview_height;
				}

				int preview_width = cellElem.GetAttributeAsInt("preview-width", 0);
				if (preview_width > 0)
				{
					fontCell.CellControl.PreviewWidth = preview_width;
				}

				// load preview properties
				double comp_font_size = cellElem.GetAttributeAsDouble("comp-font-size", 10.0);
				// The XML defaults match the field initialisers in FontPreviewControl. A zero or
				// negative size skips the assignment, so the control keeps its current size; for
				// example comp-font-size="-1" leaves 10. Accepted values are narrowed from double
				// to float.
				if (comp_font_size > 0)
				{
					fontCell.CellControl.ComponentIDFontSize = (float)comp_font_size;
				}
				double line_font_size = cellElem.GetAttributeAsDouble("line-font-size", 8.0);
				if (line_font_size > 0)
				{
					fontCell.CellControl.LineIDFontSize = (float)line_font_size;
				}
				double conn_font_size = cellElem.GetAttributeAsDouble("conn-font-size", 8.0);
				if (conn_font_size > 0)
				{
					fontCell.CellControl.ConnectorIDFontSize = (float)conn_font_size;
				}
				double term_font_size = cellElem.GetAttributeAsDouble("term-font-size", 10.0);
				if (term_font_size > 0)
				{
					fontCell.CellControl.TerminalIDFontSize = (float)term_font_size;
				}
				double attr_font_size = cellElem.GetAttributeAsDouble("attr-font-size", 10.0);
				if (attr_font_size > 0)
				{
					fontCell.CellControl.AttributeFontSize = (float)attr_font_size;
				}
				double text_font_size = cellElem.GetAttributeAsDouble("text-font-size", 12.0);
				if (text_font_size > 0)
				{
					fontCell.CellControl.TextFontSize = (float)text_font_size;
				}
				double cros_font_size = cellElem.GetAttributeAsDouble("cros-font-size", 8.0);
				if (cros_font_size > 0)
				{
					fontCell.CellControl.CrossReferenceFontSize = (float)cros_font_size;
				}
				double dime_font_size = cellElem.GetAttributeAsDouble("dime-font-size", 10.0);
				if (dime_font_size > 0)
				{
					fontCell.CellControl.DimensionFontSize = (float)dime_font_size;
				}
				double cable_font_size = cellElem.GetAttributeAsDouble("cable-font-size", 10.0);
				if (cable_font_size > 0)
				{
					fontCell.CellControl.CableFontSize = (float)cable_font_size;
				}

				// Font names are assigned without any check, with Arial as the fallback, matching
				// the control's own initialisers.
				fontCell.CellControl.ComponentIDFont = cellElem.GetAttributeAsString("comp-font", "Arial");
				fontCell.CellControl.LineIDFont = cellElem.GetAttributeAsString("line-font", "Arial");
				fontCell.CellControl.ConnectorIDFont = cellElem.GetAttributeAsString("conn-font", "Arial");
				fontCell.CellControl.TerminalIDFont = cellElem.GetAttributeAsString("term-font", "Arial");
				fontCell.CellControl.AttributeFont = cellElem.GetAttributeAsString("attr-font", "Arial");
				fontCell.CellControl.TextFont = cellElem.GetAttributeAsString("text-font", "Arial");
				fontCell.CellControl.CrossReferenceFont = cellElem.GetAttributeAsString("cros-font", "Arial");
				fontCell.CellControl.DimensionFont = cellElem.GetAttributeAsString("dime-font", "Arial");
				fontCell.CellControl.CableFont = cellElem.GetAttributeAsString("cable-font", "Arial");

				fontCell.CellControl.UpdateFontPreviewBitmap();
				fontCell.CellControl.AutoUpdate = true;
			}
			else if (cell is DimensionPreviewOptionCell dimensionCell)
			{
				// This uses the same batching as the font preview: AutoUpdate is off while the
				// attributes are applied, and one UpdateFontPreviewBitmap call redraws at the end.
				dimensionCell.CellControl.AutoUpdate = false;

				int min_height = cellElem.GetAttributeAsInt("min-height", 0);
				if (min_height > 0)
				{
					dimensionCell.MinimumHeight = (int)(min_height * GalriVia.SharedResources.dpi_scale);
				}

				int preview_height = cellElem.GetAttributeAsInt("preview-height", 0);
				if (preview_height > 0)
				{
					dimensionCell.CellControl.PreviewHeight = preview_height;
				}

				int preview_width = cellElem.GetAttributeAsInt("preview-width", 0);
				if (preview_width > 0)
				{
					dimensionCell.CellControl.PreviewWidth = preview_width;
				}

				// show-unit is always written, so a missing attribute resets it to false.
				dimensionCell.CellControl.ShowUnit = cellElem.GetAttributeAsBool("show-unit", false);

				// The -1 default marks a missing value; 0 is accepted and sets zero decimals.
				int num_of_decimals = cellElem.GetAttributeAsInt("num-of-decimals", -1);
				if (num_of_decimals >= 0)
				{
					dimensionCell.CellControl.NumberOfDecimals = num_of_decimals;
				}

				// scaling must be positive to apply, so both 0 and the -1 default keep the
				// control's current scaling.
				double scaling = cellElem.GetAttributeAsDouble("scaling", -1);
				if (scaling > 0)
				{
					dimensionCell.CellControl.Scaling = scaling;
				}

				// An empty or missing unit keeps the units the cell's constructor set, mm and deg.
				string length_unit = cellElem.GetAttributeAsString("length-unit", "");
				if (!string.IsNullOrEmpty(length_unit))
				{
					dimensionCell.CellControl.LengthUnit = length_unit;
				}

				string angle_unit = cellElem.GetAttributeAsString("angle-unit", "");
				if (!string.IsNullOrEmpty(angle_unit))
				{
					dimensionCell.CellControl.AngleUnit = angle_unit;
				}

				dimensionCell.CellControl.UpdateFontPreviewBitmap();
				dimensionCell.CellControl.AutoUpdate = true;
			}
			else if (cell is DrawingLayersOptionCell layersCell)
			{
				// The layers, attribute display, template tree and rich text cells take only the
				// scaled min-height.
				int min_height = cellElem.GetAttributeAsInt("min-height", 0);
				if (min_height > 0)
				{
					layersCell.MinimumHeight = (int)(min_height * GalriVia.SharedResources.dpi_scale);
				}
			}
			else if (cell is AutoAttribDisplayOptionCell attribDisplayCell)
			{
				int min_height = cellElem.GetAttributeAsInt("min-height", 0);
				if (min_height > 0)
				{
					attribDisplayCell.MinimumHeight = (int)(min_height * GalriVia.SharedResources.dpi_scale);
				}
			}
			else if (cell is ValdeVan.FluidTools.Config.Controls.Templates.TemplateTreeOptionCell templateCell)
			{
				int min_height = cellElem.GetAttributeAsInt("min-height", 0);
				if (min_height > 0)
				{
					templateCell.MinimumHeight = (int)(min_height * GalriVia.SharedResources.dpi_scale);
				}
			}
			else if (cell is LineCapOptionCell lineCapCell)
			{
				// reverse is always written and is false when the attribute is missing.
				bool reverse = cellElem.GetAttributeAsBool("reverse", false);
				lineCapCell.CellControl.reverse = reverse;
			}
			else if (cell is RichTextBoxOptionCell richTextCell)
			{
				int min_height = cellElem.GetAttributeAsInt("min-height", 0);
				if (min_height > 0)
				{
					richTextCell.MinimumHeight = (int)(min_height * GalriVia.SharedResources.dpi_scale);
				}
			}
		}
	}
}
