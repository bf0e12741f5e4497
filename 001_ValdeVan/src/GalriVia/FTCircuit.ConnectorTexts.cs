using System;
using System.Collections.Generic;
using System.Drawing;


namespace GalriVia
{
	public partial class FTCircuit
	{



		#region circuit

		//put text onto components which share part of the same circuit
		//e.g. 
		//data circuit
		//  connection point -->  pin 1 of a component --> connected to pin 2 of the next component 
		//  ...  --> last component  which is connected to 'processed by' resource (functional block) 
		//should have the same designation text, so we can say it's a data circuit
		//if there is other circuits, like control circuit, they usually has a different designation, and a different position from the data circuit
		//based on the above consideration, the algorithm here is to 
		//locate all available texts, compare the text and the distance to the connection point
		//
		//
		private static int FindConnectorText( FTComponent comp , int prim_count , bool[][] done , FTConnector con , out int img_prim_index , 
			out double dist , out double text_x , out double text_y , Dictionary<string,FTConnector[]> ori_cons_on_prim_layer , bool explicit_link ) 
		{
			 // Returns the index of the chosen text within its layer, or -1 when none qualifies;
			 // the layer index and the text's anchor point come back through the out parameters.
			 int text_index = -1;
			 img_prim_index = -1;
			 // Only a text nearer than 25 units can win, because a candidate must beat this
			 // starting distance.
			 dist = 25;
			 text_x = 0;
			 text_y = 0;
			 
			 // On any exception the search stops and returns the best match found so far, which
			 // may still be -1.
			 try{

			 //start search for a text
			 int curr_img_prim_start_index = 0;
			 for( int i = 0 ; i < prim_count ; i ++ )
			 {
				   int curr_img_prim_index = 0 ;
				   FTComponent.ComponentGraphics.LayerInfo curr_img_prim_layer = comp.GraphProps.Layers[ i ];
				   FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] 
				   curr_img_prims =  curr_img_prim_layer._f37e1_;
				   if( curr_img_prims != null && curr_img_prims.Length > 0 )
				   {
					 foreach( FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim in curr_img_prims )
					 {
						  if( prim._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Text )
						  {


							  //check if correponsing prim layer is an original connector
							  if( ori_cons_on_prim_layer != null )
							  {
								  bool ori_con = false;
								  string prim_layer1 = comp.ID.ToString()+ curr_img_prim_layer.name + curr_img_prim_start_index.ToString();
								  if( ori_cons_on_prim_layer.ContainsKey( prim_layer1 ) )
								  {
									  FTConnector[] cons = ori_cons_on_prim_layer[ prim_layer1 ];
									  if( cons != null )
									  {
										  foreach( FTConnector con1 in cons )
										  {
										      if( con1 == con )
											  {
												  ori_con = true;
												  break;
											  }

										  }
									  }

									

								  }

								  if( !ori_con )
								  {
									  // Both counters must advance even for a skipped text, or the
									  // done flags and the lookup keys would drift away from the
									  // prims they refer to.
									  curr_img_prim_index ++;
									  curr_img_prim_start_index ++;
									  continue;
								  }

							  }



							  //first we filter out some stuff
							  if( done[ i ][ curr_img_prim_index ] != true 
								  && prim.text != null 
								  && prim.text.Length>0 
								  && ( prim.text.Length < 10
								  ||  explicit_link ) )
							  {
								  double fx,fy;
								  // Anchor point follows the alignment: left/top use x1/y1,
								  // right/bottom use x2/y2, center uses the midpoint, e.g. x1 = 2
								  // and x2 = 6 give fx = 4.
								  fx = prim.x1;
								  fy = prim.y1;
								  
								  FTComponent.ComponentGraphics.TextAlignHor hal;
								  FTComponent.ComponentGraphics.TextAlignVer val;
								  hal = prim._f2ff8_;
								  val = prim._f2ff7_;

								  //left default
								  if( hal == FTComponent.ComponentGraphics.TextAlignHor.Right )
								  {
									  fx = prim.x2;
								  }

								  if( hal == FTComponent.ComponentGraphics.TextAlignHor.Center )
								  {
									  fx = ( fx + prim.x2 ) / 2;
								  }
								  //top default
								  if( val == FTComponent.ComponentGraphics.TextAlignVer.Bottom )
								  {
									  fy = prim.y2;
								  }

								  if( val == FTComponent.ComponentGraphics.TextAlignVer.Center )
								  {
									  fy = ( fy + prim.y2 ) / 2;
								  }


								  // With explicit_link a text whose ID does not match keeps this
								  // value, which can never beat the starting distance, so only an
								  // ID match is accepted.
								  double d = 10000;

								  //if explicit link and the text ID matches the connector ID, distance = 0
								  if( explicit_link )
								  {
									  if( prim._f400_ == con.ID  )
									  {
										  // A zero distance always beats any later candidate, so
										  // the first matching text wins.
										  d = 0;

										  //calculate connector orientation
										  try{

											  if( prim._f2ff8_ == FTComponent.ComponentGraphics.TextAlignHor.Left )
											  {
												  if( prim._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Top )
												  {
													  con.con_state = 7;
												  }
												  else if( prim._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Bottom )
												  {
													  con.con_state = 1;
												  }
												  else //Middle
												  {
													  con.con_state = 4;
												  }
											  }
											  else if( prim._f2ff8_ == FTComponent.ComponentGraphics.TextAlignHor.Right )
											  {
												  if( prim._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Top )
												  {
													  con.con_state = 9;
												  }
												  else if( prim._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Bottom )
												  {
													  con.con_state = 3;
												  }
												  else //Middle
												  {
													  con.con_state = 6;
												  }
											  }
											  else //Middle
											  {
												  if( prim._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Top )
												  {
													  con.con_state = 8;
												  }
												  else if( prim._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Bottom )
												  {
													  con.con_state = 2;
												  }
												  else //Middle
												  {
													  con.con_state = 0;
												  }
											  }
					
											  con._f3a9f_ = new PointD( prim.anchor_x - con.GraphProps._f3a8a_.X , prim.anchor_y - con.GraphProps._f3a8a_.Y );
										  }catch{}
									  }



								  }
								  else
								  {
									  // Texts are placed relative to their layer reference point,
									  // so that offset is added before measuring.
									  d = FTCompare.Distance( con.GraphProps._f3a8a_ , new PointD( curr_img_prim_layer.reference_x + fx , curr_img_prim_layer.reference_y + fy ) );
								  }



								  // Strict comparison: on equal distance the earlier text in layer
								  // order is kept.
								  if( d < dist )
								  {
									  text_index = curr_img_prim_index;
									  img_prim_index = i;
									  dist = d;
									  text_x = fx;
									  text_y = fy;
								  }

							  }

						  }

						  curr_img_prim_index ++;
						  curr_img_prim_start_index ++;
					 }
				   }
			 }

			 }catch{}

