/*
 * Serves project template files as template items, with no fallback service. A template's display
 * name is the name attribute of the first section element whose type is circuits. GetTemplateName,
 * RenameTemplate and CollectTemplateInfo load the file through LoadProjectTemplate and read or
 * write that attribute with the two private XPath helpers. A file counts as valid if XMLInOut can
 * render a small preview of it. Creating templates is not supported, and failures end in false,
 * null or whatever partial result was gathered so far.
 */
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Config.Base.Templates;
using GalriVia;
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ValdeVan.FluidTools.Config.Controls.Templates
{
	public class TemplateItemServiceForProjectTemplates : ITemplateItemService
	{
		#region ITemplateItemService interface implementation

		public bool IsValidTemplate(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return false;
			}
			else if (!File.Exists(fileName))
			{
				return false;
			}
			else
			{
				// A 100x100 test render counts as proof that the file is a usable template; the
				// bitmap is disposed immediately.
				using (Bitmap preview = CreatePreview(fileName, new System.Drawing.Size(100, 100)))
				{
					if (preview != null)
					{
						return true;
					}
				}
			}
			return false;
		}

		public string GetTemplateName(string fileName)
		{
			string templateName = String.Empty;
			try
			{
				// The file name is the fallback. A loaded document replaces it with the circuits
				// section name, which is empty if that attribute is missing.
				templateName = Path.GetFileNameWithoutExtension(fileName);

				bool compressed;
				XmlDocument doc = LoadProjectTemplate(fileName, out compressed);
				if (doc != null)
				{
					templateName = GetTemplateName(doc);
				}
			}
			catch (System.Exception)
			{ }
			return templateName;
		}

		public bool Renamable(string fileName)
		{
			try
			{
				if (string.IsNullOrEmpty(fileName))
				{
					return false;
				}
				else
				{
					// Only the file's read-only flag is checked; the content is not loaded.
					FileInfo fileInfo = new FileInfo(fileName);

					return !fileInfo.IsReadOnly;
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
				else
				{
					bool compressed;
					XmlDocument doc = LoadProjectTemplate(fileName, out compressed);

					if (doc == null)
					{
						return false;
					}

					// If the name is unchanged, the method reports success without rewriting the
					// file.
					if (string.Equals(GetTemplateName(doc), name))
					{
						return true;
					}

					// If no circuits section with a name attribute exists, the document stays
					// unchanged but is still saved.
					SetTemplateName(doc, name);

					// Passes the compressed flag from loading back to Save, which ties the saved
					// form to the form that was read.
					return doc.Save(fileName, compressed);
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
					XMLInOut xmlInOut = new XMLInOut(null);
					// Renders the file directly at the full requested size, with no margin and no
					// aspect fitting.
					return xmlInOut.CreatePreview(fileName, size.Width, size.Height);
				}
			}
			catch (System.Exception)
			{ }
			return null;
		}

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
				else
				{
					FileInfo fileInfo = new FileInfo(fileName);

					templateInfo.Add("~LabelFileCreated", $"{fileInfo.CreationTime.ToShortDateString()} {fileInfo.CreationTime.ToShortTimeString()}", TemplateInfo.Category.Date);
					templateInfo.Add("~LabelFileLastChange", $"{fileInfo.LastWriteTime.ToShortDateString()} {fileInfo.LastWriteTime.ToShortTimeString()}", TemplateInfo.Category.Date);

					bool compressed;
					XmlDocument doc = LoadProjectTemplate(fileName, out compressed);
					if (doc != null)
					{
						string templateName = GetTemplateName(doc);
						// The name row is added even when the attribute is missing, in which case
						// its value is empty.
						templateInfo.Add("~LabelName", templateName, TemplateInfo.Category.General);
					}
				}
			}
			catch (System.Exception)
			{ }
			return templateInfo;
		}

		public bool SupportsNewTemplates()
		{
			return false;
		}

		public bool CanCreateNewTemplate()
		{
			return false;
		}

		public TemplateFile CreateNewTemplate()
		{
			return null;
		}

		#endregion ITemplateItemService interface implementation

		#region methods

		/// <summary>
		/// Opens the file read-only and loads it through the extension Load, which also sets
		/// compressed. A null result means a missing file, a failed load or an exception.
		/// </summary>
		private XmlDocument LoadProjectTemplate(string fileName, out bool compressed)
		{
			compressed = false;
			try
			{
				if (string.IsNullOrEmpty(fileName))
				{
					return null;
				}
				else if (!File.Exists(fileName))
				{
					return null;
				}
				else
				{
					XmlDocument doc = new XmlDocument();
					using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
					{
						if (!doc.Load(fileStream, out compressed))
						{
							return null;
						}
					}
					return doc;
				}
			}
			catch (System.Exception)
			{ }
			return null;
		}

		/// <summary>
		/// This helper and SetTemplateName use the same XPath and act only on the first match.
		/// Without a match, the name is empty or the document is left unchanged.
		/// </summary>
		private string GetTemplateName(XmlDocument doc)
		{
			if (doc == null)
			{
				return string.Empty;
			}

			string expression = "//section[@type='circuits']/@name";
			XmlNode node = doc.SelectSingleNode(expression);
			if (node != null)
			{
				return node.Value;
			}
			return string.Empty;
		}

		private void SetTemplateName(XmlDocument doc, string name)
		{
			if (doc == null)
			{
				return;
			}

			string expression = "//section[@type='circuits']/@name";
			XmlNode node = doc.SelectSingleNode(expression);
			if (node != null)
			{
				node.Value = name;
			}
		}

		#endregion methods
	}
}
