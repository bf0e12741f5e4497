/*
 * Serves drawing-frame files to the template picker and passes every other file to an optional
 * second ITemplateItemService given at construction. Most methods first ask IsValidTemplateSource,
 * which defers to FTDrawingFrame.IsValidDrawingFrame. Only then do they load, rename, measure or
 * render the frame; otherwise they call the same method on the fallback, and with no fallback they
 * return a neutral value. A preview is made by saving the frame as a temporary circ document with
 * translated texts, then letting XMLInOut render it at a size fitted to the requested box.
 * Exceptions are swallowed throughout, so callers get false, null, an empty string or an empty
 * TemplateInfo instead of an error.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;

using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Config.Base.Templates;
using ValdeVan.FluidTools.DrawingFrame.Base;
using ValdeVan.FluidTools.DrawingFrame.Controls;
using GalriVia;
using Options = GalriVia.Options;


namespace ValdeVan.FluidTools.Config.Controls.Templates
{
	public class TemplateItemServiceForDrawingFrames : ITemplateItemService
	{
		#region private members

		/// <summary>
		/// Optional fallback. When it is null, a file that is not a drawing frame gets false, null,
		/// an empty result or its bare file name, depending on the method.
		/// </summary>
		private readonly ITemplateItemService _alternativeTemplateItemService;

		#endregion private members

		#region c'tors

		public TemplateItemServiceForDrawingFrames(ITemplateItemService baseService)
		{
			_alternativeTemplateItemService = baseService;
		}

		#endregion c'tors

		#region ITemplateItemService interface implementation

		public bool IsValidTemplate(string fileName)
		{
			if (IsValidTemplateSource(fileName))
			{
				return true;
			}

			return (_alternativeTemplateItemService != null) && _alternativeTemplateItemService.IsValidTemplate(fileName);
		}

		/// <summary>
		/// A drawing frame yields its stored Name. Other files get the fallback's name, or, with no
		/// fallback, the file name without its extension.
		/// </summary>
		public string GetTemplateName(string fileName)
		{
			try
			{
				if (IsValidTemplateSource(fileName))
				{
					return GetDrawingFrameTemplateName(fileName);
				}
				else if (_alternativeTemplateItemService != null)
				{
					return _alternativeTemplateItemService.GetTemplateName(fileName);
				}
				else
				{
					return Path.GetFileNameWithoutExtension(fileName);
				}
			}
			catch (System.Exception)
			{ }
			// Reached only when one of the branches above threw.
			return String.Empty;
		}

		public bool Renamable(string fileName)
		{
			try
			{
				if (string.IsNullOrEmpty(fileName))
				{
					return false;
				}

				if (IsValidTemplateSource(fileName))
				{
					// Only the read-only flag of the frame file decides whether it can be renamed.
					FileInfo fileInfo = new FileInfo(fileName);
					return !fileInfo.IsReadOnly;
				}
				else if (_alternativeTemplateItemService != null)
				{
					return _alternativeTemplateItemService.Renamable(fileName);
				}
			}
			catch (System.Exception)
			{ }
			return false;
		}

		public bool RenameTemplate(string fileName, string name)
		{
			try
			{
				if (string.IsNullOrEmpty(fileName))
				{
					return false;
				}
				else if (string.IsNullOrEmpty(name))
				{
					return false;
				}
				else if (!File.Exists(fileName))
				{
					return false;
				}
				else if (IsValidTemplateSource(fileName))
				{
					// The same path is passed as both file arguments, with the new name as the
					// third.
					return FTDrawingFrame.Rename(fileName, fileName, name);
				}
				else if (_alternativeTemplateItemService != null)
				{
					return _alternativeTemplateItemService.RenameTemplate(fileName, name);
				}
			}
			catch (System.Exception)
			{ }
			return false;
		}

		public Bitmap CreatePreview(string fileName, System.Drawing.Size size)
		{
			try
			{
				if (string.IsNullOrEmpty(fileName))
				{
					return null;
				}
				else if (size.IsEmpty)
				{
					return null;
				}
				else if (!File.Exists(fileName))
				{
					return null;
				}
				else
				{
					// There is no IsValidTemplateSource check here: whether Load succeeds decides
					// between rendering this frame and asking the fallback.
					FTDrawingFrame drawingFrame = new FTDrawingFrame();
					if (drawingFrame.Load(fileName))
					{
						// Create temporary circ file with localized placeholders and so on

						XmlDocument circDoc = drawingFrame.CreateCircFile(true);
						// Translation happens on the in-memory circ document before it is saved,
						// so the frame file itself is never changed by a preview.
						TranslateTildeTextsWithin(circDoc);

						// This is a fixed name in the temp folder, and every preview call
						// overwrites it.
						string tempCircFileName = Path.Combine(Path.GetTempPath(), "DrawingFrameSelectionPreview.circ");
						circDoc.Save(tempCircFileName);

						// Create a preview image calculating a smaller resolution but preserving the aspect ratio

						CalculateAspectRatio(drawingFrame, out double frameWidth, out double frameHeight);

						// Keeps a 5-pixel margin on each side, so the fitted area is 10 pixels
						// narrower and 10 lower than the requested size.
						double padding = 5.0;
						double totalWidth = size.Width - (padding * 2);
						double totalHeight = size.Height - (padding * 2);

						// Determine if using total width or total height is the best idea
						double widthScale = (totalWidth / frameWidth);
						double heightScale = (totalHeight / frameHeight);
						// The smaller factor makes the frame fit both ways. For a 200x150 box and
						// a 4374x3000 frame: 190/4374≈0.0434 and 140/3000≈0.0467, so scale≈0.0434
						// and the render is about 190x130.
						double scale = Math.Min(widthScale, heightScale);

						double width = frameWidth * scale;
						double height = frameHeight * scale;

						XMLInOut xmlInOut = new XMLInOut(null);
						// The raw render is disposed once it has been copied. If XMLInOut returns
						// null, the method ends with null and does not ask the fallback.
						using (Bitmap rawImage = xmlInOut.CreatePreview(tempCircFileName, (int)width, (int)height))
						{
							if (rawImage != null)
							{
								// Calculate distances for nicely aligned border
								int offsetX = (size.Width - rawImage.Width) / 2;
								int offsetY = (size.Height - rawImage.Height) / 2;

								// The returned bitmap always has exactly the requested size on a
								// window-coloured background; the caller owns and disposes it.
								Bitmap image = new Bitmap(size.Width, size.Height);
								using (Graphics graphics = Graphics.FromImage(image))
								{
									graphics.Clear(SystemColors.Window);
									graphics.DrawImage(rawImage, offsetX, offsetY);
								}
								return image;
							}
						}
					}
					else if (_alternativeTemplateItemService != null)
					{
						return _alternativeTemplateItemService.CreatePreview(fileName, size);
					}
				}
			}
			catch (System.Exception)
			{ }
			return null;
		}

		/// <summary>
		/// Creation and last-change times are added for any drawing-frame file; paper width and
		/// height are added only if the frame also loads.
		/// </summary>
		public TemplateInfo CollectTemplateInfo(string fileName)
		{
			TemplateInfo templateInfo = new TemplateInfo();

			try
			{
				if (string.IsNullOrEmpty(fileName))
				{
					return templateInfo;
				}
				else if (!File.Exists(fileName))
				{
					return templateInfo;
				}
				else if (IsValidTemplateSource(fileName))
				{
					FileInfo fileInfo = new FileInfo(fileName);

					templateInfo.Add("~LabelFileCreated", $"{fileInfo.CreationTime.ToShortDateString()} {fileInfo.CreationTime.ToShortTimeString()}", TemplateInfo.Category.Date);
					templateInfo.Add("~LabelFileLastChange", $"{fileInfo.LastWriteTime.ToShortDateString()} {fileInfo.LastWriteTime.ToShortTimeString()}", TemplateInfo.Category.Date);

					FTDrawingFrame drawingFrame = new FTDrawingFrame();
					if (drawingFrame.Load(fileName))
					{
						string paperWidth = drawingFrame.PaperSize.Width.ToString(CultureInfo.InvariantCulture);
						string paperHeight = drawingFrame.PaperSize.Height.ToString(CultureInfo.InvariantCulture);
						string unit = FTConvert.GetUnitLengthStr(drawingFrame.PaperSize.Unit);
						// Landscape swaps the two values. For example, Width 210 and Height 297 in
						// landscape show "297" plus the unit as the width; numbers use the
						// invariant culture.
						templateInfo.Add("~LabelPaperWidth", (drawingFrame.PaperSize.IsLandscape ? paperHeight : paperWidth) + " " + unit, TemplateInfo.Category.General);
						templateInfo.Add("~LabelPaperHeight", (drawingFrame.PaperSize.IsLandscape ? paperWidth : paperHeight) + " " + unit, TemplateInfo.Category.General);
					}
				}
				else if (_alternativeTemplateItemService != null)
				{
					return _alternativeTemplateItemService.CollectTemplateInfo(fileName);
				}
			}
			catch (System.Exception)
			{ }
			return templateInfo;
		}

		public bool SupportsNewTemplates()
		{
			return true;
		}

		// A new drawing frame is made in the frame editor.
		public bool CanCreateNewTemplate()
		{
			return true;
		}

		public TemplateFile CreateNewTemplate()
		{
			try
			{
				// Opens the frame editor as a modal dialog using the program's compression option.
				// Only an OK result returns the saved file as a new template; Cancel or any
				// exception returns null.
				DrawingFrameEditor drawingFrameEditor = new DrawingFrameEditor(new Point(int.MinValue, int.MinValue), true);
				drawingFrameEditor.CompressFiles = Options.ProgramOptions.CompressFiles.Value;
				if (drawingFrameEditor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					return new TemplateFile(drawingFrameEditor.FileName);
				}
			}
			catch (System.Exception)
			{ }
			return null;
		}

		#endregion ITemplateItemService interface implementation

		#region methods

		/// <summary>
		/// Null or empty names are rejected before FTDrawingFrame.IsValidDrawingFrame sees them.
		/// </summary>
		private bool IsValidTemplateSource(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return false;
			}
			return FTDrawingFrame.IsValidDrawingFrame(fileName);
		}

		/// <summary>
		/// Starts from the file name without extension and replaces it with the frame's Name only
		/// when Load succeeds and that name is not empty. An exception keeps the last value set.
		/// </summary>
		public string GetDrawingFrameTemplateName(string fileName)
		{
			string templateName = String.Empty;
			try
			{
				templateName = Path.GetFileNameWithoutExtension(fileName);

				FTDrawingFrame drawingFrame = new FTDrawingFrame();
				
				if (drawingFrame.Load(fileName) && !string.IsNullOrEmpty(drawingFrame.Name))
				{
					templateName = drawingFrame.Name; 
				}

			}
			catch (System.Exception)
			{ }
			return templateName;
		}

		/// <summary>
		/// Shrinks the image size in steps, each subtracting the integer part of 10%, until both
		/// sides are at most 4756. For example, a width of 6000 becomes 5400, then 4860, then 4374,
		/// and the height is cut in the same steps. A null frame leaves both at 10. CreatePreview
		/// only uses the proportion of the out values, since it rescales them to the box.
		/// </summary>
		private double CalculateAspectRatio(FTDrawingFrame drawingFrame, out double width, out double height)
		{
			width = 10.0;
			height = 10.0;
			if (drawingFrame == null)
			{
				return 0.0;
			}

			width = drawingFrame.ImageWidth;
			height = drawingFrame.ImageHeight;
			while ((width > 4756.0) || (height > 4756.0))
			{
				width -= (int)(width * 0.1);
				height -= (int)(height * 0.1);
			}

			return (width / drawingFrame.ImageWidth); 
		}

		/// <summary>
		/// Runs SharedResources.TransProg on each non-empty text node inside the text elements of
		/// symbol layers, skipping the layer whose ident is $DIV_RULER. A failure stops the loop
		/// but does not stop the preview.
		/// </summary>
		private void TranslateTildeTextsWithin(XmlDocument circDoc)
		{
			try
			{
				string expression = "//symbol-layer[not(@ident='$DIV_RULER')]/text/text()";
				XmlNodeList nodes = circDoc.SelectNodes(expression);
				foreach (XmlNode node in nodes)
				{
					if (!string.IsNullOrEmpty(node.Value))
					{
						node.Value = SharedResources.TransProg(node.Value, true);
					}
				}
			}
			catch (System.Exception)
			{ }
		}

		#endregion methods
	}
}
