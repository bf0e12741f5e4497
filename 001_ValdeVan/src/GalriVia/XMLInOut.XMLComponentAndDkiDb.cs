/*
 * Builds a tree of XMLComponent nodes, where each node holds named visual fields, and writes the
 * tree as nested XML elements. Before writing, callers can prune ignored fields and copy fields
 * that every child shares up to the parent. Each node's fields become typed variable elements with
 * facet children, and OPEN/CLOSED state switches get generated event handlers. The file also holds
 * PartWithSymbols, which pairs a DkiDbStruct with its symbol list and deep-copies both in Clone,
 * and the article-number forms of DkiDbStruct that stay in sync through one setter.
 * ProgressCounter turns a locked running total into a whole percent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Xml;
using System.ComponentModel;
using System.Drawing;

namespace GalriVia
{
	public partial class XMLInOut
	{
		/// <summary>
		/// One node of a component tree: parent points up, nest holds the children, and
		/// visual_fields holds the node's named values. Lookups by GetField climb the parent chain,
		/// while GetIntValue and GetValCount look only at this node.
		/// </summary>
		private class XMLComponent
		{
			/// <summary>
			/// Matched by GetNestedByName; the value "root" makes WriteXml emit no element of its
			/// own for this node.
			/// </summary>
			public string name;
			public string MoName;
			public string IconText;
			public XMLComponent parent;
			public List<XMLComponent> nest = new List<XMLComponent>();
			public List<FieldEntry> visual_fields = new List<FieldEntry>();
			/// <summary>
			/// Field names that RemoveRedundantComponents strips from every node, together with any
			/// name that starts with con_descr.
			/// </summary>
			private ArrayList ignore_elems = new ArrayList();
			public XMLComponent()
			{
				string[] vn = { "WindowNo", "IconText", "MoName", "help_index", "display_name", "display_name_e",
								"editable", "all_trans", "all_visual_params", "bitmap", "index_name" };
				ignore_elems.AddRange(vn);
			}

			/// <summary>
			/// Returns int_val of the first field with this name on this node only; a missing field
			/// also gives 0, so callers can't tell "absent" from "zero".
			/// </summary>
			private int GetIntValue(string var_name)
			{
				foreach (FieldEntry f in visual_fields)
				{
					if (f.name == var_name)
					{
						return f.int_val;
					}
				}
				return 0;
			}

			/// <summary>
			/// Reads entry n of the first field with this name and unboxes it as int, so a non-int
			/// entry throws InvalidCastException. An index out of range or a missing field gives 0,
			/// and the search stops at the first name match even when n is out of range.
			/// </summary>
			private int GetIntValue(string var_name, int n)
			{
				foreach (FieldEntry f in visual_fields)
				{
					if (f.name == var_name)
					{
						if (n >= 0 && n < f.val.Count)
						{
							return (int)f.val[n];
						}
						break;
					}
				}
				return 0;
			}

			/// <summary>
			/// Number of values in the first field with this name, or 0 when no field matches.
			/// </summary>
			private int GetValCount(string var_name)
			{
				foreach (FieldEntry f in visual_fields)
				{
					if (f.name == var_name)
					{
						return f.val.Count;
					}
				}
				return 0;
			}

			/// <summary>
			/// Depth-first pre-order search: each child's name is compared before its subtree is
			/// searched, so the first match in that order wins. The node itself is never compared,
			/// and null means no descendant matched.
			/// </summary>
			public XMLComponent GetNestedByName(string searchstr)
			{
				if (nest.Count > 0)
				{
					foreach (XMLComponent sub in nest)
					{
						if (sub.name == searchstr)
						{
							return sub;
						}
						XMLComponent sub_result = sub.GetNestedByName(searchstr);
						if (sub_result != null)
						{
							return sub_result;
						}
					}
				}
				return null;
			}

			/// <summary>
			/// Falls back to the parent chain. A child therefore sees lists such as all_mo_params
			/// or all_mo_const that are defined only on an ancestor, and the nearest definition
			/// wins.
			/// </summary>
			private FieldEntry GetField(string var_name)
			{
				foreach (FieldEntry f in visual_fields)
				{
					if (var_name == f.name)
					{
						return f;
					}
				}
				if (parent != null)
				{
					return parent.GetField(var_name);
				}
				return null;
			}

			public void WriteXml(XmlWriter output)
			{
				// Fixed en-US number format, so Real defaults, min and max always use '.' as the
				// decimal point whatever the current culture is.
				NumberFormatInfo format_info = new CultureInfo("en-US", false).NumberFormat;
				if (this.name != "root")
				{
					// These locals collect switch state over the whole field loop; the
					// event-handler block after the loop reads them.
					Dictionary<string, string> img_for_state = new Dictionary<string, string>();
					Dictionary<string, int> state_to_int_val = new Dictionary<string, int>();
					string state_switch = null;
					bool user_switch = false, is_toggle_switch = false;
					string output_tag_name, tmp;
					string active_value = null, switch_sound = null;
					output.WriteStartElement(XMLpath);
					output.WriteAttributeString(attr_name, this.name);
					if (IconText != null && IconText.Length > 0)
					{
						output.WriteAttributeString(attr_text, IconText);
					}
					if (MoName != null && MoName.Length > 0)
					{
						output.WriteAttributeString(attr_Model, MoName);
					}
					foreach (FieldEntry f in visual_fields)
					{
						bool is_simvar = true;
						// Fields ending in _MIN, _MAX, _FEST or _RESET get no element of their
						// own. _MIN and _MAX feed the min/max attributes of their base field, and
						// a sibling X_RESET changes the tag chosen for X.
						if (!f.name.EndsWith("_MIN") && !f.name.EndsWith("_MAX") && !f.name.EndsWith("_FEST") && !f.name.EndsWith("_RESET"))
						{
							// Tag choice: VAR by default, "output" when the field has a MoName
							// key, then att_input if its name is in all_mo_params, att_visual if
							// in all_mo_const, and att_simvar if a sibling X_RESET exists. Later
							// checks win, so a field in both lists and with X_RESET ends up
							// att_simvar.
							output_tag_name = "VAR";
							if (f.GetKeyValue("MoName") != null)
							{
								output_tag_name = "output";

								FieldEntry fv = GetField("all_mo_params");
								if (fv != null)
								{
									foreach (string s in fv.val)
									{
										if (s == f.name)
										{
											output_tag_name = att_input;
											break;
										}
									}
								}
								fv = GetField("all_mo_const");
								if (fv != null)
								{
									foreach (string s in fv.val)
									{
										if (s == f.name)
										{
											output_tag_name = att_visual;
											break;
										}
									}
								}
								foreach (FieldEntry f_tmp in visual_fields)
								{
									if (f_tmp.name == f.name + "_RESET")
									{
										output_tag_name = att_simvar;
										break;
									}
								}
							}
							string value_class = f.GetKeyValue("VALUECLASS");
							// PRESSURE ignores its VALUECLASS, so the class neither forces
							// att_simvar nor is written as a domain attribute.
							if (f.name == "PRESSURE")
							{
								value_class = null;
							}
							// Any VALUECLASS overrides every earlier tag choice.
							if (value_class != null)
								output_tag_name = att_simvar;
							// One slot element per value, numbered from 1. For example, values A
							// and B give slots named A and B with text "1" and "2", both with
							// index -1.
							if (f.name == "MoGateMapping")
							{
								for (int vi = 0; vi < f.val.Count; vi++)
								{
									output.WriteStartElement(att_input_slot);
									output.WriteAttributeString(attr_name, (string)f.val[vi]);
									output.WriteAttributeString(attr_text, String.Format("{0:D}", vi + 1));
									output.WriteAttributeString(attr_index, "-1");
									output.WriteAttributeString("compat-outputs", "-1");
									output.WriteEndElement();
								}
							}
							else if (f.name == "MoLabelMapping")
							{
								// Each value becomes a slot whose index is "<label_type>-label"
								// and whose compat-outputs joins label_comp with spaces. For
								// example, label_type 2 and label_comp [3,5] give "2-label" and "3
								// 5". compat-outputs is left out when label_comp is missing or
								// empty.
								for (int vi = 0; vi < f.val.Count; vi++)
								{
									output.WriteStartElement(att_input_slot);
									output.WriteAttributeString(attr_name, (string)f.val[vi]);
									output.WriteAttributeString(attr_text, String.Format("{0:D}", vi + 1));
									output.WriteAttributeString(attr_index, String.Format("{0:D}-label", GetIntValue("label_type")));
									int v_count = GetValCount("label_comp");
									if (v_count > 0)
									{
										StringBuilder sb = new StringBuilder(v_count * 20);
										for (int vci = 0; vci < v_count; vci++)
										{
											sb.AppendFormat("{0:D}", GetIntValue("label_comp", vci));
											if (vci < v_count - 1)
											{
												sb.Append(" ");
											}
										}
										output.WriteAttributeString("compat-outputs", sb.ToString());
									}
									output.WriteEndElement();
								}
							}
							else if (f.isRelevant())
							{
								tmp = f.GetKeyValue("MoName");
								// The picture field is always written as att_input, named after
								// itself rather than a MoName. It is flagged sim-var false in the
								// STRING branch.
								if (f.name == "picture")
								{
									output_tag_name = att_input;
									is_simvar = false;
									tmp = f.name;
								}
								output.WriteStartElement(output_tag_name);
								if (tmp == null)
									output_tag_name = "VAR";
								// The name attribute appears only when a MoName (or picture) gives
								// one; slot always carries the field name.
								if (tmp != null)
									output.WriteAttributeString(attr_name, tmp);
								output.WriteAttributeString(attr_slot, f.name);
								switch (f.type)
								{
									case FieldEntry.FieldType.INT:
										output.WriteAttributeString(attr_type, "Integer");
										output.WriteAttributeString(attr_default, f.int_val.ToString());
										break;
									case FieldEntry.FieldType.FLOAT:
										output.WriteAttributeString(attr_type, "Real");
										output.WriteAttributeString(attr_default, String.Format(format_info, "{0:G}", f.float_val));
										// Min and max come from the first sibling fields named
										// X_MIN and X_MAX. Either attribute is omitted when its
										// sibling is absent.
										foreach (FieldEntry min_field in visual_fields)
										{
											if (min_field.name == f.name + "_MIN")
											{
												output.WriteAttributeString(attr_min, String.Format(format_info, "{0:G}", min_field.float_val));
												break;
											}
										}
										foreach (FieldEntry max_field in visual_fields)
										{
											if (max_field.name == f.name + "_MAX")
											{
												output.WriteAttributeString(attr_max, String.Format(format_info, "{0:G}", max_field.float_val));
												break;
											}
										}
										break;
									case FieldEntry.FieldType.BOOLEAN:
										output.WriteAttributeString(attr_type, "Boolean");
										output.WriteAttributeString(attr_default, f.bool_val.ToString());
										// touch_switch decides the MouseDown/MouseUp handler shape
										// written after the loop.
										if (f.name == "touch_switch")
										{
											is_toggle_switch = f.bool_val;
										}
										break;
									case FieldEntry.FieldType.STRING:
										{
											// Multi-value strings are joined with commas, for
											// example ["a","b"] gives "a,b"; an empty list gives
											// "".
											StringBuilder sb_val = new StringBuilder(f.val.Count * 20);
											for (int vi = 0; vi < f.val.Count; vi++)
											{
												sb_val.Append((string)f.val[vi]);
												if (vi < f.val.Count - 1)
												{
													sb_val.Append(",");
												}
											}
											if (f.name == "ACTIVE_VALUE")
											{
												active_value = sb_val.ToString();
											}
											if (f.name == "switch_sound")
											{
												switch_sound = sb_val.ToString();
											}
											bool show_mode = false;
											// The RESET key supplies the default state; it is
											// renamed below when it matches OPEN or CLOSED.
											string actual_state = f.GetKeyValue("RESET");
											StringBuilder sb_available_states = new StringBuilder();
											foreach (FieldEntry f2 in visual_fields)
											{
												// A SWITCH_SLOT field whose first value names this
												// field marks it as the node's state switch, and the
												// switch variable is this field's MoName. Only the
												// first such SWITCH_SLOT is used.
												if (f2.name == "SWITCH_SLOT" && (string)f2.val[0] == f.name)
												{
													state_switch = tmp;
													user_switch = f2.HasFacet("USER_SWITCH");
													// Mode output needs VALUECLASS to split into exactly
													// two tokens, each OPEN or CLOSED. Each token
													// defaults to index 0 (OPEN) or 1 (CLOSED),
													// overridden by an alt value whose first value is
													// the token and whose name parses as an int. Index 0
													// maps to "Inactive" and any other index to
													// "Active". For example, "OPEN CLOSED" with no alt
													// values gives "OPEN:0 CLOSED:1", and a value of
													// "CLOSED" is written as "Active".
													if (value_class != null && value_class.Length > 0)
													{
														string[] ary = value_class.Split(" ".ToCharArray(),
																					StringSplitOptions.RemoveEmptyEntries);
														if (ary.Length == 2)
														{
															show_mode = true;
															foreach (string s in ary)
															{
																if (s != "OPEN" && s != "CLOSED")
																	show_mode = false;
																else
																{
																	int idx = s == "OPEN" ? 0 : 1;
																	foreach (FieldEntry.IntString is_ in f.alt_values)
																	{
																		int intval;
																		if (is_.val[0] is string && (string)is_.val[0] == s && Int32.TryParse(is_.name, out intval))
																		{
																			idx = intval;
																			break;
																		}
																	}
																	string new_name = idx == 0 ? "Inactive" : "Active";
																	state_to_int_val.Add(s, idx);
																	sb_available_states.Append(s + ":" + idx + " ");
																	if (sb_val.ToString() == s)
																	{
																		sb_val = new StringBuilder(new_name);
																	}
																	if (actual_state == s)
																	{
																		actual_state = new_name;
																	}
																	// Optional PICTURE_OPEN / PICTURE_CLOSED keys give
																	// the image to show in each renamed state.
																	tmp = f.GetKeyValue("PICTURE_" + s);
																	if (!string.IsNullOrEmpty(tmp))
																	{
																		img_for_state.Add(new_name, tmp);
																	}
																}
															}
														}
													}
													break;
												}
											}
											output.WriteAttributeString(attr_type, show_mode ? "Mode" : "String");
											output.WriteAttributeString(attr_default, sb_val.ToString());
											if (value_class != null)
											{
												output.WriteAttributeString(attr_domain, value_class);
											}
											if (show_mode)
											{
												if (!string.IsNullOrEmpty(actual_state))
												{
													output.WriteAttributeString(attr_default_state, actual_state);
												}
												// fs4-domain lists token:index pairs separated by
												// spaces, with the trailing space trimmed.
												string available_states = sb_available_states.ToString().TrimEnd(' ');
												output.WriteAttributeString("fs4-domain", available_states);
											}
											if (!is_simvar)
											{
												output.WriteAttributeString("sim-var", false.ToString());
											}
											break;
										}
									case FieldEntry.FieldType.SYMBOL:
										{
											output.WriteAttributeString(attr_type, "Symbol");
											StringBuilder sb_val = new StringBuilder(f.val.Count * 20);
											for (int vi = 0; vi < f.val.Count; vi++)
											{
												sb_val.Append((string)f.val[vi]);
												if (vi < f.val.Count - 1)
												{
													sb_val.Append(",");
												}
											}
											output.WriteAttributeString(attr_default, sb_val.ToString());
											break;
										}
								}
								output.WriteEndElement();

								// Each alt value becomes a facet element written after the field's
								// element and tied back to it by the "slot" attribute. A STRING
								// facet also repeats the field's VALUECLASS as its domain.
								if (f.alt_values != null)
								{
									foreach (FieldEntry.IntString alt_val in f.alt_values)
									{
										output.WriteStartElement("facet");
										output.WriteAttributeString(attr_slot, alt_val.name);
										output.WriteAttributeString("slot", f.name);
										switch (alt_val.type)
										{
											case FieldEntry.FieldType.INT:
												output.WriteAttributeString(attr_type, "Integer");
												output.WriteAttributeString(attr_default, alt_val.int_val.ToString());
												break;
											case FieldEntry.FieldType.FLOAT:
												output.WriteAttributeString(attr_type, "Real");
												output.WriteAttributeString(attr_default, String.Format(format_info, "{0:G}", alt_val.float_val));
												break;
											case FieldEntry.FieldType.BOOLEAN:
												output.WriteAttributeString(attr_type, "Boolean");
												output.WriteAttributeString(attr_default, alt_val.bool_val.ToString());
												break;
											case FieldEntry.FieldType.STRING:
												{
													output.WriteAttributeString(attr_type, "String");
													StringBuilder sb_val = new StringBuilder(alt_val.val.Count * 20);
													for (int vi = 0; vi < alt_val.val.Count; vi++)
													{
														sb_val.Append((string)alt_val.val[vi]);
														if (vi < alt_val.val.Count - 1)
														{
															sb_val.Append(",");
														}
													}
													output.WriteAttributeString(attr_default, sb_val.ToString());
													if (value_class != null)
														output.WriteAttributeString(attr_domain, value_class);
													break;
												}
											case FieldEntry.FieldType.SYMBOL:
												{
													output.WriteAttributeString(attr_type, "Symbol");
													StringBuilder sb_val = new StringBuilder(alt_val.val.Count * 20);
													for (int vi = 0; vi < alt_val.val.Count; vi++)
													{
														sb_val.Append((string)alt_val.val[vi]);
														if (vi < alt_val.val.Count - 1)
														{
															sb_val.Append(",");
														}
													}
													output.WriteAttributeString(attr_default, sb_val.ToString());
													break;
												}
										}
										output.WriteEndElement();
									}
								}
							}
						}
					}
					// Handlers are written only when a switch field was found and at least one
					// OPEN/CLOSED token was mapped.
					if (state_switch != null && state_to_int_val.Count > 0)
					{
						// With USER_SWITCH, MouseDown sets the switch Active if it was Inactive.
						// When touch_switch is false, an else branch sets it back to Inactive, so
						// each press flips the state. When touch_switch is true there is no else
						// branch, and a MouseUp handler resets Active to Inactive on release.
						if (user_switch)
						{
							output.WriteStartElement("eventhandler");
							output.WriteAttributeString(attr_type, "MouseDown");
							output.WriteStartElement("if");
							output.WriteStartElement("equal");
							output.WriteAttributeString("var", state_switch);
							output.WriteAttributeString("value", "Inactive");
							output.WriteEndElement();
							output.WriteEndElement();
							output.WriteStartElement("then");
							output.WriteStartElement("action");
							output.WriteAttributeString("var", state_switch);
							output.WriteAttributeString("value", "Active");
							output.WriteEndElement();
							if (img_for_state.ContainsKey("Active"))
							{
								output.WriteStartElement("action");
								output.WriteAttributeString("var", "picture");
								output.WriteAttributeString("value", img_for_state["Active"]);
								output.WriteEndElement();
							}
							if (active_value != null && state_to_int_val.ContainsKey(active_value))
							{
								output.WriteStartElement("action");
								output.WriteAttributeString("var", "active-arrow");
								// active-arrow is true on activation when ACTIVE_VALUE maps to
								// index 1. For example, ACTIVE_VALUE "CLOSED" with default indexes
								// gives true here and false in the deactivating branches.
								output.WriteAttributeString("value", (state_to_int_val[active_value] == 1).ToString());
								output.WriteEndElement();
							}
							if (switch_sound != null)
							{
								output.WriteStartElement("action");
								output.WriteAttributeString("play-sound", switch_sound);
								output.WriteEndElement();
							}
							output.WriteEndElement();
							if (!is_toggle_switch)
							{
								output.WriteStartElement("else");
								output.WriteStartElement("action");
								output.WriteAttributeString("var", state_switch);
								output.WriteAttributeString("value", "Inactive");
								output.WriteEndElement();
								if (img_for_state.ContainsKey("Inactive"))
								{
									output.WriteStartElement("action");
									output.WriteAttributeString("var", "picture");
									output.WriteAttributeString("value", img_for_state["Inactive"]);
									output.WriteEndElement();
								}
								if (active_value != null && state_to_int_val.ContainsKey(active_value))
								{
									output.WriteStartElement("action");
									output.WriteAttributeString("var", "active-arrow");
									output.WriteAttributeString("value", (state_to_int_val[active_value] == 0).ToString());
									output.WriteEndElement();
								}
								if (switch_sound != null)
								{
									output.WriteStartElement("action");
									output.WriteAttributeString("play-sound", switch_sound);
									output.WriteEndElement();
								}
								output.WriteEndElement();
							}
							output.WriteEndElement();
							if (is_toggle_switch)
							{
								output.WriteStartElement("eventhandler");
								output.WriteAttributeString(attr_type, "MouseUp");
								output.WriteStartElement("if");
								output.WriteStartElement("equal");
								output.WriteAttributeString("var", state_switch);
								output.WriteAttributeString("value", "Active");
								output.WriteEndElement();
								output.WriteEndElement();
								output.WriteStartElement("then");
								output.WriteStartElement("action");
								output.WriteAttributeString("var", state_switch);
								output.WriteAttributeString("value", "Inactive");
								output.WriteEndElement();
								if (img_for_state.ContainsKey("Inactive"))
								{
									output.WriteStartElement("action");
									output.WriteAttributeString("var", "picture");
									output.WriteAttributeString("value", img_for_state["Inactive"]);
									output.WriteEndElement();
								}
								if (active_value != null && state_to_int_val.ContainsKey(active_value))
								{
									output.WriteStartElement("action");
									output.WriteAttributeString("var", "active-arrow");
									output.WriteAttributeString("value", (state_to_int_val[active_value] == 0).ToString());
									output.WriteEndElement();
								}
								if (switch_sound != null)
								{
									output.WriteStartElement("action");
									output.WriteAttributeString("play-sound", switch_sound);
									output.WriteEndElement();
								}
								output.WriteEndElement();
								output.WriteEndElement();
							}
						}
						// A switch variable named exactly "mode" gets a ValueChanged handler,
						// whether or not USER_SWITCH is set. Its picture actions are written only
						// when images exist for both states.
						if (state_switch == "mode")
						{
							output.WriteStartElement("eventhandler");
							output.WriteAttributeString(attr_type, "ValueChanged");
							output.WriteStartElement("if");
							output.WriteStartElement("equal");
							output.WriteAttributeString("var", state_switch);
							output.WriteAttributeString("value", "Inactive");
							output.WriteEndElement();
							output.WriteEndElement();
							output.WriteStartElement("then");
							if (img_for_state.ContainsKey("Inactive") && img_for_state.ContainsKey("Active"))
							{
								output.WriteStartElement("action");
								output.WriteAttributeString("var", "picture");
								output.WriteAttributeString("value", img_for_state["Inactive"]);
								output.WriteEndElement();
							}
							if (active_value != null && state_to_int_val.ContainsKey(active_value))
							{
								output.WriteStartElement("action");
								output.WriteAttributeString("var", "active-arrow");
								output.WriteAttributeString("value", (state_to_int_val[active_value] == 0).ToString());
								output.WriteEndElement();
							}
							if (switch_sound != null)
							{
								output.WriteStartElement("action");
								output.WriteAttributeString("play-sound", switch_sound);
								output.WriteEndElement();
							}
							output.WriteEndElement();
							output.WriteStartElement("else");
							if (img_for_state.ContainsKey("Active") && img_for_state.ContainsKey("Inactive"))
							{
								output.WriteStartElement("action");
								output.WriteAttributeString("var", "picture");
								output.WriteAttributeString("value", img_for_state["Active"]);
								output.WriteEndElement();
							}
							if (active_value != null && state_to_int_val.ContainsKey(active_value))
							{
								output.WriteStartElement("action");
								output.WriteAttributeString("var", "active-arrow");
								output.WriteAttributeString("value", (state_to_int_val[active_value] == 1).ToString());
								output.WriteEndElement();
							}
							if (switch_sound != null)
							{
								output.WriteStartElement("action");
								output.WriteAttributeString("play-sound", switch_sound);
								output.WriteEndElement();
							}
							output.WriteEndElement();
							output.WriteEndElement();
						}
					}
				}
				// Children are written after this node's fields and handlers but before its end
				// element, so they nest inside it. Under "root" they become top-level siblings.
				if (nest.Count > 0)
				{
					foreach (XMLComponent xc in nest)
					{
						xc.WriteXml(output);
					}
				}
				if (this.name != "root")
				{
					output.WriteEndElement();
				}
			}

			/// <summary>
			/// Works bottom-up: children are processed first. Then a field name is copied to this
			/// node when its entry count over all children equals the number of children, and this
			/// node lacks that name. For example, three children that each have X give this node X.
			/// Counts are per entry, not per child, and the copied entry is the same object the
			/// first such child holds. The children keep their own entries.
			/// </summary>
			public void RemoveRedundantComponentsLevel2()
			{
				if (nest.Count > 0)
				{
					foreach (XMLComponent cmp_ in nest)
					{
						cmp_.RemoveRedundantComponentsLevel2();
					}
					List<FieldEntry> updated_fields = new List<FieldEntry>();
					{
						Dictionary<string, int> cnt_components = new Dictionary<string, int>();
						foreach (XMLComponent cmp_ in nest)
						{
							foreach (FieldEntry fe in cmp_.visual_fields)
							{
								if (!cnt_components.ContainsKey(fe.name))
								{
									cnt_components.Add(fe.name, 1);
								}
								else
								{
									cnt_components[fe.name]++;
								}
							}
						}
						foreach (XMLComponent cmp_ in nest)
						{
							foreach (FieldEntry fe in cmp_.visual_fields)
							{
								if (cnt_components[fe.name] == nest.Count)
								{
									bool add_field = false;

									foreach (FieldEntry fe2 in visual_fields)
									{
										if (fe2.name == fe.name)
										{
											add_field = true;
											break;
										}
									}
									if (!add_field)
										visual_fields.Add(fe);
								}
							}
						}
						List<FieldEntry> kept_fields = new List<FieldEntry>();
						foreach (FieldEntry fe in visual_fields)
						{
							if (!updated_fields.Contains(fe))
								kept_fields.Add(fe);
						}
						visual_fields = kept_fields;
					}
				}
			}

			/// <summary>
			/// Runs post-order over the tree. Removing during a foreach would invalidate the
			/// enumerator, so each removal breaks out and restarts the scan. The loop ends only
			/// after a full pass removes nothing.
			/// </summary>
			public void RemoveRedundantComponents()
			{
				if (nest.Count > 0)
				{
					foreach (XMLComponent cmp_ in nest)
					{
						cmp_.RemoveRedundantComponents();
					}
				}

				bool repeat = false;
				while (!repeat)
				{
					repeat = true;
					foreach (FieldEntry fe in visual_fields)
					{
						if (ignore_elems.Contains(fe.name) || fe.name.StartsWith("con_descr"))
						{
							visual_fields.Remove(fe);
							repeat = false;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Callback signature that callers supply to load a bitmap at a given width and height,
		/// with the worker passed through.
		/// </summary>
		public delegate Bitmap GetBitmapFromFileDelegate(string filename, int w, int h, BackgroundWorker worker);

		public delegate string AskForPasswordDelegate(XMLInOut xml, string filename);

		/// <summary>
		/// A part record paired with the symbols that use it; count starts at 1 in both
		/// constructors.
		/// </summary>
		public class PartWithSymbols
		{
			public DkiDbStruct DkiDbStruct;
			public uint count;
			public List<PartSymbol> Symbols = new List<PartSymbol>();

			/// <summary>
			/// A symbol is added only when both the remap entry and the circuit are given;
			/// otherwise Symbols starts empty.
			/// </summary>
			public PartWithSymbols(DkiDbStruct dki_db_struct,
									 SharedResources.PartNoRemap.PartNoRemapEntry part_map_x = null,
									 FTCircuit.ComponentList<FTComponent> circuit = null)
			{
				this.DkiDbStruct = dki_db_struct;
				if (part_map_x != null && circuit != null)
				{
					Symbols.Add(new PartSymbol(part_map_x, circuit));
				}
				count = 1;
			}

			/// <summary>
			/// Stores the caller's list itself, so later changes to that list show up here.
			/// </summary>
			public PartWithSymbols(DkiDbStruct dki_db_struct, List<PartSymbol> symbols)
			{
				this.DkiDbStruct = dki_db_struct;
				this.Symbols = symbols;

				count = 1;
			}

			/// <summary>
			/// Formats as "partno symbolCount", for example "A123 2", and falls back to the type
			/// name when partno is null or empty.
			/// </summary>
			public override string ToString()
			{
				if (this.DkiDbStruct != null && !string.IsNullOrEmpty(this.DkiDbStruct.partno))
				{
					return this.DkiDbStruct.partno + " " + Symbols.Count.ToString();
				}
				return base.ToString();
			}
			/// <summary>
			/// Copies count and other value fields memberwise, then replaces Symbols with a new
			/// list of cloned symbols and DkiDbStruct with its own clone. Edits to the copy's
			/// symbol lists or struct fields therefore don't reach the original.
			/// </summary>
			public PartWithSymbols Clone()
			{
				PartWithSymbols clone = (PartWithSymbols)this.MemberwiseClone();

				if (this.Symbols != null)
				{
					clone.Symbols = new List<PartSymbol>(this.Symbols.Count);
					foreach (PartSymbol symbol in this.Symbols)
					{
						clone.Symbols.Add(symbol.Clone());
					}
				}
				if (this.DkiDbStruct != null)
				{
					clone.DkiDbStruct = this.DkiDbStruct.Clone();
				}

				return clone;
			}

			public class PartSymbol
			{
				public FTCircuit.ComponentList<FTComponent> circuit;
				public SharedResources.PartNoRemap.PartNoRemapEntry part_map;

				public SharedResources.PartNoRemap.PartNoRemapEntry PartNoRemapEntry { get { return part_map; } set { part_map = value; } }
				public FTCircuit.ComponentList<FTComponent> _f49cd_ { get { return circuit; } set { circuit = value; } }

				public PartSymbol(SharedResources.PartNoRemap.PartNoRemapEntry part_map_x,
							  FTCircuit.ComponentList<FTComponent> circuit = null)
				{
					part_map = part_map_x;
					this.circuit = circuit;
				}

				/// <summary>
				/// Gives the clone a new circuit list that holds the same FTComponent objects.
				/// part_map is still shared with the original.
				/// </summary>
				internal PartSymbol Clone()
				{
					PartSymbol clone = (PartSymbol)this.MemberwiseClone();

					if (this.circuit != null)
					{
						clone.circuit = new FTCircuit.ComponentList<FTComponent>();
						foreach (FTComponent comp in this.circuit)
						{
							clone.circuit.Add(comp);
						}
					}

					return clone;
				}
			}
		}

		public partial class DkiDbStruct
		{
			public string info_text { get { return code_compact; } }
			/// <summary>
			/// Setting the article number recomputes both derived forms at once. For example,
			/// "a-12/b" gives upper "A-12/B" and stripped "A12B".
			/// </summary>
			public string article_no
			{
				get
				{
					return _f49c2_;
				}
				set
				{
					_f49c2_ = value;

					// article_no throws on null. The stripped form drops any '-' or '/'; without
					// them it equals the upper-case form.
					_f49c3_ = value.ToUpperInvariant();
					if (_f49c3_.IndexOfAny("-/".ToCharArray()) >= 0)
					{
						_f49c5_ = _f49c3_.Replace("-", "").Replace("/", "");
					}
					else
					{
						_f49c5_ = _f49c3_;
					}
				}
			}
			public string article_no_upper { get { return _f49c3_; } }
			public string article_no_stripped { get { return _f49c5_; } }

			public bool active = true;

			/// <summary>
			/// Because article_no is assigned "" through its setter, the upper and stripped forms
			/// are reset to "" as well. Colors reset to Transparent and value1 resets to -1.
			/// </summary>
			public void Init()
			{
				partno = sym = text1 = text2 = text3 = type = _f1f2a_ = _f1f2b_ = article_no = _f1f2d_ = _f1918_ = ident1 = ident2 = _f49cc_ = info_id_s = "";
				_f1733_ = null;
				_f1f26_ = true;
				value1 = -1;
				_f49ca_ = 0;
				_f49c8_ = 1;
				_f1f2c_ = 1.0;
				_f49cb_ = null;
				image = null;
				accessory_part_nos = null;
				_f1f2e_ = null;
				color = _f2e82_ = color_s = bg_color_s = Color.Transparent;
			}

			/// <summary>
			/// Memberwise copy: reference fields such as image and accessory_part_nos stay shared
			/// with the original.
			/// </summary>
			public DkiDbStruct Clone()
			{
				return (DkiDbStruct)this.MemberwiseClone();
			}

			public class CustomPartNumberEntry
			{
				public string code;
				public string text;
				public string ident1;
				public string ident2;

				public CustomPartNumberEntry()
				{
				}

				public string _f49a0_ { get { return text; } set { text = value; } }

				public CustomPartNumberEntry(string code, string text, string ident1, string ident2)
				{
					this.code = code;
					this.text = text;
					this.ident1 = ident1;
					this.ident2 = ident2;
				}

				/// <summary>
				/// Shows the text, so lists and combo boxes display the entry's description.
				/// </summary>
				public override string ToString()
				{
					return text;
				}

				public CustomPartNumberEntry Clone()
				{
					return (CustomPartNumberEntry)this.MemberwiseClone();
				}
			}
		}

		/// <summary>
		/// A running counter that several threads may feed; Add updates done and percent together
		/// under a lock on the instance.
		/// </summary>
		public class ProgressCounter
		{
			public int total;
			public int done;
			public int percent;

			public ProgressCounter(int total)
			{
				this.total = total;
			}

			/// <summary>
			/// Adds c to done and computes the percent with integer division, which truncates.
			/// refresh is true only when the percent changes. For example, with total 300, Add(2)
			/// gives 0 with no refresh, then Add(1) gives 1 with refresh. A total of 0 makes the
			/// division throw.
			/// </summary>
			public int Add(int c, out bool refresh)
			{
				refresh = false;
				lock (this)
				{
					done += c;
					int p = done * 100 / total;
					if (percent != p)
					{
						refresh = true;
					}
					percent = p;
					return p;
				}
			}
		}

		public delegate string ShowValidationMessagesDelegate(XMLInOut xml, string filename);
	}
}
