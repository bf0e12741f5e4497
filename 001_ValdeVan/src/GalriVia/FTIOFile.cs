/*
 * Maps file-name extensions to tilde text keys and back, and provides two file helpers: one copies
 * a file to a hidden backup beside it, the other splits a "path|entry" reference. Each extension
 * exists in four forms (lowercase, uppercase, and both with a leading period), all computed once
 * from the lowercase field at type initialization. GetTildeText and GetExtensions both read the
 * private ExtTildeText table, which is keyed by the lowercase forms without a period. CreateBackup
 * names its copy with the bak extension from the same class.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

namespace GalriVia
{
	public static class FileExtensions
	{
		/// <summary>
		/// Strips every leading period and lowercases the input before the lookup. For example,
		/// "..CIRC" becomes "circ" and yields "~FileTypeCircuitFiles". Null input or an unknown
		/// extension yields an empty string.
		/// </summary>
		public static string GetTildeText(string ext)
		{
			try
			{
				if (ext != null && ExtTildeText.TryGetValue(ext.TrimStart('.').ToLower(), out string rez))
				{
					return rez;
				}
			}
			catch { }

			return string.Empty;
		}
		/// <summary>
		/// A reverse lookup that compares values exactly and case-sensitively, returning extensions
		/// without a period. Several extensions can share one text: "~FileTypeProjectFiles" returns
		/// both prj and fdprj. Null, empty or unmatched text gives an empty array.
		/// </summary>
		public static string[] GetExtensions(string text)
		{
			try
			{
				if (string.IsNullOrEmpty(text) == false)
				{
					List<string> ll = new List<string>();
					foreach (string s in ExtTildeText.Keys)
					{
						if (ExtTildeText[s] == text)
							ll.Add(s);
					}
					return ll.ToArray();
				}
			}
			catch { }
			return new string[0];
		}
		public static string circ = "circ";
        /// <summary>
        /// Computed from circ at type initialization, so reassigning circ later leaves the
        /// upper-case and dotted forms unchanged. The same holds for every group below.
        /// </summary>
        public static string CIRC = circ.ToUpper();
        public static string DotCirc = "." + circ;
        public static string DotCIRC = "." + CIRC;

        public static string fdprj = "fdprj";
        public static string FDPRJ = fdprj.ToUpper();
        public static string DotFdprj = "." + fdprj;
        public static string DotFDPRJ = "." + FDPRJ;
		public static string prj = "prj";
        public static string PRJ = prj.ToUpper();
        public static string DotPrj = "." + prj;
        public static string DotPRJ = "." + PRJ;

        public static string frm = "frm";
        public static string FRM = frm.ToUpper();
        public static string DotFrm = "." + frm;
        public static string DotFRM = "." + FRM;

        public static string lib = "lib";
        public static string LIB = lib.ToUpper();
        public static string DotLib = "." + lib;
        public static string DotLIB = "." + LIB;

        public static string xmldb = "xmldb";
        public static string XMLDB = xmldb.ToUpper();
        public static string DotXmldb = "." + xmldb;
        public static string DotXMLDB = "." + XMLDB;

        public static string xmltt = "xmltt";
        public static string XMLTT = xmltt.ToUpper();
        public static string DotXmltt = "." + xmltt;
        public static string DotXMLTT = "." + XMLTT;

        public static string rpt = "fdrpt";     // report template
        public static string RPT = rpt.ToUpper();
        public static string DotRpt = "." + rpt;
        public static string DotRPT = "." + RPT;

        public static string cfg = "fdcfg";
        public static string CFG = cfg.ToUpper();
        public static string DotCfg = "." + cfg;
        public static string DotCFG = "." + CFG;

        public static string tpl = "fdtpl";
        public static string TPL = tpl.ToUpper();
        public static string DotTpl = "." + tpl;
        public static string DotTPL = "." + TPL;

        public static string pjt = "fdpjt";		// project template
        public static string PJT = pjt.ToUpper();
        public static string DotPjt = "." + pjt;
        public static string DotPJT = "." + PJT;

        public static string ric = "fdric";		// Ribbon Items Configuration
        public static string RIC = ric.ToUpper();
        public static string DotRic = "." + ric;
        public static string DotRIC = "." + RIC;

        public static string cpf = "fdcpf";			// custom components
        public static string CPF = cpf.ToUpper();
        public static string DotCpf = "." + cpf;
        public static string DotCPF = "." + CPF;

        public static string bak = "bak";
        public static string BAK = bak.ToUpper();
        public static string DotBak = "." + bak;
        public static string DotBAK = "." + BAK;

        /// <summary>
        /// Keys must stay lowercase and without a period, because GetTildeText lowercases and
        /// strips its input before the lookup. The table captures the extension fields' values at
        /// type initialization, and a duplicate key would throw at that point.
        /// </summary>
        private static Dictionary<string, string> ExtTildeText = new Dictionary<string, string>()
		{
			{ circ, "~FileTypeCircuitFiles" },
			{ prj, "~FileTypeProjectFiles" },
			{ fdprj, "~FileTypeProjectFiles" },
			{ frm, "~FileTypeDrawingFrames" },
			{ lib, "~FileTypeLibraryFiles" },
			{ xmldb, "~FileTypeDataBaseFiles" },
			{ xmltt, "~FileTypeDataTranslationTables" },
			{ rpt, "~FileTypeReports" },
			{ cfg, "~FileTypeConfigurationFile" },
			{ tpl, "~FileTypeConfigurationFile" },
			{ ric, "~FileTypeRibbonMenuConfigurationFiles" },
			{ cpf, "~FileTypeCustomProfiles" },
			{ pjt, "~FileTypeProjectTemplates" },
		};
	}

	public static class FileHelper
	{
		/// <summary>
		/// Returns true when there is nothing to back up (a null or missing file) and for an empty
		/// file, where no copy is made. It returns false only when reading the file info or the
		/// copy fails. The backup replaces the extension, so "a.circ" and "a.prj" in one folder
		/// share "a.bak", and each call overwrites that file.
		/// </summary>
		public static bool CreateBackup(string file_name)
		{
			if (file_name != null && File.Exists(file_name))
			{
				try
				{
					System.IO.FileInfo fi = new FileInfo(file_name);
					if (fi != null && fi.Length > 0)
					{
						string ff = Path.ChangeExtension(file_name, FileExtensions.bak);
						try
						{
							if (File.Exists(ff))
							{
								// A backup made earlier by this method is left hidden, so its
								// attributes are reset before the overwrite. A failure here is
								// ignored and left for File.Copy to report.
								File.SetAttributes(ff, FileAttributes.Normal);
							}
						}
						catch { }
						File.Copy(file_name, ff, true);
						try
						{
							// Hiding the copy is best-effort, and a failure does not change the
							// true result.
							File.SetAttributes(ff, FileAttributes.Hidden);
						}
						catch { }
					}
					return true;
				}
				catch { }
				return false;
			}
			else
				return true;
		}
		/// <summary>
		/// Example: "C:\d\x.lib|item" with an existing C:\d\x.lib gives filePath "C:\d\x.lib" and
		/// entryName "item". If the input has no '|' or more than one, or the part before '|' is
		/// not an existing file, the method returns false with filePath as the whole input and
		/// entryName null. For "C:\d\x.lib|", however, the outputs are already set to the path and
		/// an empty entry when false is returned.
		/// </summary>
		public static bool SplitFileReference(string file_name, out string filePath, out string entryName)
		{
			filePath = file_name;
			entryName = null;
			try
			{
				if (file_name != null && file_name.Contains("|"))
				{
					string[] vv = file_name.Split('|');
					if (vv.Length == 2 && File.Exists(vv[0]))
					{
						filePath = vv[0];
						entryName = vv[1];
						return string.IsNullOrEmpty(filePath) == false && string.IsNullOrEmpty(entryName) == false;
					}
				}
			}
			catch { }
			return false;
		}
	}
}
