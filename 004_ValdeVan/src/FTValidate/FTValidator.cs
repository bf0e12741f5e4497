/*
 * Checks an XML document held in a memory stream against an XML schema and returns every problem
 * found as text. Validate builds a schema-validating reader and reads the whole stream to the end.
 * Settings_ValidationEventHandler appends each schema violation, with its line and position, to
 * errorMessages. Any exception, including a schema that cannot be loaded, becomes one more
 * message. The schema comes from _GetResourceStreamEmbeded, which prefers a file on disk and
 * otherwise decompresses an embedded resource; an empty result array means the document passed.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.IO;
namespace FTValidate
{
    public class FTValidator
    {
        #region Attribute
        private string _resPath;
        private List<string> errorMessages;
        #endregion
        #region Konstruktoren
        public FTValidator(string resourcePath)
        {
            _resPath = resourcePath;
            errorMessages = null;
        }
        #endregion

        #region public methods

        public string[] Validate(MemoryStream ms)
        {
            // A fresh list for every call, so messages from an earlier validation never leak into
            // this result; a null stream therefore yields an empty array.
            errorMessages = new List<string>();

            try
            {
                if (ms==null)
                {
                    return errorMessages.ToArray();
                }
                // Rewinds because the caller may hand over a stream still positioned at its end
                // after writing it.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                // The schema is looked for as resourcePath\kb\ plus the schema file name; only its
                // base name is reused for the embedded fallback.
                string _xsdFile = Path.Combine(Path.Combine(_resPath,"kb"), "circ_files.xsd");

                using (Stream xsdFile = _GetResourceStreamEmbeded(_xsdFile))
                {


                    using (XmlReader xsdReader = XmlReader.Create(xsdFile))
                    {
                        // Create validation settings
                        var settings = new XmlReaderSettings();
                        settings.IgnoreComments = true;
                        settings.IgnoreProcessingInstructions = true;
                        settings.IgnoreWhitespace = true;
                        settings.CloseInput = true; // if this is not done, the memeory stream will not be set to null (GC)
                        settings.ValidationType = ValidationType.Schema;
                        settings.ValidationEventHandler += Settings_ValidationEventHandler;
                        settings.Schemas.Add(null, xsdReader);
                        settings.Schemas.Compile();

                        // Load XML file

                        using (XmlReader reader = XmlReader.Create(ms, settings))
                        {
                            // Reading every node is what drives validation; violations go to the
                            // handler instead of throwing, so reading continues to the end and all
                            // of them are collected.
                            reader.MoveToContent();

                            // Parse the file
                            while (reader.Read()) ;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                errorMessages.Add(ex.Message);
            }

            return errorMessages.ToArray();
        }

        #endregion

        #region sub methods
        private void Settings_ValidationEventHandler(object sender, ValidationEventArgs args)
        {
            if (errorMessages == null)
            {
                errorMessages = new List<string>();
            }
            string ergeb = args.Message + string.Format(" Line: {0} Position: {1}", args.Exception.LineNumber, args.Exception.LinePosition);
            errorMessages.Add(ergeb);
        }

        private System.IO.Stream _GetResourceStreamEmbeded(string file_id)
        {
            if (System.IO.File.Exists(file_id))
            {
                return new FileStream(file_id, FileMode.Open, FileAccess.Read);
            }
            else
            {
                try
                {
                    string _f = Path.GetFileNameWithoutExtension(file_id);
                    _f += ".db";
                    // The fallback treats the embedded resource FTValidate.kb.<base name>.db as
                    // GZip data. If that resource is absent the constructor throws, the catch
                    // swallows it and null is returned, which makes XmlReader.Create fail in
                    // Validate and shows up there as a message.
                    return new System.IO.Compression.GZipStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream($"FTValidate.kb.{_f}"), System.IO.Compression.CompressionMode.Decompress);

                }
                catch
                {

                }
            }
            return null;
        }
        #endregion
    }
}
