/*
 * Handles a drawing view's activation, keyboard and double-click input, and the commands that act
 * on the current selection of the circuit held in _fdac_: property dialogs, aligning, grouping,
 * ungrouping, rotating, mirroring and measuring tips. Most commands follow one pattern. A
 * test-only call returns whether the command would apply. A real call propagates group selection,
 * changes the components, re-stretches connection lines, records an undo entry through _f3009_
 * with a "~" text key, sets the changed flag and invalidates all views. Edit state lives in shared
 * fields such as _fdbf_ (edit mode), _fdc7_, _fe0d_, _fe0e_ and the helper parts, and
 * ResetEditState returns all of them to normal. Most handlers swallow exceptions, and several call
 * _f3012_ to roll back when a step fails.
 */
namespace FluidTools
{

	/// <summary>
	/// Zusammenfassung für FTView.
	/// </summary>
	public partial class DrawingView : System.Windows.Forms.Form
	{

		#region P7

		/// <summary>
		/// Runs when the form is activated. Without a circuit it returns at once. Otherwise it
		/// registers this view as the parent's active project window, refreshes the parent's tabs
		/// and overview, and sets the circuit's default view according to whether this view shows
		/// the parts list. The whole refresh runs inside one try with an empty catch, so an
		/// exception part way through silently skips every later step.
		/// </summary>
		private void View_Activated( object sender, System.EventArgs e)
		{
			// _fdcc_ is cleared before the null check, so it is reset even for a view without a
			// circuit.
			_fdcc_ = false;

			if( _fdac_ == null)
			{
				return;
			}

			this.ParentWnd.SetActiveProjectWindow( this);

			try
			{
				_fdac_._f3301_();

				this.ParentWnd.SelectActiveWindowTab();
				this.ParentWnd._f1b6d_();
				this.ParentWnd._f1aeb_();

				this.ParentWnd.RepaintOverviewWindow( true);

				// The project may be null. The _f1d71_ call below checks for that, but the
				// parts-list branch passes it on as it is.
				GalriVia.FTProject project = this.ParentWnd._f1456_( _fdac_);


				// The _e48_ mode with partsListCtrl present shows the parts list: partsListCtrl is rebuilt from
				// the current project each time the view becomes active.
				if( _fdce_ == ViewKind._e48_ &&
					this.partsListCtrl != null)
				{
					_fdac_._f2efc_( project);

					GalriVia.SharedResources.LanguageTable resources = null;

					// The translation table is fetched again on each activation for this circuit
					// and project, then handed to Setup with the parts-list settings.
					resources = GalriVia.SharedResources.GetTranslationTable( _fdac_, project);

					this.partsListCtrl.Setup( _fdac_.PartsListSettings, _fdac_, project, this.ParentWnd.ProfessionalGetCircuitDKIDBList( _fdac_), resources);
					_fdac_._f2ed9_ = GalriVia.FTCircuit.DefaultView._ec8_;
				}
				else
				{
					_fdac_._f2ed9_ = GalriVia.FTCircuit.DefaultView.Circuit;
				}

				if( project != null)
				{
					this.ParentWnd._f1d71_( _fdac_, _fdd4_);
				}

				this._fe80_( );
				this.ParentWnd._f1c87_();
				InvalidateAllViews( false);
			}
			catch
			{
			}
		}

