/*
 * Describes a named publishing preset whose settings are an XML fragment. From that fragment it
 * works out whether the output adds an outer margin and how wide the left and right borders are in
 * pixels.
 */
using System;
using System.Xml;
using GalriVia;

namespace GalriVia
{
	public class PublishPreset
	{
		string fileName;
		public string settings;
		public bool isDefault;
		public string file_name { get { return fileName; } set { fileName = value; } }
		/// <summary>
		/// Returns the part before the first '|', or the whole name, null included, when there is
		/// none.
		/// </summary>
		public string BaseFileName { get { try { if (fileName != null && fileName.Contains("|")) return fileName.Split('|')[0]; } catch { } return fileName; } }
		public string Settings { get { return settings; } set { settings = value; } }

		/// <summary>
		/// Matches the attribute text literally, so the same value written with other quoting or
		/// spacing is not recognised.
		/// </summary>
		public bool IsWithoutOuterMargin { get { return Settings != null && !Settings.Contains("add-outer-margin-to-drawingarea=\"true\"") && !Settings.Contains("show-folding-marks=\"true\""); } }

		public (double, double) CalcBorderMargin()
		{
			try
			{
				if (string.IsNullOrEmpty(Settings))
					return (0, 0);
				// The fragment has no single root, so it is wrapped in one before parsing.
				string xml_data = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<fluidtools2>\n" + Settings + "</fluidtools2>";
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml_data);
				XmlNodeList mcs = doc.GetElementsByTagName("outer-margin");
				string mls = mcs[0].Attributes["left"].Value;
				string mrs = mcs[0].Attributes["right"].Value;
				string units = mcs[0].Attributes["unit"].Value;
				XmlNodeList ics = doc.GetElementsByTagName("inner-margin");
				string mlis = ics[0].Attributes["left"].Value;
				string mris = ics[0].Attributes["right"].Value;
				string iunits = ics[0].Attributes["unit"].Value;
				bool showFoldingMarks = FTCircuit.ShowFoldingMarks(doc);
				double mli = FTConvert.Value2PX(double.Parse(mlis, SharedResources._f138_), FTConvert.GetFTUnitLength(iunits));
				double ml;
				// The outer left margin joins the inner one only when folding marks show, while
				// the right side always adds both. For example, inner 5 and outer 10 pixels give
				// 15 on the right but 5 on the left without marks.
				if (showFoldingMarks)
				{
					ml = FTConvert.Value2PX(double.Parse(mls, SharedResources._f138_), FTConvert.GetFTUnitLength(units));
					mli += ml;
				}
				double mri = FTConvert.Value2PX(double.Parse(mris, SharedResources._f138_), FTConvert.GetFTUnitLength(iunits));
				double mr = FTConvert.Value2PX(double.Parse(mrs, SharedResources._f138_), FTConvert.GetFTUnitLength(units));
				double mri_mr = mri + mr;
				return (mli, mri_mr);
			}
			catch { }
			// A missing element or attribute, or a number that fails to parse, ends here with a
			// zero border on both sides.
			return (0, 0);
		}
	}
}
