using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Runtime;
using System.Text.RegularExpressions;
using System.Xml;

namespace GalriVia
{
    public partial class XMLInOut
    {
        /// <summary>
        /// A null filename means no file is created here: no root element is opened or closed, no
        /// stream is closed and circuit.file_name is kept, so only the sections are written into
        /// the existing output. check_if_file_exists gates three things at once: the read-only
        /// test, the preview image and the timestamp and read-back steps after closing. worker is
        /// polled for cancellation only twice, before any output is produced.
        /// </summary>
        public bool WriteCircuitFile(string filename, FTCircuit circuit, string reference_directory, bool only_symbol_graphics, bool compress_file, bool save_selection_flag, BackgroundWorker worker, bool check_if_file_exists = true)
        {
            // The preview image starts from SharedResources._f33e7_, and the checks below can only
            // turn it off, never on; for example a save that passes a BackgroundWorker never
            // embeds a preview even when the shared flag is set.
            bool embed_thumbnail = SharedResources._f33e7_;
            if (filename == null || save_selection_flag || worker != null || only_symbol_graphics || circuit._f2daf_ || !check_if_file_exists)
            {
                embed_thumbnail = false;
            }
            // In this mode the written name and version are replaced, the thumbnail is dropped and
            // only symbol graphics are written. Later sections test drawing_frame_only again and leave out
            // the page, table and placement data.
            if (drawing_frame_only)
            {
                // creator_app and creator_version are fields, so the values assigned here remain
                // on this instance for later calls as well.
                creator_app = "FluidTools Drawing Frame Editor";
                creator_version = "1.3";
                embed_thumbnail = false;
                only_symbol_graphics = true;
            }
            // Both calls below act on circuit.Components before anything is written, and each is
            // followed by a cancellation check, so a cancel at this point returns false before any
            // file is opened or truncated. Only FTCircuit._f32c3_ receives the worker.
            FTCircuit._f32c3_(circuit.Components, worker);
            if (worker != null && worker.CancellationPending)
            {
                return false;
            }
            FTCircuit.RepairGroupLinks(circuit.Components);
            if (worker != null && worker.CancellationPending)
            {
                return false;
            }
            if (embed_thumbnail)
            {
                // CompactOnce makes the next blocking full collection compact the large object
                // heap, and GC.Collect starts that collection at once. The mode resets on its own
                // after that collection. This runs only when a preview bitmap will be rendered.
                GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
                GC.Collect();
            }
            // With both SharedResources._f2da9_ and _f2daa_ set, the second assignment wins and
            // the password becomes _f33c1_. Neither assignment happens for selection saves or for
            // writes into an existing writer, so those keep circuit.password as it was.
            if (SharedResources._f2da9_ && filename != null && !save_selection_flag)
            {
                circuit.password = SharedResources._f33c0_;
            }
            if (SharedResources._f2daa_ && filename != null && !save_selection_flag)
            {
                circuit.password = SharedResources._f33c1_;
            }
            bool using_encryption = false;
            // A non-empty password turns compression on as well, because the encrypting stream is
            // always wrapped by a GZip stream. With filename null no encryption is set up even if
            // a password exists, but compress_file still sets compress_output, so binary data
            // written into an existing writer can use BinHex although no GZip stream is created
            // here.
            if (filename != null && circuit.password != null && circuit.password.Length > 0)
            {
                using_encryption = compress_file = true;
            }
            // compress_output stays set after this call ends, and the image, symbol and module writers
            // below read it to pick an encoding.
            compress_output = compress_file;
            // Indent makes the writer add line breaks and indentation. These settings apply only
            // to a writer this method creates.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            FileStream fs = null;
            AesCryptoStream cse = null;
            GZipStream gs = null;
            // fs, cse and gs stay null unless a compressed file is opened. writer_opened becomes
            // true only after output was created here, so the outer handler closes only a writer
            // that belongs to this call.
            bool writer_opened = false;
            try
            {
                if (filename != null)
                {
                    // The read-only test and the attribute reset run only with
                    // check_if_file_exists. A read-only file stops the save with false before
                    // anything is opened. A failure while resetting the attributes is ignored; a
                    // file that still cannot be written then fails at FileMode.Create below and
                    // also returns false.
                    if (check_if_file_exists && File.Exists(filename))
                    {
                        var attrs = File.GetAttributes(filename);
                        if ((attrs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            return false;
                        }
                        try
                        {
                            File.SetAttributes(filename, FileAttributes.Normal);
                        }
                        catch { }
                    }
                    try
                    {
                        // Stream order for a compressed file: XmlWriter writes into the
                        // GZipStream, which writes either straight to the FileStream or into
                        // cse.cs, the inner stream of the object returned by CreateEncryptStream.
                        // leaveOpen is true, so closing the GZipStream does not close what it
                        // wraps. Each layer is therefore closed explicitly at the end, outermost
                        // first.
                        if (compress_output)
                        {
                            fs = new FileStream(filename, FileMode.Create);
                            if (using_encryption)
                            {
                                // The bytes of SharedResources._f33a4_ go to the file before the
                                // encrypting stream is created, so they are neither compressed nor
                                // encrypted and form the same prefix for every encrypted file.
                                fs.Write(SharedResources._f33a4_, 0/*index*/, SharedResources._f33a4_.Length/*count*/);
                                cse = CreateEncryptStream(fs, circuit.password);
                                gs = new GZipStream(cse.cs, CompressionMode.Compress, true/*leave open*/);
                            }
                            else
                            {
                                gs = new GZipStream(fs, CompressionMode.Compress, true/*leave open*/);
                            }
                            output = XmlWriter.Create(gs, settings);
                        }
                        else
                        {
                            // An uncompressed file is opened by XmlWriter itself. fs stays null
                            // here, and closing output also closes the file.
                            output = XmlWriter.Create(filename, settings);
                        }
                    }
                    catch
                    {
                        // Any failure while creating the file, the stream chain or the writer ends
                        // the call with false. writer_opened is still false at this point.
                        return false;
                    }
                    writer_opened = true;
                    output.WriteStartDocument();
                    // The value 2 is kept when no flag below applies, and always in
                    // drawing_frame_only mode. The chain tests flags from the highest number down,
                    // and the first true flag decides. For example, with _f2f39_ and _f2f29_ both
                    // true the number is 11, not 4. The values 7 and 12 never come from the flags,
                    // only from GetRequiredKBVersion.
                    int xmlns = 2;
                    if (!drawing_frame_only)
                    {
                        if (circuit._f330a_)
                        {
                            xmlns = 15;
                        }
                        else if (circuit._f2f3b_)
                        {
                            xmlns = 14;
                        }
                        else if (circuit._f2f3a_)
                        {
                            xmlns = 13;
                        }
                        else if (circuit._f2f39_)
                        {
                            xmlns = 11;
                        }
                        else if (circuit._f2f37_ || circuit._f2f38_)
                        {
                            xmlns = 10;
                        }
                        else if (circuit._f2f3d_ || circuit._f2f3e_)
                        {
                            xmlns = 9;
                        }
                        else if (circuit._f2f35_ || circuit._f2f34_ || circuit._f2f33_)
                        {
                            xmlns = 8;
                        }
                        else if (circuit._f2f32_)
                        {
                            xmlns = 6;
                        }
                        else if (circuit._f2f2e_)
                        {
                            xmlns = 5;
                        }
                        else if (circuit._f2f29_)
                        {
                            xmlns = 4;
                        }
                        else if (circuit._f2f28_)
                        {
                            xmlns = 3;
                        }
                        // The value from GetRequiredKBVersion can only raise the number. It never lowers the
                        // one chosen by the flags.
                        int pfvs_version = circuit.GetRequiredKBVersion(_f132f_);
                        if (pfvs_version > xmlns)
                        {
                            xmlns = pfvs_version;
                        }
                    }
                    // The root element is the TagFluidtools prefix followed by the number, for example
                    // prefix plus "13". It is closed by the WriteEndElement just before
                    // WriteEndDocument.
                    OpenElement(TagFluidtools + xmlns.ToString());
                    // Each header attribute is skipped when its value is empty. The creation date
                    // is added only under SharedResources._f2daa_, the same flag that selects the
                    // password _f33c1_ above.
                    if (!string.IsNullOrEmpty(creator_app))
                    {
                        WriteStringAttribute(TagCreator, creator_app);
                    }
                    if (!string.IsNullOrEmpty(creator_version))
                    {
                        WriteStringAttribute(TagVersion, creator_version);
                    }
                    if (!string.IsNullOrEmpty(SharedResources._f3351_))
                    {
                        WriteStringAttribute(TagDbVersion, SharedResources._f3351_);
                    }
                    if (SharedResources._f2daa_)
                    {
                        WriteDateTimeAttribute(TagCreationDate, circuit._f2ed6_);
                    }
                    // WriteFileStamp receives the target path and runs last in the header, after
                    // the root element's other attributes.
                    WriteFileStamp(filename);
                }
                try
                {
                    // The preview section stores the rendered bitmap once as the bytes from
                    // ImageUtils._f3c85_ and, when _f4880_ is set, a second time as PNG. An
                    // exception while rendering or writing is swallowed by the inner handler and
                    // the section element is still closed. The outer handler keeps any remaining
                    // failure here from stopping the save.
                    if (embed_thumbnail)
                    {
                        OpenElement(TagSection);
                        WriteStringAttribute(TagType, TagPreviewImages);
                        try
                        {
                            // GetBitmap receives 160, 160 and 16. The width and height attributes
                            // below are read back from the returned bitmap, not taken from these
                            // arguments.
                            Bitmap thumbnail_image = circuit.GetBitmap(160, 160, 16);
                            // A null or zero-sized bitmap leaves the preview section empty. When
                            // _f3c85_ returns no bytes, only the first element is skipped, and the
                            // PNG copy can still be written.
                            if (thumbnail_image != null && thumbnail_image.Width > 0 && thumbnail_image.Height > 0)
                            {
                                byte[] bin = ImageUtils._f3c85_(thumbnail_image);
                                if (bin != null && bin.Length > 0)
                                {
                                    OpenElement(TagBinary);
                                    WriteIntAttribute(TagWidth, thumbnail_image.Width);
                                    WriteIntAttribute(TagHeight, thumbnail_image.Height);
                                    // TagColorDepth is written only when the bitmap's bits per
                                    // pixel differ from 16, the same value passed to GetBitmap, so
                                    // a preview with 16 bits per pixel carries no depth attribute.
                                    if (SharedResources.PixelFormatToBits(thumbnail_image.PixelFormat) != 16)
                                    {
                                        WriteIntAttribute(TagColorDepth, SharedResources.PixelFormatToBits(thumbnail_image.PixelFormat));
                                    }
                                    // TagSize holds the raw byte count before encoding. For
                                    // example, 3000 bytes are recorded as 3000 even though their
                                    // Base64 text is 4000 characters long.
                                    WriteIntAttribute(TagSize, bin.Length);
                                    // Binary data is Base64 unless compression and use_binhex are
                                    // both on. In that case it is BinHex, and an encoding
                                    // attribute records the choice. The embedded images and
                                    // modules below follow the same rule.
                                    if (!compress_output || !use_binhex)
                                    {
                                        output.WriteBase64(bin, 0/*index - offset within buffer*/, bin.Length/*count - max bytes to write*/);
                                    }
                                    else
                                    {
                                        WriteStringAttribute(TagType, TagBinhex);
                                        output.WriteBinHex(bin, 0/*index - offset within buffer*/, bin.Length/*count - max bytes to write*/);
                                    }
                                    output.WriteEndElement();
                                }
                                if (_f4880_)
                                {
                                    // The PNG copy always uses Base64, whatever use_binhex says,
                                    // and it carries no color-depth attribute.
                                    using (MemoryStream ms = new MemoryStream())
                                    {
                                        thumbnail_image.Save(ms, ImageFormat.Png);
                                        byte[] png_bin = ms.ToArray();
                                        OpenElement(TagBinaryPng);
                                        WriteIntAttribute(TagWidth, thumbnail_image.Width);
                                        WriteIntAttribute(TagHeight, thumbnail_image.Height);
                                        WriteIntAttribute(TagSize, png_bin.Length);
                                        output.WriteBase64(png_bin, 0/*index - offset within buffer*/, png_bin.Length/*count - max bytes to write*/);
                                        output.WriteEndElement();
                                    }
                                }
                                thumbnail_image.Dispose();
                            }
                        }
                        catch
                        {
                        }
                        output.WriteEndElement();
                    }
                }
                catch
                {
                }
                // Each image file used by text items gets a 1-based number. A path that
                // FTCompare.FileArrayEqual matches with a path already listed reuses that path's number,
                // so one file is written only once. Files that do not exist at save time get no
                // number and are never embedded.
                Dictionary<string, int> bin_ref = new Dictionary<string, int>();
                int bins_count = 0;
                // Only components without a text box are scanned, and within them only primitives
                // of type _e19d_ whose is_linked is false. A null image_link is skipped. Example:
                // two existing files p and q, plus a third path r that FileArrayEqual matches with
                // p, receive the numbers 1, 2 and 1, which leaves bins_count at 2.
                foreach (FTComponent cmp in circuit.Components)
                {
                    if (cmp.GraphProps.text_box == null)
                    {
                        foreach (FTComponent.ComponentGraphics.LayerInfo lyr in cmp.GraphProps.Layers)
                        {
                            if (lyr._f37e1_ != null && lyr._f37e1_.Length > 0)
                            {
                                foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive txt in lyr._f37e1_)
                                {
                                    if (txt._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19d_ && !txt.is_linked)
                                    {
                                        string link = txt.image_link;
                                        // ContainsKey uses exact string comparison. A spelling
                                        // that is already a key is skipped at once, and only a new
                                        // spelling goes through the FileArrayEqual scan.
                                        if (link != null && !bin_ref.ContainsKey(link))
                                        {
                                            // The scan walks the keys one by one and stops at the
                                            // first match, so when several keys match, the first
                                            // one enumerated supplies the number.
                                            foreach (string key in bin_ref.Keys)
                                            {
                                                if (FTCompare.FileArrayEqual(key, link))
                                                {
                                                    bin_ref.Add(link, bin_ref[key]);
                                                    break;
                                                }
                                            }
                                            // A path with no match and no file on disk stays out
                                            // of bin_ref, so the frame markup below keeps the
                                            // plain path for it.
                                            if (!bin_ref.ContainsKey(link) && link != null && File.Exists(link))
                                            {
                                                bins_count++;
                                                bin_ref.Add(link, bins_count);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The frame markup is copied into the document ahead of the properties section, at
                // the current element level. It is written in drawing_frame_only mode too.
                if (circuit.drawing_frame != null && !string.IsNullOrEmpty(circuit.drawing_frame.frame_data))
                {
                    try
                    {
                        string comment = circuit.drawing_frame.frame_data;
                        // The pattern's dots do not match a newline, so a text tag's opening and
                        // its background-image attribute must sit on one line to be rewritten.
                        // Both quantifiers are lazy, so each match ends at the first quote after
                        // the attribute's opening quote.
                        if (!string.IsNullOrEmpty(comment))
                        {
                            // Inside the stored comment markup, each background-image path on a
                            // text tag that has a number is swapped for the TagBin prefix plus
                            // that number, for example prefix plus "2". Paths without a number are
                            // left as they are.
                            comment = Regex.Replace(comment, @"(?<pre>\<text.*?background-image="")(?<bin>.*?)""", m =>
                            {
                                // The lookup uses the exact captured text, so a path spelled
                                // differently in the markup than in the text primitives is left
                                // unchanged. Both branches rebuild the match as prefix, value and
                                // closing quote, so the rest of the tag after that quote is
                                // untouched. Each branch is also logged through DebugLog.
                                string src_file_path = m.Groups[@"bin"].Value;
                                SharedResources.DebugLog(@"m.Groups[""bin""].Value: " + src_file_path, false);
                                if (bin_ref.ContainsKey(src_file_path))
                                {
                                    SharedResources.DebugLog(@"bin_ref.ContainsKey(bin)", false);
                                    return m.Groups[@"pre"].Value + TagBin + bin_ref[src_file_path].ToString() + @"""";
                                }
                                SharedResources.DebugLog(@"!bin_ref.ContainsKey(bin) " + m.Groups[@"pre"].Value + src_file_path + @"""", false);
                                return m.Groups[@"pre"].Value + src_file_path + @"""";
                            });
                        }
                        // XmlReader.Create parses the rewritten markup, and WriteNode with defattr
                        // true copies it node by node into output, including default attributes.
                        // If the markup cannot be parsed, the empty handler ends this step without
                        // an error.
                        XmlReader xr = XmlReader.Create(new StringReader(comment));
                        output.WriteNode(xr, true);
                    }
                    catch
                    {
                    }
                }
                // The block up to WritePartsListSettings is written only in normal mode. It fills
                // the properties container with the circuit's identity, page layout, display and
                // designation settings.
                if (!drawing_frame_only)
                {
                    OpenElement(TagSection);
                    WriteStringAttribute(TagType, TagProperties);
                    if (!string.IsNullOrEmpty(circuit.object_ref_name))
                    {
                        WriteStringAttribute(TagObjectRef, circuit.object_ref_name);
                    }
                    if (!string.IsNullOrEmpty(circuit._f2dae_))
                    {
                        WriteStringAttribute(TagMoName, circuit._f2dae_);
                    }
                    // object_ref_id is written only when it is positive. Zero or a negative value
                    // produces no reference attribute.
                    if (circuit.object_ref_id > 0)
                    {
                        WriteLongAttribute(TagConRef, circuit.object_ref_id);
                    }
                    if (circuit.description != null)
                    {
                        // The name attribute is left out when it equals the target file's name
                        // without extension, ignoring case. For example, description "Pump" saved
                        // as "C:\work\pump.xml" writes no name, while the same description with
                        // filename null is always written. An empty description is still written
                        // when it differs from the file name.
                        if (filename == null || circuit.description.ToLowerInvariant() != Path.GetFileNameWithoutExtension(filename).ToLowerInvariant())
                        {
                            WriteStringAttribute(TagName, circuit.description);
                        }
                    }
                    if (!string.IsNullOrEmpty(circuit._f2ed5_))
                    {
                        WriteStringAttribute(TagDescription, circuit._f2ed5_);
                    }
                    // When _f4887_ is set, the whole group from page number down to user data is
                    // skipped, and later the drawing layers are skipped too.
                    if (!_f4887_)
                    {
                        if (!string.IsNullOrEmpty(circuit._f2e30_))
                        {
                            WriteStringAttribute(TagPageNumber, circuit._f2e30_);
                        }
                        // _f22fb_ and _f22fc_ are tested for both null and length, so an empty
                        // value writes no element.
                        if (circuit._f22fb_ != null && circuit._f22fb_.Length > 0)
                        {
                            OpenElement(TagLanguage);
                            WriteStringAttribute(TagIdent, circuit._f22fb_);
                            output.WriteEndElement();
                        }
                        if (circuit._f22fc_ != null && circuit._f22fc_.Length > 0)
                        {
                            OpenElement(TagCustomLanguage);
                            WriteStringAttribute(TagIdent, circuit._f22fc_);
                            output.WriteEndElement();
                        }
                        if (!string.IsNullOrEmpty(circuit._f22fd_))
                        {
                            OpenElement(TagTranslationTable);
                            // The translation-table path is stored relative to reference_directory
                            // or, when that is null, to the folder of circuit.file_name. That
                            // field still holds the previous path here, because it is updated only
                            // after a successful file write.
                            WriteStringAttribute(TagSrc, GetRelPath(circuit._f22fd_, reference_directory != null ? reference_directory : Path.GetDirectoryName(circuit.file_name)));
                            output.WriteEndElement();
                        }
                        // The size element needs both dimensions above zero. landscape is written
                        // only when true, and foldingMarks only when false, under TagAutoSize. A
                        // portrait page with folding marks therefore writes just width, height and
                        // unit.
                        if (circuit._f26b1_._f1da9_ > 0 && circuit._f26b1_._f34b3_ > 0)
                        {
                            OpenElement(TagDrawingSize);
                            WriteDoubleAttribute(TagWidth, circuit._f26b1_._f1da9_);
                            WriteDoubleAttribute(TagHeight, circuit._f26b1_._f34b3_);
                            WriteLengthUnitAttribute(TagUnit, circuit._f26b1_.unit);
                            if (circuit._f26b1_.landscape)
                            {
                                WriteBoolAttribute(TagLandscape, circuit._f26b1_.landscape);
                            }
                            if (!circuit._f26b1_.foldingMarks)
                            {
                                WriteBoolAttribute(TagAutoSize, circuit._f26b1_.foldingMarks);
                            }
                            output.WriteEndElement();
                        }
                        // The margins element is written as soon as any one of the four values
                        // fails the FTCompare._f4083_ check, and then all four values are written
                        // together with the unit.
                        if (!FTCompare._f4083_(circuit._f2dbd_.left) || !FTCompare._f4083_(circuit._f2dbd_.top) || !FTCompare._f4083_(circuit._f2dbd_.right) || !FTCompare._f4083_(circuit._f2dbd_.bottom))
                        {
                            OpenElement(TagMargins);
                            WriteDoubleAttribute(TagLeft, circuit._f2dbd_.left);
                            WriteDoubleAttribute(TagTop, circuit._f2dbd_.top);
                            WriteDoubleAttribute(TagRight, circuit._f2dbd_.right);
                            WriteDoubleAttribute(TagBottom, circuit._f2dbd_.bottom);
                            WriteLengthUnitAttribute(TagUnit, circuit._f2dbd_.unit);
                            output.WriteEndElement();
                        }
                        OpenElement(TagBasicLength);
                        // The stored value is 1.5 × basic_unit converted to the circuit's unit. The
                        // comment below it records how one stored unit relates to mm and inches.
                        WriteDoubleAttribute(TagM, FTConvert.UnitLengthFromMM(1.5 * circuit.basic_unit, circuit._f2eea_));
                        WriteLengthUnitAttribute(TagUnit, circuit._f2eea_);
                        if (circuit._f2eeb_)
                        {
                            WriteBoolAttribute(TagInherit, true);
                        }
                        output.WriteEndElement();
                        // The comment always states 0.25 mm and 0.0098425197 in, which is 0.25 /
                        // 25.4. Only the first value depends on the circuit: basic_unit 0.25 gives
                        // 0.25 / 0.375, about 0.667. It is formatted with _f138_ and does not
                        // depend on the stored unit _f2eea_.
                        output.WriteComment(string.Format(_f138_, "Unit conversion: 1 = {0} M = {1} mm = {2} in", 0.25 / (1.5 * circuit.basic_unit), 0.25, 0.0098425197));
                        // The options element is opened when any setting differs from its default,
                        // and inside it each attribute appears only for its own non-default value.
                        // A _f2ed9_ that is neither zero nor _ec8_ opens the element but writes no
                        // view attribute.
                        if (circuit._f2ed9_ != 0 || circuit._f2db2_ || circuit._f2db5_ || circuit._f2db9_ != FTCircuit._f2db8_.Individual ||
                        circuit._f2dbc_ != 0 || circuit._f2ee6_ != 0 || !circuit._f2ee7_ || !circuit._f2db7_)
                        {
                            OpenElement(TagDisplayOptions);
                            if (circuit._f2ed9_ == FTCircuit.DefaultView._ec8_)
                            {
                                WriteStringAttribute(TagDefaultView, TagPartsList);
                            }
                            if (circuit._f2db2_)
                            {
                                WriteBoolAttribute(TagDisplaySwitchingElements, circuit._f2db2_);
                            }
                            if (circuit._f2db5_)
                            {
                                WriteBoolAttribute(TagDisplayCurrentPaths, circuit._f2db5_);
                            }
                            if (!circuit._f2db7_)
                            {
                                WriteBoolAttribute(TagDisplayReferenceArrow, circuit._f2db7_);
                            }
                            if (circuit._f2db9_ != FTCircuit._f2db8_.Individual)
                            {
                                WriteConnectorDescriptionDisplayAttribute(TagDisplayConnectorDescriptions, circuit._f2db9_);
                            }
                            if (circuit._f2ee6_ != 0)
                            {
                                WriteLineJumpStyleAttribute(TagLineJumpStyle, circuit._f2ee6_);
                            }
                            if (!circuit._f2ee7_)
                            {
                                WriteBoolAttribute(TagInheritLineJumpStyle, circuit._f2ee7_);
                            }
                            output.WriteEndElement();
                        }
                        // The designations are written only when _f2dda_ is false, next to the
                        // inherit attribute written as false.
                        if (!circuit._f2dda_ || (circuit._f2dd9_ != null && circuit._f2dd9_.Count > 0))
                        {
                            OpenElement(TagAutoAttribDisplay);
                            if (!circuit._f2dda_)
                            {
                                WriteBoolAttribute(TagInherit, circuit._f2dda_);
                            }
                            if (!circuit._f2dda_)
                            {
                                WriteDesignations(circuit._f2dd9_);
                            }
                            output.WriteEndElement();
                        }
                        if (circuit.drawing_frame != null)
                        {
                            // The frame element records the frame file, made relative in the same
                            // way as the translation table, and the inherit flag. It is omitted
                            // when the file name is empty and inherit is false.
                            if (!string.IsNullOrEmpty(circuit.drawing_frame.file_name) || circuit.drawing_frame.inherit)
                            {
                                OpenElement(TagDrawingFrame);
                                if (!string.IsNullOrEmpty(circuit.drawing_frame.file_name))
                                {
                                    WriteStringAttribute(TagSrc, GetRelPath(circuit.drawing_frame.file_name, reference_directory != null ? reference_directory : Path.GetDirectoryName(circuit.file_name)));
                                }
                                if (circuit.drawing_frame.inherit)
                                {
                                    WriteBoolAttribute(TagInherit, true);
                                }
                                output.WriteEndElement();
                            }
                        }
                        try
                        {
                            // Page division is left out of selection saves, when _f4885_ is set,
                            // when the data is null, and when SymbolPageFramesEqual finds it equal
                            // to a freshly constructed PageDivisionData.
                            if (!save_selection_flag && !_f4885_ && circuit._f2edb_ != null && !FTCompare.SymbolPageFramesEqual(circuit._f2edb_, new PageDivisionData()))
                            {
                                OpenElement(TagPageDivision);
                                if (circuit._f2edb_.vScale != null)
                                {
                                    WriteDoubleArrayAttribute(TagRowTabStops, circuit._f2edb_.vScale);
                                }
                                if (circuit._f2edb_.hScale != null)
                                {
                                    WriteDoubleArrayAttribute(TagColTabStops, circuit._f2edb_.hScale);
                                }
                                // Of the division modes, only _ecf_ and _ed0_ write an attribute,
                                // each as a true flag under its own name. Any other mode writes
                                // neither.
                                if (circuit._f2edb_.divisionMode == PageDivisionData.DivisionMode._ecf_)
                                {
                                    WriteBoolAttribute(TagInherit, true);
                                }
                                else if (circuit._f2edb_.divisionMode == PageDivisionData.DivisionMode._ed0_)
                                {
                                    WriteBoolAttribute(string_inherit_from_current_paths, true);
                                }
                                // _f2a37_ is compared with the value a new PageDivisionData starts
                                // with, and it is written only when it differs from that value.
                                if (circuit._f2edb_._f2a37_ != new PageDivisionData()._f2a37_)
                                {
                                    WriteBoolAttribute(TagSkipIO, circuit._f2edb_._f2a37_);
                                }
                                if (circuit._f2edb_.vDesc != null)
                                {
                                    OpenElement(TagRowDescriptions);
                                    WriteLinesContent(TagValue, circuit._f2edb_.vDesc);
                                    output.WriteEndElement();
                                }
                                if (circuit._f2edb_.hDesc != null)
                                {
                                    OpenElement(TagColDescriptions);
                                    WriteLinesContent(TagValue, circuit._f2edb_.hDesc);
                                    output.WriteEndElement();
                                }
                                output.WriteEndElement();
                            }
                        }
                        catch
                        {
                        }
                        // WriteDesignationFormat runs whenever this group runs, with no check on
                        // designation_format at this point.
                        WriteDesignationFormat(circuit.designation_format);
                        // The detailed-designation element appears when any of the three
                        // identifiers is non-null, and an empty string counts as present. _f2dd0_
                        // is written only when false, and _f2dd1_ only when true.
                        if (circuit._f1292_ != null || circuit._f1294_ != null || circuit._f1293_ != null)
                        {
                            OpenElement(TagDetailedDesignation);
                            if (circuit._f1292_ != null)
                            {
                                WriteStringAttribute(TagInstallationId, circuit._f1292_);
                            }
                            if (circuit._f1294_ != null)
                            {
                                WriteStringAttribute(TagCircuitId, circuit._f1294_);
                            }
                            if (circuit._f1293_ != null)
                            {
                                WriteStringAttribute(TagLocationId, circuit._f1293_);
                            }
                            if (!circuit._f2dd0_)
                            {
                                WriteBoolAttribute(TagInheritVerboseVariable, circuit._f2dd0_);
                            }
                            if (circuit._f2dd1_)
                            {
                                WriteBoolAttribute(TagVerboseVariable, circuit._f2dd1_);
                            }
                            output.WriteEndElement();
                        }
                        // A non-null _f22f9_, even an empty one, writes the cross-reference
                        // element. _f2585_ is added only when true.
                        if (circuit._f22f9_ != null)
                        {
                            OpenElement(TagCrossReference);
                            WriteStringAttribute(TagFormatString, circuit._f22f9_);
                            if (circuit._f2585_)
                            {
                                WriteBoolAttribute(TagSuppressInherited, circuit._f2585_);
                            }
                            output.WriteEndElement();
                        }
                        // The user-data element is opened for any non-null list, so an empty list
                        // still produces an empty element. save_selection_flag is passed on to
                        // WriteComponentAttribute for each attribute written.
                        if (circuit.UserAttributes != null)
                        {
                            OpenElement(TagUserData);
                            foreach (FTComponent.ComponentAttribute ca in circuit.UserAttributes)
                            {
                                // Inherited attributes are dropped only when drawing_frame exists and
                                // its inherit is set.
                                if (!ca.inherited || circuit.drawing_frame == null || !circuit.drawing_frame.inherit)
                                {
                                    WriteComponentAttribute(ca, save_selection_flag);
                                }
                            }
                            output.WriteEndElement();
                        }
                    }
                    // This closes the properties container opened under !drawing_frame_only. In drawing_frame_only mode
                    // no container was opened there, so this end tag closes the next open element
                    // instead.
                    output.WriteEndElement();
                    // The parts-list settings are written after the properties container has been
                    // closed, so they sit beside it rather than inside it.
                    WritePartsListSettings(circuit.PartsListSettings, TagPartsList);
                }
                {
                    // The binary section is written in every mode when at least one image file
                    // received a number. Each key in bin_ref becomes an element identified by
                    // TagBin plus its number, the same form the frame markup references use. A
                    // file that is missing, empty or unreadable at this point is skipped without
                    // an error.
                    if (bins_count > 0)
                    {
                        OpenElement(TagSection);
                        WriteStringAttribute(TagType, TagBinaryData);
                        foreach (string src_file_path in bin_ref.Keys)
                        {
                            try
                            {
                                if (File.Exists(src_file_path))
                                {
                                    byte[] bin = File.ReadAllBytes(src_file_path);
                                    if (bin.Length > 0)
                                    {
                                        OpenElement(TagBinary);
                                        WriteStringAttribute(TagIdent, TagBin + bin_ref[src_file_path].ToString());
                                        WriteIntAttribute(TagSize, bin.Length);
                                        if (!compress_output || !use_binhex)
                                        {
                                            output.WriteBase64(bin, 0/*index - offset within buffer*/, bin.Length/*count - max bytes to write*/);
                                        }
                                        else
                                        {
                                            WriteStringAttribute(TagType, TagBinhex);
                                            output.WriteBinHex(bin, 0/*index - offset within buffer*/, bin.Length/*count - max bytes to write*/);
                                        }
                                        output.WriteEndElement();
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        output.WriteEndElement();
                    }
                    if (!drawing_frame_only)
                    {
                        // Each component that is not of type _e166_, and any component with
                        // _f3a50_ above zero, receives the next symbol identifier in component
                        // order: sym1, sym2 and so on. link2sym_dictionary keeps this mapping and
                        // is passed to WriteComponent below.
                        OpenElement(TagSection);
                        WriteStringAttribute(TagType, TagSymbolGraphics);
                        int count = 0;
                        Dictionary<FTComponent, string> link2sym_dictionary = new Dictionary<FTComponent, string>();
                        // One json_dictionary instance is passed to WriteGraphicsLayer for every
                        // layer here and later to WriteComponent, so whatever it holds after the
                        // symbols are written is still there when the objects are written.
                        Dictionary<long, int> json_dictionary = new Dictionary<long, int>();
                        foreach (FTComponent cmp in circuit.Components)
                        {
                            if (cmp.ClassType != FTObject.ObjectType._e166_ || cmp._f3a50_ > 0)
                            {
                                count++;
                                OpenElement(TagSymbol);
                                string symbol_id = @"sym" + count.ToString();
                                link2sym_dictionary[cmp] = symbol_id;
                                WriteStringAttribute(TagIdent, symbol_id);
                                WriteDoubleAttribute(TagWidth, cmp.GraphProps.extent.Width);
                                WriteDoubleAttribute(TagHeight, cmp.GraphProps.extent.Height);
                                // A text-box component is written as a single layer holding one
                                // text primitive at the origin, built from the box's font, size,
                                // colour and flags. A linked text writes its link names in place
                                // of its displayed lines.
                                if (cmp.GraphProps.text_box != null)
                                {
                                    FTComponent.ComponentGraphics.FTTextBox tb = cmp.GraphProps.text_box;
                                    OpenElement(TagSymbolLayer);
                                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive xs;
                                    xs = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
                                    string[] formula = tb.TextLines;
                                    if (tb.IsLinkedText)
                                    {
                                        formula = tb.LinkNames;
                                    }
                                    xs.AddText(new PointD(0, 0), tb.font_name, tb._f242_, tb.height, tb._f2ff8_, tb._f2ff7_, 0, 1, 1, tb.color, tb._f2e82_, formula, 0);
                                    WritePrimitive(xs, null, null);
                                    output.WriteEndElement();
                                }
                                else
                                {
                                    FTComponent.ComponentGraphics original_gr = null;
                                    // When _f35dc_ is set, GraphProps is replaced by a clone while
                                    // the layers and variants are written, and the original is put
                                    // back afterwards. Each connector with _f3a9d_ gets cmp as its
                                    // component only for the RemoveFlowMarker call, is detached
                                    // again, and has _f3a9d_ assigned true after the call.
                                    if (cmp._f35dc_)
                                    {
                                        original_gr = cmp.GraphProps;
                                        cmp.GraphProps = original_gr.Clone(true, false);
                                        foreach (FTComponent.ComponentGraphics.LayerInfo lyr in cmp.GraphProps.Layers)
                                        {
                                            if (lyr.LayerConnectors != null)
                                            {
                                                foreach (FTConnector conn in lyr.LayerConnectors)
                                                {
                                                    if (conn._f3a9d_)
                                                    {
                                                        conn.component = cmp;
                                                        conn.RemoveFlowMarker();
                                                        conn.component = null;
                                                        conn._f3a9d_ = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // bin_ref and only_symbol_graphics are handed to every layer,
                                    // so the layers use the same image numbers as the binary data
                                    // section.
                                    foreach (FTComponent.ComponentGraphics.LayerInfo lyr in cmp.GraphProps.Layers)
                                    {
                                        WriteGraphicsLayer(only_symbol_graphics, save_selection_flag, bin_ref, json_dictionary, lyr);
                                    }
                                    // Symbol variants and their options follow the layers, and
                                    // each attribute is written only when it is non-empty or true.
                                    // An exception here is swallowed, so the original graphics are
                                    // still restored and the symbol element is still closed.
                                    try
                                    {
                                        if (cmp.GraphProps.elements != null)
                                        {
                                            foreach (FTComponent.ComponentGraphics.SymbolVariant var in cmp.GraphProps.elements)
                                            {
                                                OpenElement(@"variant");
                                                if (!string.IsNullOrEmpty(var.id))
                                                {
                                                    WriteStringAttribute(TagIdent, var.id);
                                                }
                                                if (!string.IsNullOrEmpty(var.descr))
                                                {
                                                    WriteStringAttribute(TagName, var.descr);
                                                }
                                                if (!string.IsNullOrEmpty(var.variant_value))
                                                {
                                                    WriteStringAttribute(TagValue, var.variant_value);
                                                }
                                                if (var.options != null)
                                                {
                                                    foreach (FTComponent.ComponentGraphics.SymbolVariant.VariantOption opt in var.options)
                                                    {
                                                        OpenElement(@"option");
                                                        if (!string.IsNullOrEmpty(opt.id))
                                                        {
                                                            WriteStringAttribute(TagIdent, opt.id);
                                                        }
                                                        if (!string.IsNullOrEmpty(opt.descr))
                                                        {
                                                            WriteStringAttribute(TagName, opt.descr);
                                                        }
                                                        if (!string.IsNullOrEmpty(opt.show_layers))
                                                        {
                                                            WriteStringAttribute(@"show-layers", opt.show_layers);
                                                        }
                                                        if (!string.IsNullOrEmpty(opt.hide_layers))
                                                        {
                                                            WriteStringAttribute(@"hide-layers", opt.hide_layers);
                                                        }
                                                        if (opt.hide_others)
                                                        {
                                                            WriteBoolAttribute(@"hide-others", opt.hide_others);
                                                        }
                                                        output.WriteEndElement();
                                                    }
                                                }
                                                output.WriteEndElement();
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    if (original_gr != null)
                                    {
                                        cmp.GraphProps = original_gr;
                                    }
                                }
                                output.WriteEndElement();
                            }
                        }
                        output.WriteEndElement();
                        Dictionary<FTComponent, string> cmp2mod_tbl_dictionary = new Dictionary<FTComponent, string>();
                        // For each text box with a flex-list definition, the definition's Ident is
                        // overwritten with list1, list2 and so on before the definition writes
                        // itself. cmp2mod_tbl_dictionary keeps the same name for WriteComponent.
                        // The changed Ident stays on the circuit's objects after the save.
                        if (circuit._f2f2c_)
                        {
                            OpenElement(TagSection);
                            WriteStringAttribute(TagType, TagListDefinitions);
                            int count2 = 0;
                            foreach (FTComponent cmp in circuit.Components)
                            {
                                if (cmp.GraphProps.text_box != null)
                                {
                                    if (cmp.GraphProps.text_box.IsFlexList && cmp.GraphProps.text_box.FlexList != null && cmp.GraphProps.text_box.FlexList.definition != null)
                                    {
                                        count2++;
                                        cmp2mod_tbl_dictionary[cmp] = @"list" + count2.ToString();
                                        cmp.GraphProps.text_box.FlexList.definition.Ident = cmp2mod_tbl_dictionary[cmp];
                                        cmp.GraphProps.text_box.FlexList.definition.WriteTo(output);
                                    }
                                }
                            }
                            output.WriteEndElement();
                        }
                        Dictionary<FTComponent, string> cmp2stb_dictionary = new Dictionary<FTComponent, string>();
                        // Static tables follow the same pattern with static-table1, static-table2
                        // and so on. They are numbered separately from the lists, and WriteTo also
                        // receives save_selection_flag.
                        if (circuit._f2f2d_)
                        {
                            OpenElement(TagSection);
                            WriteStringAttribute(TagType, TagStaticTableDefinitions);
                            int count2 = 0;
                            foreach (FTComponent cmp in circuit.Components)
                            {
                                if (cmp.GraphProps.text_box != null)
                                {
                                    if (cmp.GraphProps.text_box._f3692_ && cmp.GraphProps.text_box.TableLink != null && cmp.GraphProps.text_box.TableLink.table != null)
                                    {
                                        count2++;
                                        cmp2stb_dictionary[cmp] = @"static-table" + count2.ToString();
                                        cmp.GraphProps.text_box.TableLink.table.Ident = cmp2stb_dictionary[cmp];
                                        cmp.GraphProps.text_box.TableLink.table.WriteTo(output, save_selection_flag);
                                    }
                                }
                            }
                            output.WriteEndElement();
                        }
                        Dictionary<FTComponent, string> cmp2mod_dictionary = new Dictionary<FTComponent, string>();
                        // Embedded models are shared by content: a component whose binary equals
                        // one already written gets that model's identifier, and nothing new is
                        // written for it. For binaries X, Y, X on three components the identifiers
                        // are mod1, mod2, mod1, and two model elements are written. Index i in
                        // pf6_bins always holds the binary of mod i+1.
                        if (circuit._f2f2b_)
                        {
                            OpenElement(TagSection);
                            WriteStringAttribute(TagType, TagEmbedded);
                            int count2 = 0;
                            List<byte[]> pf6_bins = new List<byte[]>();
                            foreach (FTComponent cmp in circuit.Components)
                            {
                                if (cmp._f34d1_._f3936_ != null)
                                {
                                    int version = 0;
                                    for (int i = 0; i < pf6_bins.Count; i++)
                                    {
                                        if (FTCompare.ArrayEqual(cmp._f34d1_._f3936_.binary, pf6_bins[i]))
                                        {
                                            version = i + 1;
                                            cmp2mod_dictionary[cmp] = @"mod" + version.ToString();
                                            break;
                                        }
                                    }
                                    if (version < 1)
                                    {
                                        count2++;
                                        pf6_bins.Add(cmp._f34d1_._f3936_.binary);
                                        OpenElement(TagModel);
                                        string mod_id = @"mod" + count2.ToString();
                                        cmp2mod_dictionary[cmp] = mod_id;
                                        WriteStringAttribute(TagIdent, mod_id);
                                        WriteIntAttribute(TagVersion, cmp._f34d1_._f3936_.version);
                                        WriteIntAttribute(TagSize, cmp._f34d1_._f3936_.binary.Length);
                                        if (!compress_output || !use_binhex)
                                        {
                                            output.WriteBase64(cmp._f34d1_._f3936_.binary, 0/*index - offset within buffer*/, cmp._f34d1_._f3936_.binary.Length/*count - max bytes to write*/);
                                        }
                                        else
                                        {
                                            WriteStringAttribute(TagType, TagBinhex);
                                            output.WriteBinHex(cmp._f34d1_._f3936_.binary, 0/*index - offset within buffer*/, cmp._f34d1_._f3936_.binary.Length/*count - max bytes to write*/);
                                        }
                                        output.WriteEndElement();
                                    }
                                }
                            }
                            output.WriteEndElement();
                        }
                        // A page setup without stamps is skipped entirely. When portrait is false,
                        // the seven size, margin and header values are written under the attribute
                        // names shown here, which do not follow the field names, so a reader has
                        // to use the same pairing.
                        if (circuit._f2e48_ != null)
                        {
                            OpenElement(TagSection);
                            WriteStringAttribute(TagType, TagLayerConfigurations);
                            foreach (FTCircuit.PageSetup ps in circuit._f2e48_)
                            {
                                if (ps.stamps != null)
                                {
                                    OpenElement(TagConfiguration);
                                    WriteStringAttribute(TagIdent, ps.description);
                                    if (!string.IsNullOrEmpty(ps.comment))
                                    {
                                        WriteStringAttribute(TagComment, ps.comment);
                                    }
                                    if (!string.IsNullOrEmpty(ps.paperName))
                                    {
                                        WriteStringAttribute(TagExportConfiguration, ps.paperName);
                                    }
                                    if (!ps.portrait)
                                    {
                                        WriteBoolAttribute(TagDefaultTextArrangement, ps.portrait);
                                        WriteDoubleAttribute(TagDxfXOffset, ps.width);
                                        WriteDoubleAttribute(TagDxfYOffset, ps.height);
                                        WriteDoubleAttribute(TagFixedXOffset, ps.marginLeft);
                                        WriteDoubleAttribute(TagAddXOffset, ps.marginTop);
                                        WriteDoubleAttribute(TagFixedYOffset, ps.marginRight);
                                        WriteDoubleAttribute(TagRelYOffset, ps.marginBottom);
                                        WriteDoubleAttribute(TagCellCorrection, ps.headerOffset);
                                    }
                                    // Each stamp writes its name, then writes scale, rotation and
                                    // offsets only where FTCompare._f3bf1_ returns false against
                                    // the defaults, 1 for scale and 0 for the rest. It also writes
                                    // one text-mapping element per dictionary key, with the key's
                                    // value as destination.
                                    foreach (FTCircuit.PageSetup.PageStamp lv in ps.stamps)
                                    {
                                        OpenElement(TagSettings);
                                        WriteStringAttribute(TagName, lv._f2e46_);
                                        if (!FTCompare._f3bf1_(lv._f247_, 1f))
                                        {
                                            WriteDoubleAttribute(TagScaleX, lv._f247_);
                                        }
                                        if (!FTCompare._f3bf1_(lv._f248_, 1f))
                                        {
                                            WriteDoubleAttribute(TagScaleY, lv._f248_);
                                        }
                                        if (!FTCompare._f3bf1_(lv.rotation, 0f))
                                        {
                                            WriteDoubleAttribute(TagRotation, lv.rotation);
                                        }
                                        if (!FTCompare._f3bf1_(lv._fde8_, 0f))
                                        {
                                            WriteDoubleAttribute(TagOffsetX, lv._fde8_);
                                        }
                                        if (!FTCompare._f3bf1_(lv._fde9_, 0f))
                                        {
                                            WriteDoubleAttribute(TagOffsetY, lv._fde9_);
                                        }
                                        if (lv._c1b0_ != null && lv._c1b0_.Count > 0)
                                        {
                                            foreach (string tag in lv._c1b0_.Keys)
                                            {
                                                OpenElement(TagTextMapping);
                                                WriteStringAttribute(TagSrc, tag);
                                                WriteStringAttribute(TagDest, lv._c1b0_[tag]);
                                                output.WriteEndElement();
                                            }
                                        }
                                        output.WriteEndElement();
                                    }
                                    output.WriteEndElement();
                                }
                            }
                            output.WriteEndElement();
                        }
                        // The evaluation section exists only with only_symbol_graphics. WriteRaw
                        // inserts _f2dbe_ with no escaping or checks, so the string must already
                        // be well-formed markup for the document to stay valid.
                        if (circuit._f2dbe_ != null & only_symbol_graphics)
                        {
                            OpenElement(TagSection);
                            WriteStringAttribute(TagType, @"evaluation");
                            output.WriteRaw(circuit._f2dbe_);
                            output.WriteEndElement();
                        }
                        // Without only_symbol_graphics, three parts follow: the drawing layers
                        // (unless _f4887_ is set), the circuit objects with their connections, and
                        // then a separate section for Marked components.
                        if (!only_symbol_graphics)
                        {
                            if (!_f4887_)
                            {
                                WriteDrawingLayers(circuit.DrawingLayers);
                            }
                            OpenElement(TagSection);
                            WriteStringAttribute(TagType, TagCircuitObjects);
                            count = 0;
                            // Marked components are skipped in this loop and written in the
                            // global-objects section further down. Of the rest, only components
                            // with no GroupParent are passed to WriteComponent.
                            foreach (FTComponent cmp in circuit.Components)
                            {
                                if (cmp.Marked)
                                {
                                    continue;
                                }
                                count++;
                                // Only top-level components are written from here; grouped
                                // children are left to WriteComponent.
                                if (cmp.GroupParent == null)
                                {
                                    WriteComponent(cmp, link2sym_dictionary, cmp2mod_dictionary, cmp2mod_tbl_dictionary, cmp2stb_dictionary, json_dictionary, save_selection_flag);
                                }
                            }
                            try
                            {
                                // Connections are written inside the same section after all
                                // components. A connection is written for each connector that has
                                // a connection and a line with at least one point. An exception
                                // while writing them is swallowed, and the section is still
                                // closed.
                                foreach (FTComponent cmp in circuit.Components)
                                {
                                    if (cmp.GraphProps != null && cmp.GraphProps.Layers != null && cmp.GraphProps.Layers.Length > 0)
                                    {
                                        foreach (FTComponent.ComponentGraphics.LayerInfo lyr in cmp.GraphProps.Layers)
                                        {
                                            if (lyr.LayerConnectors != null)
                                            {
                                                foreach (FTConnector conn in lyr.LayerConnectors)
                                                {
                                                    if (conn.connection != null && conn.line != null && conn.line.GraphProps.point != null && conn.line.GraphProps.point.Count > 0)
                                                    {
                                                        WriteConnection(conn, save_selection_flag);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            output.WriteEndElement();
                            // Marked components are collected in circuit order and written into a
                            // global-objects section, with null passed for every identifier
                            // dictionary and save_selection_flag set to false.
                            FTCircuit.ComponentList<FTComponent> separated_components = new FTCircuit.ComponentList<FTComponent>();
                            foreach (FTComponent cmp in circuit.Components)
                            {
                                if (cmp.Marked)
                                {
                                    separated_components.Add(cmp);
                                }
                            }
                            if (separated_components != null && separated_components.Count > 0)
                            {
                                OpenElement(TagSection);
                                WriteStringAttribute(TagType, TagGlobalObjects);
                                try
                                {
                                    foreach (FTComponent cmp in separated_components)
                                    {
                                        WriteComponent(cmp, null, null, null, null, null, false);
                                    }
                                }
                                catch
                                {
                                }
                                output.WriteEndElement();
                            }
                        }
                    }
                    // These closing steps run only for a file this method opened. The order
                    // matters: output is flushed and closed first, then the GZipStream, which
                    // writes its final block into the layer below, then the encrypting stream, and
                    // last the FileStream. Closing the file earlier would leave the buffered
                    // compressed data with nowhere to go.
                    if (filename != null)
                    {
                        output.WriteEndElement();
                        output.WriteEndDocument();
                        output.Flush();
                        output.Close();
                        if (compress_output)
                        {
                            if (gs != null)
                            {
                                gs.Close();
                                gs.Dispose();
                            }
                            if (cse != null)
                            {
                                cse.Close();
                                cse.Dispose();
                            }
                            fs.Close();
                        }
                        // The post-write checks run only with check_if_file_exists. The file's UTC
                        // last-write time is stored in _f1e62_ as a Windows file time.
                        if (check_if_file_exists && filename != null && File.Exists(filename))
                        {
                            DateTime save_time = File.GetLastWriteTimeUtc(filename);
                            circuit._f1e62_ = save_time.ToFileTime();
                            // The read-back runs only when a preview was embedded and
                            // SharedResources.VerifyFileWrite is set. ReadFileBytes receives
                            // circuit.password, and the result must be at least 100 bytes long and
                            // end with '>'. A 99-byte result, or a file whose last element was cut
                            // off, gives false. Any false returned here leaves circuit.file_name
                            // and _f2f49_ unchanged.
                            if (embed_thumbnail && SharedResources.VerifyFileWrite)
                            {
                                try
                                {
                                    byte[] dec = ReadFileBytes(filename, circuit.password);
                                    if (dec == null || dec.Length < 100)
                                    {
                                        return false;
                                    }
                                    if (dec[dec.Length - 1] != (byte)'>')
                                    {
                                        return false;
                                    }
                                }
                                catch
                                {
                                    return false;
                                }
                            }
                        }
                        // Only after a successful file save is the circuit pointed at the new path
                        // and _f2f49_ cleared. With filename null neither field changes.
                        circuit.file_name = filename;
                        circuit._f2f49_ = false;
                    }
                    // true is also returned for filename null, where only the sections were
                    // written into the existing output and nothing was closed.
                    return true;
                }
            }
            catch
            {
                // The handler closes the writer only if this call opened it, then disposes the
                // GZip and encrypting streams and closes the file. Each step has its own try, so a
                // failure in one does not stop the others, and the call returns false.
                if (writer_opened)
                {
                    try { output.Close(); } catch { }
                }
                try { if (gs != null) gs.Dispose(); } catch { }
                try { if (cse != null) cse.Dispose(); } catch { }
                try { if (fs != null) fs.Close(); } catch { }
            }
            return false;
        }
    }
}