		private void View_Deactivate( object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Ends any half-finished gesture. It drops the pending line, disconnects the temporary
		/// connector, removes both helper parts and tidies loose line ends, then clears rectangles,
		/// cursor and table editors, and resets modes and IDs. Only after all that does it touch
		/// the circuit. Uncluster calls it before changing anything. Every step shares one try
		/// block, so an exception leaves the remaining fields as they were.
		/// </summary>
		public void ResetEditState()
		{
			try
			{
				_fdcc_ = false;



				_fdc0_ = false;
				_fe53_ = false;


				// The line and connection of _fe0d_ are detached only in _e16_ mode. In any other
				// mode only the reference itself is cleared further down.
				if( _fdbf_ == EditMode._e16_ &&
					this._fe0d_ != null)
				{
					this._fe0d_.line = null;
					this._fe0d_.connection = null;
				}

				if( this._fe0e_ != null)
				{
					this._fe0e_.Disconnect();
				}

				if( this._fe29_ != null)
				{
					// RemoveHelperPart receives the field by ref, so it can clear the field as
					// well as the part.
					this.RemoveHelperPart( ref this._fe29_);
				}

				if( this._fe2a_ != null)
				{
					this.RemoveHelperPart( ref this._fe2a_);
				}

				if( _fdac_ != null)
				{
					_fdac_.TidyLooseLineEnds();
				}


				_fdb7_ = false;
				// Both the rectangle in _fdbb_ and the size of _fdba_ are reset to zero.
				_fdbb_ = new System.Drawing.Rectangle( 0, 0, 0, 0);

				// _fe0d_ and _fe0e_ are cleared only after the line and connection of _fe0d_ have
				// been dropped and Disconnect has been called on _fe0e_ above.
				_fe0d_ = this._fe0e_ = null;
				_fdba_.Width = _fdba_.Height = 0;
				_fe17_ = null;
				this._fe0e_ = this._fe0f_ = this._fe0d_ = null;
				_fe10_ = null;
				this.Cursor = null;

				_fdb5_ = null;

				this.HideTableCellEditor();
				this.HideTableButtons();

				_fdbf_ = EditMode.NormalMode;
				_fdc7_ = _fdc1_.NormalMode;
				this.ParentWnd._f1a9e_ = null;
				this.ParentWnd._f1aa0_ = false;
				// The chained assignment sets _fdc4_, connector2ID and connector3ID all to 0.
				_fdc4_ = connector2ID = connector3ID = 0;
				_fdc5_ = 0;
				_fdc8_ = null;
				_fdc9_ = null;

				display_objects_line_segment_index.Clear();

				// The circuit calls come last, after all of the view's own state is back to
				// normal.
				if( _fdac_ != null)
				{
					_fdac_._f2e58_();
					_fdac_.SetChangedFlag();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Asks the parent to run _f1b6d_ only while _fdb7_ is false. ResetEditState clears _fdb7_,
		/// so after a reset, entering the view always triggers this call.
		/// </summary>
		private void View_Enter( object sender, System.EventArgs e)
		{
			if( !_fdb7_)
			{
				this.ParentWnd._f1b6d_();
			}
		}


		/// <summary>
		/// Deletes all selected objects from view, can't be used for cutting and copying as no copy is saved when delete undo command is saved 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void View_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Keys are ignored while IsEditingText is set, before the parent window is asked about
			// read-only state.
			if( this.IsEditingText )
			{
				return;
			}

			//Exit if view or circuit is read-only
			if( this.ParentWnd.ProcessKey( e.KeyData))
			{
				return;
			}

			// Delete is the only key handled here: the parent deletes the selection of this
			// circuit. All other keys that the parent did not consume do nothing in this method.
			if( e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				this.ParentWnd.DeleteSelection( _fdac_);
				return;
			}
		}

		#endregion



		/// <summary>
		/// User zeigt mit der Maus auf ein freies Bauteil und drückte Doppelklick
		/// </summary>
		/// <param name="sender"></param>
		private void DrawPanel_MouseDoubleClick( object sender, System.Windows.Forms.MouseEventArgs e)
		{
			GalriVia.SharedResources.DebugLog( "DrawPanel_MouseDoubleClick", true);


			//refresh display objects "in use" and "modified" state
			if( _fdac_ != null && _fdac_.Components != null)
			{
				// Runs before the null return below, so it carries its own null checks on the
				// circuit and its component list.
				foreach( GalriVia.FTComponent c in _fdac_.Components)
				{
					c.GraphProps._f3532_();
				}
			}

			if( _fdac_ == null)
			{
				return;
			}

			_fdac_._f2f47_();

			if( _fdbf_ == EditMode._e16_)
			{
				return;
			}

			// disable editing of objects while drawing cables to critical points
			if( _fdc7_ == _fdc1_._e42_ || _fdc7_ == _fdc1_._e43_ || _fdc7_ == _fdc1_._e44_)
			{
				return;
			}

			// Only the references are dropped here. Unlike ResetEditState, this does not remove
			// the helper parts or disconnect anything.
			_fe29_ = _fe2a_ = null;
			_fe0d_ = null;
			_fe0e_ = null;

			System.Drawing.Point scaledViewOrigin = _fe61_;

			//real location in schematic (cursor location minus scroll bar offset)
			int x = e.X - scaledViewOrigin.X;
			int y = e.Y - scaledViewOrigin.Y;

			if( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0) //richte das Symbol aus
			{
				GalriVia.FTComponent c = this.FindComponent( x / zoom, y / zoom, zoom, out _fe26_, out _fe27_, out _fe28_, false, false, true, false, (System.Windows.Forms.Panel)sender);
				if( c != null)
				{
					_ff61_();
					// _ff61_ has already run at this point, but a static component returns here
					// without being selected or rotated.
					if(( c.GraphProps.styleFlags & GalriVia.FTComponent.ComponentGraphics.StyleFlags.Static) != 0)
					{
						return;
					}

					c.GraphProps.state = GalriVia.FTComponent.ComponentGraphics.DrawState.Selected;
					_fdbf_ = EditMode._ef_;

					try
					{
						// RotateSelectedObjects records no undo entry itself, so this handler
						// records "~ActionRotateObjects" after a successful rotation.
						if( this.RotateSelectedObjects( 90))
						{
							_fdac_._f3009_( "~ActionRotateObjects");
							_fdac_.SetChangedFlag();

							InvalidateAllViews( false);
						}
						else
						{
							// If the rotation changed nothing, the command opened by PropagateGroupSelection is
							// rolled back so that no empty undo entry is left.
							_fdac_._f3012_();
						}

						this.ParentWnd._f1aeb_();

					}
					catch
					{
						_fdac_._f3012_(); //undo if exception
					}

					return;
				}
				// Ctrl was held but no component was hit: the circuit is marked changed and
				// handling continues with the normal double-click path.
				_fdac_.SetChangedFlag();
			}



			// Reached without Ctrl, or with Ctrl and no hit. _f3012_ is called and the mode is set
			// to _ef_ before any hit test.
			_fdac_._f3012_();
			_fdbf_ = EditMode._ef_;

			{
				// Connectors take priority over lines, and lines over components. A connector on a
				// component of type _e164_ opens that component's dialog instead of going to
				// _f1067_.
				GalriVia.FTConnector c = this._ff5e_( x / zoom, y / zoom, false, true, GalriVia.FTObject.SymbolType.NA);
				if( c != null)
				{
					if( c.component != null && c.component.ClassType == GalriVia.FTObject.ObjectType._e164_)
					{
						this.OpenCompPropsDlg( c.component);
					}
					else
					{
						this._f1067_( c);
					}
				}
				else
				{
					GalriVia.FTLine l = this._ff5a_( x / zoom, y / zoom, out _fe11_, false, null, GalriVia.FTObject.SymbolType.NA);

					if( l != null)
					{
						this.OpenLinePropsDlg( l);
					}
					else
					{
						GalriVia.SharedResources.DebugLog( "FindComponent");
						// Unlike the Ctrl lookup above, this search passes true as the first flag
						// and passes on the current Shift state.
						GalriVia.FTComponent comp = FindComponent( x / zoom, y / zoom, zoom, out _fe26_, out _fe27_, out _fe28_, true, ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift, true, false, (System.Windows.Forms.Panel)sender);
						if( comp != null)
						{
							GalriVia.SharedResources.DebugLog( "Select owning component");


							//if mouse timer < x ms or cfg > 0 and its a text and text belongs to an object, select
							try
							{
								// The redirect to an owner is considered only when either of the
								// parent's flags _f2580_ or _f257f_ is set.
								if(
									ParentWnd._f1aa9_._f2580_ || 
									ParentWnd._f1aa9_._f257f_
								)
								{
									// Applies only when the text component clicked is the same one
									// remembered in _fe17_, compared by ID.
									if(
										_fe17_ != null &&
										comp.ID == _fe17_.ID &&
										comp.ClassType == GalriVia.FTObject.ObjectType.Text
									)
									{
										// GetSelectedComponents(2) appears to stop counting at 2, so Count != 1
										// means that none or several symbols are selected.
										if( (System.DateTime.Now.Subtract( _ffd9_).TotalMilliseconds < 400) || _fdac_.GetSelectedComponents( 2).Count != 1 || ParentWnd._f1aa9_._f257f_)
										{
											// Example: a second click 300 ms after _ffd9_ passes
											// the 400 ms test. When _f257f_ is set the test passes
											// regardless of timing.
											GalriVia.FTComponent.ComponentGraphics.DrawState state = comp.GraphProps.state;

											// A text attached to a connector is replaced by the
											// connector's component. If that component's _f399d_
											// result has _f3993_ set, that result is used instead.
											// The saved draw state is then applied to it through
											// _f39ae_, and the dialog below opens for the
											// replacement.
											if( comp.attached_object is GalriVia.FTConnector) //selected object maybe child of connector
											{	
												GalriVia.FTConnector ch = (GalriVia.FTConnector)comp.attached_object;
												if( ch.component._f399d_()._f3993_)
												{
													comp = ch.component._f399d_();
												}
												else
												{
													comp = ch.component;
												}

												comp._f39ae_( state, ParentWnd._f1a58_, ParentWnd._f1a56_, _fdac_.DrawingLayers.currentLayer, false);
											}
										}
									}
								}
							}
							catch
							{
							}


							this.OpenCompPropsDlg( comp);
						}
						else
						{
							_fdac_.SetChangedFlag();
						}
					}
				}
			}
		}


		/// <summary>
		/// Fires when user double-clicked an object, 
		/// Gets selected components and lines and connctors from the circuit and opens the propertis dialog, and invalidates the view
		/// </summary>
		/// <param name="just_check">Just check for an object and return with True, but don't open the propeert dialog</param>
		/// <returns></returns>
		public bool OpenObject( bool just_check)
		{
			try
			{
				GalriVia.SharedResources.DebugLog( "OpenObject");


				int cnt = 0;
				// In check mode each list is capped at 2 and any nonzero total returns true.
				// Otherwise -1 is passed and the lists are collected for opening.
				GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> objs = _fdac_.GetSelectedComponents( just_check ? 2 : -1);
				cnt += objs.Count;
				System.Collections.Generic.List<GalriVia.FTLine> lines = _fdac_.GetSelectedLines( just_check ? 2 : -1);
				cnt += lines.Count;
				System.Collections.Generic.List<GalriVia.FTConnector> connectors = _fdac_.GetSelectedConnectors( just_check ? 2 : -1);
				cnt += connectors.Count;

				if( cnt > 0)
				{
					if( just_check)
					{
						return true;
					}

					GalriVia.SharedResources.DebugLog( "sel_top_comps");
					GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> t = _fdac_._f331a_(); //selected top level (collect group members too and remove)

					try
					{
						// For a single selected named root object, m starts as a copy of its
						// members. Members with an attached_object, and any owner that _f3ab0_
						// finds through connectors, are removed. Example: a group of three where
						// two members have attached_object set leaves m with one entry, and the
						// dialog opens for that member alone. Removing from the copy m keeps the
						// enumeration of group_members valid.
						if( t.Count == 1 && t[ 0].is_named_root_obj) //is a group
						{
							GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> m = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>( t[ 0].group_members);


							//remove all objects which are supported by boiler or other, to find out if the component is the only one on top level without a support
							foreach( GalriVia.FTComponent c in t[ 0].group_members)
							{
								if( c.attached_object != null)
								{
									m.Remove( c);
								}

								foreach( GalriVia.FTConnector cn in c.GetAllConnectors())
								{
									GalriVia.FTComponent c_owner = cn._f3ab0_( m);
									if( c_owner != null)
									{
										m.Remove( c_owner);
									}
								}
							}

							if( m.Count == 1)
							{
								t = m;
							}
						}
					}
					catch
					{
					}

					try
					{
						// With exactly two top-level components, a position sensor whose
						// _f35df_._f35dd_ equals the other component's ID is dropped and the other
						// is kept. If every selected connector then belongs to the kept component,
						// the connectors are cleared so that the single-component dialog applies.
						if( t.Count == 2)
						{
							GalriVia.FTComponent tm1 = t[ 0], tm2 = t[ 1];

							if( tm1.is_position_sensor && tm1._f35df_ != null && tm1._f35df_._f35dd_ == tm2.ID)
							{
								t = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> { tm2 };
							}

							if( tm2.is_position_sensor && tm2._f35df_ != null && tm2._f35df_._f35dd_ == tm1.ID)
							{
								t = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> { tm1 };
							}


							if( t.Count == 1)
							{
								bool remove_cons = true;

								foreach( GalriVia.FTConnector c in connectors)
								{
									if( c.component != t[ 0])
									{
										remove_cons = false;
										break;
									}
								}

								if( remove_cons)
								{
									connectors.Clear();
								}
							}
						}
					}
					catch
					{
					}





					// A single top-level component with no lines or connectors replaces objs,
					// unless it is of type _e166_ without _f3993_ set.
					if( t.Count == 1 && lines.Count < 1 && connectors.Count < 1)
					{
						if( t[ 0].ClassType != GalriVia.FTObject.ObjectType._e166_ || t[ 0]._f3993_)
						{
							objs = t;
							cnt = 1;
						}
					}

					// A lone line or a lone connector empties objs and forces cnt to 1, so the
					// dispatch below falls through to the line or connector handler.
					if( lines.Count == 1 && connectors.Count < 1 && t.Count < 1)
					{
						objs.Clear();
						cnt = 1;
					}

					if( connectors.Count == 1 && lines.Count < 1 && t.Count < 1)
					{
						objs.Clear();
						cnt = 1;
					}



					// When cnt is 1 the handler is chosen in the order component, then line, then
					// connector. If none of the counts is exactly 1, nothing opens.
					if( cnt == 1)
					{
						if( objs.Count == 1)
						{
							this.OpenCompPropsDlg( objs[ 0]);
						}
						else
							if( lines.Count == 1)
							{
								this.OpenLinePropsDlg( lines[ 0]);
							}
							else
								if( connectors.Count == 1)
								{
									this._f1067_( connectors[ 0]);
								}
					}
					else
					{
						// The multi-object dialog skips components of type _e166_ without _f3993_,
						// the same rule as above. The dialog opens only if at least one item is
						// left.
						System.Collections.Generic.List<GalriVia.FTObject> items = new System.Collections.Generic.List<GalriVia.FTObject>( objs.Count);

						foreach( GalriVia.FTComponent c in objs)
						{
							if( c.ClassType != GalriVia.FTObject.ObjectType._e166_ || c._f3993_)
							{
								items.Add( c);
							}
						}

						foreach( GalriVia.FTLine l in lines)
						{
							items.Add( l);
						}

						foreach( GalriVia.FTConnector c in connectors)
						{
							items.Add( c);
						}

						if( items.Count > 0)
						{
							this.OpenObjectsPropsDlg( items.ToArray(), ParentWnd._f11f2_);
						}
					}
				}

				// Returns true whenever anything was selected, even if no dialog opened. Any
				// exception gives false.
				return (cnt > 0);
			}
			catch
			{
			}
			return false;
		}


		/// <summary>
		/// Opens the props dialog fir the specified line
		/// </summary>
		/// <param name="line"></param>
		public void OpenLinePropsDlg( GalriVia.FTLine line)
		{
			ParentWnd.OpenLineProperties( _fdac_, line);
		}

		/// <summary>
		/// Opens the props dialog for the specified comp
		/// </summary>
		/// <param name="c"></param>
		private void OpenComponentPropsDlg( GalriVia.FTComponent c)
		{
			ParentWnd._f10f0_( _fdac_, c);
		}

		public void OpenObjectsPropsDlg( GalriVia.FTObject[] objects, GalriVia.AdoDb.LanguageDef[] db_entries)
		{
			// The two circuit calls run before the dialog opens, and _f2f46_ runs after it on
			// every path, including a caught exception.
			SetCapture( false);

			if( objects != null && objects.Length > 0)
			{
				_fdac_._f2f44_( false);
				_fdac_._f2fb2_( true);

				try
				{
					PropertyDialog dlg = new PropertyDialog( ParentWnd, _fdac_, objects, db_entries);

					if( dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						// create undo/redo item
						_fdac_._f3009_( "~ActionEditComponentProperties");
						// After OK, each circuit listed in dlg._f663_ records the same undo key
						// and passes _fdac_._f3011_. An exception in that loop is swallowed,
						// leaving the main circuit's entry in place.
						try
						{
							foreach( GalriVia.FTCircuit circuit in dlg._f663_)
							{
								circuit._f3009_( "~ActionEditComponentProperties", true, false, _fdac_._f3011_, false, false);
								circuit._f2f46_();
							}
						}
						catch
						{
						}
					}
					else
					{
						_fdac_._f3012_(); // undo last command
					}

					this.InvalidateAllViews( false);
					this.ParentWnd._f1aeb_();
				}
				catch
				{
					_fdac_._f3012_(); // undo last command
				}
				_fdac_._f2f46_();
			}
		}




		//<summary>
		///Activate FTView showing the input circuit when there is one, otherwise creates a new view activate that
		//</summary>
		public void ActivateCircuitView( GalriVia.FTCircuit circ)
		{
			// Prefers an existing view of the same circuit whose kind is default(ViewKind), the
			// enum value zero. If none exists, it uses this view when it already holds circ, or
			// opens circ.file_name through the parent.
			foreach( DrawingView fw in ParentWnd.DrawingViews)
			{
				if( fw != null && fw._fdac_ == circ && fw._fdce_ == default( ViewKind))
				{
					fw.FitToWindow();
					fw.Activate();
					return;
				}
			}

			{
				DrawingView fw = this;

				if( circ != _fdac_)
				{
					fw = ParentWnd.OpenDocument( circ.file_name, out _, true, false, null);
				}

				// OpenDocument may return null or a view of another circuit; in that case nothing
				// is switched or fitted.
				if( fw != null && fw._fdac_ == circ)
				{
					fw.SwitchView( ViewKind._e47_, true);
					fw.FitToWindow();
				}
			}
		}


		/// <summary>
		/// Toggles the comp's measurement tip and flat blue color, if tip <= 0, all tips are removed if any was assigned to comp
		/// </summary>
		/// <param name="comp">comp to set or remove tip</param>
		/// <param name="tip">tip to map data, use 1, 2 or 3, or 0 to signal a deselect, negative values denote comp index times -1 - 1</param>
		/// <returns>current selected tip 1, 2 or 3, or 0 if deselected</returns>
		public int ToggleMeasuringTip( GalriVia.FTComponent comp, int tip)
		{
			// Changes are made only when _f3369_ allows Diagnosis. Otherwise only the current tip,
			// read from the edit mode, is returned. Example for a negative tip: -3 becomes index
			// 2, and entry 2 is cleared only if ConnectorIDs has more than 2 entries.
			if( GalriVia.SharedResources._f3369_( GalriVia.SharedResources._f3363_.Diagnosis))
			{
				try
				{
					if( comp != null)
					{
						if( tip < 0)
						{
							tip = -tip - 1;
							if( comp._e16f_.ConnectorIDs.Length > tip)
							{
								_fdac_._f2fb2_();
								comp._e16f_.ConnectorIDs[ tip] = 0;
								comp._e16f_._f3a31_ = 0;
								_fdac_._f3009_( "~DeleteMeasuringTip");
							}

							ParentWnd.InvalidateAllViews( _fdac_, true);
						}
						else if( tip == 0)
						{
							// Tip 0 clears every connector entry and _f3a31_, records
							// "~DeleteMeasuringTip", and leaves any of the three tip modes for
							// NormalMode.
							_fdac_._f2fb2_();
							for( int i = 0; i < comp._e16f_.ConnectorIDs.Length; i++)
							{
								comp._e16f_.ConnectorIDs[ i] = 0;
							}
							comp._e16f_._f3a31_ = 0;
							_fdac_._f3009_( "~DeleteMeasuringTip");

							if( _fdbf_ == EditMode._e35_ || _fdbf_ == EditMode._e36_ || _fdbf_ == EditMode._e37_)
							{
								_fdbf_ = EditMode.NormalMode;
							}

							ParentWnd.InvalidateAllViews( _fdac_, true);
						}
						else
						{
							// Positive tips are 1 to 3 and index from 0.
							comp._e16f_.ConnectorIDs[ tip - 1] = 0;

							_fdc5_ = comp.ID;

							if( tip == 1)
							{
								_fdbf_ = EditMode._e35_;
							}

							if( tip == 2)
							{
								_fdbf_ = EditMode._e36_;
							}

							if( tip == 3)
							{
								_fdbf_ = EditMode._e37_;
							}

							if( _f1042_())
							{
								this.ParentWnd._f1aa0_ = false;
							}
						}
					}
				}
				catch
				{
				}
			}

			// The result comes from _fdbf_, not from the argument. Example: calling with tip 0
			// while in _e36_ switches to NormalMode and returns 0.
			if( _fdbf_ == EditMode._e35_)
			{
				return 1;
			}
			if( _fdbf_ == EditMode._e36_)
			{
				return 2;
			}
			if( _fdbf_ == EditMode._e37_)
			{
				return 3;
			}

			return 0;
		}

		private void RefreshTimer_Tick( object sender, System.EventArgs e)
		{
			try
			{
				// When the global or the circuit's _f2da9_ flag is set, the panel and its children
				// are invalidated and painted at once through Update.
				if( GalriVia.SharedResources._f2da9_ || (_fdac_ != null && _fdac_._f2da9_))
				{
					if( this.DrawPanel != null)
					{
						this.DrawPanel.Invalidate( true);
						this.DrawPanel.Update();
					}
				}
			}
			catch
			{
			}

			// The overview repaint is outside the try and runs on every tick, whether or not the
			// panel was refreshed.
			if (this.ParentWnd != null && this.ParentWnd != null)
			{
				this.ParentWnd.RepaintOverviewWindow();
			}
		}


		/// <summary>
		/// The value _f10f4_.None means test only. Components are excluded when their attached
		/// component, or the component of their attached connector, is selected, because they move
		/// with that support. The test path returns true once more than one remaining component
		/// passes _feca_. The real path returns false as well.
		/// </summary>
		public bool AlignSelectedObjects( _f10f4_ type)
		{
			if( _fdac_ != null)
			{
				bool testonly = type == _f10f4_.None;

				if( !testonly)
				{
					_fdac_.PropagateGroupSelection();
				}

				GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> comps = _fdac_.GetSelectedTopLevelComponents();
				GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> exclude = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>(); //remove conns and their comps from comps

				foreach( GalriVia.FTComponent com in comps)
				{
					if( com.attached_object != null)
					{
						try
						{
							if( com.attached_object is GalriVia.FTComponent &&
								((GalriVia.FTComponent)com.attached_object).GraphProps.state == GalriVia.FTComponent.ComponentGraphics.DrawState.Selected)
							{
								exclude.Add( com);
							}
							else
								if( com.attached_object is GalriVia.FTConnector &&
									((GalriVia.FTConnector)com.attached_object).component.GraphProps.state == GalriVia.FTComponent.ComponentGraphics.DrawState.Selected)
							{
								exclude.Add( com);
							}
						}
						catch
						{
						}
					}
				}


				foreach( GalriVia.FTComponent ex in exclude)
				{
					comps.Remove( ex);
				}

				if( comps.Count > 1)
				{
					if( testonly)
					{
						int excluded = 0;

						foreach( GalriVia.FTComponent com in comps)
						{
							if( _feca_( com))
							{

								if( ++excluded > 1)
								{
									return true;
								}
							}
						}
					}

					if( type == _f10f4_.None)
					{
						return false;
					}

					GalriVia.FTComponent.ComponentGraphics.LayerInfo.ExtentOptions props = new GalriVia.FTComponent.ComponentGraphics.LayerInfo.ExtentOptions( true, true, true, true, true, true, true);

					GalriVia.RectangleD boundR = comps[ 0].GraphProps.GetRealExtent( props);
					// The bounds start from the extent of comps[0] and are widened only by
					// components that pass _feca_.
					double left = boundR.Left, right = left + boundR.Width, t = boundR.Top, b = t + boundR.Height;

					foreach( GalriVia.FTComponent com in comps)
					{
						if( _feca_( com))
						{
							GalriVia.RectangleD r = com.GraphProps.GetRealExtent( props);
							double l = r.Left, ri = l + r.Width, to = r.Top, bo = to + r.Height;
							if( l < left) left = l;
							if( ri > right) right = ri;
							if( to < t) t = to;
							if( bo > b) b = bo;
						}
					}

					_fdac_.ResetAllCompPositions();

					foreach( GalriVia.FTComponent com in comps)
					{
						GalriVia.RectangleD r = com.GraphProps.GetRealExtent( props);
						double l = r.Left, ri = l + r.Width, to = r.Top, bo = to + r.Height, dx = 0, dy = 0;

						// Example with bounds left 10 and right 110, and a component spanning 40
						// to 60: Left gives dx = -30. _e50_ gives dx = (110 - 60 + 10 - 40) / 2 =
						// 10, which moves its centre to 60, the middle of the bounds. Right gives
						// dx = 50.
						if( type == _f10f4_.Left) dx = left - l; else
							if( type == _f10f4_._e50_) dx = (right - ri + left - l) / 2; else
								if( type == _f10f4_.Right) dx = right - ri; else
									if( type == _f10f4_.Top) dy = t - to; else
										if( type == _f10f4_._e4f_) dy = (b - bo + t - to) / 2; else
											if( type == _f10f4_.Bottom) dy = b - bo;

						if( !GalriVia.FTCompare._f3bf1_( dx, 0) || !GalriVia.FTCompare._f3bf1_( dy, 0))
						{
							com.GraphProps.MoveOrigin( dx, dy);

							// Related components move by the same offset, except group members,
							// whose parent moves them.
							foreach( GalriVia.FTComponent c in com.GetAllRelatedComponents()) //move the connns too, as useall do after alignments
							{
								if( c.GroupParent == null) //not the group members, as they are moved by the parent already
								{
									c.GraphProps.MoveOrigin( dx, dy);
								}
							}
						}
					}

					// Lines are re-stretched for every selected component, not only the top-level
					// ones that were moved.
					comps = _fdac_.GetSelectedComponents( );

					foreach( GalriVia.FTComponent c in comps)
					{
						_fdac_.StretchConnectionLines( null, ParentWnd._f1c9f_, c);
					}

					_fdac_._f3009_( "~ActionAlignObjects");
					_fdac_.SetChangedFlag();

					InvalidateAllViews( false);
				}
			}

			return false;
		}

		/// <summary>
		/// In cross-reference test mode the result is true for any selection except a single object
		/// that is already a cross reference. Otherwise at least two top-level components are
		/// needed. A real call picks the undo key, then builds a new _e166_ component whose members
		/// are the selected list and which is itself selected.
		/// </summary>
		public bool GroupSelectedObjects( bool testonly, bool create_macro, bool cross_reference)
		{
			if( _fdac_ != null)
			{
				GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> comps = _fdac_.GetSelectedTopLevelComponents();

				if( cross_reference && comps.Count > 0)
				{
					if( testonly)
					{
						if( comps.Count == 1 && comps[ 0].is_cross_reference_object)
						{
							return false;
						}

						return true;
					}
				}

				if( comps.Count > 1)
				{
					if( testonly)
					{
						return true;
					}

					if( create_macro)
					{
						if( cross_reference)
						{
							_fdac_._f3009_( "~MenuItemMakeCrossReference");
						}
						else
						{
							_fdac_._f3009_( "~ActionCreateMacroObject");
						}
					}
					else
					{
						_fdac_._f3009_( "~ActionGroupObjects");
					}

					_fdac_.SetChangedFlag();

					GalriVia.FTComponent theGroup = new GalriVia.FTComponent( GalriVia.FTObject.ObjectType._e166_, _fdac_.FindComponent( _fdd4_), true);
					theGroup.group_members = comps;
					theGroup.GraphProps.state = GalriVia.FTComponent.ComponentGraphics.DrawState.Selected;

					// The single | evaluates both flags and gives the same result as ||. The layer
					// is set only when _f2e4b_ is false.
					if( create_macro | cross_reference)
					{
						if( !_fdac_.DrawingLayers._f2e4b_)
						{
							theGroup.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
						}

						if( create_macro)
						{
							theGroup._f3993_ = true;
						}

						if( cross_reference)
						{
							theGroup.is_cross_reference_object = true;
						}
					}

					this.MarkDesignationUserDefined( theGroup);

					// The group is added to the component list before RepairGroupLinks runs and before
					// RefreshLayerList works out its outer box from the members.
					_fdac_.Components.Add( theGroup);

					GalriVia.FTCircuit.RepairGroupLinks( _fdac_.Components);

					theGroup.RefreshLayerList(); //update outter x,y and width,height of new group

					InvalidateAllViews( false);

					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// Dissolves each group that _f3315_ returns, skipping groups with no members or with
		/// _f3997_ set. Members lose their parent links before the group is deleted. Undo is
		/// recorded only when save_undo is set, but the changed flag, the cache reset and the
		/// invalidation always happen.
		/// </summary>
		public bool UngroupSelectedObjects( bool testonly, bool save_undo)
		{
			if( _fdac_ != null)
			{
				System.Collections.Generic.List<GalriVia.FTComponent> groups = _fdac_._f3315_();
				if( groups.Count > 0)
				{
					if( testonly)
					{
						return true;
					}

					foreach( GalriVia.FTComponent group in groups)
					{
						if( group.group_members != null && group.group_members.Count > 0 && !group._f3997_)
						{
							if( group.is_cross_reference_object) //convert links to attribs
							{
								GalriVia.FTComponent reference = group.GetFirstComponentHavingElement();
								GalriVia.FTComponent target = group.GetComponentHavingTarget();

								//original links are converted to attribs now
								if( reference != null)
								{
									// A reference whose text is not yet linked stores its first
									// text line as the Reference attribute and links to it.
									// Example: text lines ["A1"] give Reference = "A1" and
									// LinkNames ["Reference"]. Target gets the same treatment
									// below.
									if( reference.GraphProps.text_box != null && !reference.GraphProps.text_box.IsLinkedText)
									{
										string text = reference.GraphProps.text_box != null && reference.GraphProps.text_box.TextLines != null && reference.GraphProps.text_box.TextLines.Length > 0 ? reference.GraphProps.text_box.TextLines[ 0] : "";

										reference.SetAttribute( "Reference", text, "");
										reference.GraphProps.text_box.LinkNames = new string[] { "Reference"};
										reference.GraphProps.text_box.IsLinkedText = true;
									}

									if( reference.GetAttributeValue( "Label") == null) //Label would be overwritten if already exist, e.g. link in link
									{
										reference.SetAttribute( "Label", group._f35c0_, "");
									}
								}

								if( target != null)
								{
									if( target.GraphProps.text_box != null && !target.GraphProps.text_box.IsLinkedText)
									{
										string text = target.GraphProps.text_box != null && target.GraphProps.text_box.TextLines != null && target.GraphProps.text_box.TextLines.Length > 0 ? target.GraphProps.text_box.TextLines[ 0] : "";

										target.SetAttribute( "Target", text, "");
										target.GraphProps.text_box.LinkNames = new string[] { "Target"};
										target.GraphProps.text_box.IsLinkedText = true;
									}

									if( target.GetAttributeValue( "Label") == null) //Label would be overwritten if already exist, e.g. link in link
									{
										target.SetAttribute( "Label", group._f35c0_, "");
									}								
								}
							}

							foreach( GalriVia.FTComponent c in group.group_members)
							{
								c.GroupParent = null;
								c.GraphProps.parent = null;

								if( group.is_cross_reference_object && c.GraphProps.text_box != null && c.GraphProps.text_box.IsLinkedText)
								{
									string reference_text = c.GetAttributeValue( "Reference");
									string target_text = c.GetAttributeValue( "Target");

									// Only attributes that exist but are empty get translated
									// default texts. A null value means the attribute is absent,
									// and it is left alone.
									if( reference_text != null && reference_text.Length < 1)
									{
										c.SetAttribute( "Reference", GalriVia.SharedResources.TransProg( "~LabelText"), "Text");
									}
									if( target_text != null && target_text.Length < 1)
									{
										c.SetAttribute( "Target", GalriVia.SharedResources.TransProg( "~LabelTargetText"), "Target Text");
									}
								}
							}

							//reconnect support to objects (grouped object may be support)
							if( group.DKI != null)
							{
								try
								{
									// The first attribute whose _f3970_ component has a text box
									// takes over the group's DKI, user attributes, _f127b_ and
									// designation. A single link name becomes the designation
									// followed by DotObjectID. The loop stops at that first match.
									foreach( GalriVia.FTComponent.ComponentAttribute a in group.DKI)
									{
										if( a != null && a._f3970_ != null)
										{
											GalriVia.FTComponent text_comp = a._f3970_;
											if( text_comp.GraphProps.text_box != null)
											{
												a._f3970_ = null; //remove reference to group
												text_comp.DKI = group.DKI;
												text_comp.UserAttributes = group.UserAttributes;
												text_comp._f127b_ = group._f127b_;
												text_comp.designation = group.designation;

												if( text_comp.GraphProps.text_box.LinkNames.Length == 1)
												{
													text_comp.GraphProps.text_box.LinkNames[ 0] = text_comp.designation + GalriVia.FTConst.DotObjectID;
												}

												text_comp.attached_object = null;

												try
												{
													foreach( GalriVia.FTComponent c in group._f39a1_)
													{
														c._f127b_ = false;
													}
												}
												catch
												{
												}
												break;
											}
										}
									}
								}
								catch
								{
								}
							}

							_fdac_.Delete( group);
						}
					}

					if( save_undo)
					{
						_fdac_._f3009_( "~ActionUnGroupObjects");
					}
					_fdac_.SetChangedFlag();
					_fdac_._f2e58_(); //reset group string cache
					InvalidateAllViews( false);

					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// A zero angle means test only. Each top-level component turns about its own centre,
		/// unless it is attached to a component or connector whose _f399d_ owner is also selected;
		/// line attachments always turn on their own. Example: origin (100, 40) with extent 60 by
		/// 20 gives centre (130, 50). No undo entry is recorded here; callers record it.
		/// </summary>
		public bool RotateSelectedObjects( double deg)
		{
			if( _fdac_ != null)
			{
				bool testonly = GalriVia.FTCompare._f3bf1_( deg, 0);

				if( !testonly)
				{
					_fdac_.PropagateGroupSelection();
				}

				GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> comps = _fdac_.GetSelectedTopLevelComponents();
				if( comps.Count > 0)
				{
					if( testonly)
					{
						return true;
					}

					_fdac_.ResetAllCompPositions();

					foreach( GalriVia.FTComponent c in comps)
					{
						if( c.attached_object == null ||
							( c.attached_object is GalriVia.FTComponent && !comps.Contains(((GalriVia.FTComponent)c.attached_object)._f399d_())) ||
							( c.attached_object is GalriVia.FTConnector && !comps.Contains(((GalriVia.FTConnector)c.attached_object).component._f399d_())) ||
							(c.attached_object is GalriVia.FTLine))
						{
							double cx = c.GraphProps.origin.X + c.GraphProps.extent.Width / 2;
							double cy = c.GraphProps.origin.Y + c.GraphProps.extent.Height / 2;

							c._f3912_( deg, cx, cy, true);

							if( c.group_members != null && c.group_members.Count > 0)
							{
								c.UpdatePositionSel( 1, 1, deg, _fdac_.Components); //zur Berechnung der Gruppenbox
							}
							else
							{
								c.UpdateComponentTransform( 1, 1, deg, cx, cy, _fdac_.Components); //Komponente drehen
							}
						}
						//else parent rotation will handle it
					}

					comps = _fdac_.GetSelectedComponents( );

					foreach( GalriVia.FTComponent c in comps)
					{
						foreach( GalriVia.FTConnector con in c.GetAllConnectors())
						{
							// Only lines joining two members of the same group are turned with
							// _f3552_. Other lines are re-stretched in the next loop.
							if( con.connection != null &&
								con.line != null &&
								c.GroupParent != null &&
								con.connection.component.GroupParent == c.GroupParent)
							{
								con.line._f3552_( deg);
							}
						}
					}

					foreach( GalriVia.FTComponent c in comps)
					{
						_fdac_.StretchConnectionLines( null, ParentWnd._f1c9f_, c);
					}

					return true;
				}
			}

			return false;
		}
		public bool MirrorSelectedObjects( double scale_x, double scale_y)
		{
			if( _fdac_ != null)
			{
				// A scale of 1 on both axes means test only. Unlike rotation, components attached
				// to a line are not mirrored on their own, and this method records its own undo
				// entry.
				bool testonly = GalriVia.FTCompare._f3bf1_( scale_x, 1) && GalriVia.FTCompare._f3bf1_( scale_y, 1);

				if( !testonly)
				{
					_fdac_.PropagateGroupSelection();
				}

				GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> c = _fdac_.GetSelectedTopLevelComponents();
				if( c.Count > 0)
				{
					if( testonly)
					{
						return true;
					}

					_fdac_.ResetAllCompPositions();

					foreach( GalriVia.FTComponent com in c)
					{
						if( com.attached_object == null ||
							( com.attached_object is GalriVia.FTComponent && !c.Contains(((GalriVia.FTComponent)com.attached_object)._f399d_())) ||
							( com.attached_object is GalriVia.FTConnector && !c.Contains(((GalriVia.FTConnector)com.attached_object).component._f399d_())))
						{
							double cx = com.GraphProps.origin.X + com.GraphProps.extent.Width / 2;
							double cy = com.GraphProps.origin.Y + com.GraphProps.extent.Height / 2;

							com._f390d_( scale_x, scale_y, cx, cy, true);

							if( com.group_members != null && com.group_members.Count > 0)
							{
								com.UpdatePositionSel( scale_x, scale_y, 0, _fdac_.Components); //zur Berechnung der Gruppenbox
							}
							else
							{
								com.UpdateComponentTransform( scale_x, scale_y, 0, cx, cy, _fdac_.Components);
							}
						}
					}

					c = _fdac_.GetSelectedComponents();

					foreach( GalriVia.FTComponent comp in c)
					{
						foreach( GalriVia.FTConnector co in comp.GetAllConnectors())
						{
							if( co.connection != null &&
								co.line != null &&
								comp.GroupParent != null &&
								co.connection.component.GroupParent == comp.GroupParent)
							{
								co.line._f3551_( scale_x, scale_y);
							}
						}
					}

					foreach( GalriVia.FTComponent com in c)
					{
						_fdac_.StretchConnectionLines( null, ParentWnd._f1c9f_, com);
					}

					_fdac_._f3009_( "~ActionMirrorObjects");
					_fdac_.SetChangedFlag();
					InvalidateAllViews( false);
					return true;
				}
			}

			return false;
		}

		private bool FormCluster( bool testonly, bool only_uncluster)
		{
			return false;
		}

		public bool Uncluster( bool testonly)
		{
			try
			{
				// A test-only call returns FormCluster's test answer directly, without touching
				// edit state.
				if( testonly)
				{
					return this.FormCluster(true, false);
				}

				// Edit state is reset and _f2fb2_ runs before FormCluster. If FormCluster fails,
				// _f3012_ rolls back and the method returns false. Exceptions also end in false.
				this.ResetEditState();
				_fdac_._f2fb2_();

				if( this.FormCluster(false, false))
				{
					_fdac_._f3009_( "~MenuItemCreateMechanicalConnection", false);
					_fdac_.SetChangedFlag();
					_fdac_._f2e58_(); //reset group string cache
					InvalidateAllViews( false);
					this.ParentWnd._f1aeb_();
					return true;
				}
				else
				{
					_fdac_._f3012_();
				}

			}
			catch
			{
			}

			return false;
		}
	}
}
