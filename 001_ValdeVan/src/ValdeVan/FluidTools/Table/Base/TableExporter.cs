/*
 * Exports a Table2D either as a circuit XML stream or as a delimited text file. The circuit path
 * serializes the table to XML and parses it into an FTTable.Table. It then adds link references
 * and scaling overrides and saves the result as a circuit document. It can also rewrite the root
 * macro and the text boxes that have background images. Finally it copies the document into a new
 * stream, with a binary image section placed ahead of the existing sections. ToCircExportParams is
 * passed by ref so that the row count computed during conversion reaches the later steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Table.Base
{
	public class TableExporter
	{
		/// <summary>
		/// Element and attribute names used both in the XPath queries below and for new nodes, so
		/// they have to match the names the circuit saver writes.
		/// </summary>
		private static class XmlTags
		{
			public const string Root = "fluidtools";
			public const string Section = "section";
			public const string Type = "type";

			public const string SectionCircuitObjects = "circuit-objects";
			public const string SectionSymbolGraphics = "symbol-graphics";
			public const string SectionBinaryData = "binary-data";

			public const string Macro = "macro";
			public const string Group = "group";
			public const string TextBox = "text-box";
			public const string BackgroundImage = "bg-image";
			public const string Component = "component";

			public const string AutoSize = "auto-size";
			public const string IsLink = "is-link";

			public const string SymbolRef = "symbol-ref";

			public const string Symbol = "symbol";
			public const string Ident = "ident";
			public const string Width = "width";
			public const string Height = "height";

			public const string Img = "img";
			public const string X1 = "x1";
			public const string Y1 = "y1";
			public const string BinaryRef = "binary-ref";
			public const string Src = "src";

			public const string SymbolLayer = "symbol-layer";

			public const string BackgroundImageSizeMode = "bg-image-size-mode";
			public const string Text = "text";
			public const string ZLocation = "z-location";
		}

		public Table2D Table { get; protected set; }

		public TableExporter(Table2D table)
		{
			Table = table;
		}

		/// <summary>
		/// Returns null when there is no table, when it has no rows and no columns, or on any
		/// exception. A failed FTTable conversion returns the fixed error circuit instead. The
		/// returned stream is positioned at 0 and is owned by the caller.
		/// </summary>
		public MemoryStream ExportAsClassicFTTableCirc(ref ToCircExportParams exportParams, bool setParamsInTable = true, bool convertMacroToGroup = false, bool convertTextBoxBackgroundImages = true)
		{
			try
			{
				if (Table == null)
					return null;
				// A table is rejected only when both counts are zero; for example, 0 rows and 3
				// columns passes this check.
				if (Table.Rows.Count == 0 && Table.Columns.Count == 0)
					return null;

				// export table as xml
				FTTable.Table marcusTable = ConvertTable2DtoFTTable(Table, ref exportParams);
				if (marcusTable == null)
					return CreateErrorCirc();

				// add the ref data to the textboxes
				AddInternalLinkReferencesToFTTable(Table, ref marcusTable, exportParams);

				// apply table2d specific publishing overrides
				ApplyPublishingOverrides(exportParams, ref marcusTable);

				// get the result as an XmlDocument
				XmlDocument circDoc = GetCircDocumentFromMarcusTable(marcusTable, setParamsInTable);
				// The text-box conversion's query accepts both group and macro parents, so it
				// still finds the text boxes after this rename.
				if (convertMacroToGroup)
					ConvertRootMacroToGroup(circDoc);
				if (convertTextBoxBackgroundImages)
					ConvertTextBoxBackgroundImages(circDoc, Table);

				// add the binary image data to the circuit file
				return AppendImageData(circDoc, Table, exportParams);
			}
			catch (Exception)
			{ }
			return null;
		}

		/// <summary>
		/// Returns false for a null table or null parameters, a missing file name, or any
		/// exception, including a write failure. Hidden columns are skipped entirely, so no
		/// delimiter is written for them. Subcells of a merged area contribute an empty field,
		/// unquoted even when UseTextQualifier is set.
		/// </summary>
		public virtual bool ExportAsCsv(CsvExportParams parameters)
		{
			try
			{
				if (Table == null || parameters == null)
					return false;
				if (string.IsNullOrEmpty(parameters.FileName))
					return false;

				List<string> lines = new List<string>();

				int startRow = DetermineStartRowForCsvExport(parameters);

				for (int row = startRow; row < Table.Rows.Count; row++)
				{
					string line = "";
					bool first = true;
					for (int col = 0; col < Table.Columns.Count; col++)
					{
						if (!Table.Columns[col].Visible)
							continue;
						// The delimiter goes before every visible field except the first, so three
						// visible columns A, B and C with ';' give A;B;C.
						if (first)
							first = false;
						else
							line += parameters.Delimiter;

						string content = "";
						if (!Table.IsSubCell(row, col))
						{
							content = DetermineEffectiveCellContent(Table, row, col, parameters.ReferencesResolver, parameters.Translator);
							// Line breaks become spaces so each table row stays on one line of the
							// file. \r\n is replaced first so that it yields one space, not two.
							if (!string.IsNullOrEmpty(content))
							{
								// replace linebreaks by spaces
								content = content.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
							}
							// surround with quotes if necessary
							if (parameters.UseTextQualifier)
								content = "\"" + content.Replace("\"", "\"\"") + "\"";
						}

						// A qualified value such as say "hi" has by now become "say ""hi""", with
						// inner quotes doubled and the whole value wrapped in quotes.
						line += content;
					}

					lines.Add(line);
				}
				// All lines are written in one call with the chosen encoding, replacing any
				// existing file.
				File.WriteAllLines(parameters.FileName, lines.ToArray(), parameters.Encoding);

				return true;
			}
			catch (Exception)
			{ }
			return false;
		}

		// this method does NOT dispose the xmlDocument input param!
		private static MemoryStream AppendImageData(XmlDocument circDoc, Table2D table, ToCircExportParams exportParams)
		{
			// The root element and its attributes are copied by hand so that the binary-data
			// section can be written as its first child, ahead of the document's original
			// sections.
			MemoryStream resultMs = new MemoryStream();

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			using (XmlWriter resultWriter = XmlWriter.Create(resultMs, settings))
			{
				resultWriter.WriteStartDocument();

				XmlElement circRootElement = circDoc.DocumentElement;
				resultWriter.WriteStartElement(circRootElement.Name);
				foreach (XmlAttribute xa in circRootElement.Attributes)
					resultWriter.WriteAttributeString(xa.Name, xa.Value);

				// write binary section
				if (exportParams.NumberOfExportedRows > 0)
					WriteBinarySection(resultWriter, table, exportParams.StartRow, exportParams.NumberOfExportedRows);

				// When NumberOfExportedRows is 0 the binary section is skipped and only the
				// original children are copied here.
				circRootElement.WriteContentTo(resultWriter);

				// WriteEndDocument also closes the root element that is still open.
				resultWriter.WriteEndDocument();
			}

			resultMs.Flush();
			// The stream is rewound so the caller reads it from the start.
			resultMs.Position = 0;

			return resultMs;
		}

		/// <summary>
		/// Serializes the table to XML starting at StartRow, bounded by the display row count and
		/// the repeat rows. It records how many rows were actually exported in exportParams, then
		/// parses that XML from a memory stream into an FTTable.Table.
		/// </summary>
		protected virtual FTTable.Table ConvertTable2DtoFTTable(Table2D table, ref ToCircExportParams exportParams)
		{
			using (MemoryStream tableMs = new MemoryStream())
			{
				int numberOfExportedRows;
				XmlDocument tableDoc = table.CreateXml(true, true, exportParams.StartRow, table.DisplayProperties.NumberOfRows, table.DisplayProperties.RepeatRows, out numberOfExportedRows, false);
				// The link-reference and binary-section steps compute their row ranges from this
				// value, so it has to be set before they run.
				exportParams.NumberOfExportedRows = numberOfExportedRows;
				// xml doc does not contain an encoding attribute but this is not a problem because the encoding is utf8 by default
				tableDoc.Save(tableMs);
				tableMs.Flush();
				tableMs.Position = 0;

				FTTable.Table result = FTTable.Table.tableFromStreamWithoutParenting(tableMs);
				return result;
			}
		}

		private static void AddInternalLinkReferencesToFTTable(Table2D table, ref FTTable.Table marcusTable, ToCircExportParams exportParams)
		{
			try
			{
				// Covers the exported data rows only, leaving out the repeated rows that are
				// included in NumberOfExportedRows. For example, StartRow 10, 7 exported rows and
				// 2 repeat rows give rows 10 to 14 across all columns.
				Range range2D = new Range(exportParams.StartRow, 0, exportParams.StartRow + exportParams.NumberOfExportedRows - 1 - table.DisplayProperties.RepeatRows, table.Columns.Count - 1);
				// If the range is not valid for the table, no link references are added.
				if (!table.IsValidRange(range2D))
					return;
				foreach (Position p in range2D.Positions)
				{
					TextCell textCell = table.GetMainCell(p) as TextCell;
					Position tableCellPosition;
					if (textCell != null && textCell.IsLink && textCell.ContainsValueReferences && table.GetCellPosition(textCell, out tableCellPosition))
					{
						// Maps the cell into FTTable coordinates. Hidden columns to its left are
						// removed from the column, and rows are shifted so that StartRow lands
						// right after the repeated rows. For example, cell (12, 5) with StartRow
						// 10, 2 repeat rows and one hidden column before it maps to (4, 4).
						int nHiddenColumnsBeforeCell = -1 * table.Columns.GetNumberOfHiddenColumnsBetween(0, tableCellPosition.Column);
						Position adjustedPositionInMarcusTable = tableCellPosition.Offset(-1 * exportParams.StartRow + table.DisplayProperties.RepeatRows, nHiddenColumnsBeforeCell);
						FTTable.TextBoxCell marcusTextBoxCell = marcusTable.getCell(adjustedPositionInMarcusTable.Row, adjustedPositionInMarcusTable.Column) as FTTable.TextBoxCell;
						// Cells that did not become text boxes in the FTTable are left unchanged.
						if (marcusTextBoxCell != null)
							marcusTextBoxCell.LinkState = textCell.GetLinkReferencesAsString();
					}
				}
			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// Copies the table's scale, spacing and font size factors into the FTTable, using the
		/// absolute value of each scale. The layout is fixed again only when at least one value
		/// differs from its neutral value: 1 for the scales and font size, 0 for the space factors.
		/// </summary>
		private void ApplyPublishingOverrides(ToCircExportParams exportParams, ref FTTable.Table marcusTable)
		{
			bool updateTable = false;
			if (Math.Abs(Table.DisplayProperties.ScaleX) != 1.0)
			{
				marcusTable.setTableWidthRel(Math.Abs(Table.DisplayProperties.ScaleX), false);
				updateTable = true;
			}
			if (Math.Abs(Table.DisplayProperties.ScaleY) != 1.0)
			{
				marcusTable.setTableHeightRel(Math.Abs(Table.DisplayProperties.ScaleY), false);
				updateTable = true;
			}
			if (Table.DisplayProperties.AdditionalLineSpaceFactor != 0)
			{
				marcusTable.setAdditionalRowSpaceFactor(Table.DisplayProperties.AdditionalLineSpaceFactor);
				updateTable = true;
			}
			if (Table.DisplayProperties.AdditionalCellSpaceFactor != 0)
			{
				marcusTable.setAdditionalCellSpaceFactor(Table.DisplayProperties.AdditionalCellSpaceFactor);
				updateTable = true;
			}
			if (Table.DisplayProperties.FontSizeFactor != 1)
			{
				marcusTable.setFontSizeFactor(Table.DisplayProperties.FontSizeFactor);
				updateTable = true;
			}
			if (updateTable)
				marcusTable.fixTable(true);
		}

		/// <summary>
		/// Saves the FTTable to a circuit-format stream and loads that stream back, so the rest of
		/// the export can edit the result as an XmlDocument.
		/// </summary>
		private static XmlDocument GetCircDocumentFromMarcusTable(FTTable.Table marcusTable, bool setParamsInTable)
		{
			XmlDocument result = new XmlDocument();
			using (MemoryStream tableCircMs = new MemoryStream())
			{
				marcusTable.saveAsCircuit(tableCircMs, setParamsInTable);
				tableCircMs.Position = 0;
				result.Load(tableCircMs);
			}
			return result;
		}

		private static void ConvertRootMacroToGroup(XmlDocument circDoc)
		{
			// Selects the first macro directly under the circuit-objects section, i.e.
			// fluidtools/section[@type='circuit-objects']/macro.
			string rootMacroXpath = $"{XmlTags.Root}/{XmlTags.Section}[@{XmlTags.Type}='{XmlTags.SectionCircuitObjects}']/{XmlTags.Macro}";
			XmlNode rootMacro = circDoc.SelectSingleNode(rootMacroXpath);
			if (rootMacro != null)
				RenameXmlNode(rootMacro, XmlTags.Group);
		}

		/// <summary>
		/// An XmlNode's name cannot be changed in place. So a new element is created with the same
		/// attributes and deep copies of the children, then swapped in under the same parent.
		/// Returns null if the node has no document or parent, or if anything fails.
		/// </summary>
		private static XmlNode RenameXmlNode(XmlNode xmlNodeToRename, string targetName)
		{
			try
			{
				if (xmlNodeToRename == null)
					return null;
				if (xmlNodeToRename.OwnerDocument == null)
					return null;
				if (xmlNodeToRename.ParentNode == null)
					return null;

				XmlElement newNode = xmlNodeToRename.OwnerDocument.CreateElement(targetName);
				foreach (XmlAttribute attribute in xmlNodeToRename.Attributes)
					newNode.SetAttribute(attribute.Name, attribute.Value);
				foreach (XmlNode childNode in xmlNodeToRename.ChildNodes)
					newNode.AppendChild(childNode.CloneNode(true));
				xmlNodeToRename.ParentNode.ReplaceChild(newNode, xmlNodeToRename);
				return newNode;
			}
			catch (Exception)
			{ }
			return null;
		}

		private static void ConvertTextBoxBackgroundImages(XmlDocument circDoc, Table2D table)
		{
			// get all nodes that are textboxes and have a background image!!
			string textBoxWithBackgroundImageXpath = $"{XmlTags.Root}/{XmlTags.Section}[@{XmlTags.Type}='{XmlTags.SectionCircuitObjects}']/*[self::{XmlTags.Group} or self::{XmlTags.Macro}]/{XmlTags.TextBox}[@{XmlTags.BackgroundImage}]";
			// The matches are copied into a list first because each node is replaced in the
			// document during the loop.
			foreach (XmlNode textBoxNode in circDoc.SelectNodes(textBoxWithBackgroundImageXpath).Cast<XmlNode>().ToList())
			{
				XmlNode newComponentNode = RenameXmlNode(textBoxNode, XmlTags.Component);
				// retrieve all relevant data
				string bgImageIdent = newComponentNode.GetAttributeAsString(XmlTags.BackgroundImage, "");
				string symbolRef = newComponentNode.GetAttributeAsString(XmlTags.SymbolRef, "");
				// The size mode falls back to Zoom when the attribute is missing, converting
				// through the enum type's string casts.
				ZoneImageSizeMode bgImageSizeMode = (ZoneImageSizeMode)newComponentNode.GetAttributeAsString(XmlTags.BackgroundImageSizeMode, (string)ZoneImageSizeMode.Zoom);

				// remove component child attributes that are not supported by the new component
				newComponentNode.Attributes.RemoveNamedItem(XmlTags.AutoSize);
				newComponentNode.Attributes.RemoveNamedItem(XmlTags.IsLink);
				newComponentNode.Attributes.RemoveNamedItem(XmlTags.BackgroundImage);

				// add a z-location background attribute
				newComponentNode.AddAttribute(XmlTags.ZLocation, "background");

				// Finds the symbol this component refers to. If none matches, the component stays
				// renamed but its symbol keeps its text element.
				string symbolXpath = $"{XmlTags.Root}/{XmlTags.Section}[@{XmlTags.Type}='{XmlTags.SectionSymbolGraphics}']/{XmlTags.Symbol}[@{XmlTags.Ident}='{symbolRef}']";
				XmlNode symbolNode = circDoc.SelectSingleNode(symbolXpath);
				if (symbolNode != null)
				{
					double symbolWidth = symbolNode.GetAttributeAsDouble(XmlTags.Width, 0d);
					double symbolHeight = symbolNode.GetAttributeAsDouble(XmlTags.Height, 0d);

					XmlElement imgNode = circDoc.CreateElement(XmlTags.Img);

					CellImage img = new CellImage();
					// Idents starting with "bin" are treated as embedded images referenced by
					// name; any other value is treated as a file path.
					img.IsEmbedded = bgImageIdent.StartsWith("bin");
					img.SizeMode = bgImageSizeMode;
					if (img.IsEmbedded)
						img.Name = bgImageIdent;
					else
						img.SourcePath = bgImageIdent;

					Size imageSize;
					// The image is loaded at the symbol's size only to read its resulting size,
					// then disposed. Fractional symbol sizes are truncated by the int casts.
					using (Image image = table.ImageManager.GetImage(img, new Size((int)symbolWidth, (int)symbolHeight)))
					{
						imageSize = image.Size;
					}
					// Centers the image on the origin, so a 400 x 50 image gets x1 = -200 and y1 =
					// -25.
					imgNode.AddAttribute(XmlTags.X1, -imageSize.Width / 2d);
					imgNode.AddAttribute(XmlTags.Y1, -imageSize.Height / 2d);
					imgNode.AddAttribute(XmlTags.Width, imageSize.Width);
					imgNode.AddAttribute(XmlTags.Height, imageSize.Height);
					if (img.IsEmbedded)
						imgNode.AddAttribute(XmlTags.BinaryRef, bgImageIdent);
					else
						imgNode.AddAttribute(XmlTags.Src, bgImageIdent);

					// replace text element with img element
					XmlNode textNode = symbolNode.SelectSingleNode($"{XmlTags.SymbolLayer}/{XmlTags.Text}");
					// The img element replaces the first text element in the symbol's layer; a
					// symbol without one gets no image.
					if (textNode != null)
						textNode.ParentNode.ReplaceChild(imgNode, textNode);
				}
			}
		}

		/// <summary>
		/// Collects the names of embedded background images in the repeated rows and in the
		/// exported data rows. It hands them to the image manager to be written inside one
		/// binary-data section, and writes nothing if there are none. Every main cell is checked
		/// once per range.
		/// </summary>
		private static void WriteBinarySection(XmlWriter writer, Table2D table, int startRow, int numberOfExportedRows)
		{
			try
			{
				if (writer == null)
					return;
				if (table == null)
					return;

				List<string> imageIdents = new List<string>();
				List<Range> ranges = new List<Range>();
				// The repeated rows form their own range, running from row 0 to RepeatRows-1;
				// RepeatRows 2 gives rows 0 to 1. The data range below uses the same row
				// arithmetic as the link references.
				if (table.DisplayProperties.RepeatRows > 0)
					ranges.Add(new Range(0, 0, table.DisplayProperties.RepeatRows - 1, table.Columns.Count - 1));
				ranges.Add(new Range(startRow, 0, startRow + numberOfExportedRows - 1 - table.DisplayProperties.RepeatRows, table.Columns.Count - 1));

				foreach (Range range in ranges)
				{
					foreach (CellBase cell in table.AllMainCells)
					{
						if (cell.BackgroundImage != null && cell.BackgroundImage.IsEmbedded && range.Contains(cell.Position))
							imageIdents.Add(cell.BackgroundImage.Name);
					}
				}
				if (imageIdents.Count > 0)
				{
					writer.WriteStartElement(XmlTags.Section);
					writer.WriteAttributeString(XmlTags.Type, XmlTags.SectionBinaryData);
					// The finally closes the section element even if appending the images throws.
					// Otherwise the document content written afterwards would land inside an
					// unclosed section.
					try
					{
						table.ImageManager.AppendEmbeddedImages(writer, imageIdents.ToArray());
					}
					finally
					{
						writer.WriteEndElement();
					}
				}
			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// Builds a fixed circuit document with one macro holding a colored rectangle and an error
		/// text, used when the table could not be converted. The stream is rewound before it is
		/// returned.
		/// </summary>
		private MemoryStream CreateErrorCirc()
		{
			Color col = Color.FromArgb(50, 249, 96, 11);
			// Formats the color as #AARRGGBB with two hex digits per channel, alpha first; for
			// example, alpha 50 is written as 32.
			string colorStr = string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", col.A, col.R, col.G, col.B);
			string errorMessage = "Error in list evaluation";

			string result = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<fluidtools creator=\"FluidTools-Table-Module\">\r\n" +
							"  <section type=\"symbol-graphics\">\r\n" +
							"\t<symbol ident=\"sym0\" width=\"400\" height=\"50\">\r\n" +
							"\t  <symbol-layer ident=\"l1\" />\r\n" +
							"\t</symbol>\r\n" +
							"\t<symbol ident=\"sym1\" width=\"400\" height=\"50\">\r\n" +
							"\t  <symbol-layer>\r\n" +
							"\t\t<rect x1=\"-200\" y1=\"-25\" width=\"400\" height=\"50\" fill-color=\"" + colorStr + "\" />\r\n" +
							"\t\t<text x1=\"-200\" y1=\"-10\" font=\"Arial\" height=\"10\" color=\"#FF000000\">" + errorMessage + "</text>\r\n" +
							"\t  </symbol-layer>\r\n" +
							"\t</symbol>\r\n" +
							"  </section>\r\n" +
							"  <section type=\"circuit-objects\">\r\n" +
							"\t<macro ident=\"O1\" x1=\"0\" y1=\"0\" width=\"400\" height=\"50\">\r\n" +
							"\t  <component ident=\"O2\" x1=\"0\" y1=\"0\" width=\"400\" height=\"50\" symbol-ref=\"sym0\" />\r\n" +
							"\t  <text-box ident=\"O3\" x1=\"0\" y1=\"0\" width=\"400\" height=\"50\" symbol-ref=\"sym1\" auto-size=\"false\" is-link=\"false\" parts-list=\"false\" auto-wrap=\"true\" />\r\n" +
							"\t</macro>\r\n" +
							"  </section>\r\n" +
							"</fluidtools>";

			MemoryStream resultStream = new MemoryStream();
			StreamWriter writer = new StreamWriter(resultStream);
			writer.Write(result);
			writer.Flush();
			resultStream.Position = 0;
			return resultStream;
		}

		/// <summary>
		/// Starts at row 1 instead of 0 when ExportHeaderNames is false, so the first table row is
		/// left out of the file. Derived exporters can override this.
		/// </summary>
		protected virtual int DetermineStartRowForCsvExport(CsvExportParams parameters)
		{
			int result = 0;
			if (!parameters.ExportHeaderNames)
				result++;
			return result;
		}

		/// <summary>
		/// Joins the main cell's effective lines with the platform newline. A cell that is not a
		/// TextCell, or that returns no lines, yields an empty string.
		/// </summary>
		private string DetermineEffectiveCellContent(Table2D table, int row, int column, IReferencesResolver referencesResolver, IContentTranslator translator)
		{
			TextCell mainCell = table.GetMainCell(row, column) as TextCell;
			string[] cellLines = mainCell?.DetermineEffectiveCellContent(referencesResolver, translator, false);
			if (cellLines == null)
				return "";
			return string.Join(Environment.NewLine, cellLines);
		}
	}

}
