using System.IO;
using System.Xml;

namespace ValdeVan.FluidTools.Config.Base.IO
{
    /// <summary>
    /// Represents a settings container.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Creates an XML reader that reads a settings tree from a file (using the defaults).
        /// </summary>
        /// <param name="fileName">The file to read the settings from.</param>
        /// <returns>If <c>fileName</c> is not <c>Null</c> a reader that can read from an xml file.</returns>
        public virtual ISettingsReader ReadFromXmlFile(string fileName)
        {
            // Passes only a file name, with the stream argument null. The reader is created even
            // if the name is null.
            return new XmlSettingsReader(fileName, null);
        }

        /// <summary>
        /// Creates an XML reader that reads a settings tree from a stream (using the defaults).
        /// </summary>
        /// <param name="stream">The stream where the settings are stored in.</param>
        /// <returns>An object that can read from an xml stream.</returns>
        public virtual ISettingsReader ReadFromXmlStream(Stream stream)
        {
            // Passes only a stream, with the file name argument null.
            return new XmlSettingsReader(null, stream);
        }

        /// <summary>
        /// Creates an XML writer that writes a settings tree to a stream.
        /// </summary>
        /// <param name="stream">The stream to write the settings to.</param>
        /// <param name="settings">The xml writer settings.</param>
        /// <returns>An object that can write to an xml stream.</returns>
        public virtual ISettingsWriter WriteToXmlStream(Stream stream, XmlWriterSettings settings)
        {
            // The caller's writer settings are passed through unchanged, which may be null.
            return new XmlSettingsWriter(null, stream, null, settings, false);
        }

        /// <summary>
        /// Creates an XML writer that writes a settings tree to a stream.
        /// </summary>
        /// <param name="stream">The stream to write the settings to.</param>
        /// <returns>An object that can write to an xml stream.</returns>
        public virtual ISettingsWriter WriteToXmlStream(Stream stream)
        {
            // The overload without settings writes indented XML.
            XmlWriterSettings settings = new XmlWriterSettings {Indent = true};
            return new XmlSettingsWriter(null, stream, null, settings, false);
        }

        /// <summary>
        /// Creates an XML writer that writes a settings tree to a stream.
        /// </summary>
        /// <param name="writer">The xml writer to write to.</param>
        /// <returns>An object that can write to an xml stream.</returns>
        public virtual ISettingsWriter WriteToXmlWriter(XmlWriter writer)
        {
            // Only an existing XmlWriter is passed. File, stream and settings are all null.
            return new XmlSettingsWriter(null, null, writer, null, false);
        }

        /// <summary>
        /// Creates an XML writer that writes a settings tree to a file.
        /// </summary>
        /// <param name="fileName">The file to write the settings to.</param>
        /// <param name="validatingReaderCompatibleFlag">Indicates whether the output should be compatible with a XmlValidatingReader.</param>
        /// <returns>An object that can write to an xml stream.</returns>
        /// <seealso cref="XmlValidatingReader"/>
        public virtual ISettingsWriter WriteToXmlFile(string fileName, bool validatingReaderCompatibleFlag)
        {
            // No writer settings are passed for file output. The flag is forwarded unchanged.
            return new XmlSettingsWriter(fileName, null, null, null, validatingReaderCompatibleFlag);
        }

        /// <summary>
        /// Creates an registry reader that reads a settings tree from the windows registry.
        /// </summary>
        /// <param name="rootPath">The root path for the settings we want to read.</param>
        /// <returns>An object that can read from the registry.</returns>
        public virtual ISettingsReader ReadFromRegistry(string rootPath)
        {
            return new RegistrySettingsReader(rootPath);
        }

        /// <summary>
        /// Creates an legacy registry reader that reads a settings tree from the windows registry.
        /// </summary>
        /// <param name="rootPath">The root path for the settings we want to read.</param>
        /// <returns>An object that can read from the registry.</returns>
        public virtual ISettingsReader ReadLegacySettingsFromRegistry(string rootPath)
        {
            return new LegacyRegistrySettingsReader(rootPath);
        }

        /// <summary>
        /// Creates an registry writer that writes a settings tree to the windows registry.
        /// </summary>
        /// <param name="registryPathWithinHKCU">The root path for the settings we want to write.</param>
        /// <returns>An object that can write to the registry.</returns>
        public virtual ISettingsWriter WriteToRegistry(string registryPathWithinHKCU)
        {
            // The path parameter is named as a path within HKCU.
            return new RegistrySettingsWriter(registryPathWithinHKCU);
        }
    }
}
