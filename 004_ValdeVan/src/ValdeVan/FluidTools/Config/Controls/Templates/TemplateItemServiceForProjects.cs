/*
 * Serves projects, and pages inside projects, as template items, and chains to an optional
 * fallback service for anything else. A source is either a plain project file, recognised by its
 * extension, or a combined string "project|page" that names a page file stored inside a project.
 * For combined sources the project is read with a forward-only XmlReader from
 * XMLInOut.OpenXmlReader. Each private Read helper consumes a whole reader, so every lookup opens
 * and closes its own. Previews copy the page's XML into a temporary file and render it with
 * XMLInOut. New templates come only from the fallback, and exceptions turn into false, null, an
 * empty string or an empty TemplateInfo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Config.Base.Templates;
using GalriVia;


namespace ValdeVan.FluidTools.Config.Controls.Templates
{
	public class TemplateItemServiceForProjects : ITemplateItemService
	{
		#region private members

		private readonly ITemplateItemService _alternativeTemplateItemService;

		/// <summary>
		/// These entries are compared with the lowercased extension, so they must match that form
		/// exactly.
		/// </summary>
		private readonly List<string> _validFileExtensions = new List<string>
		{
			FileExtensions.DotFdprj,
			FileExtensions.DotPrj,
		};

		#endregion private members

		#region c'tors

		public TemplateItemServiceForProjects(ITemplateItemService baseService)
		{
			_alternativeTemplateItemService = baseService;
		}

		/// <summary>
		/// Without a fallback, files that are not project sources are rejected or just get their
		/// bare file name.
		/// </summary>
		public TemplateItemServiceForProjects() : this(null)
		{ }

		#endregion c'tors

		#region ITemplateItemService interface implementation

		/// <summary>
		/// An own source must also exist: a file on disk, or, for "project|page", a file element
		/// with that name in the project.
		/// </summary>
		public bool IsValidTemplate(string fileName)
		{
			try
			{
				if (IsValidTemplateSource(fileName))
				{
					return DoesTemplateExist(fileName);
				}
				else if (_alternativeTemplateItemService != null)
				{
					return _alternativeTemplateItemService.IsValidTemplate(fileName);
				}
			}
			catch (System.Exception)
			{ }
			return false;
		}

		public string GetTemplateName(string fileName)
		{
			try
			{
				if (IsValidTemplateSource(fileName))
				{
					return ObtainTemplateName(fileName);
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
			return String.Empty;
		}

		/// <summary>
		/// Projects and their pages are never renamable here; only the fallback's files can be
		/// renamed.
		/// </summary>
		public bool Renamable(string fileName)
		{
			try
			{
				if (IsValidTemplateSource(fileName))
				{
					return false;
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
				if (IsValidTemplateSource(fileName))
				{
					return false;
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

		public Bitmap CreatePreview(string fileName, Size size)
		{
			try
			{
				if (IsValidTemplateSource(fileName))
				{
					return CreatePreviewForTemplateSource(fileName, size);
				}
				else if (_alternativeTemplateItemService != null)
				{
					return _alternativeTemplateItemService.CreatePreview(fileName, size);
				}
			}
			catch (System.Exception)
			{ }
			return null;
		}

		public TemplateInfo CollectTemplateInfo(string fileName)
		{
			try
			{
				if (IsValidTemplateSource(fileName))
				{
					return GetTemplateInfosFromSource(fileName);
				}
				else if (_alternativeTemplateItemService != null)
				{
					return _alternativeTemplateItemService.CollectTemplateInfo(fileName);
				}
			}
			catch (System.Exception)
			{ }
			return new TemplateInfo();
		}

		public bool SupportsNewTemplates()
		{
			// Both queries depend on the fallback's CanCreateNewTemplate, so with no fallback, new
			// templates are not offered.
			return (_alternativeTemplateItemService != null) && _alternativeTemplateItemService.CanCreateNewTemplate();
		}

		public bool CanCreateNewTemplate()
		{
			return _alternativeTemplateItemService != null && _alternativeTemplateItemService.CanCreateNewTemplate();
		}

		public TemplateFile CreateNewTemplate()
		{
			if (_alternativeTemplateItemService != null)
			{
				return _alternativeTemplateItemService.CreateNewTemplate();
			}
			return null;
		}

		#endregion ITemplateItemService interface implementation

		#region methods

		/// <summary>
		/// Any string containing '|' is accepted without further checks, and existence is left to
		/// DoesTemplateExist. Characters that are invalid in a path are tested for before
		/// Path.GetExtension sees the name.
		/// </summary>
		private bool IsValidTemplateSource(string fileName)
		{
			// Page template sources have the format "Project|Page"
			if (string.IsNullOrEmpty(fileName))
			{
				return false;
			}
			else if (fileName.Contains("|"))
			{
				return true;
			}
			else if (fileName.IndexOfAny(Path.GetInvalidPathChars()) > 0)
			{
				return false;
			}
			else
			{
				string extension = Path.GetExtension(fileName)?.ToLower();
				return _validFileExtensions.Contains(extension);
			}
		}

		/// <summary>
		/// For a plain file, the result is the circuits section's name, or the file name without
		/// extension. For a combined source, it is the name of the properties section after the
		/// matching file element, or the page part without extension; for example,
		/// "Demo.prj|Sheet.pg1" falls back to "Sheet". An empty page part gives an empty string.
		/// </summary>
		private string ObtainTemplateName(string combinedFileName)
		{
			string pageTemplateName = String.Empty;
			try
			{
				if (!combinedFileName.Contains("|"))
				{
					if (combinedFileName.IndexOfAny(Path.GetInvalidPathChars()) > 0)
					{
						return string.Empty;
					}

					// Page template file given

					pageTemplateName = Path.GetFileNameWithoutExtension(combinedFileName);
					XmlReader reader = XMLInOut.OpenXmlReader(combinedFileName, true);
					if (reader != null)
					{
						string projectName = ReadProjectName(reader);
						if (!string.IsNullOrEmpty(projectName))
						{
							pageTemplateName = projectName;
						}
						reader.Close();
					}
				}
				else
				{
					// Page template within project given

					string projectFileName = combinedFileName.Substring(0, combinedFileName.IndexOf('|'));
					string getPage = combinedFileName.Substring(combinedFileName.IndexOf('|') + 1);
					if (string.IsNullOrEmpty(getPage))
					{
						return string.Empty;
					}
					pageTemplateName = Path.GetFileNameWithoutExtension(getPage);

					XmlReader reader = XMLInOut.OpenXmlReader(projectFileName, true);
					if (reader != null)
					{
						string pageName = ReadPageName(reader, getPage);
						if (!string.IsNullOrEmpty(pageName))
						{
							pageTemplateName = pageName;
						}
						reader.Close();
					}
				}
			}
			catch (System.Exception)
			{ }
			return pageTemplateName;
		}

		/// <summary>
		/// For a combined source, only the project's file elements are searched; the page content
		/// is not parsed.
		/// </summary>
		private bool DoesTemplateExist(string combinedFileName)
		{
			if (string.IsNullOrEmpty(combinedFileName))
			{
				return false;
			}
			else if (!combinedFileName.Contains("|"))
			{
				// Page template file given

				if (combinedFileName.IndexOfAny(Path.GetInvalidPathChars()) > 0)
				{
					return false;
				}
				return File.Exists(combinedFileName);
			}
			else
			{
				// Page template within project given

				string projectFileName = combinedFileName.Substring(0, combinedFileName.IndexOf('|'));
				string getPage = combinedFileName.Substring(combinedFileName.IndexOf('|') + 1);
				if (string.IsNullOrEmpty(getPage))
				{
					return false;
				}
				XmlReader reader = XMLInOut.OpenXmlReader(projectFileName, true);
				if (reader != null)
				{
					bool rc = DoesProjectContainPage(reader, getPage);
					reader.Close();
					return rc;
				}
			}
			return false;
		}

		/// <summary>
		/// Plain project files get no preview here (null); only pages inside a project are
		/// rendered.
		/// </summary>
		private Bitmap CreatePreviewForTemplateSource(string combinedFileName, Size size)
		{
			if (string.IsNullOrEmpty(combinedFileName))
			{
				return null;
			}
			if (!combinedFileName.Contains("|"))
			{
				return null;
			}
			else
			{
				// Page template within project given

				string projectFileName = combinedFileName.Substring(0, combinedFileName.IndexOf('|'));
				string pageFileName = combinedFileName.Substring(combinedFileName.IndexOf('|') + 1);
				if (string.IsNullOrEmpty(pageFileName))
				{
					return null;
				}
				XmlReader reader = XMLInOut.OpenXmlReader(projectFileName, true);
				if (reader != null)
				{
					string page = ReadPage(reader, pageFileName);
					reader.Close();

					if (!string.IsNullOrEmpty(page))
					{
						// The temp file takes the page's name, so a later preview of a page with
						// the same name overwrites it.
						string tempFileName = Path.Combine(Path.GetTempPath(), pageFileName);
						File.WriteAllText(tempFileName, page);

						 XMLInOut xmlInOut = new XMLInOut(null);
						Bitmap preview = xmlInOut.CreatePreview(tempFileName, size.Width, size.Height);
						if (preview == null)
						{
							// A failed render yields a 1x1 bitmap instead of null, so the caller
							// still gets an image for a page that exists.
							return new Bitmap(1, 1);
						}
						return preview;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The dates come from the project file, which is the part before '|'. Paper width and
		/// height are added only for combined sources whose page has a drawing-size element.
		/// </summary>
		private TemplateInfo GetTemplateInfosFromSource(string combinedFileName)
		{
			TemplateInfo templateInfo = new TemplateInfo();

			try
			{
				if (string.IsNullOrEmpty(combinedFileName))
				{
					return templateInfo;
				}

				string filesFileName = combinedFileName;
				string pageFileName = null;
				if (combinedFileName.Contains("|"))
				{
					filesFileName = combinedFileName.Substring(0, combinedFileName.IndexOf('|'));
					pageFileName = combinedFileName.Substring(combinedFileName.IndexOf('|') + 1);
				}
				if (!File.Exists(filesFileName))
				{
					return templateInfo;
				}

				FileInfo fileInfo = new FileInfo(filesFileName);

				templateInfo.Add("~LabelFileCreated", $"{fileInfo.CreationTime.ToShortDateString()} {fileInfo.CreationTime.ToShortTimeString()}", TemplateInfo.Category.Date);
				templateInfo.Add("~LabelFileLastChange", $"{fileInfo.LastWriteTime.ToShortDateString()} {fileInfo.LastWriteTime.ToShortTimeString()}", TemplateInfo.Category.Date);

				if (pageFileName != null)
				{
					XmlReader reader = XMLInOut.OpenXmlReader(filesFileName, true);
					if (reader != null)
					{
						string paperWidthInfo;
						string paperHeightInfo;
						if (ReadPageSize(reader, pageFileName, out paperWidthInfo, out paperHeightInfo))
						{
							templateInfo.Add("~LabelPaperWidth", paperWidthInfo, TemplateInfo.Category.General);
							templateInfo.Add("~LabelPaperHeight", paperHeightInfo, TemplateInfo.Category.General);
						}
						reader.Close();
					}
				}
			}
			catch (System.Exception)
			{ }

			return templateInfo;
		}

		/// <summary>
		/// Scans forward to the file element named pageName and uses the first drawing-size after
		/// it. Numbers are rewritten with at most two decimals, so "1189.000" becomes "1189", and
		/// unparsable text is kept as it is. With width 1189, height 841, unit mm and landscape
		/// exactly "true", the width text is "841 mm" and the height text is "1189 mm".
		/// </summary>
		private bool ReadPageSize(XmlReader reader, string pageName, out string paperWidthInfo, out string paperHeightInfo)
		{
			paperWidthInfo = paperHeightInfo = null;
			try
			{
				if (string.IsNullOrEmpty(pageName))
				{
					return false;
				}

				bool pageFound = false;
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						//		<file name="MySolution4.pg1">
						//			<section type="properties">
						//				<drawing-size lines="58" columns="39" width="1189" height="841" unit="mm" landscape="true" />

						if ((reader.Name == "file") && string.Equals(reader.GetAttribute("name"), pageName))
						{
							pageFound = true;
						}
						if ((reader.Name == "drawing-size") && pageFound)
						{
							string sWidth = reader.GetAttribute("width");
							if (double.TryParse(sWidth, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out double width))
							{
								sWidth = width.ToString("0.##", CultureInfo.InvariantCulture);
							}
							string sHeight = reader.GetAttribute("height");
							if (double.TryParse(sHeight, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out double height))
							{
								sHeight = height.ToString("0.##", CultureInfo.InvariantCulture);
							}
							string unit = reader.GetAttribute("unit");
							bool isLandscape = string.Equals("true", reader.GetAttribute("landscape"));
							paperWidthInfo = (isLandscape ? sHeight : sWidth) + " " + unit;
							paperHeightInfo = (isLandscape ? sWidth : sHeight) + " " + unit;
							return true;
						}
					}
				}
			}
			catch (System.Exception)
			{ }
			return false;
		}

		/// <summary>
		/// Returns the first non-empty name of a section whose type is circuits, or an empty
		/// string. A circuits section without a name does not end the scan.
		/// </summary>
		private string ReadProjectName(XmlReader reader)
		{
			try
			{
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element
						&& reader.Name == "section"
						&& string.Equals(reader.GetAttribute("type"), "circuits"))
					{
						string projectName = reader.GetAttribute("name");
						if (!string.IsNullOrEmpty(projectName))
						{
							return projectName;
						}
					}
				}
			}
			catch (System.Exception)
			{ }
			return string.Empty;
		}

		/// <summary>
		/// Once the matching file element has been seen, returns the name attribute of the next
		/// properties section, which is null if that attribute is absent.
		/// </summary>
		private string ReadPageName(XmlReader reader, string pageName)
		{
			try
			{
				if (string.IsNullOrEmpty(pageName))
				{
					return null;
				}

				bool pageFound = false;
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						if ((reader.Name == "file") && string.Equals(reader.GetAttribute("name"), pageName))
						{
							pageFound = true;
						}
						if ((reader.Name == "section" && string.Equals(reader.GetAttribute("type"), "properties")) && pageFound)
						{
							return reader.GetAttribute("name");
						}
					}
				}
			}
			catch (System.Exception)
			{ }
			return null;
		}

		/// <summary>
		/// File names are compared exactly, including case.
		/// </summary>
		private bool DoesProjectContainPage(XmlReader reader, string pageName)
		{
			try
			{
				if (string.IsNullOrEmpty(pageName))
				{
					return false;
				}
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element && reader.Name == "file")
					{
						if (string.Equals(reader.GetAttribute("name"), pageName))
						{
							return true;
						}
					}
				}
			}
			catch (System.Exception)
			{ }
			return false;
		}

		/// <summary>
		/// Rebuilds a standalone document. Each element whose name starts with fluidtools is
		/// reopened with its attributes, the inner XML of the file element named pageName is
		/// appended, and the last fluidtools tag seen is closed.
		/// </summary>
		private string ReadPage(XmlReader reader, string pageName)
		{
			try
			{
				if (string.IsNullOrEmpty(pageName))
				{
					return null;
				}

				StringBuilder builder = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>");

				string elementTag = null;
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						if (reader.Name.StartsWith("fluidtools"))
						{
							elementTag = reader.Name;
							builder.Append($"<{elementTag}");

							if (reader.HasAttributes)
							{
								for (int i = 0; i < reader.AttributeCount; i++)
								{
									reader.MoveToAttribute(i);
									builder.Append($" {reader.Name}=\"{reader.Value}\"");
								}
							}

							builder.Append(">");
						}
						if ((reader.Name == "file") && string.Equals(reader.GetAttribute("name"), pageName))
						{
							// ReadInnerXml moves the reader past the file element, so the loop
							// goes on after that element.
							builder.Append(reader.ReadInnerXml());
						}
					}
				}
				builder.Append($"</{elementTag}>");

				return builder.ToString();
			}
			catch (System.Exception)
			{ }
			return null;
		}

		#endregion methods
	}
}
