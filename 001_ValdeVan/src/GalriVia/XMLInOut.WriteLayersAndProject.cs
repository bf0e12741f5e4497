/*
 * Serializes drawing layers, symbol graphics layers, designation formats, circuit tree nodes,
 * whole projects and clipboard selections as XML through the shared `output` XmlWriter field.
 * WriteProjectFile opens the target as a plain file, a gzip stream, or a gzip stream over an
 * encrypting stream, writes a root element whose name carries a computed minimum version, and then
 * hands the circuit tree to WriteTreeNode. WriteTreeNode recurses through child nodes and either
 * embeds each circuit through WriteCircuitFile or writes a reference to its file. Most settings
 * are compared with a freshly built default object or a fixed value and written only when they
 * differ, so a missing attribute stands for the default. Each OpenElement is matched by an
 * output.WriteEndElement later in the same method, so the call order fixes the XML nesting.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime;
using System.Windows.Forms;
using System.IO.Compression;

namespace GalriVia
{
  /// <summary>
  /// Export circuit, object or something else as XML data
  /// </summary>
  public partial class XMLInOut
  {
    /// <summary>
    /// Writes the drawing-layer settings as a typed section. Set-wide flags appear only when they
    /// differ from the values tested below, and each layer is written only if it differs from a new
    /// DrawingLayer. Exceptions inside the loop are swallowed, and the closing WriteEndElement
    /// below still runs.
    /// </summary>
    private void WriteDrawingLayers(FTCircuit.DrawingLayerSet drawingLayers)
    {
      OpenElement(TagSection);
      WriteStringAttribute(TagType, TagDrawingLayers);
      try
      {
        // Layer 1 is the unwritten default; a current layer of 3, for example, is written as an
        // int attribute with the value 3.
        if (drawingLayers.currentLayer != 1)
        {
          WriteIntAttribute(TagDefault, drawingLayers.currentLayer);
        }
        if (!drawingLayers._f2e4b_)
        {
          WriteBoolAttribute(TagPreserveLayer, false);
        }
        if (drawingLayers._f1b44_)
        {
          WriteBoolAttribute(TagListHidden, true);
        }
        if (!drawingLayers.useLayerColors)
        {
          WriteBoolAttribute(TagInherit, false);
        }
        // A default-constructed layer is the reference value, so only layers with at least one
        // changed setting produce an element.
        FTCircuit.DrawingLayer defaults = new FTCircuit.DrawingLayer(); /* Default values */
        for (int i = 0; i < drawingLayers.Layers.Length; i++)
        {
          FTCircuit.DrawingLayer layerSettings = drawingLayers.Layers != null ? drawingLayers.Layers[i] : null;
          if ((layerSettings != null) && (!FTCompare.SymbolLayerEqual(layerSettings, defaults)))
          {
            OpenElement(TagDrawingLayer);
            // The array index becomes the ident, so skipped default layers leave gaps; for
            // example, only idents 0 and 4 may appear.
            WriteStringAttribute(TagIdent, i.ToString());
            if (!string.IsNullOrEmpty(layerSettings.description))
            {
              WriteStringAttribute(TagName, layerSettings.description);
            }
            if (!layerSettings.editable)
            {
              WriteBoolAttribute(TagEditable, layerSettings.editable);
            }
            if (!layerSettings.visible)
            {
              WriteBoolAttribute(TagVisible, layerSettings.visible);
            }
            // A width equal to -1 is not written; any other width is.
            if (!FTCompare._f3bf1_(layerSettings.lineWidth, -1f))
            {
              WriteDoubleAttribute(TagPenWidth, layerSettings.lineWidth);
            }
            if (layerSettings._f986_ != LineStyle.STY_NO_VALUE)
            {
              WriteLineStyleAttribute(TagStyle, layerSettings._f986_);
            }
            // A transparent colour is left out; any other colour is written.
            if (!FTCompare.AreColorsSame(layerSettings.color, Color.Transparent))
            {
              WriteColorAttribute(TagColor, layerSettings.color);
            }
            output.WriteEndElement();
          }
        }
      }
      catch
      {
      }
      output.WriteEndElement();
    }

    /// <summary>
    /// Writes one symbol layer element with its ident, optional description, hatching, animation
    /// bindings, reference point, visibility, clip rectangle and scale, followed by its primitives
    /// and connectors. In symbol-only mode, scale is left out and the layer's connectors are
    /// renamed to 1-based numbers. connectorIndices is filled with each connector ID mapped to its
    /// number, and bin_ref is passed through to WritePrimitive.
    /// </summary>
    private void WriteGraphicsLayer(bool only_symbol_graphics, bool save_selection_flag, Dictionary<string, int> bin_ref, Dictionary<long, int> connectorIndices, FTComponent.ComponentGraphics.LayerInfo layer)
    {
      OpenElement(TagSymbolLayer);
      WriteStringAttribute(TagIdent, layer.name);
      if (!string.IsNullOrEmpty(layer.description))
      {
        WriteStringAttribute(TagDescription, layer.description);
      }
      if (layer._f37c5_)
      {
        WriteBoolAttribute(TagTerminator, true);
      }
      if (layer.Hatching != null)
      {
        // The hatching flag alone marks that hatching exists. Each hatch value after it is written
        // only where it differs from a new HatchFillOptions.
        WriteBoolAttribute(TagHatching, true);
        FTComponent.ComponentGraphics.LayerInfo.HatchFillOptions defaultHatching = new FTComponent.ComponentGraphics.LayerInfo.HatchFillOptions(); // default values
        if (!FTCompare._f3bf1_(defaultHatching.angle, layer.Hatching.angle))
        {
          WriteDoubleAttribute(TagHatchAngle, layer.Hatching.angle);
        }
        if (!FTCompare.AreColorsSame(defaultHatching.col, layer.Hatching.col))
        {
          WriteColorAttribute(TagHatchColor, layer.Hatching.col);
        }
        if (!FTCompare._f3bf1_(defaultHatching.spacing, layer.Hatching.spacing))
        {
          WriteDoubleAttribute(TagHatchSpacing, layer.Hatching.spacing);
        }
        if (defaultHatching.style != layer.Hatching.style)
        {
          WriteLineStyleAttribute(TagHatchStyle, layer.Hatching.style);
        }
        if (!FTCompare._f3bf1_(defaultHatching.thickness, layer.Hatching.thickness))
        {
          WriteDoubleAttribute(TagHatchThickness, layer.Hatching.thickness);
        }
        if (defaultHatching._f1247_ != layer.Hatching._f1247_)
        {
          WriteBoolAttribute(TagHatchScaleInvariant, layer.Hatching._f1247_);
        }
        if (defaultHatching._f1248_ != layer.Hatching._f1248_)
        {
          WriteBoolAttribute(TagHatchRotationInvariant, layer.Hatching._f1248_);
        }
        // The second hatch set is written only when its flag is on, and is compared with the same
        // default object.
        if (layer.Hatching._f36ca_)
        {
          WriteBoolAttribute(TagHatching2, true);
          if (!FTCompare._f3bf1_(defaultHatching._f36c6_, layer.Hatching._f36c6_))
          {
            WriteDoubleAttribute(TagHatch2Angle, layer.Hatching._f36c6_);
          }
          if (!FTCompare.AreColorsSame(defaultHatching._f36c7_, layer.Hatching._f36c7_))
          {
            WriteColorAttribute(TagHatch2Color, layer.Hatching._f36c7_);
          }
          if (!FTCompare._f3bf1_(defaultHatching._f36c5_, layer.Hatching._f36c5_))
          {
            WriteDoubleAttribute(TagHatch2Spacing, layer.Hatching._f36c5_);
          }
          if (defaultHatching._f36c8_ != layer.Hatching._f36c8_)
          {
            WriteLineStyleAttribute(TagHatch2Style, layer.Hatching._f36c8_);
          }
          if (!FTCompare._f3bf1_(defaultHatching._f36c9_, layer.Hatching._f36c9_))
          {
            WriteDoubleAttribute(TagHatch2Thickness, layer.Hatching._f36c9_);
          }
        }
      }
      // Each animation channel is written as a variable-name and multiplier pair, only when the
      // name is non-empty and FTCompare._f4083_ returns false for the multiplier.
      if (layer.Animations != null)
      {
        if (!string.IsNullOrEmpty(layer.Animations.ScaleX._f36c2_) && (!FTCompare._f4083_(layer.Animations.ScaleX.Multiplier)))
        {
          WriteStringAttribute("pic-var-sx", layer.Animations.ScaleX._f36c2_);
          WriteDoubleAttribute("multiplier-sx", layer.Animations.ScaleX.Multiplier);
        }
        if (!string.IsNullOrEmpty(layer.Animations.ScaleY._f36c2_) && (!FTCompare._f4083_(layer.Animations.ScaleY.Multiplier)))
        {
          WriteStringAttribute("pic-var-sy", layer.Animations.ScaleY._f36c2_);
          WriteDoubleAttribute("multiplier-sy", layer.Animations.ScaleY.Multiplier);
        }
        if (!string.IsNullOrEmpty(layer.Animations.Rotation._f36c2_) && (!FTCompare._f4083_(layer.Animations.Rotation.Multiplier)))
        {
          WriteStringAttribute("pic-var-rot", layer.Animations.Rotation._f36c2_);
          WriteDoubleAttribute("multiplier-rot", layer.Animations.Rotation.Multiplier);
        }
        if (!string.IsNullOrEmpty(layer.Animations._f36c3_._f36c2_) && (!FTCompare._f4083_(layer.Animations._f36c3_.Multiplier)))
        {
          WriteStringAttribute("pic-var-ox", layer.Animations._f36c3_._f36c2_);
          WriteDoubleAttribute("multiplier-ox", layer.Animations._f36c3_.Multiplier);
        }
        if (!string.IsNullOrEmpty(layer.Animations._f36c4_._f36c2_) && (!FTCompare._f4083_(layer.Animations._f36c4_.Multiplier)))
        {
          WriteStringAttribute("pic-var-oy", layer.Animations._f36c4_._f36c2_);
          WriteDoubleAttribute("multiplier-oy", layer.Animations._f36c4_.Multiplier);
        }
      }
      if (!FTCompare._f4083_(layer.reference_x))
      {
        WriteDoubleAttribute(TagRefX, layer.reference_x);
      }
      if (!FTCompare._f4083_(layer.reference_y))
      {
        WriteDoubleAttribute(TagRefY, layer.reference_y);
      }
      if (!layer.visible)
      {
        WriteBoolAttribute(TagVisible, layer.visible);
      }
      // Both width and height must be positive. A rectangle 10 wide and 0 high writes no clipping
      // attributes.
      if ((layer.clipRect.Width > 0) && (layer.clipRect.Height > 0))
      {
        WriteDoubleAttribute("clipping-x", layer.clipRect.X);
        WriteDoubleAttribute("clipping-y", layer.clipRect.Y);
        WriteDoubleAttribute("clipping-w", layer.clipRect.Width);
        WriteDoubleAttribute("clipping-h", layer.clipRect.Height);
      }
      if (!only_symbol_graphics)
      {
        // Scale factors equal to 1 are left out.
        if (!FTCompare._f3bf1_(layer._f247_, 1f))
        {
          WriteDoubleAttribute(TagScaleX, layer._f247_);
        }
        if (!FTCompare._f3bf1_(layer._f248_, 1f))
        {
          WriteDoubleAttribute(TagScaleY, layer._f248_);
        }
      }
      else
      {
        // Renames the connector objects themselves to "1", "2", ... in array order. The primitives
        // and connectors written below then refer to these new names.
        if (layer.LayerConnectors != null)
        {
          int number = 1;
          foreach (FTConnector conn in layer.LayerConnectors)
          {
            conn.name = number.ToString();
            number++;
          }
        }
      }
      if ((layer._f37e1_ != null) && (layer._f37e1_.Length > 0))
      {
        Hashtable connectorNames = null;
        // Only in symbol-only mode are primitives given a map from connector ID to the new name.
        // Hashtable.Add throws if two connectors share an ID, and that exception leaves this
        // method.
        if (only_symbol_graphics)
        {
          if (layer.LayerConnectors != null)
          {
            connectorNames = new Hashtable(layer.LayerConnectors.Length);
            foreach (FTConnector conn in layer.LayerConnectors)
            {
              connectorNames.Add(conn.ID, conn.name);
            }
          }
        }
        foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive shape in layer._f37e1_)
        {
          WritePrimitive(shape, bin_ref, connectorNames);
        }
      }
      if (layer.LayerConnectors != null)
      {
        // Numbering restarts at 1 for each layer, in the same order as the renaming above, so
        // numbers match names. The indexer overwrites any existing entry, so a repeated ID keeps
        // its last number.
        int number = 1;
        foreach (FTConnector conn in layer.LayerConnectors)
        {
          connectorIndices[conn.ID] = number;
          WriteConnector(conn, number++, save_selection_flag);
        }
      }
      output.WriteEndElement();
    }

    /// <summary>
    /// The whole element is skipped when the format equals a default-constructed one.
    /// </summary>
    private void WriteDesignationFormat(DesignationFormat format)
    {
      if (!format.Equals(new DesignationFormat()))
      {
        OpenElement(TagDesignationFormatStrings);
        // Inherit is always written once the element exists, while the strings are written only
        // when non-empty.
        WriteBoolAttribute(TagInherit, format.inherit);
        if (!string.IsNullOrEmpty(format.fluidic))
        {
          WriteStringAttribute(TagFluidic, format.fluidic);
        }
        if (!string.IsNullOrEmpty(format.electric))
        {
          WriteStringAttribute(TagElectric, format.electric);
        }
        if (!string.IsNullOrEmpty(format.general))
        {
          WriteStringAttribute(TagUserDefined, format.general);
        }
        DesignationFormat defaults = new DesignationFormat(); // default values
        // This frame flag is written unconditionally; the flags after it are written only when
        // they differ from the defaults.
        WriteBoolAttribute(TagFrameFluidic, format._f404_);
        if (format._f405_ != defaults._f405_)
        {
          WriteBoolAttribute(TagFrameElectric, format._f405_);
        }
        if (format._f1b45_ != defaults._f1b45_)
        {
          WriteBoolAttribute(TagFrameUserDefined, format._f1b45_);
        }
        if (format._f1b46_ != defaults._f1b46_)
        {
          WriteBoolAttribute(TagFrameFreeInput, format._f1b46_);
        }
        if (format._f25d4_ != defaults._f25d4_)
        {
          WriteBoolAttribute(TagNumberBeforeComponent, format._f25d4_);
        }
        output.WriteEndElement();
      }
    }

    public bool WriteCircuitFile(string filename, FTCircuit circuit, string basePath, bool only_symbol_graphics, bool compress_file)
    {
      // Forwards to the full overload with fixed values for the remaining three parameters.
      return WriteCircuitFile(filename, circuit, basePath, only_symbol_graphics, compress_file, false, null, true);
    }

    /// <summary>
    /// Writes one tree node as a circuits section, then recurses into its children. The count
    /// parameter is shared by reference across the whole recursion and drives progress reporting. A
    /// failed circuit or child makes the result false, but writing carries on with the rest.
    /// </summary>
    private bool WriteTreeNode(FTTreeNode tree, string basePath, bool embedCircuits, bool compress_file, ProgressForm.SetProgressBarValueDelegate set_progress_val, int totalCircuits, ref int count)
    {
      bool result = true;
      try
      {
        // When SharedResources._f3355_ is set and FTTreeNode._f4328_ rejects the node, the node
        // and its whole subtree are skipped and reported as success.
        if (SharedResources._f3355_ && !FTTreeNode._f4328_(tree))
        {
          return true;
        }
        // Sets the compression flag on the instance so nested writers see it.
        compress_output = compress_file;
        OpenElement(TagSection);
        WriteStringAttribute(TagType, TagCircuits);
        if (tree.Circuits != null)
        {
          // TagCount holds the node's own circuits, while TagTotalCount holds the AllCircuits
          // count.
          output.WriteAttributeString(TagCount, tree.Circuits.Count.ToString());
        }
        if (tree.AllCircuits != null)
        {
          output.WriteAttributeString(TagTotalCount, tree.AllCircuits.Count.ToString());
        }
        if (SharedResources._f3355_)
        {
          // Replaces the node text in the model itself, not just in the output.
          tree.text = SharedResources.FindTranslationKey(tree.text, SharedResources.language_program);
        }
        output.WriteAttributeString(TagName, tree.text);
        // When _f4887_ is set, every node setting up to the user data is left out, and only the
        // name, circuits and children are written.
        if (!_f4887_)
        {
          if ((tree._f2ee6_ != default(FTCircuit._f2ee5_)) || (!tree._f2ee7_))
          {
            OpenElement(TagDisplayOptions);
            if ((tree._f2ee6_ != default(FTCircuit._f2ee5_)))
            {
              WriteLineJumpStyleAttribute(TagLineJumpStyle, tree._f2ee6_);
            }
            if (!tree._f2ee7_)
            {
              WriteBoolAttribute(TagInheritLineJumpStyle, tree._f2ee7_);
            }
            output.WriteEndElement();
          }
          OpenElement(TagBasicLength);
          // Writes 1.5 times basic_unit, converted from mm into the node's unit. For example, a
          // basic_unit of 2 gives 3 mm in that unit.
          WriteDoubleAttribute(TagM, FTConvert.UnitLengthFromMM((1.5 * tree.basic_unit), tree._f2eea_));
          WriteLengthUnitAttribute(TagUnit, tree._f2eea_);
          if (tree._f2eeb_)
          {
            WriteBoolAttribute(TagInherit, true);
          }
          output.WriteEndElement();
          // Puts a human-readable XML comment into the output. With basic_unit 2, it reads 1 =
          // about 0.0833 M = 0.25 mm = about 0.00984 in.
          output.WriteComment(string.Format(_f138_, "Unit conversion: 1 = {0} M = {1} mm = {2} in",
            0.25 / (1.5 * tree.basic_unit),
            0.25,
            0.25 / 25.4));
          // The element appears when inheritance is off or the designation list is non-empty.
          // Designations are written only with inheritance off, so with inheritance on and a
          // non-empty list the element is empty.
          if ((!tree._f2dda_) || ((tree._f2dd9_ != null) && (tree._f2dd9_.Count > 0)))
          {
            OpenElement(TagAutoAttribDisplay);
            if (!tree._f2dda_)
            {
              WriteBoolAttribute(TagInherit, tree._f2dda_);
            }
            if (!tree._f2dda_)
            {
              WriteDesignations(tree._f2dd9_);
            }
            output.WriteEndElement();
          }
          if (tree.drawing_frame != null)
          {
            // The frame file path is stored relative to basePath.
            if ((!string.IsNullOrEmpty(tree.drawing_frame.file_name)) || (tree.drawing_frame.inherit))
            {
              OpenElement(TagDrawingFrame);
              if (!string.IsNullOrEmpty(tree.drawing_frame.file_name))
              {
                WriteStringAttribute(TagSrc, GetRelPath(tree.drawing_frame.file_name, basePath));
              }
              if (tree.drawing_frame.inherit)
              {
                WriteBoolAttribute(TagInherit, true);
              }
              output.WriteEndElement();
            }
          }
          WriteDesignationFormat(tree.designation_format);
          // The check is for null, not empty, so empty strings still open this element. The
          // verbose flags are written only inside it.
          if (((tree._f1292_ != null) || (tree._f1294_ != null)) || (tree._f1293_ != null))
          {
            OpenElement(TagDetailedDesignation);
            if (tree._f1292_ != null)
            {
              WriteStringAttribute(TagInstallationId, tree._f1292_);
            }
            if (tree._f1294_ != null)
            {
              WriteStringAttribute(TagCircuitId, tree._f1294_);
            }
            if (tree._f1293_ != null)
            {
              WriteStringAttribute(TagLocationId, tree._f1293_);
            }
            if (!tree._f2dd0_)
            {
              WriteBoolAttribute(TagInheritVerboseVariable, tree._f2dd0_);
            }
            if (tree._f2dd1_)
            {
              WriteBoolAttribute(TagVerboseVariable, tree._f2dd1_);
            }
            output.WriteEndElement();
          }
          if (tree._f22f9_ != null)
          {
            OpenElement(TagCrossReference);
            WriteStringAttribute(TagFormatString, tree._f22f9_);
            if (tree._f2585_)
            {
              WriteBoolAttribute(TagSuppressInherited, tree._f2585_);
            }
            output.WriteEndElement();
          }
          // The drawing-layer section is always written in this branch, even when every layer is
          // at its default.
          WriteDrawingLayers(tree.DrawingLayers);

          if (!string.IsNullOrEmpty(tree._f22fb_))
          {
            OpenElement(TagLanguage);
            WriteStringAttribute(TagIdent, tree._f22fb_);
            output.WriteEndElement();
          }
          if (!string.IsNullOrEmpty(tree._f22fc_))
          {
            OpenElement(TagCustomLanguage);
            WriteStringAttribute(TagIdent, tree._f22fc_);
            output.WriteEndElement();
          }
          if (!string.IsNullOrEmpty(tree._f22fd_))
          {
            OpenElement(TagTranslationTable);
            WriteStringAttribute(TagSrc, GetRelPath(tree._f22fd_, basePath));
            output.WriteEndElement();
          }

          // Only non-inherited attributes are written, yet the element appears whenever the list
          // exists.
          if (tree.UserAttributes != null)
          {
            OpenElement(TagUserData);
            foreach (FTComponent.ComponentAttribute attr in tree.UserAttributes)
            {
              if (!attr.inherited)
              {
                WriteComponentAttribute(attr, false);
              }
            }
            output.WriteEndElement();
          }
        }
        if (tree.Circuits != null)
        {
          // write own circuits
          foreach (FTCircuit circuit in tree.Circuits)
          {
            if (set_progress_val != null)
            {
              // Post-increment means a report is made after the 1st, 11th, 21st circuit and so on,
              // using the increased count. With 50 circuits, the first report is 2% and the second
              // is 22%. A total below 1 gives 0 and avoids dividing by zero.
              if (count++ % 10 == 0) // set progress
              {
                int percent = totalCircuits < 1 ? 0 : ((count * 100) / totalCircuits);
                set_progress_val(percent);
              }
            }
            if (embedCircuits)
            {
              // With SharedResources._f3355_ set, circuits whose page view is invalid are dropped.
              // Otherwise they are written with visible set to false.
              if (!SharedResources._f3355_ || !circuit.page_view.invalid)
              {
                if (SharedResources._f3355_)
                {
                  circuit.description = SharedResources.FindTranslationKey(circuit.description, SharedResources.language_program);
                }

                OpenElement(TagFile);
                if (circuit.file_name != null && circuit.file_name.Length > 0)
                {
                  // With _f4888_ set, only the bare file name is kept, with every
                  // underscore-plus-digit pair removed. For example, "pump_1.ct" becomes "pump.ct"
                  // and "a_12.ct" becomes "a2.ct".
                  if (_f4888_)
                  {
                    string name = Path.GetFileName(circuit.file_name);
                    if (name.Contains("_"))
                    {
                      name = System.Text.RegularExpressions.Regex.Replace(name, @"_\d", "");
                    }
                    output.WriteAttributeString(TagName, name);
                  }
                  else
                  {
                    output.WriteAttributeString(TagName, GetRelPath(circuit.file_name, basePath));
                  }
                }
                WriteLongAttribute(TagInternalID, circuit.ID);
                if (circuit.page_view.invalid)
                {
                  WriteBoolAttribute(TagVisible, false);
                }
                // The circuit is written with no file name while its file element is still open. A
                // failure sets the result to false but the loop continues.
                if (!WriteCircuitFile(null, circuit, basePath, false, compress_file))
                {
                  result = false;
                }
                output.WriteEndElement();
              }
            }
            else if (circuit.file_name != null)
            {
              // Circuits with a null file name are not written in reference mode, although they
              // were still counted for progress.
              OpenElement(TagFileRef);
              output.WriteAttributeString(TagSrc, GetRelPath(circuit.file_name, basePath));
              if (circuit.page_view.invalid)
              {
                WriteBoolAttribute(TagVisible, false);
              }
              output.WriteEndElement();
            }
          }
        }
        if (tree.TreeNodes != null)
        {
          // write childnodes
          foreach (FTTreeNode childtree in tree.TreeNodes)
          {
            // Children share the same count and progress callback, so percentages cover the whole
            // tree.
            if (!WriteTreeNode(childtree, basePath, embedCircuits, compress_file, set_progress_val, totalCircuits, ref count))
            {
              result = false;
            }
          }
        }

        output.WriteEndElement();
      }
      catch
      {
        // Any exception makes this node report failure.
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Writes a whole project to filename. It returns false for a null project, a null filename, a
    /// read-only existing file, an exception or a failed read-back check.
    /// </summary>
    public bool WriteProjectFile(string filename, FTProject prj, bool compress_file, ProgressForm.SetProgressBarValueDelegate set_progress_val)
    {
      if (prj == null)
      {
        return false;
      }

      bool embedCircuits = prj._f1e63_;
      bool encrypt = false;

      // Asks for the large object heap to be compacted on the next collection, then forces that
      // collection before writing.
      GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
      GC.Collect();

      // Both password overrides apply only when writing to a file. If both flags are set, the
      // second assignment wins.
      if (SharedResources._f2da9_ && filename != null)
      {
        prj.circuit_tree.password = SharedResources._f33c0_;
      }

      if (SharedResources._f2daa_ && filename != null)
      {
        prj.circuit_tree.password = SharedResources._f33c1_;
      }

      // A non-empty password forces both encryption and compression.
      if ((filename != null) && (prj.circuit_tree.password != null) && (prj.circuit_tree.password.Length > 0))
      {
        encrypt = compress_file = true;
      }

      compress_output = compress_file;

      XmlWriterSettings settings = new XmlWriterSettings();
      settings.Indent = true;

      FileStream s = null;
      AesCryptoStream crypto = null;
      GZipStream zip = null;
      bool result = true;

      try
      {
        s = null;
        crypto = null;
        zip = null;
        if (filename != null)
        {
          if (File.Exists(filename))
          {
            // An existing read-only file is never overwritten. Other attributes are reset to
            // Normal, and any failure to do so is ignored.
            if ((File.GetAttributes(filename) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
              return false;
            }
            try
            {
              File.SetAttributes(filename, FileAttributes.Normal);
            }
            catch
            {
            }
          }
          if (compress_file)
          {
            // The FileStream is the bottom layer. With encryption, header bytes from
            // SharedResources are written unencrypted before the crypto stream, and gzip sits on
            // top. The gzip streams are created with leaveOpen true, so each layer is closed
            // separately below.
            s = new FileStream(filename, FileMode.Create);
            if (encrypt)
            {
              s.Write(SharedResources._f33a4_, 0, SharedResources._f33a4_.Length);
              crypto = CreateEncryptStream(s, prj.circuit_tree.password);
              zip = new GZipStream(crypto.cs, CompressionMode.Compress, true);
            }
            else
            {
              zip = new GZipStream(s, CompressionMode.Compress, true);
            }
          }
          if (compress_file)
          {
            output = XmlWriter.Create(zip, settings);
          }
          else
          {
            // Uncompressed output goes straight to the file path.
            output = XmlWriter.Create(filename, settings);
          }
          output.WriteStartDocument();
          // determine minimal FT version to be written
          int minVersion;
          // The first matching flag wins, checked from the highest version down. For example, with
          // both _f2f3b_ and _f2f28_ set the result is 14.
          if (prj._f330a_)
          {
            minVersion = 15;
          }
          else if (prj._f2f3b_)
          {
            minVersion = 14;
          }
          else if (prj._f2f3a_)
          {
            minVersion = 13;
          }
          else if (prj._f2f3c_)
          {
            minVersion = 12;
          }
          else if (prj._f2f39_)
          {
            minVersion = 11;
          }
          else if ((prj._f439f_) || (prj._f2f38_))
          {
            minVersion = 10;
          }
          else if ((prj._f2f3d_) || (prj._f2f3e_))
          {
            minVersion = 9;
          }
          else if ((prj._f2f35_) || (prj._f2f34_) || (prj._f2f33_))
          {
            minVersion = 8;
          }
          else if (prj._f2f32_)
          {
            minVersion = 6;
          }
          else if (prj._f2f2e_)
          {
            minVersion = 5;
          }
          else if (prj._f2f29_)
          {
            minVersion = 4;
          }
          else if (prj._f2f28_)
          {
            minVersion = 3;
          }
          else
          {
            minVersion = 2;
          }
          int requiredVersion = prj.GetRequiredKBVersion(_f132f_);
          // The required version only raises the value; flags giving 8 with a required version of
          // 11 result in 11.
          if (requiredVersion > minVersion)
          {
            minVersion = requiredVersion;
          }
          // The version number is appended to the root element name.
          OpenElement(TagFluidtools + minVersion.ToString());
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
          if (prj._f437c_)
          {
            WriteBoolAttribute(TagSimulateSinglePages, true);
          }
          // Each of these three start numbers is written only for the exact value tested; any
          // other value leaves the attribute out.
          if (prj._fed3_ == 0)
          {
            WriteIntAttribute(TagDigitalPortStartNum, 0);
          }
          if (prj._fed4_ == 1)
          {
            WriteIntAttribute(TagEasyPortDigitalStartNum, 1);
          }
          if (prj._fed5_ == 0)
          {
            WriteIntAttribute(TagEasyPortAnalogStartNum, 0);
          }
          if (prj._f4376_)
          {
            WriteBoolAttribute(TagZalleviaLib, true);
          }
          if (SharedResources._f2daa_)
          {
            WriteDateTimeAttribute(TagCreationDate, prj._f2ed6_);
          }
          if (prj._f4381_)
          {
            WriteStringAttribute(TagLineTokenDelimiter, prj._f4380_.ToString());
          }

          WriteFileStamp(filename);
          // Static position numbers are serialized only when they are not at default settings.
          // Serializer errors are swallowed, so the project is still written.
          if ((prj.StaticPosNo != null) && (!prj.StaticPosNo.HasDefaultSettings()))
          {
            try
            {
              ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoSerializer ser = new ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoSerializer();
              ser.WriteTo(prj.StaticPosNo, output);
            }
            catch
            { }
          }

          if (prj.circuit_tree != null)
          {
            // totalCircuits comes from AllCircuits and count starts at 0. The directory of the
            // target file is the base for all relative paths.
            int totalCircuits = prj.circuit_tree.AllCircuits != null ? prj.circuit_tree.AllCircuits.Count : 0;
            int count = 0;
            if (!WriteTreeNode(prj.circuit_tree, Path.GetDirectoryName(filename), embedCircuits, compress_file, set_progress_val, totalCircuits, ref count))
            {
              result = false;
            }
          }
          // The root is closed and the writer flushed before gzip is closed. Gzip is then closed
          // before the crypto stream, and that before the file, so each layer flushes into the one
          // below it.
          output.WriteEndElement();
          output.WriteEndDocument();
          output.Flush();
          output.Close();
          if (compress_file)
          {
            if (zip != null)
            {
              zip.Close();
              zip.Dispose();
            }
            if (crypto != null)
            {
              crypto.Close();
              crypto.Dispose();
            }
            s.Close();
          }
          if ((filename != null) && (File.Exists(filename)))
          {
            // Optionally reads the file back using the password. Fewer than 100 bytes or a null
            // result returns false at once. A final byte other than 0x3e, or any exception, marks
            // the write as failed.
            if (SharedResources.VerifyFileWrite)
            {
              try
              {
                byte[] written = ReadFileBytes(filename, prj.circuit_tree.password);
                if (written == null || written.Length < 100)
                {
                  return false;
                }
                if (written[written.Length - 1] != 0x3e)
                {
                  result = false;
                }
              }
              catch
              {
                result = false;
              }
            }
            if (result)
            {
              // Only on success is the file's UTC last-write time stored on the project as a file
              // time.
              DateTime lastWrite = File.GetLastWriteTimeUtc(filename);
              prj._f1e62_ = lastWrite.ToFileTime();
            }
          }
          return result;
        }
      }
      catch
      {
        // On an exception the writer is closed if it exists, and the method falls through to
        // return false.
        output?.Close();
      }
      return false;
    }

    /// <summary>
    /// Builds a clipboard document in memory and returns it as a string, or null if anything
    /// throws.
    /// </summary>
    public string WriteClipboardXml(ArrayList items, bool write_plain_mode)
    {
      XmlWriterSettings settings = new XmlWriterSettings();
      settings.Indent = true;

      try
      {
        StringBuilder builder = new StringBuilder();
        output = XmlWriter.Create(builder, settings);
        output.WriteStartDocument();
        OpenElement(TagFluidtools);
        if (creator_app != null)
        {
          WriteStringAttribute(TagCreator, creator_app);
        }
        if (creator_version != null)
        {
          WriteStringAttribute(TagVersion, creator_version);
        }
        WriteFileStamp("Clipboard");
        OpenElement(TagSection);
        WriteStringAttribute(TagType, _f487b_);
        WriteIntAttribute(TagProcessId, SharedResources._f33e5_);
        if ((items != null) && (items.Count > 0))
        {
          // write graphics to Clipboard
          Hashtable connectorNames = new Hashtable(items.Count);
          // First pass: each LayerInfo array is written as symbol layers, in symbol-only mode and
          // with its own bin_ref and connector-index maps.
          foreach (object graph in items)
          {
            if (graph is FTComponent.ComponentGraphics.LayerInfo[])
            {
              Dictionary<string, int> bin_ref = new Dictionary<string, int>();
              Dictionary<long, int> connectorIndices = new Dictionary<long, int>();
              foreach (FTComponent.ComponentGraphics.LayerInfo layer in (FTComponent.ComponentGraphics.LayerInfo[])graph)
              {
                WriteGraphicsLayer(true, false, bin_ref, connectorIndices, layer);
              }
            }
          }
          // Only the first single LayerInfo in the list is written as a layer header, because the
          // loop breaks after it.
          foreach (object obj in items)
          {
            if (obj is FTComponent.ComponentGraphics.LayerInfo)
            {
              OpenElement(TagLayer);
              WriteStringAttribute(TagName, ((FTComponent.ComponentGraphics.LayerInfo)obj).name);
              WriteStringAttribute(TagDescription, ((FTComponent.ComponentGraphics.LayerInfo)obj).description);
              WriteDoubleAttribute(TagRefX, ((FTComponent.ComponentGraphics.LayerInfo)obj).reference_x);
              WriteDoubleAttribute(TagRefY, ((FTComponent.ComponentGraphics.LayerInfo)obj).reference_y);
              output.WriteEndElement();
              break;
            }
          }
          // Standalone connectors are renamed "100000", "100001", and so on, in list order. Their
          // IDs go into connectorNames, and a duplicate ID throws, which makes the method return
          // null.
          int connectorNumber = 100000;
          foreach (object obj in items)
          {
            if (obj is FTConnector)
            {
              FTConnector conn = (FTConnector)obj;
              conn.name = connectorNumber.ToString();
              connectorNumber++;
              connectorNames.Add(conn.ID, conn.name);
            }
          }
          // Numbering restarts so that WriteConnector gets the same numbers as the names just
          // assigned, since both passes visit connectors in the same order.
          connectorNumber = 100000;
          foreach (object obj in items)
          {
            if (obj is FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive)
            {
              FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive shape = (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive)obj;
              WritePrimitive(shape, null, connectorNames);
            }
            else if (obj is FTConnector)
            {
              FTConnector conn = (FTConnector)obj;
              WriteConnector(conn, connectorNumber++, false);
            }
            else if (obj is FTCircuit)
            {
              FTCircuit subCircuit = (FTCircuit)obj;
              OpenElement(TagFile);
              if (!string.IsNullOrEmpty(subCircuit.file_name))
              {
                WriteStringAttribute(TagName, subCircuit.file_name);
              }
              // A copied circuit is written with no base path and no compression, and its result
              // is ignored.
              WriteCircuitFile(null, subCircuit, null, false, false);
              output.WriteEndElement();
            }
            else if (obj is FTComponent.ComponentAttribute)
            {
              FTComponent.ComponentAttribute attribute = (FTComponent.ComponentAttribute)obj;
              WriteComponentAttribute(attribute, false);
            }
          }
        }
        // The first call closes the section and the second closes the root element.
        output.WriteEndElement();
        output.WriteEndElement();
        output.WriteEndDocument();
        output.Flush();
        output.Close();
        return builder.ToString();
      }
      catch
      {
      }
      return null;
    }

    /// <summary>
    /// Puts the clipboard XML on the data object, as plain text when write_plain_mode is true and
    /// under FTClipBoardDataFormat otherwise. It returns false only if an exception is thrown.
    /// </summary>
    public bool PutOnDataObject(DataObject DataObj, ArrayList items, bool write_plain_mode)
    {
      XmlWriterSettings settings = new XmlWriterSettings();
      settings.Indent = true;

      try
      {
        string xml = WriteClipboardXml(items, write_plain_mode);
        if (write_plain_mode)
        {
          DataObj.SetData(DataFormats.Text, xml);
        }
        else
        {
          DataObj.SetData(FTClipBoardDataFormat, xml);
        }
        return true;
      }
      catch
      {
      }
      return false;
    }
  }
}