 			return text_index;
		}




		/// <summary>
		/// Swaps a left-aligned text "1" to right alignment on every layer of every component.
		/// Prims are cloned and the clones handed back to the layer.
		/// </summary>
		public static void _f32da_( FTCircuit.ComponentList<FTComponent> comps )
		{

			
			foreach( FTComponent si in comps )
			{

			 // iterate through layers
			 for( int i = 0 ; i < si.GraphProps.Layers.Length ; i ++ )
			 {
			
			 FTComponent.ComponentGraphics.LayerInfo fgl = si.GraphProps.Layers[ i ];

			 FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] all_img_prims =  fgl._f37e1_;
				  if( all_img_prims != null && all_img_prims.Length > 0 )
				   {
					List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> new_img_prims = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>();
					 foreach( FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim in all_img_prims )
					 {
						 FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p = prim.Clone();
						 //relocate the connector text

						 if( p._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Text 
							 && p.text == "1"
							 && p._f2ff8_ == FTComponent.ComponentGraphics.TextAlignHor.Left
							 )
						 {
							 p._f2ff8_ = FTComponent.ComponentGraphics.TextAlignHor.Right;
						 }


                         new_img_prims.Add( p );
					 }

						 fgl._f37e4_( new_img_prims );


				 }


			 }
            }
		}
  
        /// <summary>
        /// Recolours every text prim on all layers of the component, working on clones that replace
        /// the layer's prims.
        /// </summary>
        private static void HighlightTexts( FTComponent comp )
		{
			   
			 // iterate through layers
			 for( int i = 0 ; i < comp.GraphProps.Layers.Length ; i ++ )
			 {
			
			 FTComponent.ComponentGraphics.LayerInfo fgl = comp.GraphProps.Layers[ i ];

			 FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] all_img_prims =  fgl._f37e1_;
				  if( all_img_prims != null && all_img_prims.Length > 0 )
				   {
					List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> new_img_prims = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>();
					 foreach( FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim in all_img_prims )
					 {
						 FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p = prim.Clone();
						 //mark the text
						 if( p._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Text )
						 {
							 p.color = Color.LightGreen;
						 }


                         new_img_prims.Add( p );
					 }

						 fgl._f37e4_( new_img_prims );


				 }


			 }

		}


		/// <summary>
		/// Claims the nearest text for each connector whose type is not in export_types, then hands
		/// each layer the list of texts it claimed. A layer with no claims gets an empty list.
		/// </summary>
		public static void ClaimConnectorTexts( FTComponent comp , List<FTObject.SymbolType> export_types , bool explicit_link )
		{

			List<FTConnector> cons = new List<FTConnector>();

			if( comp.ClassType == FTObject.ObjectType.Component )
			{
				if( comp.GraphProps.Layers != null && comp.GraphProps.Layers.Length > 0 ) // this may be a dynamic link
				{
			 
				 int prim_count = comp.GraphProps.Layers.Length;
				 // One flag per prim on each layer, sized by get_prim_count, so a text can be
				 // claimed by only one connector.
				 bool[][] done = new bool[ prim_count ][];

				 List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>[] new_layers = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>[ prim_count ];
				 for( int i = 0 ; i < prim_count ; i ++ )
				 {
					 int prim_count_2 = comp.GraphProps.Layers[ i ].get_prim_count;
					 done[ i ] = new bool[ prim_count_2 ];
                     new_layers[ i ] = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>( prim_count_2 );

				 }

                 int img_prim_index; //index of img_prim in layers array
				 double distance; //distance from text to connection point
				 double tx,ty; // position of found text

				
				 foreach( FTConnector con in comp.GetAllConnectors( cons ) )
				 {
                     if( !export_types.Contains( con.ConnectionType ) )
					 {
                            

							 //find a similar text close to current connector
							 int ti = FindConnectorText( comp , prim_count , done , con , out img_prim_index , out distance , out tx , out ty , null , explicit_link );
				
                             if( ti >= 0 )//if success , it's another connection point
							 {
                                 //mark connector text as done
						         done[ img_prim_index ][ ti ] = true;
						         FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] img_prims2 = comp.GraphProps.Layers[ img_prim_index ]._f37e1_;
                                 new_layers[ img_prim_index ].Add( img_prims2[ ti ] );

							 }


                     }

				 }

				for( int i = 0 ; i < prim_count ; i ++ )
				{
			
						 comp.GraphProps.Layers[ i ]._f3810_( new_layers[ i ] );


				 }
				}


			}

		}



		/// <summary>
		/// Distances are scaled by 1000 and truncated, so values less than 0.001 apart compare
		/// equal, e.g. 1.2345 and 1.2340 give (int)0.5 = 0.
		/// </summary>
		public static int CompareConnectorDistance( ConnectorDistance a , ConnectorDistance b )
		{
			return ( int )( a.dist*1000 - b.dist*1000 );
		}


		//find and annotate designation text for connectors
		//address explicit cons check
		public static void _f137c_( ComponentList<FTComponent> component_list , Dictionary<string,FTConnector[]> ori_cons_on_prim_layer , bool explicit_link )
		{



			// Tags are gathered here and added after the loop, because adding to component_list
			// while iterating it would throw.
			ComponentList<FTComponent> texts = new ComponentList<FTComponent>();
			List<FTConnector> cons = new List<FTConnector>();



			#region first we get all circuits

			foreach( FTComponent comp in component_list )
			{
				if( comp.ClassType == FTObject.ObjectType.Component )
				{
					//skip components with special designation
					if( string.IsNullOrEmpty( comp._f358e_ ) || !comp._f358e_.StartsWith("DDE") ) {

						if( comp.GraphProps.Layers != null && comp.GraphProps.Layers.Length > 0 ) // this may be a dynamic link
						{
			 
							 int prim_count = comp.GraphProps.Layers.Length;
							 bool[][] done = new bool[ prim_count ][];

							 List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>[] new_layers = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>[ prim_count ];
								for( int i = 0 ; i < prim_count ; i ++ )
								 {
									 int prim_count_2 = comp.GraphProps.Layers[ i ].get_prim_count;
									 done[ i ] = new bool[ prim_count_2 ];
									 new_layers[ i ] = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>( prim_count_2 );
								 }


							 int img_prim_index; //index of img_prim in layers array
							 double distance; //distance from text to connection point
							 double tx,ty; // position of found text

							 // Two passes: the first records each connector's best distance
							 // without claiming anything. The second then claims texts in order of
							 // increasing distance, so the closest pairs win when connectors
							 // compete for one text.
							 List<ConnectorDistance> sortings = new List<ConnectorDistance>();
							 

							 foreach( FTConnector con in comp.GetAllConnectors( cons ) )
							 {
								  if( con._f3a9a_ == null ) 
								  {
									  
									 //find a similar text close to current connector
									 int ti = FindConnectorText( comp , prim_count , done , con , out img_prim_index , out distance , out tx , out ty , ori_cons_on_prim_layer , explicit_link );

									  if( ti >= 0 )
									  {
                                           
										  sortings.Add( new ConnectorDistance( con , distance ) );
									  }




								  }

							 }



							 // Sorts ascending, so the nearest pairs are processed first.
							 sortings.Sort( CompareConnectorDistance );

							


							 foreach( ConnectorDistance item in sortings )
							 {

								 	 FTConnector con = item.con;

								  if( con._f3a9a_ == null ) 
								  {
									  
									 //find a similar text close to current connector
									 int ti = FindConnectorText( comp , prim_count , done , con , out img_prim_index , out distance , out tx , out ty , ori_cons_on_prim_layer , explicit_link );



										  if( ti >= 0 )//if success , it's another connection point
										  {
											  //mark connector text as done
											  done[ img_prim_index ][ ti ] = true;
											  FTComponent.ComponentGraphics.LayerInfo layer = comp.GraphProps.Layers[ img_prim_index ];
											  FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] img_prims2 = layer._f37e1_;
									          new_layers[ img_prim_index ].Add( img_prims2[ ti ] );
											  con.designation = img_prims2[ ti ].text;
 
											  //create a tag text for the connector
									           
										     FTComponent tag = new FTComponent( FTObject.ObjectType.Text , comp._f397e_ , true );
                                             FTComponent.ComponentGraphics.TextAlignHor hal;
								             FTComponent.ComponentGraphics.TextAlignVer val;
								             hal = img_prims2[ ti ]._f2ff8_;
								             val = img_prims2[ ti ]._f2ff7_;


                                             // The text point is relative to the component centre
                                             // before rotation. It is rotated about the origin by
                                             // the component rotation, then offset from the centre
                                             // to give the tag's absolute position.
                                             PointD p2 = new PointD( ( layer.reference_x + tx ) , ( layer.reference_y + ty ) );
									         p2.RotateAt( new PointD( 0 , 0 ) , comp.GraphProps.rotation );
                                             tag.GraphProps.origin = comp.GraphProps.center;
				                             tag.GraphProps.origin.Offset( p2 );

				                             tag.GraphProps.extent.Width = 0.0;
				                             tag.GraphProps.extent.Height = 0.0;
				                             tag.GraphProps.layer = comp.GraphProps.layer;
				                             tag.GraphProps.rotation = img_prims2[ ti ]._f36d5_;
				                             // The displayed string joins the component and
				                             // connector designations. The raw label text and the
				                             // connector ID are kept separately in the text box.
				                             tag.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox( new string[]{comp.designation + "." + con.designation + "." +FTConst.ObjectID },
												  img_prims2[ ti ].font_name , img_prims2[ ti ].text_height , img_prims2[ ti ]._f242_ , 0,
				                                   img_prims2[ ti ].color , hal,val, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_ );
   
												  FTComponent.ComponentGraphics.FTTextBox text_box = tag.GraphProps.text_box;
												  text_box.TextLines = new string[]{ img_prims2[ ti ].text };
												  text_box.LinkIds = new long[]{ con.ID };

                                             texts.Add( tag );

											 //associate connector with tag
											 con._f3a9a_ = tag;
											 tag.attached_object = con;
										  }
		

								  }

							 }




					     
						     // Runs after all connectors are processed, so each layer receives the
						     // full list of texts claimed on it.
						     for( int i = 0 ; i < prim_count ; i ++ )
						    {
			
								 comp.GraphProps.Layers[ i ]._f3810_( new_layers[ i ] );


							 }



						}//end if Img not null
					}

				}
			}

			
			#endregion
			
			if( texts.Count > 0 )
				component_list.AddRange( texts );


		}



		/// <summary>
		/// Creates one label tag per component from a visible text and takes that text as the
		/// component designation.
		/// </summary>
		public static void CreateLabelTags( ComponentList<FTComponent> component_list )
		{

			
			ComponentList<FTComponent> texts = new ComponentList<FTComponent>();
		

			#region next we get all component labels

			foreach( FTComponent comp in component_list )
			{
				if( comp.ClassType == FTObject.ObjectType.Component )
				{
					//skip components with special designation
					if( string.IsNullOrEmpty( comp._f358e_ ) || !comp._f358e_.StartsWith("DDE") ) {

						if( comp.GraphProps.Layers != null && comp.GraphProps.Layers.Length > 0 ) // this may be a dynamic link
						{
			 
							FTComponent.ComponentGraphics.LayerInfo which_layer = null;

							 int ti = -1;

							foreach( FTComponent.ComponentGraphics.LayerInfo layer in comp.GraphProps.Layers )
							{
								int j = 0;
								// The break below leaves only this inner loop, so a later layer
								// with a visible text replaces an earlier choice. The result is
								// the first visible text of the last such layer.
								if( layer._f37e1_ == null ) continue;
								foreach( FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive img_prim in layer._f37e1_ )
								{
									if( img_prim._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Text
										&& img_prim.is_flagged //visible
										)
									{
										which_layer = layer;
										ti = j;break;
									}

									j ++;
								}

							}

							


						     if( ti >= 0  )//if a label is found
						     {



								  FTComponent.ComponentGraphics.LayerInfo layer = which_layer;
								  FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] img_prims2 = layer._f37e1_;




							     //get correct position
								 double tx1 = img_prims2[ ti ].anchor_x;
								 double ty1 = img_prims2[ ti ].anchor_y;

 
								 //create a tag text for the component
									           
								 FTComponent tag = new FTComponent( FTObject.ObjectType.Text , comp._f397e_ , true );


                                 FTComponent.ComponentGraphics.TextAlignHor hal;
								 FTComponent.ComponentGraphics.TextAlignVer val;
								 hal = img_prims2[ ti ]._f2ff8_;
								 val = img_prims2[ ti ]._f2ff7_;


                                 // Same placement as connector tags: rotate the layer-relative
                                 // point, then offset from the component centre.
                                 PointD p2 = new PointD( ( layer.reference_x + tx1 ) , ( layer.reference_y + ty1 ) );
								 p2.RotateAt( new PointD( 0 , 0 ) , comp.GraphProps.rotation );
                                 tag.GraphProps.origin = comp.GraphProps.center;
				                 tag.GraphProps.origin.Offset( p2 );

				                 tag.GraphProps.extent.Width = 0.0;
				                 tag.GraphProps.extent.Height = 0.0;
				                 tag.GraphProps.layer = comp.GraphProps.layer;
				                // Depending on this flag the label goes either to the linked
				                // object or to the component's own designation. The tag text below
				                // reads comp.designation either way.
				                if( comp._f34d7_._f39ce_ )
				                {
					                //update the object though it maybe newly added, but we have to ensure the function is consistent so nobody get lost
					                comp._f34d7_._f39c9_ = img_prims2[ ti ].text;
				                }
				                else
				                {
					                comp.designation = img_prims2[ ti ].text;
				                }


				                tag.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox( new string[]{comp.designation + "." + FTConst.ObjectID },
												  img_prims2[ ti ].font_name , img_prims2[ ti ].text_height , img_prims2[ ti ]._f242_ , 0,
				                                   img_prims2[ ti ].color , hal,val,  FTComponent.ComponentGraphics.FTTextBox.TextType._e191_  );
   
				                FTComponent.ComponentGraphics.FTTextBox text_box = tag.GraphProps.text_box;
								text_box.TextLines = new string[]{ img_prims2[ ti ].text };
								text_box.LinkIds = new long[]{ comp.ID };

                                texts.Add( tag );

								//associate component with tag
								comp._f34ef_ = tag;
								tag.attached_object = comp;

								//after we attatched tag to this component, we delete the text from the component
								//actually the label's been moved to this new tag. 
								//if we don't show it, the user cannot modify it.
								//so we removed it but keep a ref to it in this tag
								which_layer.RemovePrimitive( which_layer._f37e1_[ ti ] );

						     }


						}//end if Img not null
						
					}

				}

			}

			#endregion

			// Added only after the loop, so the foreach over component_list is not disturbed.
			if( texts.Count > 0 )
				component_list.AddRange( texts );


		}




		#endregion circuit





	}


}
