/*
 * Opens, reuses and tidies the property dialogs and list or table editors for objects in circuits.
 * Most openers first search minorForms for a dialog of the right type whose _f23e_ matches the
 * object ID and activate it. Otherwise they build a new one and call Show or ShowDialog depending
 * on SharedResources.ModelessDialogs. Editors that change a circuit call a circuit method such as
 * _f2fb2_ first, then end with _f3009_ and an action name on success or _f3012_ otherwise.
 * CloseOrphanedPropertyDialogs maps every object ID reachable from open views and projects, then
 * closes any registered dialog whose ID is no longer in that map.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Linq;
using GalriVia;
using Options = GalriVia.Options;

namespace FluidTools
{
    public partial class MainFrame : Form
    {
		/// <summary>
		/// Removes a dialog from minorForms and ignores any exception. _f1fd0_ passes this method
		/// to its dialog as a delegate so the dialog can unregister itself.
		/// </summary>
		public void RemoveMinorForm(Form form)
		{
			try
			{
				minorForms.Remove(form);
			}
			catch { }
		
		}

		/// <summary>
		/// Brings a circuit on screen, reusing a view where possible.
		/// </summary>
		public void ShowCircuit(FTCircuit circ)
		{
			// Only a view of kind _cb6_ that shows this exact circuit object is reused. The first
			// match is restored if minimized, activated, set to zoom factor 1 and ends the method.
			foreach (DrawingView frm in DrawingViews)
			{
				if (frm != null && frm._fdac_ == circ && frm._fdce_ == DrawingView.ViewKind._cb6_)
				{
					if (frm.WindowState == FormWindowState.Minimized)
						frm.WindowState = FormWindowState.Normal;
					frm.Activate();
					frm.FitToWindow(1d); // Make sure zoom is 100%
					return;
				}
			}

			bool success;
			// Opens the circuit by its file name. The resulting frame is adjusted only if it
			// actually holds the same circuit object, so a failed or different open leaves it
			// unchanged.
			DrawingView frame = OpenDocument(circ.file_name, out success, true, false, null);
			if (frame != null && frame._fdac_ == circ)
			{
				// A newly opened view is switched to kind _e47_ and fitted to the window, not set
				// to a fixed zoom.
				frame.SwitchView(DrawingView.ViewKind._e47_, true);
				frame.FitToWindow();
			}
		}

		/// <summary>
		/// Asks whether to open the properties of the terminal strip named term_strip_dsg. In the
		/// translated question, "|" becomes a line break and "#" becomes the strip designation.
		/// Returns true only when the dialog added terminals to the strip. It returns false for No,
		/// a strip that is not found, an unchanged or smaller terminal count, or any exception.
		/// </summary>
		public bool _f1fca_(FTComponent term, string term_strip_dsg, FTCircuit circ)
		{
			try
			{
				if (MessageBox.Show(SharedResources.TransProg("~QuestionOpenTerminalStripProperties").Replace("|", Environment.NewLine).Replace("#", term_strip_dsg), AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					// A copy is passed by ref so FindTerminalStrip can replace it with the circuit
					// where the strip was found, without changing circ.
					var term_strip_circ = circ;
					FTComponent term_strip = FindTerminalStrip(term_strip_dsg, ref term_strip_circ);
					if (term_strip != null && term_strip.TerminalStrip != null)
					{
						// The count before the dialog opens, used for the comparison once the
						// dialog has closed.
						int num_terminals = term_strip.TerminalStrip.terminals.Length;

						// The setting is saved and forced to false so the dialog runs modally, as
						// the other openers here do when the flag is false. The count below is
						// then read only after the user has finished. The finally block restores
						// the setting even if the dialog throws.
						bool addFurniture = SharedResources.ModelessDialogs;
						try
						{
							SharedResources.ModelessDialogs = false;
							OpenCompPropsDlg(term_strip_circ, term_strip, this);
						}
						finally
						{
							SharedResources.ModelessDialogs = addFurniture;
						}

						// Terminal-Strip aktualisieren
						term_strip = FindTerminalStrip(term_strip_dsg, ref term_strip_circ);

						// Wenn im Terminal-Strip zusätzlichen Klemmen angelegt wurden, dann wird der erste vorhandene Eintrag so markiert, dass beim Aktualisieren der Attribute, der Primäreintrag so gefunden wird wie vor "Properties/Settings"-Dialog
						if (term_strip.TerminalStrip.terminals.Length > num_terminals)
						{
							// Example: a strip with 12 terminals before and 14 after takes this
							// branch. With 12 and 12 it falls through to false. If the second
							// lookup returns null, the access throws, the catch swallows it, and
							// the result is false.
							term._e165_._f1080_ = null;
							return true;
						}
					}
				}
			}
			catch { }
			return false;
		}

		/// <summary>
		/// Opens the properties of a line. Cable lines open or create a cable symbol, lines of the
		/// three flagged kinds open a SignalLinePropertiesDialog dialog, all others a LinePropertiesDialog dialog. An existing dialog
		/// for the same line ID is activated instead of opening a second one.
		/// </summary>
		public void OpenLineProperties(FTCircuit circ, FTLine l, LinePropertiesDialog.DialogTab tab = LinePropertiesDialog.DialogTab._e5b_)
		{
			try
			{
				if (l != null)
				{
					// A single-pole electric line opens the cable symbol linked to it. If none
					// exists, the user may create one. Other line kinds never reach the code below
					// this block.
					if (l.IsElectricSinglePole)
					{
						foreach (FTComponent c in circ.Components)
						{
							// A cable symbol belongs to the line when its MainWire._f19be_ equals
							// the line ID. The first such component in the circuit is opened.
							if (c.Cable != null && c.Cable.MainWire != null && c.Cable.MainWire._f19be_ == l.ID)
							{
								OpenCompPropsDlg(circ, c, this);
								return;
							}
						}
						// Creation is offered only when view _f1aca_ shows this circuit. The
						// question defaults to the second button.
						if (_f1aca_ != null && _f1aca_._fdac_ == circ)
							if (_fd00_(SharedResources.TransProg("~QuestionCreateCableSymbol").Replace("|", Environment.NewLine), MainFrame.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
							{
								// Walks consecutive points from _f354a_ for indexes below _f3540_.
								// It keeps the longest vertical and the longest horizontal
								// segment, which starts as default-constructed SegmentD values.
								SegmentD h_line = new SegmentD();
								SegmentD v_line = new SegmentD();
								for (int i = 1; i < l._f3540_; ++i)
								{
									var p0 = l._f354a_(i - 1);
									var p1 = l._f354a_(i);
									var seg = new SegmentD(p0, p1);
									if (seg.IsVertical && seg.Length > v_line.Length)
										v_line = seg;
									else if (seg.IsHorizontal && seg.Length > h_line.Length)
										h_line = seg;
								}
								PointD p_0, p_1;
								// The vertical segment wins if it is longer than 16 or the
								// horizontal one is shorter than 16. Example: vertical 10 and
								// horizontal 40 picks horizontal, while vertical 20 and horizontal
								// 40 picks vertical.
								if (v_line.Length > 16 || h_line.Length < 16)
								{
									p_0 = v_line.p1;
									p_1 = v_line.p2;
								}
								else
								{
									p_0 = h_line.p1;
									p_1 = h_line.p2;
								}
								// The symbol becomes a 48 by 16 rectangle centred on the chosen
								// segment and laid across it. For a vertical segment with midpoint
								// (100,200), the corners are (76,208) and (124,192). For a
								// horizontal one they are (92,224) and (108,176).
								var midpoint = new PointD((p_0.X + p_1.X) / 2, (p_0.Y + p_1.Y) / 2);
								var seg2 = new SegmentD(p_0, p_1);
								var height = 8;
								var width = 24;
								if (seg2.IsVertical)
								{
									p_0 = new PointD(midpoint.X - width, midpoint.Y + height);
									p_1 = new PointD(midpoint.X + width, midpoint.Y - height);
								}
								else
								{
									p_0 = new PointD(midpoint.X - height, midpoint.Y + width);
									p_1 = new PointD(midpoint.X + height, midpoint.Y - width);
								}
								// Called before the symbol is created. It is paired below with
								// _f3009_ when creation succeeds, or with _f3012_ when
								// CreateCableSymbol returns null.
								circ._f2fb2_();
								FTComponent c = _f1aca_.CreateCableSymbol(p_0, p_1);
								if (c != null)
								{
									// A fresh, hidden main wire entry with empty default text is
									// linked to the line ID. A later call for this line then finds
									// the symbol in the loop above.
									c.Cable.MainWire = new FTComponent.CableInfo.CableWireEntry();
									c.Cable.DefaultText = "";
									c.Cable.Visible = false;
									c.Cable.MainWire._f19be_ = l.ID;
									circ._f3009_("~ActionDrawElectricCable", true, false, -1, false, false);
									circ.SetChangedFlag();
									OpenCompPropsDlg(circ, c, this);
								}
								else
									circ._f3012_();
							}
						return;
					}
					// Digital, Grafcet and contact-connection lines use the signal-line dialog;
					// every other line uses the general line dialog.
					if (l.IsDigital || l.IsGrafcet || l.IsContactConnection)
					{
						foreach (Form frm in minorForms)
							if (frm is SignalLinePropertiesDialog && ((SignalLinePropertiesDialog)frm)._f23e_ == l.ID)
							{
								frm.Activate();
								return;
							}
                        {
                            // The _f3e2e_ lookup runs only when the line carries a _f34d1_ entry
                            // with a name. Otherwise the dialog receives null.
                            var mo_name = l._f34d1_ != null ? l._f34d1_.MoName : null;
                            var mo = mo_name != null ? circ._f132f_._f3e2e_(mo_name) : null;
                            var dlg = new SignalLinePropertiesDialog(circ, l.ID, mo, this);
                            dlg.SetupDialog();
                            if (SharedResources.ModelessDialogs)
                                dlg.Show();
                            else
                                dlg.ShowDialog();
                        }
					}
					else
					{
						// The same one-dialog-per-line rule applies, but only dialogs of type
						// LinePropertiesDialog are matched.
						foreach (Form frm in minorForms)
							if (frm is LinePropertiesDialog && ((LinePropertiesDialog)frm)._f23e_ == l.ID)
							{
								frm.Activate();
								return;
							}

                        // The product-database form is built with path, library and view
                        // callbacks, the current project and the lang_file of the circuit's
                        // translation table, or null when there is no table. _f10f0_ and
                        // OpenTableDialog build it the same way.
                        ManageDataBase.ManageProductDataBase edbform = null;
                        {
                            var product = SharedResources.GetTranslationTable(circ, _f1456_(circ));
                            var tbnCircuitPath = product != null ? product.lang_file : null;
                            edbform = new ManageDataBase.ManageProductDataBase(_f132f_, _f1ab3_, new ManageDataBase.ManageProductDataBase.GetLastPathDelegate(GetInitialDirectory), new ManageDataBase.ManageProductDataBase.SetLastPathDelegate(SetInitialDirectory), new ManageDataBase.ManageProductDataBase.AddCompLibDelegate(libraryWindow.AddLibraryTab), new ManageDataBase.ManageProductDataBase.GetCompLibByFileNameDelegate(libraryWindow.FindLibraryByFileName), new ManageDataBase.ManageProductDataBase.GetLibsDelegate(libraryWindow._f1351_), _f1a5f_, true, _f11f2_, tbnCircuitPath, MainFrame.AppName, _f1a2e_, circ, _f1aa9_._f2320_, libraryWindow.StandardSymbolTree, _f1aa9_._f147e_, _f1aa9_._f233b_, _f1aa9_._f233a_, _f1aa9_._f2338_, _f1aa9_._f2339_);
                        }

                        {
                            var mo_name = l._f34d1_ != null ? l._f34d1_.MoName : null;
                            var mo = mo_name != null ? circ._f132f_._f3e2e_(mo_name) : null;
                            // Before the dialog reads attributes, this runs first, then
                            // ProcessUserAttributes on every circuit of project _f1a5f_, or on
                            // circ alone when there is no such project.
                            SharedResources._f3454_();
                            if (_f1a5f_ != null)
                            {
                                foreach (FTCircuit tmp1 in _f1a5f_.GetAllCircuits())
                                    tmp1.ProcessUserAttributes();
                            }
                            else
                                circ.ProcessUserAttributes();
                            // Only when LocalAttributeTextBuffer is off are the circuits of the
                            // other open projects processed too. _f1a5f_ is skipped because its
                            // circuits were handled just above.
                            if(!Options.FTOptions.LocalAttributeTextBuffer.Value)
                                if (Projects.Count > 0)
                                {
                                    foreach (FTProject pj in Projects)
                                    {
                                        if (pj != _f1a5f_)
                                        {
                                            foreach (FTCircuit tmp1 in pj.GetAllCircuits())
                                                tmp1.ProcessUserAttributes();
                                        }
                                    }
                                }
                            // The optional tab argument selects the starting page. Any exception
                            // in the whole method is swallowed, so a failure simply opens nothing.
                            var dlg = new LinePropertiesDialog(circ, l.ID, mo, this, tab, edbform);
                            dlg.SetupDialog();
                            if (SharedResources.ModelessDialogs)
                                dlg.Show();
                            else
                                dlg.ShowDialog();
                        }
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Closes registered property dialogs whose object no longer exists in any open view or
		/// project. It also marks some remaining dialogs through _f3c0_ when their circuit has
		/// _f2f48_ set. Nothing happens when minorForms is empty, and any exception ends the method
		/// silently.
		/// </summary>
		private void CloseOrphanedPropertyDialogs()
		{
			try
			{
				// Maps each known ID to the circuit that owns it. Project-tree and circuit IDs map
				// to null. The capacity is only an initial size.
				Dictionary<long, FTCircuit> circ_ids = new Dictionary<long, FTCircuit>(10000);
				if (minorForms.Count > 0)
				{
					// Holds each circuit once, whether it is shown in a view, listed in a project
					// tree, or both.
					Dictionary<FTCircuit, bool> circs = new Dictionary<FTCircuit, bool>(DrawingViews.Count);
					foreach (DrawingView frm in DrawingViews)
						if (frm._fdac_ != null)
							if (!circs.ContainsKey(frm._fdac_))
								circs.Add(frm._fdac_, true);
					foreach (FTProject pj in Projects)
						if (pj.circuit_tree != null)
						{
							// Project-tree IDs are added with Add, which throws on a duplicate
							// key. The outer catch then ends the method before any dialog is
							// closed.
							circ_ids.Add(pj.circuit_tree.ID, null);
							foreach (FTCircuit circ in pj.circuit_tree)
								if (!circs.ContainsKey(circ))
									circs.Add(circ, true);
						}

					foreach (FTCircuit circ in circs.Keys)
					{
						// Circuit IDs are also added without a check, so the duplicate-key rule
						// above applies here as well.
						circ_ids.Add(circ.ID, null);
						List<FTConnector> connectors = new List<FTConnector>();
						foreach (FTComponent c in circ.Components)
						{
							// A component ID already in the map is skipped along with its
							// connectors, so objects reachable from two circuits keep their first
							// owner.
							if (!circ_ids.ContainsKey(c.ID))
							{
								// Components with is_move_packed set are not added themselves, but their
								// connectors and lines still are.
								if (!c.is_move_packed)
									circ_ids.Add(c.ID, circ);
								// Each connector ID and its line ID, when a line is attached, are
								// added once and mapped to the circuit being scanned.
								foreach (FTConnector ct in c.GetAllConnectors(connectors))
								{
									if (!circ_ids.ContainsKey(ct.ID))
										circ_ids.Add(ct.ID, circ);
									if (ct.line != null)
									{
										if (!circ_ids.ContainsKey(ct.line.ID))
											circ_ids.Add(ct.line.ID, circ);
									}
								}
							}
						}
					}

					List<Form> close_list = new List<Form>(minorForms.Count);
					foreach (Form frm in minorForms)
					{
						// The ID comes from the dialog's own field, chosen by its type. Forms of
						// any other type keep 0 and are neither closed nor marked.
						long id = 0;
						if (frm is ObjectPropertiesDialog)
							id = ((ObjectPropertiesDialog)frm)._f23e_;
						else if (frm is CompCtrls._c29_)
							id = ((CompCtrls._c29_)frm)._f23e_;
						else if (frm is ConnectorPropertiesDialog)
							id = ((ConnectorPropertiesDialog)frm)._f23e_;
						else if (frm is DisplayAttributeTextDialog)
							id = ((DisplayAttributeTextDialog)frm)._f23e_;
						else if (frm is CompCtrls._c1f_)
							id = ((CompCtrls._c1f_)frm)._f23e_;
						else if (frm is CompCtrls._c25_)
							id = ((CompCtrls._c25_)frm)._f23e_;
						else if (frm is PartsListWindow)
							id = ((PartsListWindow)frm)._f23e_;
						else if (frm is LinePropertiesDialog)
							id = ((LinePropertiesDialog)frm)._f23e_;
						else if (frm is SignalLinePropertiesDialog)
							id = ((SignalLinePropertiesDialog)frm)._f23e_;
						else if (frm is ElectricalTerminalDialog)
							id = ((ElectricalTerminalDialog)frm)._f23e_;
						else if (frm is CableSymbolDialog)
							id = ((CableSymbolDialog)frm)._f23e_;
						else if (frm is TablePropertiesDialog)
							id = ((TablePropertiesDialog)frm)._f23e_;
						else if (frm is ManageTerminalStrips)
							id = ((ManageTerminalStrips)frm)._f23e_;
						else if (frm is CompCtrls._c1c_)
							id = ((CompCtrls._c1c_)frm)._f23e_;
						else if (frm is GrafcetDialogs.GrafcetStepDialog)
							id = ((GrafcetDialogs.GrafcetStepDialog)frm)._f23e_;
						else if(frm is GrafcetDialogs._c32_)
							id = ((GrafcetDialogs._c32_)frm)._f23e_;
						else if (frm is GrafcetDialogs._c39_)
							id = ((GrafcetDialogs._c39_)frm)._f23e_;
						else if (frm is GrafcetDialogs.PartialGrafcetDialog)
							id = ((GrafcetDialogs.PartialGrafcetDialog)frm)._f23e_;
						else if (frm is CompCtrls.Oscilloscope4ChPopUpDlg)
							id = ((CompCtrls.Oscilloscope4ChPopUpDlg)frm)._f23e_;
						else if (frm is CompCtrls._c27_)
							id = ((CompCtrls._c27_)frm)._f23e_;
						else if (frm is ValdeVan.FluidTools.Config.Controls.PropertiesDialog.ComponentPropertiesDialog)	
							id = ((ValdeVan.FluidTools.Config.Controls.PropertiesDialog.ComponentPropertiesDialog)frm).ComponentId;
						
						// Negative IDs are looked up by magnitude, so -42 is checked as 42.
						if (id < 0)
							id = -id;
						// Example: a line dialog for ID 42 is closed when no scanned circuit still
						// contains object 42.
						if (id > 0 && !circ_ids.ContainsKey(id))
							close_list.Add(frm);
						else
						{
							try
							{
							 // The flag is set only for IDs owned by a circuit whose _f2f48_ is
							 // set. Circuit and project-tree IDs map to null and never qualify.
							 // Only these five dialog types have _f3c0_ set.
							 if (id > 0 && circ_ids.ContainsKey(id)  &&  circ_ids[id] != null && circ_ids[id]._f2f48_) 
								{
									if (frm is ValdeVan.FluidTools.Config.Controls.PropertiesDialog.ComponentPropertiesDialog)
										((ValdeVan.FluidTools.Config.Controls.PropertiesDialog.ComponentPropertiesDialog)frm)._f3c0_ = true;
									if (frm is ObjectPropertiesDialog)
										((ObjectPropertiesDialog)frm)._f3c0_ = true;
									if (frm is LinePropertiesDialog)
										 ((LinePropertiesDialog)frm)._f3c0_ = true;
									if (frm is ConnectorPropertiesDialog)
										((ConnectorPropertiesDialog)frm)._f3c0_ = true;
									if (frm is CompCtrls._c27_)
										((CompCtrls._c27_)frm)._f3c0_ = true;	
								}
							}
							catch { }


						}


					}
					// The flag is cleared on all scanned circuits after every dialog has been
					// checked, so each change marks dialogs once.
					foreach (FTCircuit circ in circs.Keys)
						circ._f2f48_ = false;
					// Forms are closed only after the loop ends, because closing one may remove it
					// from minorForms while that list is being enumerated.
					foreach (Form frm in close_list)
						frm.Close();
				}
			}
			catch { }
		}

		/// <summary>
		/// Opens the parts-list window for a component, or activates the one already open for its
		/// ID. Nothing opens unless the component's text box has PartsListSettings.
		/// </summary>
		public void _f10f0_(FTCircuit circ, FTComponent c)
		{
			foreach (Form frm in minorForms)
				if (frm is PartsListWindow && ((PartsListWindow)frm)._f23e_ == c.ID)
				{
					frm.Activate();
					return;
				}
			if (c.GraphProps.text_box != null && c.GraphProps.text_box.PartsListSettings != null)
			{
                ManageDataBase.ManageProductDataBase edbform = null;
                {
                    var edbProduct = SharedResources.GetTranslationTable(circ, _f1456_(circ));
                    var tbnCircuitPath = edbProduct != null ? edbProduct.lang_file : null;
                    edbform = new ManageDataBase.ManageProductDataBase(_f132f_, _f1ab3_, new ManageDataBase.ManageProductDataBase.GetLastPathDelegate(GetInitialDirectory), new ManageDataBase.ManageProductDataBase.SetLastPathDelegate(SetInitialDirectory), new ManageDataBase.ManageProductDataBase.AddCompLibDelegate(libraryWindow.AddLibraryTab), new ManageDataBase.ManageProductDataBase.GetCompLibByFileNameDelegate(libraryWindow.FindLibraryByFileName), new ManageDataBase.ManageProductDataBase.GetLibsDelegate(libraryWindow._f1351_), _f1a5f_, true, _f11f2_, tbnCircuitPath, MainFrame.AppName, _f1a2e_, circ, _f1aa9_._f2320_, libraryWindow.StandardSymbolTree, _f1aa9_._f147e_, _f1aa9_._f233b_, _f1aa9_._f233a_, _f1aa9_._f2338_, _f1aa9_._f2339_);
                }
                // The control receives callbacks for cross references, menu updates, view refresh,
                // list properties, CSV export, showing a circuit, resetting lists, shopping-basket
                // attributes and the changed flag.
                var dlg_ctrl = new PartsListCtrl.PartsListControl(new PartsListCtrl.GotoCrossReferenceCompDelegate(_f2dc_), new PartsListCtrl.UpdateMenuCallBackDelegate(_f1aeb_), new PartsListCtrl.RefreshCallBackDelegate(InvalidateAllViews),
					new PartsListCtrl.PartsListPropsCallBackDelegate(this._c10c_), new PartsListCtrl.PartsListExportCallBackDelegate(this.CsvExportOptionsDialog), new PartsListCtrl.SetCircuitViewCallBackDelegate(ShowCircuit),
                    new PartsListCtrl.ResetAllPartsListsDelegate((c, f) => _fe71_(c, f)), new PartsListCtrl.AddRequiredShoppingBasketAttribsCallBackDelegate(_f1de5_), new PartsListCtrl.SetChangedFlagCallBackDelegate(SetChangedFlag), AppName, c.ID, _f401_, edbform);

				var dlg = new PartsListWindow(this, circ, c.ID, dlg_ctrl);
				List<XMLInOut.DkiDbStruct> dli_list = null;
				SharedResources.LanguageTable product = null;
				var circ_project = _f1456_(circ);
				// The database file comes from the circuit's project through _f2efc_. Its list and
				// the translation table are passed to Setup.
				string databasefile = circ._f2efc_(circ_project);
				dli_list = GetDKIDBList(databasefile);
                product = SharedResources.GetTranslationTable(circ, circ_project);
                // Setup must run before Show or ShowDialog so the window opens with the settings,
                // database list and product table loaded.
                dlg_ctrl.Setup(c.GraphProps.text_box.PartsListSettings, circ, circ_project, dli_list, product);
                if (SharedResources.ModelessDialogs)
					dlg.Show();
				else
					dlg.ShowDialog();
			}
		}

		/// <summary>
		/// Opens the table dialog at tab _e5a_ for a terminal assignment diagram. Any open
		/// TablePropertiesDialog with the same component ID is reused, whatever table it shows.
		/// </summary>
		public void _f1fcc_(FTCircuit circ, FTComponent c)
		{
			foreach (Form frm in minorForms)
				if (frm is TablePropertiesDialog && ((TablePropertiesDialog)frm)._f23e_ == c.ID)
				{
					frm.Activate();
					return;
				}
			if (c.GraphProps.text_box != null && c.GraphProps.text_box.TerminalAssignmentDiagram != null)
			{
				var dlg = new TablePropertiesDialog(this, circ, c.ID, ObjectPropertiesDialog.DialogTab._e5a_);
				if (SharedResources.ModelessDialogs)
					dlg.Show();
				else
					dlg.ShowDialog();
			}
		}

		/// <summary>
		/// Same as _f1fcc_, but for a cable map, and starting at the tab the caller chooses.
		/// </summary>
		public void _f1fcd_(FTCircuit circ, FTComponent c, ObjectPropertiesDialog.DialogTab selected_tab)
		{
			foreach (Form frm in minorForms)
				if (frm is TablePropertiesDialog && ((TablePropertiesDialog)frm)._f23e_ == c.ID)
				{
					frm.Activate();
					return;
				}
			if (c.GraphProps.text_box != null && c.GraphProps.text_box.CableMap != null)
			{
				var dlg = new TablePropertiesDialog(this, circ, c.ID, selected_tab);
				if (SharedResources.ModelessDialogs)
					dlg.Show();
				else
					dlg.ShowDialog();
			}
		}

		/// <summary>
		/// Same pattern for a cable list, opened at the caller's tab.
		/// </summary>
		public void _f1fce_(FTCircuit circ, FTComponent c, ObjectPropertiesDialog.DialogTab selected_tab)
		{
			foreach (Form frm in minorForms)
				if (frm is TablePropertiesDialog && ((TablePropertiesDialog)frm)._f23e_ == c.ID)
				{
					frm.Activate();
					return;
				}
			if (c.GraphProps.text_box != null && c.GraphProps.text_box.CableList != null)
			{
				var dlg = new TablePropertiesDialog(this, circ, c.ID, selected_tab);
				if (SharedResources.ModelessDialogs)
					dlg.Show();
				else
					dlg.ShowDialog();
			}
		}

		/// <summary>
		/// Same pattern for a connection list, opened at the caller's tab.
		/// </summary>
		public void _f1fcf_(FTCircuit circ, FTComponent c, ObjectPropertiesDialog.DialogTab selected_tab)
		{
			foreach (Form frm in minorForms)
				if (frm is TablePropertiesDialog && ((TablePropertiesDialog)frm)._f23e_ == c.ID)
				{
					frm.Activate();
					return;
				}
			if (c.GraphProps.text_box != null && c.GraphProps.text_box.ConnectionList != null)
			{
				var dlg = new TablePropertiesDialog(this, circ, c.ID, selected_tab);
				if (SharedResources.ModelessDialogs)
					dlg.Show();
				else
					dlg.ShowDialog();
			}
		}

		/// <summary>
		/// Opens the _c1c_ dialog for a switching elements table, or activates the one already open
		/// for the component ID.
		/// </summary>
		public void _f1fd0_(FTCircuit circ, FTComponent c)
		{
			foreach (Form frm in minorForms)
				if (frm is CompCtrls._c1c_ && ((CompCtrls._c1c_)frm)._f23e_ == c.ID)
				{
					frm.Activate();
					return;
				}
			if (c.GraphProps.text_box != null && c.GraphProps.text_box.SwitchingElementsTable != null)
			{
				var dlg = new CompCtrls._c1c_(this, circ, _f1456_(circ), c.ID,
						new CompCtrls.InvalidateAllViewsDelegate(this.InvalidateAllViews),
						new CompCtrls.SetCircuitViewCallBackDelegate(this.ShowCircuit),
						new CompCtrls.RemoveObjectPropsFormsDelegate(this.RemoveMinorForm)
					);
				// This dialog is registered in the list of open property forms here, and it gets
				// RemoveMinorForm so that it can remove itself again when it closes.
				minorForms.Add(dlg);
				if (SharedResources.ModelessDialogs)
					dlg.Show();
				else
					dlg.ShowDialog();
			}
		}
		/// <summary>
		/// Edits a flex list component through a modal dialog. It runs only when the FlexList
		/// feature check passes, and any exception, such as a missing FlexList, is swallowed.
		/// </summary>
		public void OpenFlexList(FTCircuit circ, FTComponent c)
		{
			try
			{
				if (SharedResources._f3369_(SharedResources._f3363_.FlexList))
				{
					var project = _f1a5f_;
					// The first assignment is overwritten. The project is taken from the circuit
					// shown in view _f1aca_, which may differ from circ.
					project = _f1456_(_f1aca_._fdac_); //This is the right project
					var p = new System.Drawing.Point(int.MinValue, int.MinValue);
					// Prepares the circuit: clears and resets state, selects the component,
					// redraws, then calls _f2fb2_(true). That call is paired below with _f3009_ or
					// _f3012_.
					circ._ff61_();
					c.SelectObject();
					InvalidateAllViews(circ, true);
					circ._f2f44_(false);
					circ._f2fb2_(true);

					ValdeVan.FluidTools.FlexList.Controls.FlexListPropertiesDialog propsDlg;
					if (project == null)
					{
						// Without a project, the dialog gets a circuit adapter and is limited to
						// the current circuit.
						propsDlg = new ValdeVan.FluidTools.FlexList.Controls.FlexListPropertiesDialog(p, c.GraphProps.text_box.FlexList.definition,
							new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateCircuitAdapter(circ, null, _f229d_), Options.SystemOptionsBase.ListTemplates.Value);
						propsDlg.CircuitSelection = ValdeVan.FluidTools.FlexList.Controls.QuickObjectSelectionControl.CircuitSelectionMode.CurrentCircuit;
					}
					else
					{
						propsDlg = new ValdeVan.FluidTools.FlexList.Controls.FlexListPropertiesDialog(p, c.GraphProps.text_box.FlexList.definition,
							new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(project, circ, _f229d_), Options.SystemOptionsBase.ListTemplates.Value);
						// The scope _ec4_ becomes an explicit selection only when the project
						// contains this circuit. Every project circuit that the stored scope
						// matches is then preselected by ID.
						if (c.GraphProps.text_box.FlexList.scope._f2e6c_ == FTCircuit.ListScope._f2e6b_._ec4_ && project != null && project.circuit_tree != null && project._f2e71_(circ))
						{
							propsDlg.CircuitSelection = ValdeVan.FluidTools.FlexList.Controls.QuickObjectSelectionControl.CircuitSelectionMode.SelectedCircuits;
							List<long> circ_ids = new List<long>();
							foreach (FTCircuit c1 in project.circuit_tree)
								if (c.GraphProps.text_box.FlexList.scope._f2e71_(c1, project))
									circ_ids.Add(c1.ID);
							propsDlg.SelectedCircuits = circ_ids.ToArray();
						}
						else if (c.GraphProps.text_box.FlexList.scope._f2e6c_ == FTCircuit.ListScope._f2e6b_._ec3_)
							propsDlg.CircuitSelection = ValdeVan.FluidTools.FlexList.Controls.QuickObjectSelectionControl.CircuitSelectionMode.AllCircuits;
						else
							propsDlg.CircuitSelection = ValdeVan.FluidTools.FlexList.Controls.QuickObjectSelectionControl.CircuitSelectionMode.CurrentCircuit;
					}
					propsDlg.DrawingLayer = c.GraphProps.layer;
					propsDlg.ScaleX = c.GraphProps._f247_;
					propsDlg.ScaleY = c.GraphProps._f248_;
					propsDlg.RotationAngleDegrees = c.GraphProps.rotation;
					propsDlg.CurrentCircuitID = circ.ID;
					// Values are written back only on OK. Cancel leaves the component unchanged
					// and ends with _f3012_.
					if (propsDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						if (propsDlg.TemplateSaved)
							UpdateUserListTemplates();
						circ.SetChangedFlag();
						c.changed = true;
						c.GraphProps.layer = propsDlg.DrawingLayer;
						c.GraphProps.text_box.FlexList.definition = propsDlg.ListDefinition;
						c.GraphProps._f247_ = propsDlg.ScaleX;
						c.GraphProps._f248_ = propsDlg.ScaleY;
						c.GraphProps.rotation = propsDlg.RotationAngleDegrees;
						// An empty selection does not keep mode _ec4_; it falls back to _ec2_.
						// Example: three selected circuits store a new list of those three IDs
						// with _ec4_.
						if (propsDlg.CircuitSelection == ValdeVan.FluidTools.FlexList.Controls.QuickObjectSelectionControl.CircuitSelectionMode.SelectedCircuits &&
							propsDlg.SelectedCircuits != null && propsDlg.SelectedCircuits.Length > 0)
						{
							c.GraphProps.text_box.FlexList.scope._f2e6c_ = FTCircuit.ListScope._f2e6b_._ec4_;
							c.GraphProps.text_box.FlexList.scope._f2e6d_ = new List<long>(propsDlg.SelectedCircuits);
						}
						else if (propsDlg.CircuitSelection == ValdeVan.FluidTools.FlexList.Controls.QuickObjectSelectionControl.CircuitSelectionMode.AllCircuits)
							c.GraphProps.text_box.FlexList.scope._f2e6c_ = FTCircuit.ListScope._f2e6b_._ec3_;
						else
							c.GraphProps.text_box.FlexList.scope._f2e6c_ = FTCircuit.ListScope._f2e6b_._ec2_;
						circ._f3009_("~ActionEditComponentProperties", true, false, -1, false, false);
					}
					else
						circ._f3012_();
					// Runs after both OK and Cancel to remove the highlighting and state set up
					// before the dialog.
					circ.ClearHighlighting();
					circ._f2e58_();
					circ._f2f46_();
				}
			}
			catch { }
		}

		/// <summary>
		/// Edits a linked table in a modal dialog, only when the FluidDrawV6 feature check passes.
		/// This method has no try/catch, so exceptions reach the caller.
		/// </summary>
		public void OpenTableDialog(FTCircuit circ, FTComponent c)
		{
			if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
			{
				var project = _f1a5f_;
				project = _f1456_(_f1aca_._fdac_); //This is the right project

				var p = new System.Drawing.Point(int.MinValue, int.MinValue);
				circ._f2f44_(false);
				circ._f2fb2_(true);

                ManageDataBase.ManageProductDataBase edbform = null;
                {
                    var product = SharedResources.GetTranslationTable(circ, project);
                    var tbnCircuitPath = product != null ? product.lang_file : null;
                    edbform = new ManageDataBase.ManageProductDataBase(_f132f_, _f1ab3_, new ManageDataBase.ManageProductDataBase.GetLastPathDelegate(GetInitialDirectory), new ManageDataBase.ManageProductDataBase.SetLastPathDelegate(SetInitialDirectory), new ManageDataBase.ManageProductDataBase.AddCompLibDelegate(libraryWindow.AddLibraryTab), new ManageDataBase.ManageProductDataBase.GetCompLibByFileNameDelegate(libraryWindow.FindLibraryByFileName), new ManageDataBase.ManageProductDataBase.GetLibsDelegate(libraryWindow._f1351_), _f1a5f_, true, _f11f2_, tbnCircuitPath, MainFrame.AppName, _f1a2e_, circ, _f1aa9_._f2320_, libraryWindow.StandardSymbolTree, _f1aa9_._f147e_, _f1aa9_._f233b_, _f1aa9_._f233a_, _f1aa9_._f2338_, _f1aa9_._f2339_);
                }

                // The database file and CSV backup folder come from the circuit in view _f1aca_,
                // not from circ.
                string databasefile = _f1aca_._fdac_._f2efc_(project);
				string csvbackupfolder = _f1aca_._fdac_._f2efb_(project);

				var propsDlg = new ValdeVan.FluidTools.Table.Controls.EditTableDialog(p, c.GraphProps.text_box.TableLink.table, project, _f1aca_._fdac_, databasefile, csvbackupfolder, edbform, new Action(this.SetChangedFlag));
				propsDlg.DrawingLayer = c.GraphProps.layer;
				propsDlg.Anchor_Right = c.GraphProps.text_box.TableLink._f245_;
				propsDlg.Anchor_Bottom = c.GraphProps.text_box.TableLink._f246_;
				propsDlg.ScaleX = c.GraphProps._f247_;
				propsDlg.ScaleY = c.GraphProps._f248_;
				propsDlg.RotationAngleDegrees = c.GraphProps.rotation;
				propsDlg.NumberOfLinesPerPage = c.GraphProps.text_box.TableLink._f1227_;

				// On OK the table, anchors, lines per page, layer, scale and rotation are copied
				// back. TableLink.update is set so the table is rebuilt, and the edit is recorded
				// under "~ActionEditComponentProperties".
				if (propsDlg.ShowDialog() == DialogResult.OK)
				{
					circ.SetChangedFlag();
					c.changed = true;
					c.GraphProps.text_box.TableLink.table = propsDlg.Table;
					c.GraphProps.text_box.TableLink.update = true;
					c.GraphProps.layer = propsDlg.DrawingLayer;
					c.GraphProps.text_box.TableLink._f245_ = propsDlg.Anchor_Right;
					c.GraphProps.text_box.TableLink._f246_ = propsDlg.Anchor_Bottom;
					c.GraphProps.text_box.TableLink._f1227_ = propsDlg.NumberOfLinesPerPage;
					c.GraphProps._f247_ = propsDlg.ScaleX;
					c.GraphProps._f248_ = propsDlg.ScaleY;
					c.GraphProps.rotation = propsDlg.RotationAngleDegrees;
					circ._f3009_("~ActionEditComponentProperties", true, false, -1, false, false);
				}
				else
					circ._f3012_();
				// Cleanup runs after both outcomes, as in OpenFlexList.
				circ.ClearHighlighting();
				circ._f2e58_();
				circ._f2f46_();
			}
		}
		/// <summary>
		/// Does nothing while _f1fd5_ is null. A numeric ID such as "120" opens help by integer,
		/// while "abc" or null uses the string overload.
		/// </summary>
		public void ShowHelpTopic(string helpId)
		{
			if (_f1fd5_ != null)
			{
				int id;
				if (int.TryParse(helpId, out id))
					SharedResources.OpenHelp(_f1fd5_, id);
				else
					SharedResources.OpenHelp(_f1fd5_, helpId);
			}
		}
	}
}
