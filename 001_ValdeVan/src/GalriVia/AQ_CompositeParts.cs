/*
 * Builds an in-memory knowledge base of named frames from a text file and the record files it
 * includes, reads named entries out of a compressed packed binary, and defines small point and
 * polygon-tree types. FrameBase.Load seeds a root frame with two children, then reads records from
 * each included file and dispatches on their leading tag to create child frames, set slot values,
 * append list values or set facet values, resolving names through FindFrame. Slot reads on a Frame
 * fall back through its first parent, so a value set on an ancestor is visible from a descendant.
 * PackedBinary decompresses a whole file into memory once, then scans an index at its head to
 * locate entries by name and caches each offset and length it finds. PolyNode links each child to
 * its parent with a position index, which GetNext uses to walk a PolyTree depth-first.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using GalriVia;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Text;
namespace GalriVia
{
	/// <summary>
	/// Holds every frame it creates. Each call to Load adds the root and its two seed children to
	/// Frames again, so FindFrame, which returns the first match, keeps returning the earliest
	/// copies.
	/// </summary>
	public class FrameBase
	{
		/// <summary>
		/// Flat list of all frames in creation order. Lookups stop at the first name match, so a
		/// later frame with a duplicate name is never returned by FindFrame.
		/// </summary>
		public ArrayList Frames = new ArrayList();
		private Frame old_fs_root = new Frame();
		/// <summary>
		/// Searches twice: first under the name as given, then, if nothing matched, under a
		/// replacement name when the given name is one of the listed alias keys. A name with no
		/// alias is simply searched again unchanged. Example: if no frame is named "E_S011", the
		/// second pass looks for "schliesser". Returns null when neither pass matches.
		/// </summary>
		public Frame FindFrame(System.String frameName)
		{
			foreach (Frame fsv in this.Frames)
			{
				if (fsv.name == frameName)
				{
					return fsv;
				}
			}
			// The alias table is consulted only after the direct lookup fails, so a frame that
			// really carries an alias key as its name wins over the mapped name.
			if (frameName == "E_S031")
			{
				frameName = "schalter_schliesser";
			}
			else if (frameName == "E_S001")
			{
				frameName = "rschliesser";
			}
			else if (frameName == "E_S032")
			{
				frameName = "schalter_oeffner";
			}
			else if (frameName == "E_S033")
			{
				frameName = "schalter_wechsler";
			}
			else if (frameName == "E_S012")
			{
				frameName = "oeffner";
			}
			else if (frameName == "E_S013")
			{
				frameName = "wechsler";
			}
			else if (frameName == "E_S011")
			{
				frameName = "schliesser";
			}
			else if (frameName == "E_S002")
			{
				frameName = "roeffner";
			}
			else if (frameName == "E_S003")
			{
				frameName = "rwechsler";
			}
			else if (frameName == "E_B002")
			{
				frameName = "sensor_ind";
			}
			else if (frameName == "E_B003")
			{
				frameName = "sensor_kap";
			}
			else if (frameName == "E_B008")
			{
				frameName = "sensor_opt";
			}
			else if (frameName == "E_B001")
			{
				frameName = "sensor_mag";
			}
			else if (frameName == "E_Y001")
			{
				frameName = "magnet";
			}
			else if (frameName == "E_P010")
			{
				frameName = "magnet5";
			}
			else if (frameName == "E_K001")
			{
				frameName = "magnet2";
			}
			else if (frameName == "E_K007")
			{
				frameName = "magnet4";
			}
			else if (frameName == "E_K008")
			{
				frameName = "magnet3";
			}
			foreach (Frame fsv in this.Frames)
			{
				if (fsv.name == frameName)
				{
					return fsv;
				}
			}
			// Callers such as Load's OCO branch pass this null straight to CreateFrame, which then
			// creates nothing.
			return null;
		}
		/// <summary>
		/// Creates a frame only under an existing parent, linking both directions (father.Children
		/// and new_node.Parents) and registering it in Frames. Duplicate names are not checked.
		/// With a null father nothing is created and null is returned, so a record naming an
		/// unknown parent is dropped silently.
		/// </summary>
		public Frame CreateFrame(System.String frameName, Frame father)
		{
			if (father != null)
			{
				Frame new_node = new Frame();
				new_node.name = frameName;
				father.Children.Add(new_node);
				new_node.Parents.Add(father);
				this.Frames.Add(new_node);
				return new_node;
			}
			return null;
		}
		/// <summary>
		/// Returns false only when the file does not exist. Otherwise it returns true even if
		/// nothing was parsed. Parse errors, such as bad numbers or records with too few words, are
		/// not caught here and propagate to the caller.
		/// </summary>
		public System.Boolean Load(System.String fileName)
		{
			// en-US number format makes FLOAT values parse with a period as the decimal separator
			// on any machine culture, so "1.5" becomes 1.5.
			System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
			// The root and its two seed frames are added before the existence check, so even a
			// false return leaves them in Frames.
			old_fs_root.name = "ROOT";
			this.Frames.Add(old_fs_root);
			CreateFrame("rechteck", old_fs_root);
			CreateFrame("linie", old_fs_root);
			if (!File.Exists(fileName))
			{
				return false;
			}
			System.String[] data = File.ReadAllLines(fileName, Encoding.Default);
			if (data == null)
			{
				return false;
			}
			// The copy is one element longer than the file so that one extra include line is
			// processed after all of the file's own lines. Example: three lines give an upper
			// bound of 2, an array of 4, and the include at index 3.
			System.String[] inc = new System.String[data.GetUpperBound(0) + 2];
			data.CopyTo(inc, 0);
			inc[data.GetUpperBound(0) + 1] = "#include ep.kb";
			// The first directory is used only if it exists. Otherwise the relative folder is
			// used, resolved against the process's current directory.
			System.String path = "F:\\FluidSIM3_5.wrk\\AQ_NEW";
			if (!Directory.Exists(path))
			{
				path = "..\\AQ_NEW";
			}
			foreach (System.String line in inc)
			{
				// Splitting on single spaces and tabs yields empty words for runs of separators.
				// "#include  x.kb" with two spaces therefore gives an empty words[1].
				System.String[] words = line.Split(new System.Char[]
				{
				' ',
				'\t'
				});
				// Lines that are not include directives are otherwise ignored. Only the included
				// files supply records.
				if (words[0] == "#include")
				{
					In.Open(path + "\\" + words[1]);
					while (In.HasMoreLines)
					{
						// Records have the form TAG(arguments). Splitting on parentheses puts the
						// tag in p[0] and the space-separated arguments in p[1]. A line without
						// "(" yields a single part and fails every Length check below.
						System.String[] p = In.ReadLine().Split(new System.Char[]
						{
						'(',
						')'
						});
						// OCO(name [parent]) creates a frame called name under the existing frame
						// named inside the brackets. Example: "OCO(valve [device])" splits c[1]
						// "[device]" into {"", "device", ""}, giving node_name "device". The
						// parent must appear in an earlier record or the line is dropped.
						if (p.Length >= 2 && p[0] == "OCO")
						{
							System.String[] c = p[1].Split(new System.Char[]
							{
							' '
							});
							System.String node_name = c[1].Split(new System.Char[]
							{
							'[',
							']'
							})[1];
							System.String slot_name = c[0];
							Frame node = FindFrame(node_name);
							CreateFrame(slot_name, node);
						}
						// OSV(node slot type value...) sets one value. Words from c[4] onward are
						// rejoined with single spaces. Because splitting on ' ' keeps empty words
						// for repeated spaces, the original spacing of the value is restored
						// exactly. Unknown types and unknown nodes are ignored.
						if (p.Length >= 2 && p[0] == "OSV")
						{
							System.String[] c = p[1].Split(new System.Char[]
							{
							' '
							});
							System.String node_name = c[0];
							System.String slot_name = c[1];
							System.String type = c[2];
							System.String value = c[3];
							for (int i = 4; i < c.Length; i++)
							{
								value += " " + c[i];
							}
							Frame node = FindFrame(node_name);
							if (node != null)
							{
								switch (type)
								{
									case "INT":
										node.SetValue(slot_name, System.Int32.Parse(value));
										break;
									case "FLOAT":
										node.SetValue(slot_name, System.Double.Parse(value, numberFormat));
										break;
									case "STRING":
										node.SetValue(slot_name, value);
										break;
									// SYMBOL goes through the string overload, so it is stored
									// with type STRING and cannot be told apart from a STRING
									// afterwards.
									case "SYMBOL":
										node.SetValue(slot_name, value);
										break;
									case "BOOLEAN":
										node.SetValue(slot_name, System.Boolean.Parse(value));
										break;
									// The target frame is resolved at this moment, so a frame
									// created by a later record is stored here as a null object
									// value.
									case "OBJECT":
										node.SetValue(slot_name, FindFrame(value));
										break;
								}
							}
						}
						// OAV appends to a slot's value list. The word at c[2] sits between slot
						// and type and does not take part in the stored value. There is no BOOLEAN
						// case, so BOOLEAN records of this kind are ignored.
						if (p.Length >= 2 && p[0] == "OAV")
						{
							System.String[] c = p[1].Split(new System.Char[]
							{
							' '
							});
							// Records with fewer than five words are skipped here. OSV and OSFV
							// index c[3] and c[4] without such a check.
							if (c.Length >= 5)
							{
								System.String node_name = c[0];
								System.String slot_name = c[1];
								System.String type_name = c[2];
								System.String type = c[3];
								System.String value = c[4];
								for (int i = 5; i < c.Length; i++)
								{
									value += " " + c[i];
								}
								Frame node = FindFrame(node_name);
								if (node != null)
								{
									switch (type)
									{
										case "INT":
											node.AddValue(slot_name, System.Int32.Parse(value));
											break;
										case "FLOAT":
											node.AddValue(slot_name, System.Double.Parse(value, numberFormat));
											break;
										case "STRING":
											node.AddValue(slot_name, value);
											break;
										case "SYMBOL":
											node.AddValue(slot_name, value);
											break;
										case "OBJECT":
											node.AddValue(slot_name, FindFrame(value));
											break;
									}
								}
							}
						}
						// OSFV(node a b type value...) passes c[1] as the slot name and c[2] as
						// the facet name to SetFacetValue, creating either if missing.
						if (p.Length >= 2 && p[0] == "OSFV")
						{
							System.String[] c = p[1].Split(new System.Char[]
							{
							' '
							});
							System.String node_name = c[0];
							System.String sub_name = c[1];
							System.String slot_name = c[2];
							System.String type = c[3];
							System.String value = c[4];
							for (int i = 5; i < c.Length; i++)
							{
								value += " " + c[i];
							}
							Frame node = FindFrame(node_name);
							if (node != null)
							{
								switch (type)
								{
									case "INT":
										node.SetFacetValue(sub_name, slot_name, System.Int32.Parse(value));
										break;
									case "FLOAT":
										node.SetFacetValue(sub_name, slot_name, System.Double.Parse(value, numberFormat));
										break;
									case "STRING":
										node.SetFacetValue(sub_name, slot_name, value);
										break;
									case "SYMBOL":
										node.SetFacetValue(sub_name, slot_name, value);
										break;
									case "BOOLEAN":
										node.SetFacetValue(sub_name, slot_name, System.Boolean.Parse(value));
										break;
									case "OBJECT":
										node.SetFacetValue(sub_name, slot_name, FindFrame(value));
										break;
								}
							}
						}
					}
				}
				In.Close();
			}
			return true;
		}
		/// <summary>
		/// A named node with typed slots and links to parents and children. Reads inherit through
		/// the first parent only, while writes always land on this frame.
		/// </summary>
		public class Frame
		{
			public System.String name;
			public System.Int32 Id;
			public System.Collections.ArrayList Slot = new System.Collections.ArrayList();
			public System.Collections.ArrayList Parents = new System.Collections.ArrayList();
			public System.Collections.ArrayList Children = new System.Collections.ArrayList();
			/// <summary>
			/// Own slots are searched first, and the first name match wins. With create, a missing
			/// slot is added here, so setters on a child shadow an inherited slot instead of
			/// changing the parent's. Without create, the lookup recurses into Parents[0] only, and
			/// any other parents are never consulted. Returns null past the top.
			/// </summary>
			private FrameSlot GetSlot(System.String slotName, System.Boolean create)
			{
				foreach (FrameSlot slot in this.Slot)
				{
					if (slot.name == slotName)
					{
						return slot;
					}
				}
				if (create)
				{
					FrameSlot slot = new FrameSlot();
					slot.name = slotName;
					this.Slot.Add(slot);
					return slot;
				}
				if (this.Parents.Count > 0)
				{
					return ((Frame)this.Parents[0]).GetSlot(slotName, false);
				}
				return null;
			}
			/// <summary>
			/// Null when the slot is missing or not typed STRING. Values loaded as SYMBOL are typed
			/// STRING and are returned too.
			/// </summary>
			public System.String GetString(System.String slotName)
			{
				FrameSlot slot = this.GetSlot(slotName, false);
				if (slot != null && slot.type == FrameSlot.SlotType.STRING)
				{
					return slot.StringValue;
				}
				return null;
			}
			/// <summary>
			/// Indexes the list built by AddValue. An n outside 0 to Count-1 gives null rather than
			/// throwing.
			/// </summary>
			public System.String GetString(System.String slotName, System.Int32 n)
			{
				FrameSlot slot = this.GetSlot(slotName, false);
				if (slot != null && slot.type == FrameSlot.SlotType.STRING && n >= 0 && n < slot.Values.Count)
				{
					return (System.String)slot.Values[n];
				}
				return null;
			}
			/// <summary>
			/// Each SetValue overload replaces the whole value list with one item and retags the
			/// slot. Example: AddValue "a", AddValue "b", then SetValue "c" leaves Values = {"c"}.
			/// </summary>
			public FrameSlot SetValue(System.String slotName, System.String value)
			{
				FrameSlot slot = this.GetSlot(slotName, true);
				slot.type = FrameSlot.SlotType.STRING;
				slot.StringValue = value;
				return slot;
			}
			public FrameSlot SetValue(System.String slotName, System.Int32 value)
			{
				FrameSlot slot = this.GetSlot(slotName, true);
				slot.type = FrameSlot.SlotType.INT;
				slot.IntValue = value;
				return slot;
			}
			public FrameSlot SetValue(System.String slotName, System.Boolean value)
			{
				FrameSlot slot = this.GetSlot(slotName, true);
				slot.type = FrameSlot.SlotType.BOOLEAN;
				slot.BoolValue = value;
				return slot;
			}
			public FrameSlot SetValue(System.String slotName, System.Double value)
			{
				FrameSlot slot = this.GetSlot(slotName, true);
				slot.type = FrameSlot.SlotType.FLOAT;
				slot.FloatValue = value;
				return slot;
			}
			public FrameSlot SetValue(System.String slotName, Frame value)
			{
				FrameSlot slot = this.GetSlot(slotName, true);
				slot.type = FrameSlot.SlotType.OBJECT;
				slot.ObjectValue = value;
				return slot;
			}
			/// <summary>
			/// Each AddValue overload appends without clearing, and the slot's type becomes that of
			/// the latest call. Values of earlier types stay in the list while type reflects only
			/// the last one.
			/// </summary>
			public FrameSlot AddValue(System.String slotName, System.String value)
			{
				FrameSlot slot = this.GetSlot(slotName, true);
				slot.type = FrameSlot.SlotType.STRING;
				slot.Values.Add(value);
				return slot;
			}
			public FrameSlot AddValue(System.String slotName, System.Int32 value)
			{
				FrameSlot slot = this.GetSlot(slotName, true);
				slot.type = FrameSlot.SlotType.INT;
				slot.Values.Add(value);
				return slot;
			}
			public FrameSlot AddValue(System.String slotName, System.Double value)
			{
				FrameSlot slot = this.GetSlot(slotName, true);
				slot.type = FrameSlot.SlotType.FLOAT;
				slot.Values.Add(value);
				return slot;
			}
			public FrameSlot AddValue(System.String slotName, Frame value)
			{
				FrameSlot slot = this.GetSlot(slotName, true);
				slot.type = FrameSlot.SlotType.OBJECT;
				slot.Values.Add(value);
				return slot;
			}
			/// <summary>
			/// The slot may be found on an ancestor, but facets are not inherited. If this frame
			/// has its own slot of that name, a facet present only on an ancestor's slot is not
			/// found.
			/// </summary>
			public System.String GetString(System.String slotName, System.String facetName)
			{
				FrameSlot slot = this.GetSlot(slotName, false);
				if (slot != null)
				{
					FrameSlot.Facet sub = slot.GetFacet(facetName, false);
					if (sub != null && sub.type == FrameSlot.SlotType.STRING)
					{
						return sub.StringValue;
					}
				}
				return null;
			}
			/// <summary>
			/// The SetFacetValue overloads create the slot and facet locally when needed. They
			/// never touch the slot's own type or values, so a slot created this way keeps type
			/// NONE and no values.
			/// </summary>
			public FrameSlot.Facet SetFacetValue(System.String slotName, System.String facetName, System.String value)
			{
				FrameSlot.Facet sub = this.GetSlot(slotName, true).GetFacet(facetName, true);
				sub.type = FrameSlot.SlotType.STRING;
				sub.StringValue = value;
				return sub;
			}
			public FrameSlot.Facet SetFacetValue(System.String slotName, System.String facetName, System.Int32 value)
			{
				FrameSlot.Facet sub = this.GetSlot(slotName, true).GetFacet(facetName, true);
				sub.type = FrameSlot.SlotType.INT;
				sub.IntValue = value;
				return sub;
			}
			public FrameSlot.Facet SetFacetValue(System.String slotName, System.String facetName, System.Boolean value)
			{
				FrameSlot.Facet sub = this.GetSlot(slotName, true).GetFacet(facetName, true);
				sub.type = FrameSlot.SlotType.BOOLEAN;
				sub.BoolValue = value;
				return sub;
			}
			public FrameSlot.Facet SetFacetValue(System.String slotName, System.String facetName, System.Double value)
			{
				FrameSlot.Facet sub = this.GetSlot(slotName, true).GetFacet(facetName, true);
				sub.type = FrameSlot.SlotType.FLOAT;
				sub.FloatValue = value;
				return sub;
			}
			public FrameSlot.Facet SetFacetValue(System.String slotName, System.String facetName, Frame value)
			{
				FrameSlot.Facet sub = this.GetSlot(slotName, true).GetFacet(facetName, true);
				sub.type = FrameSlot.SlotType.OBJECT;
				sub.ObjectValue = value;
				return sub;
			}
			/// <summary>
			/// A named, typed list of values plus named facets. The scalar properties are views of
			/// Values[0].
			/// </summary>
			public class FrameSlot
			{
				public enum SlotType
				{
					NONE,
					INT,
					FLOAT,
					STRING,
					BOOLEAN,
					SYMBOL,
					OBJECT,
				}
				public System.Collections.ArrayList Facets = new System.Collections.ArrayList();
				public System.String name;
				public System.Collections.ArrayList Values = new System.Collections.ArrayList();
				/// <summary>
				/// Linear first-match search among this slot's facets only, with no parent
				/// fallback. With create, a missing facet is appended.
				/// </summary>
				public Facet GetFacet(System.String facetName, System.Boolean create)
				{
					foreach (Facet slot in this.Facets)
					{
						if (slot.name == facetName)
						{
							return slot;
						}
					}
					if (create)
					{
						Facet sub = new Facet();
						sub.name = facetName;
						this.Facets.Add(sub);
						return sub;
					}
					return null;
				}
				public FrameSlot.SlotType type;
				/// <summary>
				/// Each scalar getter reads Values[0]. It throws when the list is empty, or when
				/// that item is of another type. Each setter clears the list first, so any values
				/// appended earlier are lost.
				/// </summary>
				public System.Int32 IntValue
				{
					get
					{
						return (System.Int32)this.Values[0];
					}
					set
					{
						this.Values.Clear();
						this.Values.Add(value);
					}
				}
				public System.Double FloatValue
				{
					get
					{
						return (System.Double)this.Values[0];
					}
					set
					{
						this.Values.Clear();
						this.Values.Add(value);
					}
				}
				public System.String StringValue
				{
					get
					{
						return (System.String)this.Values[0];
					}
					set
					{
						this.Values.Clear();
						this.Values.Add(value);
					}
				}
				public System.Boolean BoolValue
				{
					get
					{
						return (System.Boolean)this.Values[0];
					}
					set
					{
						this.Values.Clear();
						this.Values.Add(value);
					}
				}
				public Frame ObjectValue
				{
					get
					{
						return (Frame)this.Values[0];
					}
					set
					{
						this.Values.Clear();
						this.Values.Add(value);
					}
				}
				public override System.String ToString()
				{
					return name;
				}
				/// <summary>
				/// True for any non-empty list regardless of type. A slot created only through
				/// SetFacetValue has no values.
				/// </summary>
				public System.Boolean HasValue()
				{
					return this.Values.Count > 0;
				}
				public System.String GetString(System.String facetName)
				{
					Facet sub = this.GetFacet(facetName, false);
					if (sub != null && sub.type == FrameSlot.SlotType.STRING)
					{
						return sub.StringValue;
					}
					return null;
				}
				/// <summary>
				/// Returns false for a missing facet, a non-BOOLEAN facet and a stored false alike,
				/// so callers cannot tell these apart.
				/// </summary>
				public System.Boolean GetBool(System.String facetName)
				{
					Facet sub = this.GetFacet(facetName, false);
					return sub != null && sub.type == FrameSlot.SlotType.BOOLEAN && sub.BoolValue;
				}
				/// <summary>
				/// Stores one value the same way as FrameSlot's scalar properties: each setter
				/// clears Values and adds the new item, and each getter reads Values[0].
				/// </summary>
				public class Facet
				{
					public System.String name;
					public FrameSlot.SlotType type;
					public System.Int32 IntValue
					{
						get
						{
							return (System.Int32)this.Values[0];
						}
						set
						{
							this.Values.Clear();
							this.Values.Add(value);
						}
					}
					public System.Double FloatValue
					{
						get
						{
							return (System.Double)this.Values[0];
						}
						set
						{
							this.Values.Clear();
							this.Values.Add(value);
						}
					}
					public System.String StringValue
					{
						get
						{
							return (System.String)this.Values[0];
						}
						set
						{
							this.Values.Clear();
							this.Values.Add(value);
						}
					}
					public System.Boolean BoolValue
					{
						get
						{
							return (System.Boolean)this.Values[0];
						}
						set
						{
							this.Values.Clear();
							this.Values.Add(value);
						}
					}
					public Frame ObjectValue
					{
						get
						{
							return (Frame)this.Values[0];
						}
						set
						{
							this.Values.Clear();
							this.Values.Add(value);
						}
					}
					public System.Collections.ArrayList Values = new System.Collections.ArrayList();
				}
			}
		}
	}
	public partial class PackedBinary
	{
		/// <summary>
		/// Cache from a lowercased requested name to {offset, length} within data. Entries are
		/// added under lock(this) and are never removed.
		/// </summary>
		private System.Collections.Generic.Dictionary<System.String, System.Int32[]> BinLocation = new System.Collections.Generic.Dictionary<System.String, System.Int32[]>();
		/// <summary>
		/// The whole unpacked file. It stays null when the file is missing or cannot be unpacked,
		/// and every reader then returns null or an empty array.
		/// </summary>
		private System.Byte[] data;
		private System.String path;
		public System.Int32 Count
		{
			get
			{
				return this.BinLocation.Count;
			}
		}
		public System.String FilePath
		{
			get
			{
				return path;
			}
		}
		public System.String DirectoryName
		{
			get
			{
				try
				{
					return Path.GetDirectoryName(path);
				}
				catch
				{
				}
				return path;
			}
		}
		/// <summary>
		/// Tries the file first as a single gzip stream, then, if that throws, as a zip archive. A
		/// missing file returns early, leaving data and path null. All errors are swallowed, so the
		/// object is always constructed.
		/// </summary>
		public PackedBinary(System.String binary)
		{
			try
			{
				if (!File.Exists(binary))
				{
					return;
				}
				using (MemoryStream input = new MemoryStream(File.ReadAllBytes(binary)))
				{
					using (GZipStream decompressionStream = new GZipStream(input, CompressionMode.Decompress))
					{
						using (MemoryStream output = new MemoryStream())
						{
							// The decompressed stream is copied fully into memory, then rewound
							// and read back into an exactly sized buffer.
							decompressionStream.CopyTo(output);
							Byte[] buffer = new Byte[output.Length];
							output.Position = 0;
							output.Read(buffer, 0, buffer.Length);
							data = buffer;
							path = binary;
							return;
						}
					}
				}
			}
			catch
			{
				data = null;
			}
			try
			{
				using (ZipArchive archive = System.IO.Compression.ZipFile.OpenRead(binary))
				{
					// The return inside the loop means only the first archive entry becomes data.
					// An archive with no entries leaves data null.
					foreach (ZipArchiveEntry entry in archive.Entries)
					{
						using (Stream stream = entry.Open())
						{
							Byte[] buffer = new Byte[entry.Length];
							Int32 read = 0;
							// Stream.Read may return fewer bytes than asked, so the loop keeps
							// reading until the buffer is full or the stream ends.
							while (read < buffer.Length)
							{
								Int32 count = stream.Read(buffer, read, buffer.Length - read);
								if (count <= 0)
								{
									break;
								}
								read += count;
							}
							data = buffer;
							path = binary;
							return;
						}
					}
				}
			}
			catch
			{
				data = null;
			}
		}
		/// <summary>
		/// On a cache miss, parses the index from the start of data. It skips two bytes, reads an
		/// Int32 giving the position where the index ends, then reads records of name
		/// (BinaryReader's length-prefixed string), offset and length. A record matches when its
		/// name equals the lowercased file-name part of the request plus ".jpg". Example:
		/// "parts/Valve" matches "valve.jpg" and is cached under "parts/valve". The caller's stream
		/// position is moved.
		/// </summary>
		private System.Boolean FindEntry(System.String fileName, MemoryStream stream, BinaryReader br, out System.Int32 offset, out System.Int32 length)
		{
			try
			{
				fileName = fileName.ToLower();
				if (this.BinLocation.ContainsKey(fileName))
				{
					System.Int32[] location = this.BinLocation[fileName];
					offset = location[0];
					length = location[1];
					return true;
				}
				stream.Position = 0;
				br.ReadBytes(2);
				System.Int32 num = br.ReadInt32();
				String entryName = Path.GetFileName(fileName).ToLower() + ".jpg";
				while (stream.Position < num)
				{
					String name = br.ReadString();
					offset = br.ReadInt32();
					length = br.ReadInt32();
					if (name.ToLower() == entryName)
					{
						lock (this)
						{
							if (!BinLocation.ContainsKey(fileName))
							{
								BinLocation.Add(fileName, new System.Int32[]
								{
								offset,
								length
								});
							}
						}
						return true;
					}
				}
			}
			catch
			{
			}
			// Reached on no match or on any read error, with both outputs zeroed.
			length = (offset = 0);
			return false;
		}
		/// <summary>
		/// False when there is no data or the name is null or empty. Otherwise checks the cache,
		/// then scans the index through FindEntry.
		/// </summary>
		public System.Boolean Contains(System.String fileName)
		{
			try
			{
				if (this.data != null && !String.IsNullOrEmpty(fileName))
				{
					fileName = fileName.ToLower();
					if (this.BinLocation.ContainsKey(fileName))
					{
						return true;
					}
					using (MemoryStream ms = new MemoryStream(this.data))
					{
						using (BinaryReader br = new BinaryReader(ms))
						{
							Int32 offset;
							Int32 length;
							if (this.FindEntry(fileName, ms, br, out offset, out length))
							{
								return true;
							}
						}
					}
				}
			}
			catch
			{
			}
			return false;
		}
		/// <summary>
		/// Walks the entire index. It returns lowercased names without extension, prefixed with
		/// path when given, that match the wildcard pattern, and caches every entry whether or not
		/// it matched.
		/// </summary>
		public System.String[] GetFiles(System.String path, System.String pattern)
		{
			try
			{
				if (this.data != null)
				{
					List<String> list = new List<String>();
					using (MemoryStream ms = new MemoryStream(this.data))
					{
						using (BinaryReader br = new BinaryReader(ms))
						{
							br.ReadBytes(2);
							Int32 num = br.ReadInt32();
							if (pattern != null)
							{
								// Wildcards become a regex, so "v?lve*" becomes "v.lve.*". IsMatch
								// is unanchored, so the pattern may match anywhere in a name, and
								// other regex characters keep their regex meaning.
								pattern = pattern.ToLower().Replace("?", ".").Replace("*", ".*");
							}
							while (ms.Position < num)
							{
								String text = br.ReadString();
								Int32 offset = br.ReadInt32();
								Int32 length = br.ReadInt32();
								String text2 = Path.GetFileNameWithoutExtension(text).ToLower();
								String item = (path != null) ? Path.Combine(path, text2) : text2;
								if (pattern == null || Regex.IsMatch(text2, pattern))
								{
									list.Add(item);
								}
								// The path prefix was not lowercased, so the cache key is
								// lowercased here to match the keys FindEntry uses.
								item = item.ToLower();
								lock (this)
								{
									if (!BinLocation.ContainsKey(item))
									{
										BinLocation.Add(item, new System.Int32[]
										{
										offset,
										length
										});
									}
								}
							}
						}
					}
					return list.ToArray();
				}
			}
			catch
			{
			}
			return new System.String[0];
		}
		/// <summary>
		/// Null when there is no data, the name is empty, or the entry is not found.
		/// </summary>
		public System.Byte[] ReadBytes(System.String fileName)
		{
			try
			{
				if (this.data != null && !String.IsNullOrEmpty(fileName))
				{
					System.Byte[][] bytes = this.ReadBytes(new String[]
					{
					fileName
					});
					if (bytes != null && bytes.Length != 0)
					{
						return bytes[0];
					}
				}
			}
			catch
			{
			}
			return null;
		}
		/// <summary>
		/// Shares one stream across all names. Names not found, or with a zero offset or length,
		/// are skipped, so the result can be shorter than files and its positions need not line up
		/// with them. A single short read discards the whole batch and returns null.
		/// </summary>
		public System.Byte[][] ReadBytes(System.String[] files)
		{
			try
			{
				List<Byte[]> list = new List<Byte[]>();
				if (this.data != null && files != null)
				{
					Byte[] buf = null;
					using (MemoryStream ms = new MemoryStream(this.data))
					{
						using (BinaryReader br = new BinaryReader(ms))
						{
							foreach (String file in files)
							{
								Int32 offset;
								Int32 length;
								if (this.FindEntry(file, ms, br, out offset, out length) && offset > 0 && length > 0)
								{
									ms.Position = offset;
									buf = new Byte[length];
									if (ms.Read(buf, 0, length) != length)
									{
										return null;
									}
									list.Add(buf);
								}
							}
						}
					}
					return list.ToArray();
				}
			}
			catch
			{
			}
			return null;
		}
		/// <summary>
		/// Null when the entry is missing or its bytes cannot be decoded as an image.
		/// </summary>
		public Bitmap ReadImage(System.String fileName)
		{
			try
			{
				Byte[] bytes = this.ReadBytes(fileName);
				if (bytes != null)
				{
					// The bitmap reads from its source stream for its whole lifetime, so the
					// stream is left open.
					MemoryStream ms = new MemoryStream(bytes);
					return new Bitmap(ms);
				}
			}
			catch
			{
			}
			return null;
		}
		/// <summary>
		/// Decodes the bytes as UTF-8 and splits on Environment.NewLine by first turning it into
		/// NUL. Any NUL already in the text also splits, and a trailing newline yields a final
		/// empty string.
		/// </summary>
		public System.String[] ReadLines(System.String file)
		{
			try
			{
				Byte[] bytes = this.ReadBytes(file);
				if (bytes != null)
				{
					using (MemoryStream ms = new MemoryStream(bytes))
					{
						using (StreamReader sr = new System.IO.StreamReader(ms, System.Text.Encoding.UTF8))
						{
							return sr.ReadToEnd().Replace(Environment.NewLine, "\0").Split("\0".ToCharArray());
						}
					}
				}
			}
			catch
			{
			}
			return null;
		}
		/// <summary>
		/// If ReadBytes returns null, iterating it throws, and the catch turns that into a null
		/// result.
		/// </summary>
		public System.String[][] ReadLines(System.String[] files)
		{
			try
			{
				List<System.String[]> list = new List<System.String[]>();
				Byte[][] f0 = this.ReadBytes(files);
				foreach (Byte[] item in f0)
				{
					if (item != null)
					{
						using (MemoryStream ms = new MemoryStream(item))
						{
							using (StreamReader sr = new System.IO.StreamReader(ms, System.Text.Encoding.UTF8))
							{
								String text = sr.ReadToEnd().Replace(Environment.NewLine, "\0");
								list.Add(text.Split("\0".ToCharArray()));
							}
						}
					}
				}
				return list.ToArray();
			}
			catch
			{
			}
			return null;
		}
		/// <summary>
		/// The entry is itself gzip-compressed text. An empty result or a failed decompression
		/// gives null.
		/// </summary>
		public System.String[] ReadCompressedLines(System.String file)
		{
			try
			{
				Byte[] bytes = this.ReadBytes(file);
				if (bytes != null)
				{
					string text = Decompress(bytes);
					if (!String.IsNullOrEmpty(text))
					{
						return text.Replace(Environment.NewLine, "\0").Split("\0".ToCharArray());
					}
				}
			}
			catch
			{
			}
			return null;
		}
		/// <summary>
		/// Decompresses gzip and decodes the result as UTF-8. Returns null on any error.
		/// </summary>
		public static System.String Decompress(System.Byte[] compressed)
		{
			try
			{
				using (MemoryStream ms = new MemoryStream(compressed))
				{
					using (GZipStream gzip = new GZipStream(ms, CompressionMode.Decompress))
					{
						using (System.IO.StreamReader sr = new System.IO.StreamReader(gzip, System.Text.Encoding.UTF8))
						{
							return sr.ReadToEnd();
						}
					}
				}
			}
			catch
			{
			}
			return null;
		}
		/// <summary>
		/// The entry's bytes are written to the file named by SharedResources.GetTempFileName, and
		/// that path is what ReadCircuitFile receives. The file is then deleted, and a failure to
		/// delete is ignored.
		/// </summary>
		public FTCircuit ReadCircuit(System.String fileName, FTKB FtKb)
		{
			try
			{
				Byte[] bytes = this.ReadBytes(fileName);
				if (bytes != null)
				{
					String text = SharedResources.GetTempFileName();
					File.WriteAllBytes(text, bytes);
					FTCircuit result = new XMLInOut(FtKb)
					{
						_f4882_ = true
					}.ReadCircuitFile(text, null);
					try
					{
						System.IO.File.Delete(text);
					}
					catch
					{
					}
					return result;
				}
			}
			catch
			{
			}
			return null;
		}
	}
	/// <summary>
	/// Plain pair of doubles. The constructors copy X and Y from another point or from an
	/// IntPolygonPoint.
	/// </summary>
	public struct DoublePoint
	{
		public DoublePoint(System.Double x = 0, System.Double y = 0)
		{
			X = x;
			Y = y;
		}
		public DoublePoint(DoublePoint dp)
		{
			X = dp.X;
			Y = dp.Y;
		}
		public DoublePoint(IntPolygonPoint ip)
		{
			X = ip.X;
			Y = ip.Y;
		}
		public System.Double X;
		public System.Double Y;
	}
	/// <summary>
	/// Root node of a polygon hierarchy. Its children are the top-level nodes, and AllPolys lists
	/// nodes registered with the tree.
	/// </summary>
	public class PolyTree : PolyNode
	{
		internal List<PolyNode> AllPolys = new List<PolyNode>();
		/// <summary>
		/// Nulls each list slot before clearing, then empties the top-level children. The nodes'
		/// own links to one another are left as they are.
		/// </summary>
		public void Clear()
		{
			for (int i = 0; i < this.AllPolys.Count; i++)
			{
				this.AllPolys[i] = null;
			}
			this.AllPolys.Clear();
			this.children.Clear();
		}
		~PolyTree()
		{
			this.Clear();
		}
		public PolyNode GetFirst()
		{
			if (this.children.Count > 0)
			{
				return this.children[0];
			}
			return null;
		}
		/// <summary>
		/// AllPolys count, minus one when the first top-level node is not AllPolys[0]. Example:
		/// four entries with children[0] being AllPolys[1] gives 3.
		/// </summary>
		public System.Int32 Total
		{
			get
			{
				System.Int32 result = this.AllPolys.Count;
				if (result > 0 && this.children[0] != this.AllPolys[0])
				{
					result--;
				}
				return result;
			}
		}
	}
	public class PolyNode
	{
		
		/// <summary>
		/// Flips once per ancestor, starting from true. A node directly under the tree has one
		/// ancestor and is not a hole. Its child has two ancestors and is a hole, and so on
		/// alternately.
		/// </summary>
		private System.Boolean IsHoleNode()
		{
			System.Boolean result = true;
			for (PolyNode d = this.parent; d != null; d = d.parent)
			{
				result = !result;
			}
			return result;
		}
		internal PolyNode parent;
		internal List<IntPolygonPoint> polygon = new List<IntPolygonPoint>();
		internal System.Int32 index;
		internal JoinType joinType;
		internal EndType endType;
		internal List<PolyNode> children = new List<PolyNode>();
		public System.Int32 ChildCount
		{
			get
			{
				return this.children.Count;
			}
		}
		public List<IntPolygonPoint> Contour
		{
			get
			{
				return this.polygon;
			}
		}
		/// <summary>
		/// Records the child's position in this list, which GetNextSiblingUp relies on. Children
		/// must be appended only through this method for those indices to stay correct.
		/// </summary>
		internal void AddChild(PolyNode Child)
		{
			System.Int32 cnt = this.children.Count;
			this.children.Add(Child);
			Child.parent = this;
			Child.index = cnt;
		}
		/// <summary>
		/// Pre-order step: the first child if there is one, otherwise the next sibling of this node
		/// or of the nearest ancestor that has one.
		/// </summary>
		public PolyNode GetNext()
		{
			if (this.children.Count > 0)
			{
				return this.children[0];
			}
			return this.GetNextSiblingUp();
		}
		/// <summary>
		/// From a last child, it climbs to the parent and tries again. It returns null once the
		/// climb reaches a node without a parent, which ends the walk.
		/// </summary>
		internal PolyNode GetNextSiblingUp()
		{
			if (this.parent == null)
			{
				return null;
			}
			if (this.index == this.parent.children.Count - 1)
			{
				return this.parent.GetNextSiblingUp();
			}
			return this.parent.children[this.index + 1];
		}
		public List<PolyNode> Childs
		{
			get
			{
				return this.children;
			}
		}
		public PolyNode Parent
		{
			get
			{
				return this.parent;
			}
		}
		public System.Boolean IsHole
		{
			get
			{
				return this.IsHoleNode();
			}
		}
		public System.Boolean IsOpen { get; set; }
	}
}
