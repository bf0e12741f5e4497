/*
 * Maps each settings source (XML file, XML stream, XmlWriter, registry path) to a matching FT
 * reader or writer. Each override builds one new reader or writer per call and passes null for the
 * source arguments it does not use.
 */
using System.IO;
using System.Xml;
using Microsoft.Win32;
using ValdeVan.FluidTools.Config.Base.IO;

namespace GalriVia.Options
{
	public class FTSettingsIOFactory : ValdeVan.FluidTools.Config.Base.IO.Settings
	{
		public override ISettingsReader ReadFromXmlFile( string fileName )
		{
			return new FTXmlSettingsReader( fileName, null );
		}
		public override ISettingsReader ReadFromXmlStream( Stream stream )
		{
			return new FTXmlSettingsReader( null, stream );
		}

		public override ISettingsWriter WriteToXmlStream( Stream stream, System.Xml.XmlWriterSettings settings )
		{
			return new FTXmlSettingsWriter( null, stream, null, settings, false );
		}
		public override ISettingsWriter WriteToXmlStream( Stream stream )
		{
			// Callers who give no writer settings get indented output. The other stream overload
			// passes the caller's settings unchanged.
			var settings = new System.Xml.XmlWriterSettings { Indent = true };
			return new FTXmlSettingsWriter( null, stream, null, settings, false );
		}
		public override ISettingsWriter WriteToXmlWriter( XmlWriter writer )
		{
			return new FTXmlSettingsWriter( null, null, writer, null, false );
		}
		public override ISettingsWriter WriteToXmlFile( string fileName, bool fullName )
		{
			// This is the only writer override that passes fullName through; every other one
			// passes false.
			return new FTXmlSettingsWriter( fileName, null, null, null, fullName );
		}
		public override ISettingsReader ReadFromRegistry( string registryPath )
		{
			return new FTRegistrySettingsReader( registryPath );
		}
		public override ISettingsWriter WriteToRegistry( string registryPathWithinHKCU )
		{
			return new FTRegistrySettingsWriter( registryPathWithinHKCU );
		}
	}
}
