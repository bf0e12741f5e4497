/*
 * Holds project settings for failure models. A FailureModels container has a list of
 * FailureStandard entries, and each entry carries a repair mode, colours, delay timings and a list
 * of FailureModel components with knowledge-base entries and property values. The Clone methods
 * call down through these levels: FailureModels.Clone clones each standard, and each standard
 * clones each of its components. Fields not rebuilt this way are copied by reference from
 * MemberwiseClone. A TypeConverter turns an array of drawing layers into a single string and back.
 * It puts '|' between layers and ';' between the six fields of each layer, and writes "default"
 * for a null slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Design;
using System.ComponentModel;
using System.Globalization;
using ValdeVan.Common;
using System.Drawing.Printing;

namespace GalriVia
{
    public class ProjectSettings
    {
        public class FailureModels
        {
            public FailureModels()
            {
            }

            public bool Enabled = true;
            public List<FailureStandard> Standards = new List<FailureStandard>(); // Standards with repair modes...
            public string Info = "";
            public string Password;
            public bool ReadOnly = false;

            // The names the file reader and writer use for these settings.

            public FailureModels Clone()
            {
                // MemberwiseClone copies Enabled, Info, Password and ReadOnly. The Standards list
                // is then replaced with a new list of cloned standards, so editing a standard in
                // the copy does not change the original.
                FailureModels result = (FailureModels)this.MemberwiseClone();
                result.Standards = new List<FailureModels.FailureStandard>(Standards.Count);
                foreach (FailureStandard standard in Standards)
                {
                    result.Standards.Add(standard.Clone());
                }
                return result;
            }

            /// <summary>
            /// A linear search that returns the first standard whose Title matches exactly, using
            /// case-sensitive ordinal string equality. It returns null when nothing matches.
            /// Because exceptions are swallowed, a null Standards list also gives null instead of
            /// throwing.
            /// </summary>
            public FailureStandard FindStandard(string title)
            {
                try
                {
                    foreach (FailureModels.FailureStandard std in Standards)
                        if (std.Title == title)
                            return std;
                }
                catch
                {
                }
                return null;
            }

            public class FailureStandard
            {
                /// <summary>
                /// All has the same value as None, and _e1d3_ and _e1d4_ share the values of Manual
                /// and Automatic. A switch or lookup by value therefore cannot tell these pairs
                /// apart.
                /// </summary>
                public enum RepairMode { None = 0, Manual = 1, Automatic = 2, All = None, _e1d3_ = Manual, _e1d4_ = Automatic }

                public const int DefaultDelay = 5;

                public bool Changed;

                /// <summary>
                /// Returns -1 when the delay is negative, 0 when it is zero, and otherwise the
                /// local clock plus the delay, in ticks. With the default FirstDelaySeconds of -1
                /// this gives -1. Each read takes the clock again, so two reads a moment apart
                /// return different ticks.
                /// </summary>
                public long FirstDueTicks {
                    get
                    {
                        if (FirstDelaySeconds < 0)
                            return -1;
                        if (FirstDelaySeconds > 0)
                        {
                            DateTime now = DateTime.Now;
                            now = now.Add(new System.TimeSpan(0, 0, FirstDelaySeconds));
                            return now.Ticks;
                        }
                        return 0;
                    }
                }
                /// <summary>
                /// Follows the same rules as FirstDueTicks. With the default of 5 seconds, it
                /// returns the ticks for five seconds after the moment it is read.
                /// </summary>
                public long SecondDueTicks
                {
                    get
                    {
                        if (SecondDelaySeconds < 0)
                            return -1;
                        if (SecondDelaySeconds > 0)
                        {
                            DateTime now = DateTime.Now;
                            now = now.Add(new System.TimeSpan(0, 0, SecondDelaySeconds));
                            return now.Ticks;
                        }
                        return 0;
                    }
                }

                public string Title = "";
                public string Abbreviation = "";
                public string Comment = "";
                public bool Visible = true;
                public bool Active = true;

                public RepairMode Mode = RepairMode.Automatic;

                public System.Drawing.Color PendingColor = System.Drawing.Color.Yellow;
                public System.Drawing.Color RepairedColor = System.Drawing.Color.LightGreen;
                /// <summary>
                /// Copied by reference in Clone, so a cloned standard and its original refer to the
                /// same dictionary.
                /// </summary>
                public Dictionary<long, int> repaired_comp_IDs = new Dictionary<long, int>();
                public int FirstDelaySeconds = -1;
                public int SecondDelaySeconds = 5;
                public List<FailureModel> Components = new List<FailureModel>();

                // The names the file reader and writer use for these fields.

                public FailureStandard(string title = "")
                {
                    Title = title;
                }

                public class FailureModel
                {
                    public long ID;
                    public string Kind;
                    public string Designation;
                    public string Description;
                    public string Source;
                    public int Quantity;

                    public Dictionary<string, FTKB.KBClass.FTParameter> KnowledgeBaseEntries;
                    public List<FailureModel.FailureValue> Properties;

                    // The names the file reader and writer use for these fields.
                    /// <summary>The kind of the failed object: its model name.</summary>
                    public string _f1fc3_ { get { return Kind; } set { Kind = value; } }

                    public ProjectSettings.FailureModels.FailureStandard.FailureModel Clone()
                    {
                        // MemberwiseClone copies the scalar and string fields. Properties stays
                        // the same list object as in the original.
                        ProjectSettings.FailureModels.FailureStandard.FailureModel result = (ProjectSettings.FailureModels.FailureStandard.FailureModel)this.MemberwiseClone();
                        if (KnowledgeBaseEntries != null)
                        {
                            // The copy is keyed by each entry's own name rather than by the
                            // original dictionary key. If two entries have the same name, Add
                            // throws.
                            result.KnowledgeBaseEntries = new Dictionary<string, FTKB.KBClass.FTParameter>(KnowledgeBaseEntries.Count);
                            foreach (var kb in KnowledgeBaseEntries.Values)
                            {
                                result.KnowledgeBaseEntries.Add(kb.name, kb.Clone());
                            }
                        }
                        return result;
                    }

                    public class FailureValue
                    {
                        public FailureValue(string i, string v, string u)
                        {
                            ident = i;
                            value = v;
                            unit = u;
                        }
                        public string ident;
                        public string value;
                        public string unit;
                    }
                }

                /// <summary>
                /// Copies the standard together with its list of components.
                /// </summary>
                public ProjectSettings.FailureModels.FailureStandard Clone()
                {
                    // Components is rebuilt from cloned models. The colours, delays and mode are
                    // copied by MemberwiseClone.
                    ProjectSettings.FailureModels.FailureStandard result = (ProjectSettings.FailureModels.FailureStandard)this.MemberwiseClone();
                    result.Components = new List<ProjectSettings.FailureModels.FailureStandard.FailureModel>(Components.Count);
                    foreach (ProjectSettings.FailureModels.FailureStandard.FailureModel comp in Components)
                    {
                        result.Components.Add(comp.Clone());
                    }
                    return result;
                }

                /// <summary>
                /// Shows the translated title, for example in list controls.
                /// </summary>
                public override string ToString()
                {
                    return GalriVia.SharedResources.TransProg(this.Title);
                }
            }
        }
    }

    /// <summary>
    /// System.ComponentModel.TypeConverter for the <see cref="FTCircuit.DrawingLayer"/> collection.
    /// </summary>
    public class CircuitStyleArrayConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) return true;

            return base.CanConvertFrom(context, sourceType);
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)) return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = value as string;
            if (s == null) return base.ConvertFrom(context, culture, value);

            // Empty items between separators are removed. The input "A;…|default|" gives two
            // items, the second of which is "default".
            string[] items = DelimitedString.Split(s, itemSeparator, StringSplitOptions.RemoveEmptyEntries);
            // A "default" item is skipped and leaves a null slot, which ConvertTo writes back as
            // "default".
            var result = new FTCircuit.DrawingLayer[items.Length];

            for (int r = 0; r < items.Length; r++)
            {
                if (string.Equals("default", items[r], StringComparison.OrdinalIgnoreCase))
                    continue;

                result[r] = new FTCircuit.DrawingLayer();
                // Each item must have at least six ';' fields. A shorter item throws when a
                // missing index is read.
                string[] fields = DelimitedString.Split(items[r], groupSeparator, StringSplitOptions.None);

                result[r].description = fields[0];
                // If the field cannot be parsed, the new layer's own line style is passed in as
                // the fallback value.
                result[r].lineStyle = LineStyleCode.Parse(fields[1], result[r].lineStyle);
                // The colour is read as hex with an optional '#', such as "#FF102030". If parsing
                // fails, as with the width and the two flags, the layer keeps its constructor
                // value.
                if (int.TryParse(fields[2].Replace("#", ""), System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int colorF))
                    result[r].color = System.Drawing.Color.FromArgb(colorF);
                if (double.TryParse(fields[3], System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out double widthF))
                    result[r].lineWidth = widthF;
                // bool.TryParse accepts "True" and "true" but not "1", so a value like "1" leaves
                // the flag at its default.
                if (bool.TryParse(fields[4], out bool editF))
                    result[r].editable = editF;
                if (bool.TryParse(fields[5], out bool showF))
                    result[r].visible = showF;
            }

            return result;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            FTCircuit.DrawingLayer[] cons = value as FTCircuit.DrawingLayer[];
            // Only a DrawingLayer array converted to string is handled here. Everything else goes
            // to the base converter.
            if (destinationType != typeof(string) || cons == null) return base.ConvertTo(context, culture, value, destinationType);

            var items = new List<string>(cons.Length);
            for (int i = 0; i < cons.Length; i++)
            {
                // Writes the fields in the order ConvertFrom reads them: description, style code,
                // colour, width, editable, visible. For example, an opaque red layer that is 1.5
                // wide, editable and hidden gives "name;<code>;#FFFF0000;1.5;True;False".
                if (cons[i] == null)
                    items.Add("default");
                else
                    items.Add(DelimitedString.Join(groupSeparator, new[] {
                        (cons[i].description ?? string.Empty),
                LineStyleCode.Format(cons[i].lineStyle),
                string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}",
                    cons[i].color.A,
                    cons[i].color.R,
                    cons[i].color.G,
                    cons[i].color.B),
                cons[i].lineWidth.ToString(CultureInfo.InvariantCulture),
                cons[i].editable.ToString(),
                cons[i].visible.ToString() }));
            }

            return DelimitedString.Join(itemSeparator, items.ToArray());
        }
        /// <summary>
        /// The ';' and '|' separators are used in both directions, so changing either breaks
        /// previously saved strings.
        /// </summary>
        private static char groupSeparator = ';';
        private static char itemSeparator = '|';
    }
}
