using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Messaging;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Runtime.Caching;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Security.Policy;
using System.Security.Principal;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO.Compression;
using BrowseOPC_UA_Server;

using Softing.OPCToolbox.Client;
using Softing.OPCToolbox;
using GalriVia;

using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using CefSharp;
using CefSharp.WinForms;

using OPCDAItemSearchControl;
using OPCDAServerSearchControl;

namespace FluidTools
{
	public partial class MainFrame : Form
	{
		/// <summary>
		/// For a group, the detailed designation is taken from the first real child component that
		/// is not a parentless detailed designation. A designation text is then added unless the
		/// circuit's auto-attribute display hides designations.
		/// </summary>
		private void CreateAutoSymbols(FTProject Project, FTCircuit.ComponentList<FTComponent> all_inserted_comps_and_texts, FTComponent comp)
		{
			if (comp.group_members != null) //comp is a group
			{
				foreach (FTComponent child_comp in comp._f39a1_)
				{
					if (child_comp.ClassType == FTObject.ObjectType.Component && child_comp._f3a50_ > 0) //comp is a comp and not a helper_graph
					{
						// Parentless detailed designations are skipped so that the group does not
						// copy another component's reference.
						if (!child_comp._f34d7_._f39ce_ || child_comp._f34d7_._f14d8_ < 1) //it's NOT a detailed-designation that has no parent
						{
							// The designation is cloned so that later changes to the group do not
							// alter the child.
							comp._f34d7_ = child_comp._f34d7_.Clone();
							break;
						}
					}
				}
			}

			if (comp._f34ef_ == null) //designation text does not exist
			{
				bool insert_designation_text = true;
				try
				{
					List<FTCircuit.AutoAttributeDisplay> aad_list = _f1aca_._fdac_.FindCircuitAutoAttributeDisplay(Project);
					if (aad_list != null)
					{
						foreach (FTCircuit.AutoAttributeDisplay aad in aad_list)
						{
							// Only the first designation entry decides; when the list is missing
							// or the lookup throws, the text is inserted by default.
							if (aad._f2e_ == FTConst.ObjectID) //designation
							{
								insert_designation_text = aad.show;
								break;
							}
						}
					}
				}
				catch { }

				if (insert_designation_text)
				{
					FTComponent.ComponentGraphics.TextAlignHor text_origin_horizontal_alignment = FTComponent.ComponentGraphics.TextAlignHor.Right;
					FTComponent.ComponentGraphics.TextAlignVer text_origin_vertical_alignment = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
					FTComponent desgin_text = new FTComponent(FTObject.ObjectType.Text, comp._f397e_, true); //above auto symbol so bottom
					// A zero extent is avoided because the size must not be 0; 10 by 10 is only a
					// small starting size.
					desgin_text.GraphProps.extent.Width = 10;  //reasonable small (not 0)
					desgin_text.GraphProps.extent.Height = 10; //reasonable small (not 0)
					desgin_text.GraphProps.origin = comp._f353c_(comp.designation_pos);
					desgin_text.GraphProps.layer = comp.GraphProps.layer;
					desgin_text.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
					string[] texts = new string[] { comp.designation + FTConst.DotObjectID };
					desgin_text.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(texts, FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e199_, 0, Color.Black, text_origin_horizontal_alignment, text_origin_vertical_alignment, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
					// The text box refers to its owner by ID, and the two mappings below connect
					// text and component in both directions.
					desgin_text.GraphProps.text_box.LinkIds = new long[] { comp.ID };
					desgin_text.GraphProps.text_box._f369b_ = true;
					desgin_text.GraphProps.text_box._f2dd3_ = (comp._f3586_(_f1aca_._fdac_.GetDesignationFormat(Project)) ? FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle._e19b_ : FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle._e198_);
					comp._f34ef_ = desgin_text;
					desgin_text.attached_object = comp;
					all_inserted_comps_and_texts.Add(desgin_text);
				}
			}
		}

		/// <summary>
		/// Stops counting at 2, so callers can only tell 0, 1 or "more than one" apart. All IDs are
		/// gathered into a set first.
		/// </summary>
		private static int CountMutiplePropertyFormat(FTCircuit.ComponentList<FTComponent> comp_copy)
        {
			int count_multiple_property_format = 0;
			HashSet<long> component_format_comp_ids = new HashSet<long>();
			foreach (FTComponent comp in comp_copy)
            {
				component_format_comp_ids.Add(comp.ID);
            }
			foreach (FTComponent comp in comp_copy)
			{
				if (comp.ClassType == FTObject.ObjectType.Component && comp._f3a50_ > 0) //comp is a comp and not a helper_graph
				{
					if (!comp._f34d7_._f39ce_ || comp._f34d7_._f14d8_ < 1) //it's NOT a detailed-designation that has no parent
					{
						// Components whose DKI has build value 2 are not counted.
						if (comp.DKI == null || comp.DKI.build != 2)
						{
							count_multiple_property_format++;
							if (count_multiple_property_format > 1)
							{
								break;
							}
						}
					}
				}
			}
			return count_multiple_property_format;
		}

		/// <summary>
		/// Turns the first DKI attribute that has a displayed text into a detailed designation and,
		/// for groups, numbers the children. It returns the new helper text, or null when none was
		/// made. It needs comp._f3993_ to be set, and errors inside are swallowed.
		/// </summary>
		private static FTComponent InsertDetailedDesignation(FTComponent comp, GalriVia.DesignationFormat c_fmt, GalriVia.FTComponent global_object)
		{
			FTComponent desgin_text = null;

			if (comp != null && comp.DKI != null && comp._f3993_)
			{
				try
				{
					foreach (FTComponent.ComponentAttribute attrib in comp.DKI)
					{
						if (attrib != null && attrib._f3970_ != null)
						{
							FTComponent attribute_desgination = attrib._f3970_;
							if (attribute_desgination.GraphProps.text_box != null)
							{
								attrib._f3970_ = null;
								FTComponent global_attribute_detailed_desgination_parent = global_object != null ? global_object : attribute_desgination;
								// The DKI, attributes and designation are copied only when
								// global_object does not already stand for a cross-reference.
								// Otherwise it keeps its own data and only the attribute text is
								// linked to it.
								if (global_object != null && !global_object._f34d7_._f39ce_) //add DKI to global_object if global_object does NOT represent a cross-reference
								{
									global_attribute_detailed_desgination_parent.DKI = comp.DKI; //for 3-Tier
									global_attribute_detailed_desgination_parent.UserAttributes = comp.UserAttributes; //for 3-Tier
									global_attribute_detailed_desgination_parent._f127b_ = comp._f127b_; //transfer auto create flag
									global_attribute_detailed_desgination_parent.designation = comp.designation;
									// This assigns the same instance, not a clone, so the flag and
									// format set on the next lines also change comp._f34d7_.
									global_attribute_detailed_desgination_parent._f34d7_ = comp._f34d7_;
									global_attribute_detailed_desgination_parent._f34d7_._f39ce_ = true; //set flag show it is a detailed designation
									global_attribute_detailed_desgination_parent._f34d7_._f39c9_ = global_attribute_detailed_desgination_parent._f34d8_(); //format : 01SU1 or U1.1
									global_attribute_detailed_desgination_parent._f34d7_.designating_system = FTComponent.DesignatingSystem._e1a9_; //set chosen designating_system
								}

								attribute_desgination.attached_object = null; //inverse mapping
								attribute_desgination._f127b_ = false; //do NOT mark a designation from specical format as auto created, it is a single designation with lead tube

								if (global_object != null) //do not set own (duplicated) detailed-designation for cross-reference links
								{
									// 0 marks this as its own detailed designation; the targets
									// are cleared because global_object now holds the data.
									attribute_desgination._f34d7_._f14d8_ = 0; //mark it as own detailed-designation since global_object will hold the data
									attribute_desgination._f34d7_._f1d2b_ = null; //clear target document
									attribute_desgination._f34d7_._f9f9_ = null; //clear target diagram
									attribute_desgination._f34d7_._f39c6_ = null; //clear target design_component
									attribute_desgination._f9de_ = global_object.ID;
									// The link to global_object lets this designation move with it
									// when the circuit is moved.
									attribute_desgination.CopyCatalogDataFrom(global_object, false); //add mapping (link) to helper-symbol for auto allignment of designations on moving circuit

									//update ui
									try
									{
										FTComponent.ComponentAttribute global_attribute = global_object.DKI.GetAttribute(attrib.id);
										if (global_attribute != null)
										{
											// Index 0 is assumed to exist in both arrays; if it
											// does not, the surrounding catch leaves the old text
											// in place.
											attribute_desgination.GraphProps.text_box.LinkNames[0] = global_object.designation + "." + global_attribute.id;
											attribute_desgination.GraphProps.text_box.LinkIds[0] = global_attribute.ID;
										}
									}
									catch { }
								}

								if (attribute_desgination._f34ef_ == null) //helper-symbol does not exist
								{
									FTComponent.ComponentGraphics.TextAlignHor text_origin_horizontal_alignment = FTComponent.ComponentGraphics.TextAlignHor.Right;
									FTComponent.ComponentGraphics.TextAlignVer text_origin_vertical_alignment = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
									desgin_text = new FTComponent(FTObject.ObjectType.Text, comp._f397e_, true);
									desgin_text.GraphProps.extent.Width = 10;  //reasonable small (not 0)
									desgin_text.GraphProps.extent.Height = 10; //reasonable small (not 0)
									desgin_text.GraphProps.origin = comp._f353c_(comp.designation_pos);
									desgin_text.GraphProps.layer = comp.GraphProps.layer;
									desgin_text.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
									string[] texts = new string[] { global_attribute_detailed_desgination_parent.designation + FTConst.DotObjectID };
									desgin_text.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(texts, FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e199_, 0, Color.Black, text_origin_horizontal_alignment, text_origin_vertical_alignment, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
									desgin_text.GraphProps.text_box.LinkIds = new long[] { global_attribute_detailed_desgination_parent.ID };
									desgin_text.GraphProps.text_box._f2dd3_ = (comp._f3586_(c_fmt) ? FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle._e19b_ : FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle._e198_);
									desgin_text._f127b_ = false; //do NOT mark a designation from specical format as auto created, it is a single designation with lead tube

									// Both directions of the mapping are set only when the parent
									// is the attribute's own designation. For a global parent,
									// only the ID reference is stored, so the text follows that
									// object.
									if (global_attribute_detailed_desgination_parent == attribute_desgination) //do it only if it is own detailed designation
									{
										attribute_desgination._f34ef_ = desgin_text; //forward mapping
										desgin_text.attached_object = attribute_desgination; //inverse mapping
									}
                                    else
                                    {
										desgin_text._f9de_ = global_attribute_detailed_desgination_parent.ID;
									}
								}

								//auto-increment detailed-designation numbers
								if (comp.group_members != null && comp.group_members.Count > 0) //auto increment detailed-designations numbers in case of a group only 
								{
									try
									{
										Dictionary<string, int> next_detail_numbers = new Dictionary<string, int>();
										FTCircuit.ComponentList<FTComponent> group_comps = new FTCircuit.ComponentList<FTComponent>(comp._f39a1_);
										// The children are sorted first, so numbering follows that
										// order and starts again from 1 on every call, because the
										// dictionary is rebuilt here each time.
										group_comps.Sort(new comp_comparer_for_incremental_detailed_designation());
										Dictionary<long, string> next_cross_Designations = new Dictionary<long, string>();

										foreach (FTComponent group_child_comp in group_comps)
										{
											group_child_comp._f127b_ = false; //do NOT mark a designation from specical format as auto created, it is a single designation with lead tube (except in automatica mode)
											// A parent ID below 1 means the child holds its own
											// detailed designation, so it is tied to the parent
											// chosen above; IDs already set are kept.
											if (group_child_comp._f34d7_._f14d8_ < 1) //own detailed-designation
											{
												group_child_comp._f34d7_._f14d8_ = global_attribute_detailed_desgination_parent.ID;
											}

											//nur die numer ist unbedingt nach der soriterung neu, damit die numern bei einem weiteren "Reihenfolge der Eigenschaften" geändert insert wieder von vorne beginnt.
											//die minima werden mit hilfe des dictionaries dann nach der benutzer einstellungen (prefix und suffix) berechnet
											if (!group_child_comp._f35fc_ && !String.IsNullOrEmpty(group_child_comp._f34d7_._f39c9_)) //do not incr if cross refernce (only care about original of cross reference)
											{
												long parent_id = group_child_comp._f34d7_._f14d8_;
												// The key joins the parent ID and the base
												// designation, so each parent and base text pair
												// counts its own sequence from 1; parent 17 with
												// base "U" gives key "17.U", and three such children
												// become U1, U2 and U3, or 1U, 2U and 3U when the
												// prefix flag is set.
												string base_key = parent_id.ToString() + "." + group_child_comp._f34d7_._f39c9_;
												if (!next_detail_numbers.ContainsKey(base_key))
												{
													next_detail_numbers.Add(base_key, 0);
												}
												int next_detail_number = next_detail_numbers[base_key]; //already contains the first analysed designation number with the same parent and same base designation
												next_detail_number++;
												next_detail_numbers[base_key] = next_detail_number; //counts the next unused increment for the next lookup on current base_key
												if (c_fmt._f25d4_)
												{
													group_child_comp._f34d7_._f39c9_ = next_detail_number.ToString() + group_child_comp._f34d7_._f39c9_;
												}
												else
												{
													group_child_comp._f34d7_._f39c9_ = group_child_comp._f34d7_._f39c9_ + next_detail_number.ToString();
												}

												// The new text is stored by component ID so the
												// second pass can copy it onto the components that
												// point back to this one through _f9de_.
												next_cross_Designations[group_child_comp.ID] = group_child_comp._f34d7_._f39c9_;
											}
										}

										//replace outdated cross reference designations
										foreach (FTComponent group_child_comp in group_comps)
										{
											// A cross-reference whose target was not renumbered in
											// this group keeps its old text.
											if (group_child_comp._f35fc_ && next_cross_Designations.ContainsKey(group_child_comp._f9de_))
											{
												group_child_comp._f34d7_._f39c9_ = next_cross_Designations[group_child_comp._f9de_];
											}
										}

										//groups are a wohole componente that should be managed incudling its connectors
										comp._f3993_ = false; //usefull in case of re-auto-create
										comp.designation = "?"; //remove old designation               
										comp._f34d7_ = new FTComponent.DetailedDesignation(); //remove old detailed designations
										comp.UserAttributes = null; //clear auto create flag also
										comp.DKI = new FTComponent.DkiInfo(); //remove old DKI
									}
									catch { }
								}

								// Only the first attribute that has a text box is processed. Every
								// path after this point ends with a break, for groups and
								// non-groups alike.
								if (comp.group_members == null)
								{
									break;
								}
								FTComponent current_group_collection = comp.GetNearestComponentAncestor(); //shouold not be null here
								if (current_group_collection == null)
								{
									break;
								}
								// Both texts are added to the group collection. desgin_text may
								// still be null here if a helper symbol already existed.
								current_group_collection._f35ae_(attribute_desgination);
								current_group_collection._f35ae_(desgin_text);
								break;
							}
						}
					}
				}
				catch { }
			}
			return desgin_text;
		}


		//returns max_dimension_y
		private double InsertAllAutoAttributes(ref double max_dimension_x, ref double max_dimension_y, FTCircuit.ComponentList<FTComponent> all_inserted_comps_and_texts, FTComponent comp, int layer, string prefered_attribute_name, string language, List<FTCircuit.AutoAttributeDisplay> aad_list)
		{
			try
			{
				// Only entries that are shown and do not have IsUserAttribute set are used. A duplicate
				// key makes Add throw, and the outer catch then ends the method early.
				Dictionary<string, FTCircuit.AutoAttributeDisplay> aad_dictionary = new Dictionary<string, FTCircuit.AutoAttributeDisplay>();
				if (aad_list != null)
				{
					foreach (FTCircuit.AutoAttributeDisplay aad in aad_list)
					{
						if (aad.show && !aad.IsUserAttribute)
						{
							aad_dictionary.Add(aad._f2e_, aad);
						}
					}
				}

				string auto_attribute_name = prefered_attribute_name;
				{
					//set extra description (exactly uppercase 'CAD-Description')
					string cad_desciption = comp.DKI.GetAttributeValue(FTConst.DKIIdentCode1);
					if (!String.IsNullOrEmpty(cad_desciption))
					{
						comp.DKI.SetAttribute(FTConst.DKIType, SharedResources._f343d_(FTConst.DKIType, language, false), cad_desciption, comp.DKI._f3519_(FTConst.DKIType));
					}

					// Fallback order for the displayed attribute: the preferred name, then the doc
					// attribute, then part-nr, then 'CAD-Description'. The value attribute is used
					// if the result is still missing or empty.
					FTComponent.ComponentAttribute attribute = comp.DKI.GetAttribute(auto_attribute_name);
					if (attribute == null)
					{
						auto_attribute_name = FTConst.DKIType; //doc
						attribute = comp.DKI.GetAttribute(auto_attribute_name);
					}
					if (attribute == null)
					{
						auto_attribute_name = FTConst.DKIIdentCode2; //part-nr
						attribute = comp.DKI.GetAttribute(auto_attribute_name);
					}
					if (attribute == null)
					{
						auto_attribute_name = FTConst.DKIIdentCode1; //and att exceptionally with uppercase 'CAD-Description'
						attribute = comp.DKI.GetAttribute(auto_attribute_name);
					}
					if (attribute == null || attribute.value == null || attribute.value.Length < 1)
					{
						auto_attribute_name = FTConst.DKIPartNumber; //val
						attribute = comp.DKI.GetAttribute(auto_attribute_name);
					}

					if (attribute != null)
					{
						FTComponent aad = new FTComponent(FTObject.ObjectType.Text, _f1aca_._fdac_.FindComponent(_f1aca_._fdd4_), true);
						FTComponent.ComponentGraphics.TextAlignVer text_origin_alignment = FTComponent.ComponentGraphics.TextAlignVer.Top;
						FTComponent.ComponentGraphics.TextAlignHor text_origin_horizontal_alignment = FTComponent.ComponentGraphics.TextAlignHor.Center;

						aad.GraphProps.origin = comp._f391b_(); //use same positioning tag as text (top, bottom, left, middle or right, center allowed)
						aad.GraphProps.extent.Width = 10; //reasonable small (not 0)
						aad.GraphProps.extent.Height = 10; //reasonable small (not 0)
						aad.GraphProps.layer = layer;
						aad.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
						string[] texts = new string[] { comp.designation + "." + auto_attribute_name };
						double extra_vertical_distance = 0;
						double original_text_origin_y = aad.GraphProps.origin.Y;
						RectangleD comp_dim = comp.GraphProps.GetRect();
						// A text origin above the symbol puts the attribute 10 below the symbol,
						// aligned at the bottom. Otherwise, if _f22eb_ is not set, it is moved
						// down 20 and that extra distance also counts toward max_dimension_y.
						if (original_text_origin_y < comp_dim.Top) //attribut is above (eg pump symbol like "MD40") but do not overlap extis desigantion text above.
                        {
							text_origin_alignment = FTComponent.ComponentGraphics.TextAlignVer.Bottom;	//set the attribute below comp
							aad.GraphProps.origin.Y -= 10; //10 mm below symbol
						}
						else if (!this._f1aa9_._f22eb_) //destignation under symbol (16.01.2017)
						{
							extra_vertical_distance = 20;
							aad.GraphProps.origin.Y += extra_vertical_distance;
						}
						aad.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(texts, FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e199_, 0, Color.Black, text_origin_horizontal_alignment, text_origin_alignment, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
						aad.GraphProps.text_box.LinkIds = new long[] { attribute.ID };

						all_inserted_comps_and_texts.Add(aad);
						attribute._f3970_ = aad;
						aad.attached_object = comp; //mark special handling in case of rotation or mirroring
						// Height plus 40 plus the extra distance; for example, a 60 high symbol
						// with the 20 shift needs 120.
						if (comp.GraphProps.extent.Height + 40 + extra_vertical_distance > max_dimension_y)
						{
							max_dimension_y = comp.GraphProps.extent.Height + 40 + extra_vertical_distance;
						}
						RectangleD textbox_dim = aad.GraphProps.text_box._f369e_(aad.GraphProps.origin);
						if (textbox_dim.Width * 1.5 > max_dimension_x)
						{
							// The text width is scaled by 1.5 for spacing; an 80 wide text
							// reserves 120.
							max_dimension_x = textbox_dim.Width * 1.5; //plus a litle extra space
						}
					} //end if (attribute != null)

                    try
                    {
						//only if part_nr not already set
						if (String.IsNullOrEmpty(comp.DKI.part_nr))
                        {
							//search "Colloquial designation" (CODE-SIGNIFICATION)

							string identifier1 = comp.DKI.GetAttributeValue(FTConst.DKIIdentCode1);
							string identifier2 = comp.DKI.GetAttributeValue(FTConst.DKIIdentCode2);
							string status = "";
							string part_nr = "";

							//analyse attribute ident1 + ident2
							if (attribute != null)
                            {
								part_nr = FindPartnrInDb(identifier1, identifier2, out status);
							}

							//analyse attribute
							if (String.IsNullOrEmpty(part_nr) && String.IsNullOrEmpty(status))
							{
								part_nr = FindPartnrInDb(attribute.value, "", out status);
							}
							

							if (!String.IsNullOrEmpty(part_nr))
							{
								comp.DKI.part_nr = part_nr; //marker to replace string with attributes ident1 + ident2

                                //find colloquial designation title in DB
                                XMLInOut.DkiDbStruct dki_db_struct = GetDataFromXmlString(part_nr);
								if (dki_db_struct != null)
                                {
									// The DB entry is cloned before its identifiers are
									// overwritten, so the shared lookup result is not changed.
									dki_db_struct = dki_db_struct.Clone();
									//override the colloquial designation with ident1 + ident2
									if(!String.IsNullOrEmpty(identifier1))
                                    {
										dki_db_struct.ident1 = identifier1;
									}
									if (!String.IsNullOrEmpty(identifier2))
									{
										dki_db_struct.ident2 = identifier2;
									}

									//fill fields ident1, ident2, further_description and files
									comp.WriteCatalogAttributes(dki_db_struct, this._f1aa9_._f22fb_, this._f1aa9_._f22fe_); //Einfzügen mit Ort und Dateien und ergänzen um unvollsändige u idents etc.

								}
								
							}
							else if (!String.IsNullOrEmpty(status)) //no part_nr found or error while search, try to open a dki with indentifier1
                            {
								//open DKI in the mature way instead
								OpenDKI(status, 5000, false);
							}
						}
					}
					catch { }
				}
			}
			catch { }
			return max_dimension_y;
		}

		/// <summary>
		/// Writes all circuits into the project file, then backs up and removes the separate
		/// circuit files. _f1e63_ marks the project as being saved while this runs and is cleared
		/// again only on failure.
		/// </summary>
		public bool SaveProjectAndRemoveCircuitFiles(FTProject Project)
		{
			try
			{
				if (Project == null || Project.circuit_tree == null)
				{
					//nothing to save
					return false;
				}

				this.Update();
				progressDialog = new ProgressForm(SharedResources.TransProg("~TitleWaitWhileSaving"), null);
				progressDialog.Show(this);
				progressDialog.SetValue(0);
				XMLInOut _xmlio = new XMLInOut(this._f132f_);
				_xmlio.creator_app = MainFrame.AppName;
				_xmlio.creator_version = this._f1a2e_;
				Project._f1e63_ = true;
				// The check only runs when _f2321_ is set; a failed check aborts the save and
				// reports the file name.
				if (this._f1aa9_._f2321_ && !GalriVia._c237_.CreateBackup(Project.file_name))
				{
					throw new Exception(Project.file_name);
				}

				if (!_xmlio.WriteProjectFile(Project.file_name, Project, this._f1abb_, new GalriVia.ProgressForm.SetProgressBarValueDelegate(progressDialog.SetValue)))
				{
					throw new Exception(Project.file_name);
				}
				// Circuit files are removed only after the project file has been written, because
				// the project now holds the circuits.
				foreach (FTCircuit circ in Project.circuit_tree)
				{
					circ._f2f49_ = false;
					RemoveCircuitFile(Project, circ.file_name, true); //the circuit is held by the project file now
				}
				_f2160_(Project.file_name, true);
				Project._f2f49_ = false;

				progressDialog.SetValue(100);
				progressDialog.Close();
				return true;
			}
			catch (Exception e)
			{
				progressDialog.Close();
				// The exception message replaces the file name when there is one.
				string message = Project.file_name;
				if (e != null && !String.IsNullOrEmpty(message))
				{
					message = e.Message;
				}
				this.TitledMessageBox(message + "\n" + GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile"), MainFrame.AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Project._f1e63_ = false;
			}
			return false;
		}

		/// <summary>
		/// Only .circ files inside the project folder are deleted, and each is first copied to a
		/// hidden .bak file next to it. Paths are compared in upper case because Windows paths
		/// ignore case.
		/// </summary>
		private void RemoveCircuitFile(FTProject Project, string file_name, bool delete_ori_file)
		{
			try
			{
				if (Project == null)
				{
					return;
				}

				if (File.Exists(file_name))
				{
					string upper_file_name = file_name.ToUpperInvariant();
					// The trailing separator is trimmed and then added back, so a sibling folder
					// whose name starts the same way does not match.
					string upper_project_directory = Path.GetDirectoryName(Project.file_name).ToUpperInvariant().TrimEnd(new char[] { Path.DirectorySeparatorChar });
					if (upper_file_name.StartsWith(upper_project_directory + Path.DirectorySeparatorChar.ToString())) //only circuits inside the project folder
					{
						if (delete_ori_file && Path.GetExtension(file_name).ToUpper() == ".CIRC")
						{
							string backup_file_name = Path.ChangeExtension(file_name, "bak");
							try
							{
								if (File.Exists(backup_file_name))
								{
									// The old backup's attributes are reset first, because a
									// hidden or read-only target could make the copy fail.
									File.SetAttributes(backup_file_name, FileAttributes.Normal);
								}
							}
							catch { }
							File.Copy(file_name, backup_file_name, true);
							try
							{
								File.SetAttributes(backup_file_name, FileAttributes.Hidden);
							}
							catch { }
							File.Delete(file_name);
						}
						ReleaseFileLock(file_name);
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Writes each circuit to its own .circ file, then writes the project. _f1e63_ is set back
		/// to true only on failure.
		/// </summary>
		public bool SaveCircuits(FTProject Project, bool create_folders, bool prj_is_sym_and_zallevia_lib)
		{
			bool retval = false;
			try
			{
				if (Project == null || Project.circuit_tree == null)
				{
					//nothing to save
					return false;
				}

				progressDialog = new ProgressForm(SharedResources.TransProg("~TitleWaitWhileSaving"), null);
				this.Update();
				progressDialog.Show(this);
				progressDialog.SetValue(0);
				XMLInOut _xmlio = new XMLInOut(this._f132f_);
				_xmlio.creator_app = MainFrame.AppName;
				_xmlio.creator_version = this._f1a2e_;
				Project._f1e63_ = false;
				if (!GalriVia._c237_.CreateBackup(Project.file_name))
				{
					throw new Exception(Project.file_name);
				}

				string base_directory_for_circuits = Path.GetDirectoryName(Project.file_name);
				foreach (FTCircuit circ in Project.circuit_tree)
				{
					// Only the one special password value is passed on from the project to each
					// circuit.
					if (Project.circuit_tree.password != null && Project.circuit_tree.password == SharedResources._f33c0_)
					{
						circ.password = Project.circuit_tree.password;
					}

					circ._f2f49_ = false;
					string file_name_only = Path.GetFileName(circ.file_name);
					if (String.IsNullOrEmpty(file_name_only))
					{
						file_name_only = "noname.circ";
					}
					string directory_for_circ = base_directory_for_circuits;
					if (create_folders)
					{
						// With create_folders set, each circuit goes into the subfolder the
						// project gives for it; the folder is created if it is missing.
						directory_for_circ = Path.Combine(base_directory_for_circuits, Project.circuit_tree.GetRelativeDirectory(circ));
						if (!Directory.Exists(directory_for_circ))
						{
							Directory.CreateDirectory(directory_for_circ);
						}
					}
					string circ_file_name = Path.Combine(directory_for_circ, Path.ChangeExtension(file_name_only, "circ"));

					if (prj_is_sym_and_zallevia_lib)
					{
						// For a library export, the stored name is reduced to the bare file name,
						// and detailed-designation flags, references and connector links are
						// cleared before writing.
						circ.file_name = Path.GetFileName(file_name_only);
						foreach (FTComponent comp_auf_circ in circ.Components)
						{
							comp_auf_circ._f34d7_._f39ce_ = false;
							comp_auf_circ._f3a3c_ = null;
							foreach (FTConnector port_auf_circ in comp_auf_circ.GetAllConnectors())
							{
								port_auf_circ._f3a98_ = null;
							}
						}
					}

					if (!prj_is_sym_and_zallevia_lib)
					{
						int filenum = 1;
						// An existing file is never overwritten: _1, _2 and so on are tried. For
						// "a.circ", this gives a_1.circ, then a_2.circ.
						while (File.Exists(circ_file_name))
						{
							string filename = Path.GetFileNameWithoutExtension(file_name_only) + "_";
							string extension = Path.GetExtension(circ_file_name);
							circ_file_name = Path.Combine(directory_for_circ, filename + filenum.ToString() + extension);
							filenum++;
						}
					}
					if (!_xmlio.WriteCircuitFile(circ_file_name, circ, Project.file_name, false, this._f1aa9_._f2320_, false, null, !prj_is_sym_and_zallevia_lib))
					{
						throw new Exception(circ_file_name);
					}
					if (!prj_is_sym_and_zallevia_lib)
					{
						_f2160_(circ_file_name, true);
					}
				}
				// The project file is written last, so it is only saved after all circuit files
				// have been written successfully.
				if (!_xmlio.WriteProjectFile(Project.file_name, Project, this._f1abb_, new GalriVia.ProgressForm.SetProgressBarValueDelegate(this.progressDialog.SetValue)))
				{
					throw new Exception(Project.file_name);
				}
				Project._f2f49_ = false;

				this.progressDialog.SetValue(100);
				this.progressDialog.Close();
				retval = true;
			}
			catch (Exception e)
			{
				this.progressDialog.Close();
				string message = Project.file_name;
				if (e != null && !String.IsNullOrEmpty(message))
				{
					message = e.Message;
				}
				this.TitledMessageBox(message + "\n" + GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile"), MainFrame.AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Project._f1e63_ = true;
			}
			return retval;
		}

		private void TabCircuitFormed(object sender, System.EventArgs e)
		{
			//save all open circuits before closing a project
			try
			{
				// Unsaved circuits are saved first, then every project. Choosing Cancel after a
				// failure stops the remaining saves.
				foreach (DrawingView Pane in this.DrawingViews)
				{
					if (Pane._fdac_ != null && Pane._fdac_._f2f49_) //circuit is unsaved
					{
						FTProject Prj = this._f1456_(Pane._fdac_);
						// Circuits whose project is in the middle of being saved, opened or closed
						// are skipped.
						if (Prj == null || !Prj._f1e63_) //the project is not in progress of being saved / opened / closed
						{
							if (Pane._fdac_._f2dcc_ == FTCircuit._f2dcb_.Normal && !this._f1d38_(Pane._fdac_, false))
							{
								if (this.TitledMessageBox(Pane._fdac_.file_name + "\n" + GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile"), MainFrame.AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
								{
									return;
								}
							}
						}
					}
				}
			}
			catch { }

			try
			{
				foreach (FTProject Prj in this.Projects)
				{
					if (this._f1ae0_(Prj) == FTCircuit._f2dcb_.Normal && !this.SaveProject(Prj))
					{
						if (this.TitledMessageBox(Prj.file_name + "\n" + GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile"), MainFrame.AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
						{
							return;
						}
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Only applies in the educational edition. Each existing file that does not carry the
		/// special password must be confirmed, with "No" as the default. Any error counts as
		/// confirmed.
		/// </summary>
		private bool ConfirmSaveAsEducational(FTProject Project, FTCircuit circ)
		{
			try
			{
				if (GalriVia.SharedResources._f2da9_)
				{
					if (Project != null && File.Exists(Project.file_name) && Project.circuit_tree.password != GalriVia.SharedResources._f33c0_ &&
					TitledMessageBox(Project.file_name + Environment.NewLine + Environment.NewLine + GalriVia.SharedResources.TransProg("~QuestionSaveAsEducationalVersion").Replace("|", Environment.NewLine),
					MainFrame.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
					{
						return false;
					}
					if (circ != null && File.Exists(circ.file_name) && circ.password != GalriVia.SharedResources._f33c0_ &&
					TitledMessageBox(circ.file_name + Environment.NewLine + Environment.NewLine + GalriVia.SharedResources.TransProg("~QuestionSaveAsEducationalVersion").Replace("|", Environment.NewLine),
					MainFrame.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
					{
						return false;
					}
				}
			}
			catch { }
			return true;
		}
		private bool ConfirmSaveAsEducational(FTProject Project)
        {
			return ConfirmSaveAsEducational(Project, null);
		}
		private bool ConfirmSaveAsEducational(FTCircuit circ)
		{
			return ConfirmSaveAsEducational(null, circ);
		}

		/// <summary>
		/// An autosave skips the access check, the confirmation, the save-as paths and the progress
		/// window. A manual save may hand off to save-as or to a single-circuit save instead.
		/// </summary>
		private bool SaveProject(FTProject Project, bool is_auto_save = false)
		{
			bool retval = false;
			try
			{
				if (Project == null)
				{
					return false;
				}

				if (!is_auto_save) //skip message popup if is_auto_save == true
				{
					this.Update();
					if (!this._f215d_(Project.file_name, false))
					{
						return false; //file access conflict don't save
					}
					
					if (!ConfirmSaveAsEducational(Project))
					{
						return false;
					}

                    string extension = Path.GetExtension(Project.file_name).ToUpperInvariant();
                    if (Project._f43a0_ && Project._f2f3d_ && extension == ".PRJ")
                    {
                        return _f1d39_(Project, false);
                    }

                    if (extension != GalriVia.FileExtensionNames.DotFDPRJ && extension != ".PRJ" && extension != "." + GalriVia.FileExtensionNames.PJT)
                    {
						return _f1d84_(Project, null, false, false); //save as
					}

					// A project with exactly one circuit and _f437b_ set is saved as that circuit.
					if (Project._f437b_ && Project.GetAllCircuits().Length == 1)
					{
						return this._f1d38_(Project.GetAllCircuits()[0], false); //save single circuit
					}

                    try
                    {
						// Save-as is used when the file is missing or the project has no circuits.
						if (!File.Exists(Project.file_name) || Project._f1e62_ < 1)
						{
							return _f1d84_(Project, null, false, false); //save as if file does not exist or if prj has no contents (0 circuits)
						}
					}
                    catch { }
					
					try
					{
						if (File.Exists(Project.file_name) && (File.GetAttributes(Project.file_name) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
						{
							return _f1d84_(Project, null, false, false); //save as if no write permission 
						}
					}
					catch { }

					this.progressDialog = new ProgressForm((GalriVia.SharedResources.TransProg("~TitleWaitWhileSaving")), null);
					this.progressDialog.Show(this);
					this.progressDialog.SetValue(0);
				}

				string backup_file_name = null;
				try
				{
					if (this._f1aa9_._f2321_ && !is_auto_save)
					{
						GalriVia._c237_.CreateBackup(Project.file_name);
					}

					if (File.Exists(Project.file_name))
					{
						// The file is copied to a temp file first, so that a failed write can be
						// restored from it. The temp copy is always deleted in finally.
						backup_file_name = GalriVia.SharedResources.GetTempFileName();
						if (backup_file_name != null)
						{
							File.Copy(Project.file_name, backup_file_name, true);
						}
					}

					XMLInOut _xmlio = new XMLInOut(this._f132f_);
					_xmlio.creator_app = MainFrame.AppName;
					_xmlio.creator_version = this._f1a2e_;
					bool changed_saved = false;

					if (is_auto_save)
					{
						if (!_xmlio.WriteProjectFile(Project.file_name, Project, this._f1abb_, null))
						{
							throw new Exception(Project.file_name);
						}
						changed_saved = true;
					}
					else
					{
						if (!_xmlio.WriteProjectFile(Project.file_name, Project, this._f1abb_, new GalriVia.ProgressForm.SetProgressBarValueDelegate(this.progressDialog.SetValue)))
						{
							throw new Exception(Project.file_name);
						}
						changed_saved = true;

						this._f2160_(Project.file_name, true); //refresh file save time to avoid error message "now wriiten by another user"

						if (Project.circuit_tree != null)
						{
							this._f1a93_._f1d74_(Project); //set project immutable, because project gets written by smartbuilder, if project is opened there and gets saved here
						}
					}

					if (changed_saved)
					{
						Project._f2f49_ = false;
					}
				}
				catch (Exception e)
				{
					string message = Project.file_name;
					if (backup_file_name != null && File.Exists(backup_file_name))
					{
						// The previous content is restored before the error is shown.
						File.Copy(backup_file_name, message, true);
					}
					if (e != null && !String.IsNullOrEmpty(message))
					{
						message = e.Message;
					}
					// The timer is stopped while the message box is open and started again
					// afterwards.
					this._f1b67_.Stop();
					this.TitledMessageBox(message + "\n" + GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile"), MainFrame.AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					this._f1b67_.Start();
				}
				finally
				{
					if (backup_file_name != null && File.Exists(backup_file_name))
					{
						File.Delete(backup_file_name);
					}
				}

				if (!is_auto_save)
				{
					this.progressDialog.SetValue(100);
					this.progressDialog.Close();
					this._f1d40_(null, Project);
					AutoSaveTiff(null, Project);
					this._f1aeb_();
				}

				// The result is true only if the write cleared the unsaved flag.
				return !Project._f2f49_;

			}
			catch { }
			return retval;
		}

	}
}
