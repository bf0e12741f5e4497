/*
 * Loads and saves the PLM settings file: a root element holding mapping elements and one
 * debug-logfile element with an optional auto-open flag. After loading, a matching or the first
 * mapping becomes the active mapping that updates run against. PerformParameterUpdate and
 * PerformPlmUpdate share PerformUpdate, which attaches a log-file trace listener for the duration
 * of the call and hands the settings to an IPlmInterface. Load and Save return null or false on
 * any exception.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Plm.Base
{
	public class PlmSettings
	{
		private static class XmlTags
		{
			public const string Root = "fluidtools-plm-settings";
			public const string DebugLogFile = "debug-logfile";
			public const string AutoOpen = "auto-open";
			public const string Mapping = "mapping";
		}

		public List<PlmMapping> Mappings { get; private set; } = new List<PlmMapping> ();

		public PlmMapping ActiveMapping { get; private set; }
		public string LogFile { get; set; }
		public bool AutoOpenLogFile { get; set; }

		public bool IsEqualTo (PlmSettings other)
		{
			try {
				if (other == null) {
					return false;
				}
				if (ReferenceEquals (other, this)) {
					return true;
				}

				// Mappings are compared in order; AutoOpenLogFile and the active mapping take no
				// part in the comparison.
				if (Mappings.Count != other.Mappings.Count) {
					return false;
				}
				for (int i = 0; i < Mappings.Count; i++) {
					if (!Mappings [i].IsEqualTo (other.Mappings [i])) {
						return false;
					}
				}

				if (!string.Equals (this.LogFile, other.LogFile, StringComparison.Ordinal)) {
					return false;
				}

				return true;
			} catch (Exception) {
				// Just fall through
			}
			return false;
		}

		public static PlmSettings Load (string fileName)
		{
			try {
				XmlDocument doc = new XmlDocument ();
				doc.Load (fileName);

				string xpath = "/" + XmlTags.Root;
				var root = doc.SelectSingleNode (xpath);
				// A file whose root is not fluidtools-plm-settings yields null, the same as a load
				// failure.
				if (root == null) {
					return null;
				}

				var settings = new PlmSettings ();

				string path = "./" + XmlTags.DebugLogFile;
				var logfileNode = root.SelectSingleNode (path);
				if (logfileNode != null) {
					settings.LogFile = logfileNode.InnerText;
					settings.AutoOpenLogFile = logfileNode.GetAttributeAsBool (XmlTags.AutoOpen, defaultvalue: false);
				}

				string mappingPath = "./" + XmlTags.Mapping;
				foreach (XmlNode mappingNode in root.SelectNodes (mappingPath)) {
					var mapping = PlmMapping.LoadFrom (mappingNode);
					if (mapping != null) {
						settings.Mappings.Add (mapping);
					}
				}

				// Passing null selects the first mapping whose ident is also null, otherwise the
				// first mapping overall.
				settings.SetActiveMapping (null);

				return settings;

			} catch (Exception) {
				// Just fall through
			}
			return null;
		}

		public bool Save (string fileName)
		{
			try {
				XmlDocument doc = new XmlDocument ();
				var dec = doc.CreateXmlDeclaration ("1.0", "utf-8", null);
				doc.AppendChild (dec);

				XmlElement root = doc.CreateElement (XmlTags.Root);
				// Mappings go first, then the debug-logfile element, which is written even when it
				// has neither text nor flag.
				foreach (PlmMapping mapping in Mappings) {
					mapping.SaveTo (root);
				}

				XmlElement logfileNode = doc.CreateElement (XmlTags.DebugLogFile);
				if (AutoOpenLogFile) {
					logfileNode.SetAttribute (XmlTags.AutoOpen, "true");
				}
				if (!string.IsNullOrEmpty (LogFile)) {
					logfileNode.InnerText = LogFile;
				}
				root.AppendChild (logfileNode);

				doc.AppendChild (root);

				doc.Save (fileName);
				return true;

			} catch (Exception) {
				// Just fall through
			}
			return false;
		}

		public void SetActiveMapping (string ident)
		{
			try {

				// Example: with idents A and B, SetActiveMapping("b") picks B because the match
				// ignores case, while an unknown ident keeps A. With no mappings the active
				// mapping is cleared.
				if (Mappings != null && Mappings.Count > 0) {
					ActiveMapping = Mappings [0];

					foreach (var m in Mappings) {
						if (string.Equals (m.Ident, ident, StringComparison.OrdinalIgnoreCase)) {
							ActiveMapping = m;
							break;
						}
					}

				} else {
					ActiveMapping = null;
				}
			} catch (Exception) {
			}
		}

		public bool PerformParameterUpdate (IPlmInterface plmInterface, string jobNumber = null)
		{
			return PerformUpdate (plmInterface, updateProject: true, jobNumber: jobNumber);
		}

		public bool PerformPlmUpdate (IPlmInterface plmInterface, string jobNumber = null)
		{
			return PerformUpdate (plmInterface, updateProject: false, jobNumber: jobNumber);
		}

		private bool PerformUpdate (IPlmInterface plmInterface, bool updateProject, string jobNumber)
		{
			LogFileTraceListener listener = null;
			try {
				// The listener is created before the argument checks, and the finally block
				// removes it on every exit, so trace output goes to the log file only during this
				// call.
				listener = LogFileTraceListener.Create (LogFile);

				if (plmInterface == null) {
					return false;
				}
				if (ActiveMapping == null) {
					return false;
				}

				return plmInterface.PerformUpdate (this, updateProject, jobNumber);
			} catch (Exception) {
				// Just fall through
			} finally {
				if (listener != null) {
					listener.Close ();
				}
			}
			return false;
		}

		public override string ToString ()
		{
			return string.Format ("Active mapping: {0}", ActiveMapping);
		}
	}
}
