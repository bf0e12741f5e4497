using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ValdeVan.FluidTools.Config.Base.IO;
using Microsoft.Win32;

namespace GalriVia.Options
{
    #region FTSettingsReaderWriterFactory

    /// <summary>
    /// Picks the FluidTools reader or writer for XML or registry; the FT types add handling of
    /// DrawingLayersOption and AutoAttribDisplayOption. The options handling of the main program
    /// and of VeldeVio create it as Options.FTSettingsReaderWriterFactory.
    /// </summary>
    public class FTSettingsReaderWriterFactory : SettingsReaderWriterFactory
    {
        public override ISettingsReader ReadFromXmlFile(string fileName)
        {
            return new FTXmlSettingsReader(fileName, null);
        }

        public override ISettingsReader ReadFromXmlStream(Stream stream)
        {
            return new FTXmlSettingsReader(null, stream);
        }

        /// <summary>
        /// The caller's XmlWriterSettings are passed through as given; not compressed.
        /// </summary>
        public override ISettingsWriter WriteToXmlStream(Stream stream, XmlWriterSettings settings)
        {
            return new FTXmlSettingsWriter(null, stream, null, settings, false);
        }

        /// <summary>
        /// Without settings, output is indented; not compressed.
        /// </summary>
        public override ISettingsWriter WriteToXmlStream(Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            return new FTXmlSettingsWriter(null, stream, null, settings, false);
        }

        public override ISettingsWriter WriteToXmlWriter(XmlWriter writer)
        {
            return new FTXmlSettingsWriter(null, null, writer, null, false);
        }

        /// <summary>
        /// Only the file writer takes the flag (the XML writer's save-compressed flag); the stream
        /// and XmlWriter variants pass false.
        /// </summary>
        public override ISettingsWriter WriteToXmlFile(String fileName, bool compressed)
        {
            return new FTXmlSettingsWriter(fileName, null, null, null, compressed);
        }

        /// <summary>
        /// The path is relative to HKEY_CURRENT_USER, so settings are per user.
        /// </summary>
        public override ISettingsReader ReadFromRegistry(String pathWithinHKCU)
        {
            return new FTRegistrySettingsReader(pathWithinHKCU);
        }

        public override ISettingsWriter WriteToRegistry(String registryPathWithinHKCU)
        {
            return new FTRegistrySettingsWriter(registryPathWithinHKCU);
        }

    }
    #endregion
}
