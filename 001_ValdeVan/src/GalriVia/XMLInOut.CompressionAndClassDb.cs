/*
 * Converts files and strings to and from GZip form, and reads and writes a component class
 * database as XML. The static helpers compress a file, compress an XOR-masked ASCII string into a
 * file, and restore a compressed file after checking its two-byte GZip header. OutputXMLInDB
 * builds a ClassConstraints tree by splitting each component's dot-separated "MoName" path, merges
 * inherited slot definitions into one leaf per component, and writes built-in enumerations plus
 * that tree. InputXMLDB fills _f132f_ and the enumerations and aliases fields, and the string
 * overload of LoadClasses reuses all three. Loading methods share the input reader field, which
 * they close and set to null when they finish.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Text;
using System.Xml;
using System.IO.Compression;
using System.Text;

namespace GalriVia
{
public partial class XMLInOut
{
	/// <summary>
	/// Reads the whole source file into memory and writes it GZip-compressed to dest, replacing any
	/// existing file. Any exception, such as a missing source or an IO error, is swallowed and
	/// reported as false.
	/// </summary>
	static public bool SaveCompressed(string src, string dest)
	{
		try
		{
			byte[] buf = File.ReadAllBytes(src);
			
			using (FileStream output = File.Create(dest))
			{
				// Disposing the GZipStream writes its last block and footer and also disposes
				// output. Leaving this block early would leave a truncated archive behind.
				using (GZipStream Compress = new GZipStream(output, CompressionMode.Compress))
				{
					Compress.Write(buf, 0, buf.Length);
				}
			}
			
			return true;			
		}
		catch 
		{
		}		
	
		return false;
	}	

	/// <summary>
	/// Encodes str as ASCII, so every non-ASCII character becomes '?'. It masks each byte with a
	/// fixed XOR constant, GZip-compresses the result in memory and writes it to dest. Returns
	/// false on any exception.
	/// </summary>
	static public bool SaveStringObfuscated(string str, string dest)
	{
		try
		{
			byte[] buf = Encoding.ASCII.GetBytes(str);
			// XOR with the same constant is its own inverse: 'A' (0x41) becomes 0x80, and masking
			// 0x80 again gives 0x41 back.
			for (int i=0; i < buf.Length; i++)
				buf[i] = (byte)(buf[i] ^ 0xc1);

			using (MemoryStream source = new MemoryStream())
			{
				// The third argument (leaveOpen) keeps source usable after the GZip stream closes,
				// and the following reads of source.Length and its buffer depend on that.
				using (GZipStream Compress = new GZipStream(source, System.IO.Compression.CompressionMode.Compress, true))
				{
					Compress.Write(buf, 0, buf.Length);
					// Closing here flushes the final compressed block and footer into source.
					// Without this step, source.Length would not include them.
					Compress.Close();

					FileStream output2 = System.IO.File.Create(dest, (int)source.Length, FileOptions.WriteThrough);
					// GetBuffer returns the whole backing array, which can be longer than the
					// data, so only source.Length bytes are written.
					output2.Write(source.GetBuffer(), 0, (int)source.Length);
					output2.Flush();
					output2.Close();

					return true;
				}
			}
		}
		catch
		{
		}
		return false;
	}

	/// <summary>
	/// Inflates a complete GZip byte array into a new array, and returns null instead of throwing
	/// when the data is not valid GZip. Only inflation happens here; any XOR masking applied before
	/// compression stays in the result.
	/// </summary>
	static private byte[] DecompressObfuscated(byte[] compressed_data)
	{
		try
		{
			using (var output = new MemoryStream())
			{
				using (var stream = new MemoryStream(compressed_data))
				using (var zip = new GZipStream(stream, CompressionMode.Decompress))
				{
					zip.CopyTo(output);

					output.Position = 0;
					// ToArray copies every byte written, whatever Position is set to.
					return output.ToArray();
				}
			}      
		}
		catch
		{
		}

		return null;
	}

	/// <summary>
	/// Writes the decompressed contents of src to dest, but only when src starts with the GZip
	/// signature. Returns false for a non-GZip file, an unreadable file or data that fails to
	/// inflate. dest is written only after the whole file has inflated in memory.
	/// </summary>
	static public bool LoadCompressed(string src, string dest)
	{
		try 
		{
			// FileShare.Read lets other readers keep the file open during the header check. This
			// stream is closed before the file is read again in full.
			using (FileStream fs = new FileStream(src, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				if (!IsGZipStream(fs))
				{
					fs.Close();
					return false;
				}
			}
			byte[] output = DecompressObfuscated(File.ReadAllBytes(src));
			if (output != null)
			{
				File.WriteAllBytes(dest, output);
				return true;
			}
				
		}
		catch
		{
		}
		return false;
	}

	/// <summary>
	/// Reads the first two bytes and rewinds to 0 so the caller can reuse the stream. 0x8b1f is the
	/// GZip signature bytes 0x1f, 0x8b read as a little-endian 16-bit value. A stream shorter than
	/// two bytes leaves zeros in the buffer and fails the test. A stream that cannot seek throws on
	/// the rewind, and the catch turns that into false.
	/// </summary>
	private static bool IsGZipStream( Stream stream )
	{
		try
		{
			byte[] buffer = new byte[2];
			stream.Read( buffer, 0, 2 );
			stream.Position = 0;
			if ( BitConverter.ToUInt16( buffer, 0 ) == 0x8b1f )
				return true;
		}
		catch
		{
		}
		return false;
	}



	/// <summary>
	/// XML export of the componenent database
	/// </summary>
	public bool OutputXMLInDB(string filename, ComponentDB old_fs_root)
	{
		System.Xml.XmlWriterSettings wrs = new System.Xml.XmlWriterSettings();
		wrs.Indent = true;

		try
		{
			// base_constraints is the root of a tree with one node per segment of each component's
			// dotted MoName path.
			ClassConstraints base_constraints = new ClassConstraints();
			base_constraints.name = "root";

			// The writer is stored in the shared output field. Each StartElement call below is
			// paired with an output.WriteEndElement call on it.
			output = System.Xml.XmlWriter.Create(filename, wrs);
			output.WriteStartDocument();
			{
				StartElement(TagFluidtools);

				// Built-in enumerations
				StartElement(TagSection);
				WriteAttribute(TagType, "enumerations");
				{
					// Symbol values are array indices, so "Any" is written as 0 and "W" as 5;
					// reordering the array changes the numbers in the file.
					string[] mouse_pos_symbols = { "Any", "Center", "N", "E", "S", "W" };
					StartElement("enumeration");
					WriteAttribute(TagName, "MousePos");
					for (int i = 0; i < mouse_pos_symbols.Length; i++)
					{
						StartElement("symbol");
						WriteAttribute(TagName, mouse_pos_symbols[i]);
						WriteAttribute(TagValue, i.ToString());
						output.WriteEndElement();
					}
					output.WriteEndElement();

					// "Inactive" is written as 0 and "Active" as 1, again taken from array
					// positions.
					string[] mode_symbols = { "Inactive", "Active" };
					StartElement("enumeration");
					WriteAttribute(TagName, "Mode");
					for (int i = 0; i < mode_symbols.Length; i++)
					{
						StartElement("symbol");
						WriteAttribute(TagName, mode_symbols[i]);
						WriteAttribute(TagValue, i.ToString());
						output.WriteEndElement();
					}
					output.WriteEndElement();
				}
				output.WriteEndElement();

				StartElement(TagSection);
				WriteAttribute(TagType, TagLibraryClasses);

				// Example: MoName "Valve.Check" on component "CV1" walks or creates
				// root→Valve→Check. Check gets constraints "Valve.Check" and name_slot_value
				// "CV1", plus a leaf for CV1. A second component "CV2" with the same path makes
				// the value "CV1 CV2" and adds a second leaf.
				foreach (ComponentDB.Component component in old_fs_root.Components)
				{
					string t = component.GetAttribute("MoName");
					// Components with a null or empty MoName are left out of the written tree.
					if (t != null && t.Length > 0)
					{
						string[] classes = t.Split('.');
						ClassConstraints current_base = base_constraints;
						foreach (string c in classes)
						{
							// Reusing a child found by name lets components that share a path
							// prefix share nodes. Each new child gets its parent link set so the
							// tree can be walked upward.
							ClassConstraints found = current_base.FindClass(c);
							if (found == null)
							{
								ClassConstraints child = new ClassConstraints();
								child.name = c;
								current_base.classes.Add(child);
								child.parent = current_base;
								current_base = child;
							}
							else
								current_base = found;
						}
						current_base.constraints = t;
						// Holds the space-joined names of every component whose path ends at this
						// node, in the order the components were enumerated.
						current_base.name_slot_value = current_base.name_slot_value == null ? component.name : current_base.name_slot_value + " " + component.name;
						{
							// Each component also gets its own leaf under its path node. The leaf
							// carries the component's name, the full path string and its slots
							// after inheritance is merged.
							ClassConstraints leaf = new ClassConstraints();
							leaf.name_slot_value = component.name;
							leaf.constraints = t;

							MergeClassConstraints(component, leaf);

							current_base.classes.Add(leaf);
							leaf.parent = current_base;
						}
					}
				}

				// These two passes reshape the tree before Serialize writes it inside the
				// library-classes section.
				base_constraints.ReplaceEquivalentClasses();
				base_constraints.PullMeaninglessNodesUp();
				base_constraints.Serialize(output);

				// Closes the library-classes section; the next WriteEndElement closes the outer
				// element opened first.
				output.WriteEndElement();

				output.WriteEndElement();
			}
			output.WriteEndDocument();

			output.Flush();
			output.Close();

			return true;
		}
		catch
		{
		}

		return false;
	}
		
	/// <summary>
	/// Collects the slot definitions of obj into cur_obj.slots. It recurses into inherited
	/// components first, so inherited slots are already present when obj's own slots are checked. A
	/// later slot with the same name replaces the earlier one but takes over its missing facets and
	/// values. When both slots have known, different types, the later one is dropped and the
	/// earlier one stays. The SlotDef objects taken from the components are added and changed in
	/// place, not copied.
	/// </summary>
	private static void MergeClassConstraints(ComponentDB.Component obj, ClassConstraints cur_obj)
	{
		if (obj.InheritedConstraints != null)
		{
			foreach (ComponentDB.Component obj2 in obj.InheritedConstraints)
				MergeClassConstraints(obj2, cur_obj);
		}
		
		foreach (ComponentDB.Component.SlotDef slot in obj.Slot)
		{
			// merge becomes false only for a name match whose two types are both known and
			// different.
			bool merge = true;

			// See if we have one
			foreach (ComponentDB.Component.SlotDef slot2 in cur_obj.slots)
			{
				if (slot.name == slot2.name)
				{
					// eUnknown counts as compatible with any type, so an untyped slot never blocks
					// a merge.
					if (slot.type != slot2.type && slot.type != ComponentDB.SlotType.eUnknown && slot2.type != ComponentDB.SlotType.eUnknown)
					{
						merge = false;
						break;
					}

					// The earlier slot is removed here, and the loop breaks right after, so
					// enumeration of cur_obj.slots never continues over the changed list.
					cur_obj.slots.Remove(slot2);

					// An untyped newer slot adopts the earlier slot's type and its value list
					// object.
					if (slot.type == ComponentDB.SlotType.eUnknown)
					{
						slot.type = slot2.type;
						slot.values = slot2.values;
					}

					// Facets are matched by name. An earlier facet is added only when the newer
					// slot has none with that name, so the newer slot's facet wins.
					foreach (ComponentDB.Component.SlotDef.Facet e in slot2.facets)
					{
						bool add = true;
						foreach (ComponentDB.Component.SlotDef.Facet ee in slot.facets)
						{
							if (ee.name == e.name)
							{
								add = false;
								break;
							}
						}

						if (add)
							slot.facets.Add(e);
					}

					// Values are unioned: the newer slot's values keep their order and are
					// followed by earlier values not already present.
					foreach (object vv in slot2.values)
					{
						if (!slot.values.Contains(vv))
							slot.values.Add(vv);
					}


					break;
				}
			}

			if (merge)
				cur_obj.slots.Add(slot);
		}
	}

    /// <summary>
    /// Reads an enumeration element's name and its symbol children into a name-to-value map.
    /// Returns null for a self-closing element or on any error; enum_name is still set if the name
    /// attribute was read. A duplicate symbol name throws from Dictionary.Add, and the catch then
    /// makes the whole result null. A missing value attribute counts as 0.
    /// </summary>
    private Dictionary<string, int> LoadEnumeration(System.Xml.XmlReader input, out string enum_name)
    {
	    enum_name = null;

	    try
	    {
		    enum_name = GetStringAtr(TagName, "");

		    if (!input.IsEmptyElement)
		    {
			    Dictionary<string, int> enum_mapping = new Dictionary<string, int>();
			    // Symbols are read as empty elements, and the loop stops at the first end element
			    // it meets.
			    while (input.Read())
			    {

				    if (input.NodeType == System.Xml.XmlNodeType.Element)
				    {
					    if (input.Name == TagSymbol)
					    {
						    string sym = GetStringAtr(TagName, "");

						    int val = GetIntAtr(TagValue, 0);
						    enum_mapping.Add(sym, val);
					    }

					    else
					    {
						    UnknownTag();
					    }
				    }

				    else if (input.NodeType == System.Xml.XmlNodeType.EndElement)
					    break;
			    }

			    return enum_mapping;
		    }
	    }
	    catch
	    {
	    }

	    return null;
    }

    /// <summary>
    /// Reads one class element and all of its descendants into _f132f_ under current_class, and
    /// calls itself for nested class elements. Each class works on a copy of its parent's
    /// slot-to-enumeration map, so children see their ancestors' enumerated slots but siblings do
    /// not share entries. An exception anywhere after the first attribute read ends the loading of
    /// this class silently.
    /// </summary>
    private void LoadClasses(System.Xml.XmlReader input, FTKB.KBClass current_class, Dictionary<string, Dictionary<string, int>> enumerations, Dictionary<string, Dictionary<string, int>> parent_enum_mapping, Dictionary<string, Dictionary<string, string>> aliases)
    {
	    // This attribute is read before the try block, so a failure here reaches the caller.
	    bool not_release_version = GetBoolAtr("exclude-from-release-version", false);
	    try
	    {
		    // The class identifier falls back to the alias attribute. When both are missing
		    // nothing is created, and the element's children are left to the caller's read loop.
		    string mo_names = GetStringAtr(TagIdent, "");
		    if (mo_names == null || mo_names.Length < 1)
		    {
			    mo_names = GetStringAtr(TagAlias, "");
		    }

		    if (mo_names != null && mo_names.Length > 0)
		    {
			    // An element without a version attribute counts as version 100.
			    int current_version = GetIntAtr(TagVersion, 100);
			    FTKB.KBClass  new_class = _f132f_.AddClass(mo_names, current_class, current_version, true);

			    // If the class returned by AddClass has a higher version than this element, the
			    // element is skipped: the reader moves to the end element at the same depth, and
			    // no attribute or child is applied. Example: returned version 120 and element
			    // version 100 means skip; equal versions are applied.
			    if (new_class.version > current_version)
			    {
				    if (!input.IsEmptyElement)
				    {
					    int skip_depth = input.Depth;
					    while (input.Read() && !(input.NodeType == System.Xml.XmlNodeType.EndElement && input.Depth == skip_depth))
					    {
					    }
				    }
				    return;
			    }
		        if (not_release_version)
		            new_class.exclude_from_release_version = true;


		        // The string attributes below change the class only when they are non-empty, so an
		        // earlier value survives an element that omits them.
		        string component_label = GetStringAtr(TagMoName, "");
                if (component_label != null && component_label.Length > 0)
                    new_class.Label = component_label;

                string title = GetStringAtr("title", "");
                if (!string.IsNullOrEmpty(title))
                    new_class.Title = title;

                string use_random_control = GetStringAtr(TagDesignationPos, "");
                if (!string.IsNullOrEmpty(use_random_control))
                    new_class._use_random_control = use_random_control;

                string help_id = GetStringAtr(TagConnectorsPos, "");
                if (!string.IsNullOrEmpty(help_id))
                    new_class._help_id = help_id;

                string opened = GetStringAtr(TagCompType, "");
			    if (opened != null && opened.Length > 0)
			    {
				    new_class.Opened = opened;
			    }

                // These assignments run every time, so a missing attribute resets the field to its
                // default; file_version keeps its current value as the default.
                new_class.one_per_file = GetBoolAtr(TagInheritDesignation, false);
                new_class.is_fixed = GetBoolAtr(TagIsSecondaryElement, false);
                new_class.file_version = GetIntAtr("file-version", new_class.file_version);

                new_class.domains = GetStringAtr("domains", "PHE");
                new_class.help_resource_id = GetStringAtr("help-id", null);

                // Display names come first from an alias entry for the whole class name. Otherwise
                // each space-separated word with an alias entry is used: the first one fills
                // display_names while that map is still empty, and later ones go to
                // alias_display_names. Example: "Pump Motor" with entries for both words takes
                // "Pump" as display_names and appends "Motor".
                string class_name = GetStringAtr(TagAlias, "");
                if (class_name != null && class_name.Length > 0)
                {
                    new_class.name = class_name;
                    if (aliases.ContainsKey(class_name))
                        new_class.display_names = aliases[class_name];
                    else
                    {
                        foreach (string s in class_name.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (aliases.ContainsKey(s))
                            {
                                if (new_class.display_names.Count < 1)
                                    new_class.display_names = aliases[s];
                                else
                                    new_class.alias_display_names.Add(aliases[s]);
                            }
                        }
                    }
                }

                // The component label is the last fallback for display names.
                if (new_class.display_names.Count == 0 && aliases.ContainsKey(component_label))
                    new_class.display_names = aliases[component_label];

                if (!input.IsEmptyElement)
			    {
				    // Copied so that enumeration slots added by this class reach its children but
				    // never its parent or siblings.
				    Dictionary<string, Dictionary<string, int>> our_enum_mapping = new Dictionary<string, Dictionary<string, int>>(parent_enum_mapping);
				    while (input.Read())
				    {
					    if (input.NodeType == System.Xml.XmlNodeType.Element)
					    {
						    if (input.Name == TagClass)
						    {
							    LoadClasses(input, new_class, enumerations, our_enum_mapping, aliases);
						    }

						    else if (input.Name == TagConnector)
						    {
							    // A connector's ident keys every property stored below. Each value
							    // is saved as an extra under the property's tag in the form
							    // "ident:value", so one key can hold entries for several
							    // connectors. Example: ident "P1" with alias "2" gives gate_num
							    // "P1:2".
							    string gn1 = GetStringAtr(TagIdent, "");

							    string gn2 = GetStringAtr(TagAlias, "");
							    if (gn1 != null && gn1.Length > 0)
							    {
								    int n;
								    if (int.TryParse(gn2, out n))
								    {
									    new_class.AddExtra("gate_num", gn1 + ":" + n.ToString());
								    }

								    // The ident extra is left out only for a connector named "M"
								    // whose output type contains "label".
								    if (gn1 != "M" || !GetStringAtr(TagOutputType, "").Contains("label"))
									    new_class.AddExtra(TagIdent, gn1);
								    string s = GetStringAtr(TagDefaultId, "");
								    if (!string.IsNullOrEmpty(s))
										new_class.AddExtra(TagDefaultId, gn1 + ":" + s);
								    s = GetStringAtr(TagConType, "");
								    if (!string.IsNullOrEmpty(s))
									    new_class.AddExtra(TagConType, gn1 + ":" + s);
								    s = GetStringAtr(TagLinkType, "");
								    if (!string.IsNullOrEmpty(s))
									    new_class.AddExtra(TagLinkType, gn1 + ":" + s);
								    s = GetStringAtr(TagLinkDescr, "");
								    if (!string.IsNullOrEmpty(s))
									    new_class.AddExtra(TagLinkDescr, gn1 + ":" + s);

								    // Zero offsets are not stored; offset X 5 on P1 is stored as
								    // "P1:5".
								    int mn = GetIntAtr(TagOffsetX, 0);
								    if (mn != 0)
									    new_class.AddExtra(TagOffsetX, gn1 + ":" + mn.ToString());
								    mn = GetIntAtr(TagOffsetY, 0);
								    if (mn != 0)
									    new_class.AddExtra(TagOffsetY, gn1 + ":" + mn.ToString());

								    // Only non-default flags are stored: warning-open-connector
								    // when it is false, and sim-only when it is true.
								    bool wrn = GetBoolAtr("warning-open-connector", true);
								    if (!wrn)
									    new_class.AddExtra("warning-open-connector", gn1 + ":" + wrn.ToString());

								    bool simonly = GetBoolAtr("sim-only", false);
								    if (simonly)
									    new_class.AddExtra("sim-only", gn1 + ":" + simonly.ToString());


								    s = GetStringAtr(TagConnectTo, "");
								    if (!string.IsNullOrEmpty(s))
									    new_class.AddExtra(TagConnectTo, gn1 + ":" + s);
							    }

						    }

						    else if (input.Name == TagParameter ||
						    input.Name == TagConst ||
						    input.Name == TagStatic ||
						    input.Name == TagState ||
							    input.Name == TagOutput)
						    {
							    // Every attribute is read before pname is checked; when pname is
							    // empty the whole parameter is ignored.
							    string pname = GetStringAtr(TagIdent, "");
							    string plabel = GetStringAtr(TagName, "");
							    string pdisplay_name = GetStringAtr(TagDisplayName, "");
							    string pconstraints = GetStringAtr("constraints", "");
							    string pinfo = GetStringAtr(TagGroupName, "");
							    string phint = GetStringAtr(TagVarName, "");
                                int ptag_min = GetIntAtr(TagUserLevel, 0);
							    // A non-empty start attribute chooses the AddSlot overloads that
							    // also take a start value.
							    bool hasID = !string.IsNullOrEmpty(input.GetAttribute(TagStart));
							    int pvalidityIndex = GetIntAtr(TagDiagramIndex, -1);
							    double pperiod = GetDoubleAtr(TagRefreshLatency, 0);
							    // The compat factor defaults to 1 and is recorded only when it
							    // differs from 1.0.
							    double poffset = GetDoubleAtr(TagCompatFactor, 1);
							    bool _use_random_control = GetBoolAtr("random-at-sim-start", false);
								if (pname != null && pname.Length > 0)
								{
									string lblValueType = GetStringAtr(TagType, "");
									bool simVarVal = GetBoolAtr("sim-var", true);
									bool is_link = GetBoolAtr("link", false);
									
									string punit = GetStringAtr(TagUnit, "");
									string pformat = GetStringAtr(TagMoUnit, "");
									string pcontroller_sync = GetStringAtr("controller-sync", "");
									string pcontroller_offline_val = GetStringAtr("offline-val", "");
									string ppopup = GetStringAtr("popup", "");
									string strngFS4 = GetStringAtr("fs4-domain", "");

									// fs4-domain holds space-separated "name:value" pairs. Entries
									// with the wrong number of parts or a non-integer value are
									// skipped. Example: "A:1 B:x C" gives only A→1. A repeated
									// name throws from Add, which ends this class's loading.
									Dictionary<string, int> domain_only = new Dictionary<string, int>();
									if (!string.IsNullOrEmpty(strngFS4))
									{
										string[] domains = strngFS4.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
										if (domains != null && domains.Length > 0)
										{
											foreach (string domain in domains)
											{
												string[] domain_segs = domain.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
												if (domain_segs != null && domain_segs.Length == 2)
												{
													string name = domain_segs[0];
													int value;
													if (int.TryParse(domain_segs[1], out value))
													{
														domain_only.Add(name, value);
													}
												}
											}
										}
									}

									FTKB.KBClass.FTParameter new_slot = null;

									// The type attribute selects the AddSlot overload. A type that
									// is neither a basic type nor a known enumeration leaves
									// new_slot null, but the domain, access, validity, period,
									// offset and random entries below are still recorded for
									// pname.
									if (lblValueType == "Real")
									{
										FTKB.KBClass.FTParameterReal param_real;
										if (hasID)
											param_real = new_class.AddSlot(pname, plabel, punit, pformat, GetDoubleAtr(TagValue, 0), GetDoubleAtr(TagMin, 0), GetDoubleAtr(TagMax, 0), GetDoubleAtr(TagStart, 0));
										else
											param_real = new_class.AddSlot(pname, plabel, punit, pformat, GetDoubleAtr(TagValue, 0), GetDoubleAtr(TagMin, 0), GetDoubleAtr(TagMax, 0));

										new_slot = param_real;
									}
									else if (lblValueType == "Integer")
									{
										FTKB.KBClass.FTParameterInt param_int;
										if (hasID)
											param_int = new_class.AddSlot(pname, plabel, GetIntAtr(TagValue, 0), GetIntAtr(TagMin, 0), GetIntAtr(TagMax, 0), GetIntAtr(TagStart, 0));
										else
											param_int = new_class.AddSlot(pname, plabel, GetIntAtr(TagValue, 0), GetIntAtr(TagMin, 0), GetIntAtr(TagMax, 0));


										new_slot = param_int;
									}
									else if (lblValueType == "String")
									{
										FTKB.KBClass.FTParameterString param_str;
										if (hasID)
											param_str = new_class.AddSlot(pname, plabel, GetStringAtr(TagValue, ""), GetStringAtr(TagStart, ""));
										else
											param_str = new_class.AddSlot(pname, plabel, GetStringAtr(TagValue, ""));
										new_slot = param_str;
									}
									else if (lblValueType == "Boolean")
									{
										FTKB.KBClass.FTParameterBool param_boolean;
										if (hasID)
											param_boolean = new_class.AddSlot(pname, plabel, GetBoolAtr(TagValue, false), GetBoolAtr(TagStart, false));
										else
											param_boolean = new_class.AddSlot(pname, plabel, GetBoolAtr(TagValue, false));

										new_slot = param_boolean;
									}
									else if (enumerations.ContainsKey(lblValueType))
									{
										string enum_name = GetStringAtr(TagValue, "");
										string id_name = GetStringAtr(TagStart, "");
										int enum_mapped = enumerations[lblValueType].ContainsKey(enum_name) ? enumerations[lblValueType][enum_name] : 0;
										int enum_id_mapped = enumerations[lblValueType].ContainsKey(id_name) ? enumerations[lblValueType][id_name] : 0;

										FTKB.KBClass.FTParameterInt param_int;
										if (hasID)
											param_int = new_class.AddSlot(pname, plabel, enum_mapped, GetIntAtr(TagMin, 0), GetIntAtr(TagMax, 0), enum_id_mapped);
										else
											param_int = new_class.AddSlot(pname, plabel, enum_mapped, GetIntAtr(TagMin, 0), GetIntAtr(TagMax, 0));


										// Within this class's map the first enumeration recorded
										// for a slot name wins, which also keeps an inherited
										// entry over a later one.
										if (!our_enum_mapping.ContainsKey(pname))
											our_enum_mapping.Add(pname, enumerations[lblValueType]);
										new_slot = param_int;
									}

									if (domain_only.Count > 0)
										new_class.AddDomainList(pname, domain_only);
									new_class.AddEveryDomainAccess(pname, input.Name, simVarVal, is_link);

									if (pvalidityIndex >= 0)
										new_class.AddValidityIndex(pname, pvalidityIndex);
									if (pperiod > 0.0)
										new_class.AddPeriodicity(pname, pperiod);
									if (poffset != 1.0)
										new_class.AddOffsetIdentifier(pname, poffset);
									if (_use_random_control)
										new_class.AddUseRandomControl(pname);
									if (new_slot != null)
									{
										if (!string.IsNullOrEmpty(pdisplay_name))
											new_slot.display_name = pdisplay_name;
										if (!string.IsNullOrEmpty(pconstraints))
											new_slot.constraints = pconstraints;
										if (!string.IsNullOrEmpty(pinfo))
											new_slot.info = pinfo;
										if (!string.IsNullOrEmpty(phint))
											new_slot.hint = phint;
                                        // A positive user level makes the slot visible and reads
                                        // customizable, which defaults to true. Otherwise
                                        // visibility and customizability stay as AddSlot left
                                        // them.
                                        if (ptag_min > 0)
										{
											new_slot.min_tag_level = ptag_min;
											new_slot.visible = true;
											new_slot.customizable = GetBoolAtr("customizable", true);
										}
										if (!string.IsNullOrEmpty(pcontroller_sync))
											new_slot.controller_sync_download = pcontroller_sync;
										if (!string.IsNullOrEmpty(pcontroller_offline_val))
											new_slot.controller_offline_default = pcontroller_offline_val;
										if (!string.IsNullOrEmpty(ppopup))
											new_slot.popup = ppopup;
									}
								}
							}
						    else if (input.Name == "VAR")
						    {
							    // A VAR named "picture" sets the class picture. Other names become
							    // typed class variables, and the inner try means a parse failure
							    // only skips this one variable.
							    string var_name = GetStringAtr(TagName, "");
							    if (!string.IsNullOrEmpty(var_name))
							    {
								    if (var_name == "picture")
								    {
									    string picture = GetStringAtr(TagValue, "");
									    if (picture != null && picture.Length > 0)
										    new_class.Picture = picture;
								    }
								    else
								    {
									    try
									    {
										    string var_type = GetStringAtr(TagType, "");
										    string var_value = GetStringAtr(TagValue, "");
										    if (var_type == "String")
											    new_class.SetStringVar(var_name, var_value);
										    else if (var_type == "Integer")
											    new_class.SetIntVar(var_name, int.Parse(var_value));
										    else if (var_type == "Boolean")
											    new_class.SetBoolVar(var_name, bool.Parse(var_value));
									    }
									    catch
									    {
									    }
								    }
							    }
						    }
						    else if (input.Name == "facet")
						    {
							    // Facets are stored as class variables keyed "slot:facet", so
							    // facet "unit" on slot "Flow" becomes "Flow:unit". Unknown types
							    // are ignored, and parse failures only skip this facet.
							    string facet_name = GetStringAtr(TagName, "");
							    string slot_name = GetStringAtr("slot", "");
							    if (facet_name != null && slot_name != null)
							    {
								    try
								    {
									    string facet_type = GetStringAtr(TagType, "");
									    string facet_value = GetStringAtr(TagValue, "");
									    if (facet_type == "String")
										    new_class.SetStringVar(slot_name + ":" + facet_name, facet_value);
									    else if (facet_type == "Integer")
										    new_class.SetIntVar(slot_name + ":" + facet_name, int.Parse(facet_value));
									    else if (facet_type == "Boolean")
										    new_class.SetBoolVar(slot_name + ":" + facet_name, bool.Parse(facet_value));
								    }
								    catch
								    {
								    }
							    }
						    }
						    else
						    {
							    UnknownTag();
						    }
					    }

					    else if (input.NodeType == System.Xml.XmlNodeType.EndElement)
						    break;
				    }
			    }
		    }

	    }

	    catch
	    {
	    }
    }

    /// <summary>
    /// Loads a database file into _f132f_, creating it if needed, and returns it. Returns null when
    /// the file cannot be opened, when anything throws, or when no root class results. Enumerations
    /// and aliases are reset on every call, and LoadClasses looks them up as classes are read.
    /// Enumeration and object-name sections therefore need to come before the library-classes
    /// section in the file.
    /// </summary>
    public FTKB InputXMLDB(string filename)
    {
	    try
	    {
		    if (_f132f_ == null)
			    _f132f_ = new FTKB();

		    if (filename != null && !OpenXMLDB(filename))
			    return null;

		    try
		    {
			    _f132f_.LastWriteTime = System.IO.File.GetLastWriteTime(filename);
			    enumerations = new Dictionary<string, Dictionary<string, int>>();
			    aliases = new Dictionary<string, Dictionary<string, string>>();

			    while (input.Read())
			    {
				    if (input.NodeType == System.Xml.XmlNodeType.Element && input.Name == TagFluidtools)
				    {
					    while (input.Read())
					    {
						    if (input.NodeType == System.Xml.XmlNodeType.Element)
						    {
							    if (input.Name == TagSection)
							    {
								    string type = GetStringAtr(TagType, "");
								    if (type == "enumerations")
								    {
									    while (input.Read())
									    {
										    if (input.NodeType == System.Xml.XmlNodeType.Element)
										    {
											    if (input.Name == "enumeration")
											    {
												    string enum_name;
												    Dictionary<string, int> enum_mapping = LoadEnumeration(input, out enum_name);
												    // A repeated enumeration name throws from Add, and
												    // the outer catch then makes the whole load return
												    // null.
												    if (enum_name != null)
													    enumerations.Add(enum_name, enum_mapping);
											    }
										    }

										    else if (input.NodeType == System.Xml.XmlNodeType.EndElement)
											    break;
									    }
								    }

								    else if (type == "grafcet-conditions")
								    {
									    while (input.Read())
									    {
										    if (input.NodeType == System.Xml.XmlNodeType.Element)
										    {
											    if (input.Name == "condition" && input.HasAttributes)
											    {
												    string comp_type = GetStringAtr("comp-type", null);
												    string mo_names = GetStringAtr("mo-names", null);
												    string action = GetStringAtr("action", null);
												    string condition = GetStringAtr("condition", null);
												    // All four attributes are required for a condition.
												    // mo-names is split on space, comma and semicolon
												    // with empty entries kept, so "A, B" gives "A", ""
												    // and "B".
												    if (!string.IsNullOrEmpty(comp_type) && !string.IsNullOrEmpty(mo_names) && !string.IsNullOrEmpty(action) && !string.IsNullOrEmpty(condition))
												    {
													    FTKB.KBHint _con = new FTKB.KBHint(comp_type, new List<string>(mo_names.Split(" ,;".ToCharArray())), action, condition);
													    _f132f_.Conditions.Add(_con);
												    }
											    }
										    }

										    else if (input.NodeType == System.Xml.XmlNodeType.EndElement)
											    break;
									    }
								    }
								    else if (type == "object-names")
								    {
									    while (input.Read())
									    {
										    if (input.NodeType == System.Xml.XmlNodeType.Element)
										    {
											    if (input.Name == "text" && input.HasAttributes)
											    {
												    // The alias key falls back to the mo-name attribute.
												    // Every other attribute whose value is non-empty and
												    // not "?" goes into that alias's map. A repeated
												    // alias throws from Add and fails the whole load.
												    string meaningfulname = GetStringAtr(TagAlias, null);
				                                    string text2 = GetStringAtr(TagMoName, null);
					                                    if (string.IsNullOrEmpty(meaningfulname) && !string.IsNullOrEmpty(text2))
						                                    meaningfulname = text2;

				                                    if (meaningfulname != null)
												    {
														Dictionary<string, string> attributes = new Dictionary<string, string>(input.AttributeCount);
													    input.MoveToFirstAttribute();
													    do
													    {
						                                    if (!(input.Name == TagAlias || input.Name == TagMoName))
						                                    {
						                                    	string s = input.Value;
						                                    	if (!string.IsNullOrEmpty(s) && s != "?")
						                                    		attributes.Add(input.Name, s);
						                                    }
					                                    } while (input.MoveToNextAttribute());

					                                    aliases.Add(meaningfulname, attributes);
					                                    // Returning to the element after walking its
					                                    // attributes lets the next Read move on from the
					                                    // element itself.
					                                    input.MoveToElement();
				                                    }
											    }

										    }

										    else if (input.NodeType == System.Xml.XmlNodeType.EndElement)
											    break;
									    }
								    }

								    else if (type == TagLibraryClasses)
								    {
									    while (input.Read())
									    {
										    if (input.NodeType == System.Xml.XmlNodeType.Element)
										    {
											    if (input.Name == TagClass)
											    {
                                                    // Each top-level class starts with an empty
                                                    // slot-to-enumeration map.
                                                    Dictionary<string, Dictionary<string, int>> emum = new Dictionary<string, Dictionary<string, int>>();
												    LoadClasses(input, _f132f_.root, enumerations, emum, aliases);
											    }
										    }

										    else if (input.NodeType == System.Xml.XmlNodeType.EndElement)
											    break;
									    }
								    }

								    else
								    {
									    UnknownTag();
								    }
							    }

							    else
							    {
								    UnknownTag();
							    }
						    }

						    else if (input.NodeType == System.Xml.XmlNodeType.EndElement)
							    break;
					    }
				    }

				    else if (input.NodeType == System.Xml.XmlNodeType.EndElement)
					    break;
			    }
		    }
		    finally
		    {
			    // Runs even when a section throws, so input is always closed and cleared before
			    // this method returns.
			    input.Close();
			    input = null;
		    }

		    // A file with no root classes also clears the _f132f_ field, so the next call starts
		    // with a new FTKB.
		    if (_f132f_.root.classes.Count < 1)
			    _f132f_ = null;

		    return _f132f_;
	    }
	    catch
	    {
	    }

	    return null;
    }

    /// <summary>
    /// Adds classes from an XML string to the existing _f132f_, reading only library-classes
    /// sections; other section types go to UnknownTag. Returns null when _f132f_ does not exist
    /// yet. It resolves enumerations and aliases through the current field values and does not
    /// reset them. The string is read as UTF-8 bytes.
    /// </summary>
    public FTKB LoadClasses(string embedded_str)
    {
	    try
	    {
		    if (_f132f_ == null)
			    return null;

            using (var ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(embedded_str)))
            {
                if (ms == null || !OpenXMLDB(ms))
                    return null;

                try
                {
                    while (input.Read())
                    {
                        if (input.NodeType == System.Xml.XmlNodeType.Element && input.Name == TagFluidtools)
                        {
                            while (input.Read())
                            {
                                if (input.NodeType == System.Xml.XmlNodeType.Element)
                                {
                                    if (input.Name == TagSection)
                                    {
                                        string type = GetStringAtr(TagType, "");
                                        if (type == TagLibraryClasses)
                                        {
                                            while (input.Read())
                                            {
                                                if (input.NodeType == System.Xml.XmlNodeType.Element)
                                                {
                                                    if (input.Name == TagClass)
                                                    {
                                                        Dictionary<string, Dictionary<string, int>> emum = new Dictionary<string, Dictionary<string, int>>();
                                                        LoadClasses(input, _f132f_.root, enumerations, emum, aliases);
                                                    }
                                                }

                                                else if (input.NodeType == System.Xml.XmlNodeType.EndElement)
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            UnknownTag();
                                        }
                                    }

                                    else
                                    {
                                        UnknownTag();
                                    }
                                }

                                else if (input.NodeType == System.Xml.XmlNodeType.EndElement)
                                    break;
                            }
                        }

                        else if (input.NodeType == System.Xml.XmlNodeType.EndElement)
                            break;
                    }
                }
                finally
                {
                    // input is closed and cleared here even if reading throws.
                    input.Close();
                    input = null;
                }
            }

		    return _f132f_;
	    }
	    catch
	    {
	    }

	    return null;
    }	

	/// <summary>
	/// XML import of a schematic file
	/// </summary>
	public Bitmap OpenXMLInProject(string filename, Graphics g, int w, int h, bool force_width, BackgroundWorker s)
	{
		FTProject old_project = null;

		// Forwards to the full overload, discarding the project it returns through its out
		// parameter and passing null as the last argument.
		return OpenXMLInProject(filename, g, w, h, force_width, out old_project, s, null);
	}

}

}
