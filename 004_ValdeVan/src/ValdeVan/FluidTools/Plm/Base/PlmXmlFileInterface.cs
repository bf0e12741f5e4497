/*
 * Synchronizes attribute values between a project file and a PLM XML file, in either direction,
 * using the entries of the active mapping. PerformUpdate loads both documents, runs UpdateProject
 * (PLM to project) or UpdatePlm (project to PLM) for each entry, then writes back only the
 * document that was changed. The project may be gzip-compressed; LoadFluidDrawProject detects this
 * and SaveFluidDrawProject writes the same format back. Project attributes live under user-data in
 * the circuits section of a root element whose name starts with fluidtools.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Plm.Base
{
	public class PlmXmlFileInterface : IPlmInterface
	{
		private string _FluidDrawProject;
		private string _PlmProject;

		public PlmXmlFileInterface (string fluidDrawFile, string plmFile)
		{
			_FluidDrawProject = fluidDrawFile;
			_PlmProject = plmFile;
		}

		public bool PerformUpdate (PlmSettings plmSettings, bool updateProject, string jobNumber)
		{
			if (plmSettings == null || plmSettings.ActiveMapping == null) {
				return false;
			}

			try {
				string text = "Synchronization ";
				if (!string.IsNullOrWhiteSpace (jobNumber)) {
					text += jobNumber + " ";
				}
				text += "started.";

				bool allowFallback = string.IsNullOrEmpty (plmSettings.ActiveMapping.Ident);

				if (!File.Exists (_FluidDrawProject)) {
					return false;
				}
				if (!File.Exists (_PlmProject)) {
					return false;
				}
				if (!LoadFluidDrawProject (out XmlDocument projectDoc, out bool compressFluidDrawProject)) {
					return false;
				}
				XmlDocument plmDoc = new XmlDocument ();
				plmDoc.Load (_PlmProject);

				bool hadErrors = false;
				// A failing entry makes the result false but does not stop the remaining entries,
				// and the target file is still saved.
				foreach (var mappingEntry in plmSettings.ActiveMapping.Entries) {
					if (updateProject) {
						if (!UpdateProject (plmDoc, projectDoc, mappingEntry)) {
							hadErrors = true;
						}
					} else {
						if (!UpdatePlm (projectDoc, plmDoc, mappingEntry)) {
							hadErrors = true;
						}
					}
				}

				if (updateProject) {
					SaveFluidDrawProject (projectDoc, compressFluidDrawProject);
				} else {
					plmDoc.Save (_PlmProject);
				}

				return !hadErrors;
			} catch (Exception) {
				// Just fall through
			}
			return false;
		}

		/// <summary>
		/// XPath 1.0 string literals cannot escape quotes, so the value is wrapped in whichever
		/// quote it lacks, or split with concat. Example: a'b"c becomes concat('a', "'", 'b"c');
		/// null becomes ''.
		/// </summary>
		private static string ToXPathLiteral (string value)
		{
			value = value ?? "";
			if (!value.Contains ("'")) {
				return "'" + value + "'";
			}
			if (!value.Contains ("\"")) {
				return "\"" + value + "\"";
			}
			return "concat('" + value.Replace ("'", "', \"'\", '") + "')";
		}

		private bool UpdateProject (XmlDocument plmDoc, XmlDocument projectDoc, PlmProjectAttribute mappingEntry)
		{
			if (plmDoc == null || projectDoc == null || mappingEntry == null) {
				return false;
			}
			try {
				// XPath to the PLM project attribute.
				var plmAttr = plmDoc.SelectSingleNode (mappingEntry.SourceXPath);
				// A PLM XPath that matches nothing leaves the project unchanged and still counts
				// as success.
				if (plmAttr != null) {
					// An attribute node carries its text in Value; an element returns null there,
					// so its first text child is used instead. An element without a leading text
					// child ends up with an empty value.
					string value = plmAttr.Value;
					if (value == null) {
						if (plmAttr.NodeType == XmlNodeType.Element) {
							if (plmAttr.FirstChild != null && plmAttr.FirstChild.NodeType == XmlNodeType.Text) {
								value = plmAttr.FirstChild.Value;
							}
						}
					}
					string fdAttrPath = "/*[starts-with(name(), 'fluidtools')]/section[@type='circuits']/user-data/attribute[@name=" + ToXPathLiteral (mappingEntry.Name) + "]";
					var node = projectDoc.SelectSingleNode (fdAttrPath);
					if (node != null && node is XmlElement elemNode) {
						elemNode.SetAttribute ("value", value ?? "");
					} else if (mappingEntry.CreateIfMissing) {
						string fdPath = "/*[starts-with(name(), 'fluidtools')]/section[@type='circuits']/user-data";
						var userDataNode = projectDoc.SelectSingleNode (fdPath);
						if (userDataNode != null) {
							var nNode = userDataNode.OwnerDocument.CreateElement ("attribute");
							userDataNode.AppendChild (nNode);
							nNode.SetAttribute ("name", mappingEntry.Name);
							nNode.SetAttribute ("value", value ?? "");
						}

					}
				}
				return true;
			} catch (Exception) {
				// Just fall through
			}
			return false;
		}

		private bool UpdatePlm (XmlDocument projectDoc, XmlDocument plmDoc, PlmProjectAttribute mappingEntry)
		{
			if (plmDoc == null || projectDoc == null || mappingEntry == null) {
				return false;
			}
			try {
				string path = "/*[starts-with(name(), 'fluidtools')]/section[@type='circuits']/user-data/attribute[@name=" + ToXPathLiteral (mappingEntry.Name) + "]";
				var fdAttr = projectDoc.SelectSingleNode (path);
				if (fdAttr != null && fdAttr is XmlElement elemNode) {
					string value = elemNode.GetAttribute ("value");
					var plmAttr = plmDoc.SelectSingleNode (mappingEntry.SourceXPath);
					if (plmAttr != null) {
						if (plmAttr.NodeType == XmlNodeType.Element) {
							// For an element, InnerText replaces all of its children with one text
							// node.
							plmAttr.InnerText = value;
						} else {
							plmAttr.Value = value;
						}
					}
				}
				return true;
			} catch (Exception) {
				// Just fall through
			}
			return false;
		}

		private bool LoadFluidDrawProject (out XmlDocument projectDoc, out bool compressFluidDrawProject)
		{
			projectDoc = new XmlDocument ();
			compressFluidDrawProject = false;

			try {
				using (FileStream fs = new FileStream (_FluidDrawProject, FileMode.Open, FileAccess.Read)) {
					// The Load extension reports whether the file was compressed, which
					// PerformUpdate passes on to SaveFluidDrawProject.
					return projectDoc.Load (fs, out compressFluidDrawProject);
				}
			} catch (Exception) {
				// Just fall through
			}
			return false;
		}

		private void SaveFluidDrawProject (XmlDocument projectDoc, bool compressFluidDrawProject)
		{
			XmlWriterSettings _Settings = new XmlWriterSettings ()
			{
				Indent = true,
			};

			if (compressFluidDrawProject) {
				// FileMode.Create truncates the existing file; the return skips the uncompressed
				// write below.
				using (FileStream fs = new FileStream (_FluidDrawProject, FileMode.Create, FileAccess.Write)) {
					using (GZipStream stream = new GZipStream (fs, CompressionMode.Compress)) {
						using (XmlWriter writer = XmlWriter.Create (stream, _Settings)) {
							projectDoc.Save (writer);
							return;
						}
					}
				}
			}

			using (XmlWriter writer = XmlWriter.Create (_FluidDrawProject, _Settings)) {
				projectDoc.Save (writer);
			}
		}
	}
}
