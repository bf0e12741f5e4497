/*
 * Serializes the diagram model to XML through the shared output writer. It writes connectors with
 * their position and label data, connector definitions with their link properties, lines with
 * their connection records, and the graphic primitives of a component layer. _f4a55_ gives each
 * connector a file-unique identifier of the form layer name plus number and records it in
 * mo_mappings. WriteConnection builds its endpoint references from that same _f2e1f_ value, so
 * connector definitions must be written before the connections that use them. Most optional
 * attributes are omitted when they hold their default value, such as black colour, standard line
 * style, default_line_width, no end caps or layer 1. Object references take the form "O" followed
 * by the object's ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;

namespace GalriVia
  {
    /// <summary>
    /// Summary description for XMLInOut
    /// </summary>
    public partial class XMLInOut
      {
		#region Private methods
		
		/// <summary>
		/// Schreibt ein Connector-Element mit Position und Attributen.
		/// </summary>
		private void WriteConnector (FTConnector con, int id, Boolean save_selection_flag)
		{
			// Half the graphic extent's width is written below as the radius attribute; for
			// example, a width of 4 gives R = 2.
			double la = con.GraphProps.extent.Width / 2;

			OpenElement (TagConnector);
			WriteConnectorTypeAttribute (TagType, con.ConnectionType);
			// Only single-pole electric connectors get the pole marker; other connection types
			// carry no pole attribute.
			if (con.ConnectionType == FTObject.SymbolType.ElectricSinglePole)
			{
				output.WriteAttributeString (TagPole, TagSingle);
			}
			// The link type from _f3a98_ is written only when creator_app equals "Symbol Editor"
			// and the value is non-empty; for any other creator it is left out.
			if (creator_app == "Symbol Editor" && con._f3a98_ != null && !string.IsNullOrEmpty (con._f3a98_._f13f0_))
			{
				WriteStringAttribute (TagLinkType, con._f3a98_._f13f0_);
			}

			// An id of zero or below writes no identifier, and the internal ID is then skipped as
			// well, even when save_selection_flag is set.
			if (id > 0)
			{
				WriteIntAttribute (TagIdent, id);
				if (save_selection_flag)
				{
					WriteLongAttribute (TagInternalID, con.ID);
				}
			}
			// Only a null label or designation drops the attribute; an empty string is still
			// written.
			if (con.label != null)
			{
				WriteStringAttribute (TagLabel, con.label);
			}
			if (con.designation != null)
			{
				WriteStringAttribute (TagDesignation, con.designation);
			}
			// The centre comes from GraphProps._f3a8a_ and is paired with the radius computed at
			// the top.
			WriteDoubleAttribute (TagCx, con.GraphProps._f3a8a_.X);
			WriteDoubleAttribute (TagCy, con.GraphProps._f3a8a_.Y);
			WriteDoubleAttribute (TagR, la);
			// The text position is written only together with an alignment: con_state must be
			// positive and AlignmentToString must return a non-empty string, otherwise neither the
			// alignment nor _f3a9f_ appears.
			if (con.con_state > 0)
			{
				String edgeStr = AlignmentToString(con.con_state);
				if (!string.IsNullOrEmpty(edgeStr))
				{
					WriteStringAttribute(TagTextAlignment, edgeStr);
					WriteDoubleAttribute(TagTextPosX, con._f3a9f_.X);
					WriteDoubleAttribute(TagTextPosY, con._f3a9f_.Y);               
				}
			}
			// The pin attribute appears only for pneumatic connectors with _f3a9d_ set, and it is
			// then written with the value false.
			if (con.ConnectionType == FTObject.SymbolType.Pneumatic && con._f3a9d_)
			{
				WriteBoolAttribute(TagConnectorPin, false);
			}
			// Visibility is written only when false, so visible connectors carry no visibility
			// attribute.
			if (!con.GraphProps.visible)
			{
				WriteBoolAttribute (TagVisible, false);    
			}
			// Rotation is written only when FTCompare._f4083_ returns false for _f3a8c_.
			if (!FTCompare._f4083_(con.GraphProps._f3a8c_))
			{
				WriteDoubleAttribute(TagRotation, con.GraphProps._f3a8c_);
			}
			// Selection is recorded only when the selection is being saved, and then only for
			// connectors in the Selected state.
			if (save_selection_flag && con.GraphProps.state == FTConnector.ConnectorGraphics.State.Selected)
			{
				WriteBoolAttribute(TagSelected, true);      
			}
			// The display reference uses the same "O" plus ID form as the other object references
			// written here.
			if (con._f3a9a_ != null)
			{
				output.WriteAttributeString (TagDisplayRef, "O" + con._f3a9a_.ID.ToString());
			}

			// The connector element has no child content, so every attribute above must be written
			// before this close.
			output.WriteEndElement ();
		}
		
		/// <summary>
		/// Schreibt ein Connector-Element und ggf. die Definition einer Komponente, auf das es verweist.
		/// </summary>
		
		///<param name="mo_mappings">
		/// Mappings vom eindeutigen Identifier in der Datei (verwendet als Schlüssel für Referenzen entweder auf eine Connectoreingabe oder einen Connectorschreibzugriff)
		/// zu den Referenzen auf die entsprechenden 'echten' Model-Objekt-Referenzen. Das aktuelle Connector-Element wird Feld mo_mappings hinzugefügt.
		/// </param>
		private void _f4a55_(FTConnector con, 
												int id, 
												Dictionary<System.String, FTConnector> mo_mappings,
												Boolean save_selection_flag)
		{    
			// A connector definition is written only when the connector has both a component and a
			// layer; otherwise nothing is written and mo_mappings stays unchanged.
			if (con.component != null)
			{
				FTComponent.ComponentGraphics.LayerInfo layer = con.layer;
				
				if (layer != null)
				{
				  OpenElement(TagConnector);
				
				  int local_id;
						
				  // When no identifier exists yet, candidates of the form layer name, ".", number
				  // are tried from id upwards until one is missing from mo_mappings. For example,
				  // with layer "L", id 3 and "L.3" already mapped: "L.3" is tried first and
				  // local_id becomes 4; the key exists, so "L.4" is tried next and kept.
				  if (string.IsNullOrEmpty(con._f2e1f_))
				    {
				      local_id = id;
					  
				      do
						{
							con._f2e1f_ = layer.name + "." + local_id.ToString();
							local_id++;
						}
				      while (mo_mappings.ContainsKey(con._f2e1f_));
				    }    
				  // An identifier already stored on the connector is reused as is. The check keeps
				  // Dictionary.Add from throwing on a duplicate key, and whichever connector
				  // registered that key first stays mapped.
				  if (! mo_mappings.ContainsKey(con._f2e1f_))
				    {
				      mo_mappings.Add(con._f2e1f_, con); 
				    }
				  // The identifier is written from _f2e1f_, while ConRef below always uses the
				  // passed id. The two can differ, for example ident "L.4" with ConRef "L.3".
				  WriteStringAttribute (TagIdent, con._f2e1f_);

				  WriteStringAttribute(TagConRef, layer.name + "." + id.ToString());
				  
				  // This is a bit mask of the displayed values: show_p sets 1 and show_q sets 2,
				  // so both together give 3. A mask of 0 writes no attribute.
				  int p_q = 0;
				  if (con.show_p)
						p_q |= 1;
				  if (con.show_q)
						p_q |= 2;
				  if (p_q != 0)
				    WriteIntAttribute (TagDisplayValues, p_q);
				  
				  // When _f3a98_ is null, no link properties are written and the connector element
				  // stays without children.
				  if (con._f3a98_ != null)
				    {
						// Sonderfälle, bei denen die Compiler-Teile ausgelassen werden können:

						// 1. Compiler result ist nicht gesetzt
						// 2. Compiler result ist gesetzt, editable und alle Add.-Bits sind gelöscht
					  
				      if (con._f3a98_ ._f13f0_ != null || con._f3a98_ .editable || con._f3a98_ ._f3a79_)
				        {
				    		// LinkProps opens only when type, editable or _f3a79_ holds. Position,
				    		// description, the suppress flags and the target therefore appear only
				    		// alongside one of those; on their own they never open the element.
				    		// Each property is its own child element carrying a Value attribute,
				    		// written in this fixed order.
				    		OpenElement(TagLinkProps);
							
							if (con._f3a98_ ._f13f0_ != null)
				    		  {
				    		    output.WriteStartElement(TagType);
				    		    WriteStringAttribute(TagValue, con._f3a98_ ._f13f0_);
				    		    output.WriteEndElement();
				    		  }
								
							
							// The position child appears only when _f3a7e_ is false, and it always
							// carries TagRight as its value.
							if (!con._f3a98_ ._f3a7e_)
								{
									output.WriteStartElement(TagPosition);
				    				WriteStringAttribute(TagValue, TagRight);
				    				output.WriteEndElement();
								}

							
							if (con._f3a98_ .description != null)
				    		  {
				    		    output.WriteStartElement(TagDescription);
				    		    WriteStringAttribute(TagValue, con._f3a98_ .description);
				    		    output.WriteEndElement();
				    		  }
				    		if (con._f3a98_ .editable)
				    		  {
				    		    output.WriteStartElement(TagEditable);
				    		    WriteBoolAttribute(TagValue, con._f3a98_ .editable);
				    		    output.WriteEndElement();
				    		  }
							if (con._f3a98_ ._f3a79_)
				    		  {
				    		    output.WriteStartElement(TagInheritDesignation);
				    		    WriteBoolAttribute(TagValue, con._f3a98_ ._f3a79_);
				    		    output.WriteEndElement();
				    		  }
							// SuppressInherited is written when _f3257_ is false and carries
							// false; SuppressAllInherited is written when _f3a7a_ is true and
							// carries true.
							if (!con._f3a98_ ._f3257_)
				    		  {
				    		    output.WriteStartElement(TagSuppressInherited);
				    		    WriteBoolAttribute(TagValue, con._f3a98_ ._f3257_);
				    		    output.WriteEndElement();
				    		  }
							if (con._f3a98_ ._f3a7a_)
				    		  {
				    		    output.WriteStartElement(TagSuppressAllInherited);
				    		    WriteBoolAttribute(TagValue, con._f3a98_ ._f3a7a_);
				    		    output.WriteEndElement();
				    		  }

						   // The Target child carries _f34fa_ as Value. It also gets IntTarget
						   // only for a positive _f110e_, and CompRef as "O" plus _f3a7c_ only for
						   // a positive _f3a7c_.
						   if (con._f3a98_ ._f34fa_ != null)
						   {
							   output.WriteStartElement(TagTarget);
							   if (con._f3a98_._f34fa_ != null)
							   {
								   output.WriteAttributeString(TagValue, con._f3a98_._f34fa_);
							   }
							   if (con._f3a98_._f110e_ > 0)
							   {
								   WriteLongAttribute(TagIntTarget, con._f3a98_._f110e_);
							   }
							   if (con._f3a98_._f3a7c_ > 0)
							   {
								   WriteStringAttribute(TagCompRef, "O" + con._f3a98_._f3a7c_.ToString());
							   }
							   output.WriteEndElement();
						   }
						  // This closes LinkProps; the WriteEndElement after the outer block
						  // closes the connector element opened at the start.
						  output.WriteEndElement();
				        }
				    }
				  
				  output.WriteEndElement();
				}
			}
		}
		
		/// <summary>
		/// Exportiert Leitungen und ihre Attribute.
		/// </summary>
		private void WriteConnection(FTConnector con, Boolean save_selection_flag)
		{
			// Both ends must resolve: the connector's component, its partner in connection, the
			// partner's component, and the connector's layer. If any of them is null, neither Line
			// nor Connect is written.
			FTComponent lComp = con.component;
			FTConnector lCon1 = con.connection;                     // Hier enden die (gerichteten) Leitungsknäule immer
			FTComponent lComp2 = lCon1 != null ? lCon1.component : null;
			
			if (lComp != null && lCon1 != null && lComp2 != null && con.layer != null)
			  {
			    // The Line element describing the line object comes before Connect and is written
			    // only when a line is attached. A connection without a line still gets a Connect
			    // element.
			    if (con.line != null)
			      {
			        FTLine l_line = con.line;
			        
			        OpenElement (TagLine);
			        WriteStringAttribute (TagIdent, "O" + l_line.ID.ToString());
			        
			        if (l_line._f34d1_ != null && !string.IsNullOrEmpty(l_line._f34d1_.MoName))
			          {
			            WriteStringAttribute (TagObjectRef, l_line._f34d1_.MoName);
			          }
			        
			        // DisplayOptions holds only values that differ from their defaults: _f15b6_
			        // true, _f3931_ false, or _f15b8_ false. For example, _f15b6_ false, _f3931_
			        // true and _f15b8_ false produce the element with only the unit attribute set
			        // to false.
			        if (l_line._f34d1_ != null &&
			            (l_line._f34d1_._f15b6_  ||  ! l_line._f34d1_._f3931_  ||  ! l_line._f34d1_._f15b8_))
			          {
			            OpenElement (TagDisplayOptions);
				            
			            if (l_line._f34d1_._f15b6_)
			              {
			                WriteBoolAttribute (TagName, l_line._f34d1_._f15b6_);
			              }
			            if (! l_line._f34d1_._f3931_)
			              {
			                WriteBoolAttribute (TagVariable, l_line._f34d1_._f3931_);
			              }
			            if (! l_line._f34d1_._f15b8_)
			              {
			                WriteBoolAttribute (TagUnit, l_line._f34d1_._f15b8_);
			              }
				            
			            output.WriteEndElement ();
			          }
			        
			        // The DKI block is written in this order: part number, database source,
			        // designation, description, then one child for each attribute enumerated from
			        // DKI.
			        if (l_line.DKI != null)
			          {
			            OpenElement (TagDkiData);
							
			            if (!string.IsNullOrEmpty(l_line.DKI.part_nr))
			              {
			                output.WriteStartElement (TagPartNumber);
			                output.WriteAttributeString (TagValue, l_line.DKI.part_nr);
			                output.WriteEndElement ();
			              }
							
			            if (l_line.DKI._f1c96_ != null)
			              {
			                output.WriteStartElement (TagDbSrc);
			                output.WriteAttributeString (TagValue, l_line.DKI._f1c96_);
			                output.WriteEndElement ();
			              }
							
			            // Designation opens when a designation is set or the auto-designation flag
			            // _f2fcb_ is on. With only the flag set, the element has no Value
			            // attribute.
			            if (l_line.designation != null  ||  l_line._f2fcb_)
			              {
			                output.WriteStartElement (TagDesignation);
			                
			                if (l_line.designation != null)
			                  {
			                    output.WriteAttributeString (TagValue, l_line.designation);
			                  }
			                
			                if (l_line._f34ef_ != null)
			                  {
			                    output.WriteAttributeString (TagDisplayRef, "O" + l_line._f34ef_.ID.ToString());
			                  }
			                
						    // The detailed designation attributes are added only when
						    // SharedResources._f3369_ accepts FluidDrawV7 and _f34d7_._f39c9_ is
						    // set. Otherwise only Value, the display reference and the auto flag
						    // can appear.
						    if (SharedResources._f3369_ (SharedResources._f3363_.FluidDrawV7) &&
						    		l_line._f34d7_ ._f39c9_ != null)
						      {
			                    if (l_line._f34d7_ ._f39ce_)
						          {
						            WriteBoolAttribute (TagDetailedDesignation, true);
						          }
			                    if (! l_line._f34d7_ ._f3257_)
						          {
						            WriteBoolAttribute (TagSuppressInherited, false);
						          }
						        // When _f39cb_ is false, the installation id attribute is always
						        // present; it is written with an empty value if the id is null or
						        // empty. Circuit id and location id follow the same pattern,
						        // governed by _f39cd_ and _f39cc_.
						        if (! l_line._f34d7_._f39cb_)
						          {
						            if (!string.IsNullOrEmpty(l_line._f34d7_._f1292_))
						              {
						                output.WriteAttributeString (TagInstallationId, l_line._f34d7_._f1292_);
						              }
						            else
						              {
						                output.WriteAttributeString (TagInstallationId, "");
						              }
						          }
						        if (! l_line._f34d7_._f39cd_)
						          {
						            if (!string.IsNullOrEmpty(l_line._f34d7_._f1294_))
						              {
						                output.WriteAttributeString (TagCircuitId, l_line._f34d7_ ._f1294_);
						              }
						            else
						              {
						                output.WriteAttributeString (TagCircuitId, "");
						              }
						          }
			                    if (l_line._f34d7_ ._f39c9_ != null)
			                      {
						            output.WriteAttributeString (TagComponentId, l_line._f34d7_ ._f39c9_);
			                      }
			                    // Prefix and postfix are skipped only when they equal the
			                    // one-character string "\0"; any other value is written.
			                    if (l_line._f34d7_ .PrefixText != "\0")
			                      {
						            output.WriteAttributeString (TagPrefix, l_line._f34d7_ .PrefixText);
			                      }
			                    if (l_line._f34d7_ ._f39ca_ != "\0")
			                      {
						            output.WriteAttributeString (TagPostfix, l_line._f34d7_ ._f39ca_);
			                      }
			                    if (! l_line._f34d7_ ._f39cc_)
						          {
						            if (!string.IsNullOrEmpty(l_line._f34d7_._f1293_))
						              {
						                output.WriteAttributeString (TagLocationId, l_line._f34d7_._f1293_);
						              }
						            else
						              {
						                output.WriteAttributeString (TagLocationId, "");
						              }
						          }
						        // The designating system is written unless it equals _e1a9_.
						        if (l_line._f34d7_ .designating_system != FTComponent.DesignatingSystem._e1a9_)
						          {
						            WriteDesignatingSystemAttribute (TagDesignatingSystem, l_line._f34d7_ .designating_system);
						          }
						      }
			                    
			                if (l_line._f2fcb_)
			                  {
			                    WriteBoolAttribute (TagAutoDesignation, l_line._f2fcb_);
			                  }
			                output.WriteEndElement ();
			              }
			            
			            if (!string.IsNullOrEmpty(l_line.DKI.description))
			              {
			                output.WriteStartElement (TagDescription);
			                output.WriteAttributeString (TagValue, l_line.DKI.description);
			                output.WriteEndElement ();
			              }
			            
			            foreach (FTComponent.ComponentAttribute attr in l_line.DKI)
			              {
			                WriteComponentAttribute (attr, save_selection_flag);
			              }
				            
			            output.WriteEndElement ();
			          }
			        
			        // UserData is written only for a non-empty attribute list, so a present but
			        // empty list leaves no element.
			        if (l_line.UserAttributes != null  &&  l_line.UserAttributes.Count > 0)
			          {
			            OpenElement (TagUserData);
				            
			            foreach (FTComponent.ComponentAttribute attr in l_line.UserAttributes)
			              {
			                WriteComponentAttribute (attr, save_selection_flag);
			              }
				            
			            output.WriteEndElement ();
			          }
			        
			        // For a wire-typed link, the cable type is written and the level is not.
			        // Otherwise the level is written only when it differs from 1, so a level-1
			        // non-wire link produces an empty Link element.
			        if (l_line._f353a_ != null)
			          {
			        	//<!-- Inhalt ist obsolet -->
			            OpenElement (TagLink);
				            
			            if (l_line._f353a_.type == FTLine.LineLevel._f3538_.Wire)
			              {
			                WriteStringAttribute (TagType, TagCable);
			              }
			            else if (l_line._f353a_.level != 1)
			              {
			                WriteIntAttribute (TagLevel, l_line._f353a_.level);
			              }
				            
			            output.WriteEndElement ();
			          }
			        
			        if (l_line.Wire != null)
			          {
			            if (l_line.Wire._f28fd_  || 
							// Having link area IDs or component IDs (even if not found) is relevant information, so the module
							// has to be exported if any of them is not NullLID
							// 
							l_line.Wire._f34fe_._f110e_ > 0 || l_line.Wire._f34ff_._f110e_ > 0
							)
			              {
			                // Children are the reverse-orientation flag, IntTarget from _f34fe_
			                // and ExtTarget from _f34ff_. Each target is written only under its
			                // own positive _f110e_ check and carries its _f34fa_ string as ConRef.
			                OpenElement (TagWireData);
			                if (l_line.Wire._f28fd_)
			                  {
			                    output.WriteStartElement (TagReverseOrientation);
			                    WriteBoolAttribute (TagValue, l_line.Wire._f28fd_);
			                    output.WriteEndElement ();
			                  }

				            if (l_line.Wire._f34fe_._f110e_ > 0)
				              {
				                output.WriteStartElement (TagIntTarget);
				                output.WriteAttributeString (TagConRef, l_line.Wire._f34fe_._f34fa_);
				                output.WriteEndElement ();
				              }
				            if (l_line.Wire._f34ff_._f110e_ > 0)
				              {
				                output.WriteStartElement (TagExtTarget);
				                output.WriteAttributeString (TagConRef, l_line.Wire._f34ff_._f34fa_);
				                output.WriteEndElement ();
				              }

			                output.WriteEndElement ();
			              }
			          }        
			        
			        // Each parameter value in the dictionary becomes one element through
			        // WriteParameter, in the dictionary's enumeration order.
			        if (l_line._f34d1_ != null &&
			            l_line._f34d1_.Parameter != null)
			          {
			            foreach (FTKB.KBClass.FTParameter val in l_line._f34d1_.Parameter.Values)
			              {
			                WriteParameter (val);
			              }
			          }			        
			        
			        output.WriteEndElement ();
			      }
			    
			    // A Connect element is written for every connection that passed the null checks,
			    // whether or not a Line element was written before it.
			    OpenElement (TagConnect);
			    
			    String line_ref;                    
			    // Each endpoint is "O" plus the component ID, ".", and the connector's _f2e1f_;
			    // for example, component 12 with connector "L.3" gives "O12.L.3". The assignment
			    // inside the call keeps the string so it can be reused for the identifier.
			    WriteStringAttribute (TagCon1, line_ref = "O" + lComp.ID.ToString() + "." + con._f2e1f_);
			    
			    String line2_ref;
			    WriteStringAttribute (TagCon2, line2_ref = "O" + lComp2.ID.ToString() + "." + lCon1._f2e1f_);
			    
			    // The identifier joins both endpoint references with an underscore, for example
			    // "O12.L.3_O15.L.1".
			    WriteStringAttribute (TagIdent, line_ref + "_" + line2_ref);
			    
			    // Line geometry and style are written only when a line exists and has at least one
			    // point.
			    if (con.line != null && con.line.GraphProps.point.Count > 0)
			      {
			        FTLine l_line = con.line;
			        
			        WriteStringAttribute (TagLineRef, "O" + l_line.ID.ToString());
			        
			        if (save_selection_flag)
			          {
			            WriteLongAttribute (TagInternalID, l_line.ID);
			          }
			        
			        // The capacity is estimated at 20 characters per point to avoid repeated
			        // buffer growth.
			        StringBuilder points_buf = new StringBuilder(l_line.GraphProps.point.Count * 20);
			        for (int i = 0; i < l_line.GraphProps.point.Count ; i++)
			          {
			            PointD line_point = l_line.GraphProps.point[i];
			            
			            if (i > 0)
			              {
			                points_buf.Append(" ");
			              }
			            // Each point is formatted as x,y in G format through _f138_, with single
			            // spaces between points, so two points give "x1,y1 x2,y2".
			            points_buf.AppendFormat (_f138_, "{0:G},{1:G}", line_point.X, line_point.Y);
			          }
			        WriteStringAttribute (TagPoints, points_buf.ToString());
			        
			        if (l_line.GraphProps._f3525_)
			          {
			            WriteBoolAttribute (TagStraightLine, l_line.GraphProps._f3525_);
			          }
			        if (l_line._f127b_)
			          {
			            WriteBoolAttribute (TagPartsList, l_line._f127b_ );
			          }
			        
			        // The tube/wiring list flag is always written, true or false, unlike the other
			        // flags, which appear only when set.
			        WriteBoolAttribute (TagTubeList , l_line.display_in_tube_or_wiring_lists);
			        
			        if (l_line.GraphProps.color.ToArgb() != Color.Black.ToArgb())
			          {
			            WriteColorAttribute (TagColor, l_line.GraphProps.color);
			          }
			        
			        if (l_line.GraphProps.style != LineStyle.STY_STDLINE)
			          {
			            WriteLineStyleAttribute (TagStyle, l_line.GraphProps.style);
			          }
			        
			        // The width is written only when FTCompare._f3bf1_ reports the thickness as
			        // different from default_line_width.
			        if (! FTCompare._f3bf1_ (l_line.GraphProps.thickness, default_line_width))
			          {
			            WriteDoubleAttribute (TagWidth, l_line.GraphProps.thickness);
			          }
			        
			        if (l_line.GraphProps.layer != 1)
			          {
			            WriteIntAttribute (TagLayerRef, l_line.GraphProps.layer);
			          }
			        
			        if (l_line.GraphProps._f351f_)
			          {
			            WriteBoolAttribute (TagReverseOrientation, l_line.GraphProps._f351f_);
			          }
			        
			        if (l_line.GraphProps._f3527_ != LineEndCap.CAP_NONE)
			          {
			            WriteLineEndCapAttribute (TagStartCap, l_line.GraphProps._f3527_);
			          }
			        if (l_line.GraphProps._f3528_ != LineEndCap.CAP_NONE)
			          {
			            WriteLineEndCapAttribute (TagEndCap, l_line.GraphProps._f3528_);
			          }

			        // The selected segment index is written only when it lies from 0 to point
			        // count minus one; for 4 points that means 0 to 3. An index out of range is
			        // dropped, while Selected is still written.
			        if (save_selection_flag && 
			            l_line.GraphProps.state == FTLine.LineGraphics.State.Selected)
			          {
			            WriteBoolAttribute (TagSelected, true);
			            if (l_line.GraphProps._f19bf_ >= 0 && l_line.GraphProps._f19bf_ < l_line.GraphProps.point.Count)
			              {
			                WriteIntAttribute (TagSelectedSegment, l_line.GraphProps._f19bf_);
			              }
			          }
			      }
			    
			    output.WriteEndElement ();
			  }
		}
		
        #region Private methods - graphics

		private void WritePrimitive(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim,
		                     Dictionary<System.String, System.Int32> bin_ref,
		                     System.Collections.Hashtable text_refs)
		  {    
			// Each primitive type maps to one element, and each case closes its own element before
			// its break. An unknown type reaches default and writes nothing.
			switch (prim._f36d0_)
			  {
			  case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line:
			  {
			    OpenElement (TagLine);
			    
			    // With both compress_output and use_binhex set, the coordinates move out of the
			    // attributes into BinHex content below.
			    if (! (compress_output && use_binhex))
			      {
			        WriteDoubleAttribute (TagX1, prim.x1);
			        WriteDoubleAttribute (TagY1, prim.y1);
			        
			        // X2 and Y2 are omitted when FTCompare._f3bf1_ treats them as equal to X1 and
			        // Y1; for example, a vertical line with x1 = x2 = 5 writes no X2.
			        if (! FTCompare._f3bf1_ (prim.x1, prim.x2))
			          {
			            WriteDoubleAttribute (TagX2, prim.x2);
			          }
			        if (! FTCompare._f3bf1_ (prim.y1, prim.y2))
			          {
			            WriteDoubleAttribute (TagY2, prim.y2);
			          }
			      }
			    if (! FTCompare._f3bf1_ (prim.thickness, default_line_width))
			      {
			        WriteDoubleAttribute (TagPenWidth, prim.thickness);
			      }
			    if ((prim._f334b_).ToArgb() != Color.Black.ToArgb())
			      {
			        WriteColorAttribute (TagColor, prim._f334b_);
			      }
			    if (prim.style != LineStyle.STY_STDLINE)
			      {
			        WriteLineStyleAttribute (TagStyle, prim.style);
			      }
			    if (prim._f3527_ != LineEndCap.CAP_NONE)
			      {
			        WriteLineEndCapAttribute (TagStartCap, prim._f3527_);
			      }
			    if (prim._f3528_ != LineEndCap.CAP_NONE)
			      {
			        WriteLineEndCapAttribute (TagEndCap, prim._f3528_);
			      }

					if( prim._f36d1_ )
					{
						WriteBoolAttribute( TagIsHatchLine, true );
					}

                
			    // BinHex content must come after every attribute, because XmlWriter rejects
			    // attributes once element content has been written. That is why this block stays
			    // last before the close.
			    if (compress_output && use_binhex)
			      {
			        // The binary order is x1, x2, y1, y2, which differs from the attribute order.
			        // Four doubles of 8 bytes each give the data_size of 32.
			        double[] coords_tmp = new double[4];
			        coords_tmp[0] = prim.x1;
			        coords_tmp[1] = prim.x2;
			        coords_tmp[2] = prim.y1;
			        coords_tmp[3] = prim.y2;
			        int data_size = 32;
			      
			        output.WriteBinHex(DoublesToBytes(coords_tmp, data_size), 0, data_size);
			      }
			    
			    output.WriteEndElement ();
			    break;
			  }
			  case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Marker:
			  {
			    OpenElement (TagMarker);
			    
					// Markers always write both coordinates as attributes and have no BinHex
					// variant.
					WriteDoubleAttribute( TagX1, prim.x1 );
					WriteDoubleAttribute( TagY1, prim.y1 );
				
					if( prim._f334b_.ToArgb() != Color.Black.ToArgb() )
					{
						WriteColorAttribute( TagColor, prim._f334b_ );
					}
				
					if( prim.comment != null  &&  prim.comment.Length > 0 )
					{
						WriteStringAttribute( TagComment, prim.comment );
					}
				
					output.WriteEndElement();			    
					break;			    
			  }
			  case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Rectangle:
			  {
			    OpenElement (TagRect);
			    
			    WriteDoubleAttribute (TagX1, prim.x1);
			    WriteDoubleAttribute (TagY1, prim.y1);
			    WriteDoubleAttribute (TagWidth, prim.w);
			    WriteDoubleAttribute (TagHeight, prim.h);
			    
			    if (!FTCompare._f3bf1_(prim.thickness, default_line_width))
			      {
			        WriteDoubleAttribute (TagPenWidth, prim.thickness);
			      }
			    if (prim._f334b_.ToArgb() != System.Drawing.Color.Black.ToArgb())
			      {
			        WriteColorAttribute (TagColor, prim._f334b_);
			      }
			    // Fill defaults to transparent. The second fill colour is written only when it is
			    // not transparent and differs from the first.
			    if (prim._f2e82_.ToArgb() != Color.Transparent.ToArgb())
			      {
			        WriteColorAttribute (TagFillColor, prim._f2e82_);
			      }
			    if (prim.bg_color2.ToArgb() != Color.Transparent.ToArgb() &&
			        prim._f2e82_.ToArgb() != prim.bg_color2.ToArgb())
			      {
			        WriteColorAttribute (TagFillColor2, prim.bg_color2);
			      }
			    
			    if (prim.style != LineStyle.STY_STDLINE)
			      {
			        WriteLineStyleAttribute (TagStyle, prim.style);
			      }
			    // The gradient angle needs a non-zero _f36d2_ and two different fill colours, so a
			    // single-colour fill gets no angle even when _f36d2_ is set.
			    if (prim._f36d2_ != 0 &&
			        prim._f2e82_.ToArgb() != prim.bg_color2.ToArgb())
			      {
			        WriteGradientDirectionAttribute (TagGradientAngle, prim._f36d2_);
			      }
			    
			    output.WriteEndElement ();
			    break;
			  }
			  case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19d_:
			  {
			    OpenElement (TagImg);
			    
			    WriteDoubleAttribute (TagX1, prim.x1);
			    WriteDoubleAttribute (TagY1, prim.y1);
			    WriteDoubleAttribute (TagWidth, prim.w);
			    WriteDoubleAttribute (TagHeight, prim.h);
			    
			    // Linked images keep their link in Src. Embedded images refer to an entry of
			    // bin_ref: a link mapped to 3 writes TagBin followed by "3". A link missing from
			    // bin_ref writes no binary reference.
			    if (prim.is_linked)
			      {
			        WriteStringAttribute (TagSrc, prim.image_link);           // Kompakt im Text
			      }
			    else
			      {
			        if (bin_ref != null && prim.image_link != null && bin_ref.ContainsKey(prim.image_link))
			          {
			            WriteStringAttribute (TagBinaryRef, TagBin + bin_ref[prim.image_link].ToString());    // File-Ref
			          }
			        
			        if (! string.IsNullOrEmpty(prim._f36cf_))
			          {
			            WriteStringAttribute (TagOrigin, prim._f36cf_);
			          }
			      }
			    
			    output.WriteEndElement ();
			    break;
			  }
			  case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_:
			    // A polyline needs at least two values in both arrays, otherwise no element is
			    // written. The loop indexes y_values with the indices of x_values, so y_values
			    // must be at least as long.
			    if (prim.x_values.Length > 1 &&
			        prim.y_values.Length > 1)
			      {
			        OpenElement (TagPolyline);
			        
			        if (! (compress_output && use_binhex))
			          {
			            StringBuilder points_buf = new StringBuilder(prim.x_values.Length * 20);
			            for (int i = 0; i < prim.x_values.Length; i++)
			              {
			                if (i > 0)
			                  {
			                    points_buf.Append(" ");
			                  }
			                points_buf.AppendFormat (_f138_, "{0:G},{1:G}", prim.x_values[i], prim.y_values[i]);
			              }
			            WriteStringAttribute (TagPoints, points_buf.ToString());
			          }
			        
			        if (! FTCompare._f3bf1_ (prim.thickness, default_line_width))
			          {
			            WriteDoubleAttribute (TagPenWidth, prim.thickness);
			          }
			        if (prim._f334b_.ToArgb() != Color.Black.ToArgb())
			          {
			            WriteColorAttribute (TagColor, prim._f334b_);
			          }
			        if (prim._f2e82_.ToArgb() != Color.Transparent.ToArgb())
			          {
			            WriteColorAttribute (TagFillColor, prim._f2e82_);
			          }
			        if (prim.style != LineStyle.STY_STDLINE)
			          {
			            WriteLineStyleAttribute (TagStyle, prim.style);
			          }
			        if (prim._f3527_ != LineEndCap.CAP_NONE)
			          {
			            WriteLineEndCapAttribute (TagStartCap, prim._f3527_);
			          }
			        if (prim._f3528_ != LineEndCap.CAP_NONE)
			          {
			            WriteLineEndCapAttribute (TagEndCap, prim._f3528_);
			          }
			        
			        // Count gives the number of points, followed by the x array and then the y
			        // array, each of count times 8 bytes; 5 points give two blocks of 40 bytes.
			        // This comes after the attributes for the same XmlWriter reason as the Line
			        // case.
			        if (compress_output && use_binhex)
			          {
			            int data_size = prim.x_values.Length * 8;

			            WriteIntAttribute (TagCount, prim.x_values.Length);
			            output.WriteBinHex(DoublesToBytes(prim.x_values, data_size), 0, data_size);
			            output.WriteBinHex(DoublesToBytes(prim.y_values, data_size), 0, data_size);
			          }			        
			        
			        output.WriteEndElement ();
			        break;
			      }
			    // This break is reached only for polylines with fewer than two points, which are
			    // skipped without an element.
			    break;
			  case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Circle:
			  {
			    OpenElement (TagCircle);
			    
			    WriteDoubleAttribute (TagCx, prim.x1);
			    WriteDoubleAttribute (TagCy, prim.y1);
			    WriteDoubleAttribute (TagR, prim.r1);
			    
			    if (! FTCompare._f3bf1_ (prim.thickness, default_line_width))
			      {
			        WriteDoubleAttribute (TagPenWidth, prim.thickness);
			      }
			    if (prim._f334b_.ToArgb() != Color.Black.ToArgb())
			      {
			        WriteColorAttribute (TagColor, prim._f334b_);
			      }
			    if (prim._f2e82_.ToArgb() != Color.Transparent.ToArgb())
			      {
			        WriteColorAttribute (TagFillColor, prim._f2e82_);
			      }
			    if (prim.style != LineStyle.STY_STDLINE)
			      {
			        WriteLineStyleAttribute (TagStyle, prim.style);
			      }
			    // FilledPie is written as false when _f36d6_ is set; arc, ellipse and elliptic arc
			    // do the same.
			    if (prim._f36d6_)
			      {
			        WriteBoolAttribute (TagFilledPie, false);
			      }
			    
			    output.WriteEndElement ();
			    break;
			  }
			  case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc:
			  {
			    OpenElement (TagArc);
			    
			    WriteDoubleAttribute (TagCx, prim.x1);
			    WriteDoubleAttribute (TagCy, prim.y1);
			    WriteDoubleAttribute (TagR, prim.r1);
			    // Start and end angles are always written for arcs, with no default omission.
			    WriteDoubleAttribute (TagStart, prim._f2f9c_);
			    WriteDoubleAttribute (TagEnd, prim.end);
			    
			    if (! FTCompare._f3bf1_ (prim.thickness, default_line_width))
			      {
			        WriteDoubleAttribute (TagPenWidth, prim.thickness);
			      }
			    if (prim._f334b_.ToArgb() != Color.Black.ToArgb())
			      {
			        WriteColorAttribute (TagColor, prim._f334b_);
			      }
			    if (prim._f2e82_.ToArgb() != Color.Transparent.ToArgb())
			      {
			        WriteColorAttribute (TagFillColor, prim._f2e82_);
			      }
			    if (prim.style != LineStyle.STY_STDLINE)
			      {
			        WriteLineStyleAttribute (TagStyle, prim.style);
			      }
			    if (prim._f3527_ != LineEndCap.CAP_NONE)
			      {
			        WriteLineEndCapAttribute (TagStartCap, prim._f3527_);
			      }
			    if (prim._f3528_ != LineEndCap.CAP_NONE)
			      {
			        WriteLineEndCapAttribute (TagEndCap, prim._f3528_);
			      }
			    if (prim._f36d6_)
			      {
			        WriteBoolAttribute (TagFilledPie, false);
			      }

			    output.WriteEndElement ();
			    break;
			  }
			  case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Ellipse:
			  {
			    OpenElement (TagEllipse);
			    
			    WriteDoubleAttribute (TagCx, prim.x1);
			    WriteDoubleAttribute (TagCy, prim.y1);
			    WriteDoubleAttribute (TagRx, prim.r1);
			    WriteDoubleAttribute (TagRy, prim.r2);
			    // Rotation is written only when FTCompare._f3bf1_ treats _f36d5_ as different from
			    // 0.
			    if (! FTCompare._f3bf1_(prim._f36d5_, 0))
			      {
			        WriteDoubleAttribute (TagRotation, prim._f36d5_);
			      }
			    
			    if (! FTCompare._f3bf1_ (prim.thickness, default_line_width))
			      {
			        WriteDoubleAttribute (TagPenWidth, prim.thickness);
			      }
			    if (prim._f334b_.ToArgb() != Color.Black.ToArgb())
			      {
			        WriteColorAttribute (TagColor, prim._f334b_);
			      }
			    if (prim._f2e82_.ToArgb() != Color.Transparent.ToArgb())
			      {
			        WriteColorAttribute (TagFillColor, prim._f2e82_);
			      }
			    if (prim.style != LineStyle.STY_STDLINE)
			      {
			        WriteLineStyleAttribute (TagStyle, prim.style);
			      }
			    if (prim._f36d6_)
			      {
			        WriteBoolAttribute (TagFilledPie, false);
			      }

			    output.WriteEndElement ();
			    break;
			  }
			  case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19e_:
			  {
			    OpenElement (TagEllipseArc);
			    
			    WriteDoubleAttribute (TagCx, prim.x1);
			    WriteDoubleAttribute (TagCy, prim.y1);
			    WriteDoubleAttribute (TagRx, prim.r1);
			    WriteDoubleAttribute (TagRy, prim.r2);
			    WriteDoubleAttribute (TagStart, prim._f2f9c_);
			    WriteDoubleAttribute (TagEnd, prim.end);
			    if (! FTCompare._f3bf1_ (prim._f36d5_, 0))
			      {
			        WriteDoubleAttribute (TagRotation, prim._f36d5_);
			      }
			    
			    if (! FTCompare._f3bf1_ (prim.thickness, default_line_width))
			      {
			        WriteDoubleAttribute (TagPenWidth, prim.thickness);
			      }
			    if (prim._f334b_.ToArgb() != Color.Black.ToArgb())
			      {
			        WriteColorAttribute (TagColor, prim._f334b_);
			      }
			    if (prim._f2e82_.ToArgb() != Color.Transparent.ToArgb())
			      {
			        WriteColorAttribute (TagFillColor, prim._f2e82_);
			      }
			    if (prim.style != LineStyle.STY_STDLINE)
			      {
			        WriteLineStyleAttribute (TagStyle, prim.style);
			      }
			    if (prim._f3527_ != LineEndCap.CAP_NONE)
			      {
			        WriteLineEndCapAttribute (TagStartCap, prim._f3527_);
			      }
			    if (prim._f3528_ != LineEndCap.CAP_NONE)
			      {
			        WriteLineEndCapAttribute (TagEndCap, prim._f3528_);
			      }
			    if (prim._f36d6_)
			      {
			        WriteBoolAttribute (TagFilledPie, false);
			      }
			    
			    output.WriteEndElement ();
			    break;
			  }
			  case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Text:
			  {
			    OpenElement (TagText);
			    
			    // Text is placed by anchor_x and anchor_y rather than x1 and y1.
			    WriteDoubleAttribute (TagX1, prim.anchor_x);
			    WriteDoubleAttribute (TagY1, prim.anchor_y);
			    WriteDoubleAttribute (TagHeight, prim.text_height);
			    WriteStringAttribute (TagFont, prim.font_name);
			    if (prim._f242_ != 0)
			      {
			        WriteFontStyleAttribute (TagStyle, prim._f242_);
			      }
			    // Defaults that are not written: horizontal Left, vertical Center, rotation 0, and
			    // stretch 1 for both text and lines.
			    if (prim._f2ff8_ != FTComponent.ComponentGraphics.TextAlignHor.Left)
			      {
			      WriteHAlignAttribute (TagHalign, prim._f2ff8_);
			    }
			    if (prim._f2ff7_ != FTComponent.ComponentGraphics.TextAlignVer.Center)
			      {
			        WriteVAlignAttribute (TagValign, prim._f2ff7_);
			      }
			    
			    if (!FTCompare._f3bf1_(prim._f36d5_, 0))
			      {
			        WriteDoubleAttribute (TagRotation, prim._f36d5_);
			      }
			    if (!FTCompare._f3bf1_(prim.text_stretch, 1))
			      {
			        WriteDoubleAttribute (TagStretch, prim.text_stretch);
			      }
			    if (!FTCompare._f3bf1_(prim.line_stretch, 1))
			      {
			        WriteDoubleAttribute (TagLineStretch, prim.line_stretch);
			      }
			    if (prim._f334b_.ToArgb() != Color.Black.ToArgb())
			      {
			        WriteColorAttribute (TagColor, prim._f334b_);
			      }
			    if (prim._f2e82_.ToArgb() != Color.Transparent.ToArgb())
			      {
			        WriteColorAttribute (TagFillColor, prim._f2e82_);
			      }
			    // The reference is looked up by a positive _f400_ in text_refs, and the stored
			    // value is cast to String, so entries must be strings.
			    if (text_refs != null && prim._f400_ > 0 && text_refs.ContainsKey(prim._f400_))
			      {
			        WriteStringAttribute (TagConRef, (String)text_refs[prim._f400_]);
			      }
			    if (prim.is_flagged)
			      {
			        WriteBoolAttribute (TagIsDesignation, prim.is_flagged);
			      }
			    // The text lines are written as element content after all attributes, just before
			    // the element closes.
			    if (prim.TextLines != null)
			      {
			        WriteLinesContent (TagText, prim.TextLines);
			      }

			    output.WriteEndElement ();
			    break;
			  }
			  default:
			    break;
		  }
		}
		
        #endregion
        #endregion
	  }
}
