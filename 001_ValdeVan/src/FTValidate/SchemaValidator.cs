/*
 * Checks an XML document held in memory against an XSD schema and returns every validation message
 * as a string. Validate loads the schema through OpenResource, taken either from a file under the
 * resource path or from a gzip-compressed resource in the assembly. It then reads the document to
 * its end so that OnValidationError gathers messages into the list Validate resets on each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;

namespace FTValidate
{
	public class SchemaValidator
	{
		private string m_resourcePath;
		private List<string> m_errors;

		// Constructor

		public SchemaValidator(string resourcePath)
		{
			m_resourcePath = resourcePath;
			m_errors = null;
		}

		// Method that performs the validation

		public string[] Validate(System.IO.MemoryStream ms)
		{
			// Any exception, including a schema that cannot be found, ends validation silently and
			// returns the messages gathered so far.
			m_errors = new List<string>();

			try
			{
				if (ms == null)
					return m_errors.ToArray();

				// Rewinds so a stream that was just written is read from its start.
				ms.Seek(0, SeekOrigin.Begin);
				string schemaPath = Path.Combine(Path.Combine(m_resourcePath, "kb"), "circ_files.xsd");

				using(Stream schemaStream = OpenResource(schemaPath))
				{
				using(XmlReader schemaReader = XmlReader.Create(schemaStream))
				{
					// now validate the file

					XmlReaderSettings settings = new XmlReaderSettings();

					settings.IgnoreComments = true;
					settings.IgnoreProcessingInstructions = true;
					settings.IgnoreWhitespace = true;
					// With CloseInput set, disposing the reader closes the caller's MemoryStream
					// too.
					settings.CloseInput = true;
					settings.ValidationType = ValidationType.Schema;
					settings.ValidationEventHandler += new ValidationEventHandler(OnValidationError);

					settings.Schemas.Add(null, schemaReader);
					settings.Schemas.Compile();

					using(XmlReader xrdr = XmlReader.Create(ms, settings))
					{
						xrdr.MoveToContent();
						// The empty loop only consumes nodes; validation errors are raised as each
						// node is read.
						do
						{
						} while (xrdr.Read());

					}
				}
				}
			}
			catch
			{
			}

			return m_errors.ToArray();
		}

		// attached to the ValidationEventHandler event.
		// This subroutine gets called once for every error
		// in the xml that the XSD defines

		private void OnValidationError(object sender, System.Xml.Schema.ValidationEventArgs args)
		{
			if (m_errors == null)
				m_errors = new List<string>();

			string message = args.Message;
			message += string.Format(" Line: {0} Position: {1}", args.Exception.LineNumber, args.Exception.LinePosition);

			m_errors.Add(message);
		}

		// private methods

		private Stream OpenResource(string path)
		{
			if (System.IO.File.Exists(path))
			{
				return new FileStream(path, FileMode.Open, FileAccess.Read);
			}
			try
			{
				// For a path ending in circ_files.xsd the resource name becomes
				// FTValidate.kb.circ_files.db; if that resource is absent, the GZipStream
				// constructor throws and null is returned.
				string name = System.IO.Path.GetFileNameWithoutExtension(path);

				name += ".db";
				Assembly assembly;
				assembly = Assembly.GetExecutingAssembly();

				return new GZipStream(assembly.GetManifestResourceStream("FTValidate.kb." + name), CompressionMode.Decompress);
			}
			catch { }

			return null;
		}
	}
}
