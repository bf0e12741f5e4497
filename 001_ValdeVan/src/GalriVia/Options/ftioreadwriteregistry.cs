/*
 * Reads and writes the layer table of a DrawingLayersOption in the registry under HKCU. It does
 * this by adding IDrawingLayersOptionVisitor handling to the registry settings reader and writer.
 * Each layer is stored as several values in the option's own subkey. The value names are a shared
 * prefix, then the layer index, then an optional suffix for line style, pen width, colour,
 * visibility or editability. The writer deletes and rebuilds that subkey. The reader resets the
 * option, collects the indices found in the value names and fills a new DrawingLayer for each
 * index. Both swallow any exception and keep whatever state had been reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Globalization;
using Microsoft.Win32;
using GalriVia;
using ValdeVan.FluidTools.Config.Base.IO;
using System.Text.RegularExpressions;


namespace GalriVia.Options
{
    #region Registry Reader

    internal class FTRegistrySettingsReader : RegistrySettingsReader, IDrawingLayersOptionVisitor
    {
        /// <summary>
        /// The first run of digits in a value name is taken as the layer index, so "Layer12Color"
        /// gives 12.
        /// </summary>
        private Regex m_DigitContainingValueName = new Regex(@"\d+", RegexOptions.Compiled);

        /// <summary>
        /// The path goes to the base reader, and Visit later reads it back as
        /// m_RegistryPathWithinHKCU.
        /// </summary>
        protected internal FTRegistrySettingsReader(String registryPathWithinHKCU) : base(registryPathWithinHKCU) { }


        public void Visit(GalriVia.Options.DrawingLayersOption option)
        {
            try
            {
                // Reset runs before anything is read, so a missing subkey or an early exception
                // leaves the option at its reset value rather than at an older one.
                option.Reset();

                using (RegistryKey restoreKey = OpenSubKeyForReading(m_RegistryPathWithinHKCU, option.Ident))
                {
                    if (restoreKey == null)
                        return;

                    // parsed layer info from registry into dictionary indexed by the layer-index
                    Dictionary<int, FTCircuit.DrawingLayer> moduleSettings = new Dictionary<int, FTCircuit.DrawingLayer>();
                    // This first pass only gathers indices. One layer stored with several values
                    // yields the same index several times, and ContainsKey keeps one entry per
                    // index. A name with no digits gives an empty match, which int.TryParse
                    // rejects, so that name is skipped.
                    foreach (String valueName in restoreKey.GetValueNames())
                    {
                        int layerIndex;
                        if (!String.IsNullOrEmpty(valueName) && int.TryParse(m_DigitContainingValueName.Match(valueName).Value, out layerIndex))
                            if (!moduleSettings.ContainsKey(layerIndex))
                                moduleSettings.Add(layerIndex, new FTCircuit.DrawingLayer());
                    }

                    foreach (KeyValuePair<int, FTCircuit.DrawingLayer> mss in moduleSettings)
                    {
                        FTCircuit.DrawingLayer moduleLayerInfo = mss.Value; // alias for better readability of following lines

                        // The bare prefix plus index holds the description, and the suffixed names
                        // hold the other fields. A field whose value is absent or fails to parse
                        // keeps the value of the freshly constructed DrawingLayer.
                        String layerPathBegin = FTSettingsReaderWriterConsts.SettingNames.Layer + mss.Key;

                        Object layerDesciption = restoreKey.GetValue(layerPathBegin);
                        if (layerDesciption != null)
                            moduleLayerInfo.description = layerDesciption.ToString();

                        Object lineStyle = restoreKey.GetValue(layerPathBegin + FTSettingsReaderWriterConsts.SettingNames.LineStyle);
                        if (lineStyle != null)
                            moduleLayerInfo.lineStyle = LegacyCircuitReader.StringToLineStyle(lineStyle.ToString(), moduleLayerInfo.lineStyle);

                        Object penWidth = restoreKey.GetValue(layerPathBegin + FTSettingsReaderWriterConsts.SettingNames.PenWidth);
                        double layerWidth;
                        // The width is parsed with the invariant culture to match the writer, so
                        // "1.5" reads the same on any locale.
                        if (penWidth != null && double.TryParse(penWidth.ToString(),
                                        NumberStyles.Number, CultureInfo.InvariantCulture, out layerWidth)
                           )
                            moduleLayerInfo.lineWidth = layerWidth;

                        // Colours are stored as "#AARRGGBB". With the '#' removed, "FF0000FF"
                        // parses as hex to the int -16776961, and FromArgb splits that back into
                        // A=FF, R=00, G=00, B=FF.
                        Object moduleColor = restoreKey.GetValue(layerPathBegin + FTSettingsReaderWriterConsts.SettingNames.Color);
                        int colorArgb;
                        if (moduleColor != null && int.TryParse(moduleColor.ToString().Replace("#", ""),
                                        NumberStyles.HexNumber, CultureInfo.InvariantCulture, out colorArgb)
                           )
                            moduleLayerInfo.color = Color.FromArgb(colorArgb);

                        // The writer passes plain bools to SetValue, which the registry keeps as
                        // the strings "True" or "False" that bool.TryParse accepts.
                        Object isVisible = restoreKey.GetValue(layerPathBegin + FTSettingsReaderWriterConsts.SettingNames.Visible);
                        bool visible;
                        if (isVisible != null && bool.TryParse(isVisible.ToString(), out visible))
                            moduleLayerInfo.visible = visible;

                        Object isEditable = restoreKey.GetValue(layerPathBegin + FTSettingsReaderWriterConsts.SettingNames.Editable);
                        bool editable;
                        if (isEditable != null && bool.TryParse(isEditable.ToString(), out editable))
                            moduleLayerInfo.editable = editable;
                    }

                    // fit into restore map; might throw an exception if the stored data is invalid -> ignored
                    {
                        int maxLayerWithModuleSettings = 255; // 0..255 is the sane minimum for layer indexing
                        foreach (KeyValuePair<int, FTCircuit.DrawingLayer> mss in moduleSettings)
                            if (mss.Key > maxLayerWithModuleSettings) maxLayerWithModuleSettings = mss.Key;

                        // Example: if indices up to 300 were read and the array has 256 slots, a
                        // new array of 301 slots replaces it. Only the read indices are filled and
                        // every other slot is null. If every index fits the current length, the
                        // layers are written into the existing array instead.
                        if (maxLayerWithModuleSettings >= option.Value.Length)
                            option.Value = new FTCircuit.DrawingLayer[maxLayerWithModuleSettings + 1];

                        foreach (KeyValuePair<int, FTCircuit.DrawingLayer> mss in moduleSettings)
                            option.Value[mss.Key] = mss.Value;
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
    #endregion

    #region Registry Writer

    internal class FTRegistrySettingsWriter : RegistrySettingsWriter, IDrawingLayersOptionVisitor
    {
        protected internal FTRegistrySettingsWriter(String registryPathWithinHKCU) : base(registryPathWithinHKCU) { }


        public void Visit(DrawingLayersOption option)
        {
            // With no open root key, nothing is written and the option's subkey is left as it was.
            if (m_OutputRootNode == null)
                return;

            try
            {
                // initial clean up
                if (m_OutputRootNode.OpenSubKey(option.Ident) != null)
                    m_OutputRootNode.DeleteSubKeyTree(option.Ident);

                RegistryKey allLayerSettingsRootKey = m_OutputRootNode.CreateSubKey(option.Ident);

                // A null table still leaves an empty subkey behind.
                if (option.Value == null)
                    return;

                // This default layer is the reference for both the skip test below and each
                // per-field comparison.
                FTCircuit.DrawingLayer default_mls = new FTCircuit.DrawingLayer();
                for (int i = 0; i < option.Value.Length; ++i)
                {
                    FTCircuit.DrawingLayer layerInfo = option.Value[i];

                    // Layers equal to a default layer are not written at all, keeping the
                    // key small.
                    if ((layerInfo == null) || (FTCompare.SymbolLayerEqual(layerInfo, default_mls)) )
                        continue;

                    // The index i is embedded in every value name; this is how the reader's digit
                    // regex recovers the layer slot.
                    String layerPathBegin = FTSettingsReaderWriterConsts.SettingNames.Layer + i;

                    // When only non-default values are saved, only fields that differ from the default are written; otherwise
                    // every field of a non-default layer is.
                    if (!SaveOnlyOptionsWithoutDefaultValue || !string.IsNullOrEmpty(layerInfo.description))
                        allLayerSettingsRootKey.SetValue(layerPathBegin, layerInfo.description);

                    // Writing A, R, G and B as two hex digits each produces the "#AARRGGBB" text
                    // that the reader parses back into one ARGB int.
                    if (!SaveOnlyOptionsWithoutDefaultValue || layerInfo.color.ToArgb() != default_mls.color.ToArgb())
                        allLayerSettingsRootKey.SetValue(layerPathBegin + FTSettingsReaderWriterConsts.SettingNames.Color, String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", layerInfo.color.A, layerInfo.color.R, layerInfo.color.G, layerInfo.color.B));

                    if (!SaveOnlyOptionsWithoutDefaultValue || layerInfo.lineStyle != default_mls.lineStyle)
                        allLayerSettingsRootKey.SetValue(layerPathBegin + FTSettingsReaderWriterConsts.SettingNames.LineStyle, LegacyCircuitReader.LineStyleToString(layerInfo.lineStyle));

                    // The invariant culture keeps a '.' decimal point, so the reader's invariant
                    // parse gets the same number back on any locale.
                    if (!SaveOnlyOptionsWithoutDefaultValue || layerInfo.lineWidth != default_mls.lineWidth)
                        allLayerSettingsRootKey.SetValue(layerPathBegin + FTSettingsReaderWriterConsts.SettingNames.PenWidth, layerInfo.lineWidth.ToString(CultureInfo.InvariantCulture));

                    if (!SaveOnlyOptionsWithoutDefaultValue || layerInfo.visible != default_mls.visible)
                        allLayerSettingsRootKey.SetValue(layerPathBegin + FTSettingsReaderWriterConsts.SettingNames.Visible, layerInfo.visible);

                    if (!SaveOnlyOptionsWithoutDefaultValue || layerInfo.editable != default_mls.editable)
                        allLayerSettingsRootKey.SetValue(layerPathBegin + FTSettingsReaderWriterConsts.SettingNames.Editable, layerInfo.editable);
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
    #endregion
}
