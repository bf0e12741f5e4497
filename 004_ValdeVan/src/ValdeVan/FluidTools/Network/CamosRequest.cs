/*
 * Holds configurator call settings plus a part number and two ident codes, and serializes them
 * into the XML request that CamosHostDialog posts. CreateRequestXML writes a root element
 * containing a SY_INFOS block of call settings followed by an SD_ITEM block with the part data.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace ValdeVan.FluidTools.Network
{
	public class CamosRequest
	{
		public string Url { get; set; } = "https://www.configurator.example/cpp/npc-csl/NpcCsl.do";
		public string InterfaceDkiUrlBase { get; set; } = "/cat/de_de/";
		public string InterfaceLanguage { get; set; } = "DE";
		public string PricingCountry { get; set; } = "DE";
		public string PricingSalesOrg { get; set; } = "";
		public string CallerID { get; } = "FLD";

		public string PartNumber { get; set; }
		public string IdentCode1 { get; set; }
		public string IdentCode2 { get; set; }

		public string HookUrl
		{
			get
			{
				return "localhost";
			}
		}

		public string CreateRequestXML()
		{
			try
			{
				using (var stream = new MemoryStream())
				{
					// UTF8Encoding without a BOM keeps a byte-order mark out of the returned
					// string.
					var settings = new XmlWriterSettings
					{
						Encoding = new UTF8Encoding(false),
						Indent = true,
					};

					using (var writer = XmlWriter.Create(stream, settings))
					{
						writer.WriteStartDocument();
						writer.WriteStartElement("Y25VPC_EXT_CONF_CALL");

						WriteSyInfos(writer);
						WriteSdItem(writer);

						// WriteEndDocument also closes the root element that is still open.
						writer.WriteEndDocument();
						writer.Flush();
						writer.Close();
					}

					return Encoding.UTF8.GetString(stream.ToArray());
				}
			}
			catch (Exception)
			{
			}

			// Any failure while writing yields null.
			return null;
		}

		private void WriteSyInfos(XmlWriter writer)
		{
			writer.WriteStartElement("SY_INFOS");

			WriteElement(writer, "FUNCTION2CALL", "EDIT");
			WriteElement(writer, "CALLERID", CallerID);
			WriteElement(writer, "POST_TARGET", "_self");
			WriteElement(writer, "POST_URL", "http://" + HookUrl);
			WriteElement(writer, "COUNTRY", PricingCountry);
			WriteElement(writer, "LANGUAGE_GUI", InterfaceLanguage);

			writer.WriteEndElement(); //SY_INFOS
		}

		private void WriteSdItem(XmlWriter writer)
		{
			writer.WriteStartElement("SD_ITEM");

			WriteElement(writer, "HEADMATNO", PartNumber);
			WriteElement(writer, "OID", "");
			WriteElement(writer, "ORDERCODE_01", IdentCode1);
			WriteElement(writer, "ORDERCODE_02", IdentCode2);

			writer.WriteEndElement(); //SD_ITEM
		}

		/// <summary>
		/// Null values become empty text. WriteFullEndElement writes &lt;NAME&gt;&lt;/NAME&gt;
		/// rather than a self-closing tag, so every field has an explicit end tag.
		/// </summary>
		private static void WriteElement(XmlWriter writer, string name, string value)
		{
			writer.WriteStartElement(name);
			writer.WriteString(value ?? string.Empty);
			writer.WriteFullEndElement();
		}
	}
}
