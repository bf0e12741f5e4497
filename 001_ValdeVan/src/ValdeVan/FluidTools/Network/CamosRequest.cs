using System;
using System.IO;
using System.Text;
using System.Xml;

namespace ValdeVan.FluidTools.Network
{
    /// <summary>
    /// Represents the parameters for the CAMOS gateway request.
    /// </summary>
    public class CamosRequest
    {
        /// <summary>
        /// Fixed caller identifier sent in CALLERID; CallerID exposes it read-only.
        /// </summary>
        private const string CALLER_ID = "FLD";

        // CAMOS gateway
        public string Url { get; set; } = "https://www.configurator.example/cpp/npc-csl/NpcCsl.do";

        // Interface DKI URL Base
        public string InterfaceDkiUrlBase { get; set; } = "/cat/de_de/";

        // Interface language
        public string InterfaceLanguage { get; set; } = "DE";

        // Pricing Country Code
        public string PricingCountry { get; set; } = "DE";

        // Pricing Sales Org
        public string PricingSalesOrg { get; set; } = "";

        // Callerid
        public string CallerID => CALLER_ID;

        // Part number
        public string PartNumber { get; set; }

        // Ident code 1;
        public string IdentCode1 { get; set; }

        // Ident code 2;
        public string IdentCode2 { get; set; }

        // Hook url.
        public string HookUrl => "localhost";

        public string CreateRequestXML()
        {
            try
            {
                using (var stream = new MemoryStream())
                {
                    // UTF8Encoding(false) writes no byte order mark, so the decoded string does
                    // not begin with an invisible U+FEFF before the XML declaration.
                    var settings = new XmlWriterSettings
                    {
                        Encoding = new UTF8Encoding(false),
                        Indent = true
                    };

                    using (var writer = XmlWriter.Create(stream, settings))
                    {
                        // WriteEndDocument later closes the still-open root element, so no
                        // explicit WriteEndElement for it is needed.
                        writer.WriteStartDocument();
                        writer.WriteStartElement("Y25VPC_EXT_CONF_CALL");

                        // SY_INFOS is written before SD_ITEM, and the calls must stay in this
                        // order to keep that element order.
                        this.WriteSyInfos(writer);
                        this.WriteSdItem(writer);

                        writer.WriteEndDocument();
                        // Flushing and closing before ToArray ensures all buffered output has
                        // reached the stream.
                        writer.Flush();
                        writer.Close();
                    }

                    var xmlRequest = Encoding.UTF8.GetString(stream.ToArray());
                    return xmlRequest;
                }
            }
            catch (Exception)
            {
            }

            // Any exception while writing turns into a null result, so callers must check for
            // null.
            return null;
        }

        private void WriteSyInfos(XmlWriter writer)
        {
            writer.WriteStartElement("SY_INFOS");

            WriteElement(writer, "FUNCTION2CALL", "EDIT");
            WriteElement(writer, "CALLERID", this.CallerID);
            WriteElement(writer, "POST_TARGET", "_self");
            WriteElement(writer, "POST_URL", "http://" + this.HookUrl);
            WriteElement(writer, "COUNTRY", this.PricingCountry);
            WriteElement(writer, "LANGUAGE_GUI", this.InterfaceLanguage);

            writer.WriteEndElement();
        }

        private void WriteSdItem(XmlWriter writer)
        {
            writer.WriteStartElement("SD_ITEM");

            WriteElement(writer, "HEADMATNO", this.PartNumber);
            // OID is always sent empty.
            WriteElement(writer, "OID", "");
            WriteElement(writer, "ORDERCODE_01", this.IdentCode1);
            WriteElement(writer, "ORDERCODE_02", this.IdentCode2);

            writer.WriteEndElement();
        }

        private static void WriteElement(XmlWriter writer, string name, string value)
        {
            writer.WriteStartElement(name);
            // A null property becomes an empty element instead of failing; for example, an unset
            // IdentCode2 gives an empty ORDERCODE_02.
            writer.WriteString(value ?? string.Empty);
            writer.WriteFullEndElement(); // To avoid self-closing as the field is required on the gateway side...
        }
    }
}
