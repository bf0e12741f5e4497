using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GalriVia;
using Options = GalriVia.Options;

namespace FluidTools
{
	public partial class MainFrame : Form
	{
        /// <summary>
        /// Returns the first cluster whose horizontal span fully covers the component from its
        /// origin to its right edge, or null when none does. List order decides between overlapping
        /// clusters.
        /// </summary>
        private static DistributePagesHelpers.PageClusters FindUserCluster(List<DistributePagesHelpers.PageClusters> UserClusters, GalriVia.FTComponent comp)
		{
			foreach (DistributePagesHelpers.PageClusters cluster in UserClusters)
			{
				if (cluster.Bounding.Left <= comp.GraphProps.origin.X &&
					cluster.Bounding.Right >= comp.GraphProps.right)
				{
					return cluster;
				}
			}
			return null;
		}

		/// <summary>
		/// Groups the selection into one cross-reference object. Missing "Reference" and "Target"
		/// texts are created first and placed centred 8 units below the selection's extent. On
		/// failure or an empty selection the pending action is rolled back with _f3012_.
		/// </summary>
		public void MenuItemCreateCrossReference_Click(object sender, EventArgs e)
		{
			if (_f1aca_ != null)
			{
				_f1aca_._f10e3_();
				_f1aca_._fdac_._f2fb2_();

				try
				{
					GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> sel_list  = _f1aca_._fdac_.GetSelectedComponents();

					if (sel_list != null && sel_list.Count > 0)
					{
						GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> comp_list = _f1aca_._fdac_._f3315_();

						// A lone selected object with either flag set is handled by UngroupSelectedObjects first,
						// and the selection is then read again.
						if (comp_list.Count == 1)
						{
							if (comp_list[0].is_named_root_obj || comp_list[0]._f3993_)
							{
								_f1aca_.UngroupSelectedObjects(false, false);

								sel_list = _f1aca_._fdac_.GetSelectedComponents();
							}
						}

						GalriVia.FTComponent ref_txt = null;
						GalriVia.FTComponent tgt_txt = null;
						bool hose_connection_target = false;

						foreach (GalriVia.FTComponent comp in sel_list)
						{
							if (comp.GraphProps.text_box != null && comp.GraphProps.text_box.IsLinkedText &&
								comp.GraphProps.text_box.LinkNames != null && comp.GraphProps.text_box.LinkNames.Length > 0)
							{
								// Texts prefixed with the component's designation are reset to the
								// plain keyword so the checks below recognise them.
								if (comp.GraphProps.text_box.LinkNames[0] == comp.designation + ".Reference")
								{
									comp.GraphProps.text_box.LinkNames[0] = "Reference";
								}

								if (comp.GraphProps.text_box.LinkNames[0] == "Reference")
								{
									ref_txt = comp;
								}

								if (comp.GraphProps.text_box.LinkNames[0] == comp.designation + ".Target")
								{
									comp.GraphProps.text_box.LinkNames[0] = "Target";
								}

								if (comp.GraphProps.text_box.LinkNames[0] == "Target")
								{
									tgt_txt = comp;
								}

								// A text ending in either hose suffix also counts as the target.
								// Its label is then not copied to the new object.
								if (comp.GraphProps.text_box.LinkNames[0].EndsWith(FTConst.DotRefLocation))
								{
									tgt_txt = comp;
									hose_connection_target = true;
								}
								if (comp.GraphProps.text_box.LinkNames[0].EndsWith(FTConst.DotRefDescription))
								{
									tgt_txt = comp;
									hose_connection_target = true;
								}
							}

							// Stops at the first pair found; later matching texts are ignored.
							if (ref_txt != null && tgt_txt != null) break;
						}

						if (ref_txt == null)
						{
							// The extent is measured before the new text is added, so both
							// generated texts get the same width and position from the original
							// selection.
							RectangleD rect = FTCircuit.GetRealExtent(_f1aca_._fdd4_, sel_list);

							ref_txt = new FTComponent(FTComponent.ObjectType.Text, sel_list[0]._f397e_, true);
							ref_txt.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[] { "Reference" },
								FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e19b_, 0, Color.Black, FTComponent.ComponentGraphics.TextAlignHor.Center, FTComponent.ComponentGraphics.TextAlignVer.Top,
								FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
							ref_txt.GraphProps.text_box.TextLines = null;
							ref_txt.SetAttribute("Reference", "?", "");
							ref_txt.GraphProps.text_box._f3677_ = false;
							ref_txt.GraphProps.extent.Width = rect.Width;
							ref_txt.GraphProps.extent.Height = 20;
							ref_txt.GraphProps.origin = new PointD(rect.X + rect.Width / 2 - ref_txt.GraphProps.extent.Width / 2,
								rect.Y + rect.Height + 8);
							ref_txt.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;

							_f1aca_._fdac_.Components.Add(ref_txt);

                            // The new text joins the selection so the target text and the grouping
                            // below take it into account.
                            sel_list.Add(ref_txt);
						}

						if (tgt_txt == null)
						{
							RectangleD rect = FTCircuit.GetRealExtent(_f1aca_._fdd4_, sel_list);

							tgt_txt = new FTComponent(FTComponent.ObjectType.Text, sel_list[0]._f397e_, true);
							tgt_txt.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[] { "Target" },
								FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e19b_, 0, Color.DarkGray, FTComponent.ComponentGraphics.TextAlignHor.Center, FTComponent.ComponentGraphics.TextAlignVer.Top,
								FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
							tgt_txt.GraphProps.text_box.TextLines = null;
							tgt_txt.SetAttribute("Target", "?", "");
							tgt_txt.GraphProps.text_box._f3677_ = false;
							tgt_txt.GraphProps.extent.Width = rect.Width;
							tgt_txt.GraphProps.extent.Height = 20;
							tgt_txt.GraphProps.origin = new PointD(rect.X + rect.Width / 2 - tgt_txt.GraphProps.extent.Width / 2,
								rect.Y + rect.Height + 8);
							tgt_txt.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;

							_f1aca_._fdac_.Components.Add(tgt_txt);

                            sel_list.Add(tgt_txt);
						}

						if (!_f1aca_.GroupSelectedObjects(false, true, true))
						{
							_f1aca_._fdac_._f3012_();
						}
						else
						{
							sel_list = _f1aca_._fdac_._f3315_();

							if (sel_list != null && sel_list.Count == 1 && sel_list[0].is_cross_reference_object)
							{
								sel_list[0]._f35c1_ = true;

								string label = ref_txt.GetAttributeValue("Label");

								// The reference label is preferred, and the target label is used
								// only when the reference has none.
								if (label == null) label = tgt_txt.GetAttributeValue("Label");

								if (label != null && !hose_connection_target)
								{
									sel_list[0]._f35c0_ = label;
								}

								_f1aca_.OpenObject(false);
							}
						}
						_f1aeb_();
					}
					else
					{
						_f1aca_._fdac_._f3012_();
					}
				}
				catch
				{
					_f1aca_._fdac_._f3012_();
				}
			}
		}

		private void ToolStripButtonRotate_Click(object sender, EventArgs e)
		{
			if (_f1aca_ != null)
			{
				_f1aca_._f10e3_();
				_f1aca_._fdac_._f2fb2_();

				try
				{
                    // Rotates the selection by 90; if nothing was rotated the started action is
                    // rolled back.
                    if (_f1aca_._f10fd_(90))
					{
						_f1aca_._fdac_._f3009_("~ActionRotateObjects", true, false, -1, false, false);
						_f1aca_._fdac_.SetChangedFlag();
						_f1aca_.InvalidateAllViews(false);
					}
					else
					{
						_f1aca_._fdac_._f3012_();
					}
					_f1aeb_();
				}
				catch
				{
					_f1aca_._fdac_._f3012_();
				}
			}
		}
		
		public void MenuItemMirrorHorizontally_Click(object sender, EventArgs e)
		{
			if (_f1aca_ != null)
			{
				_f1aca_._f10e3_();
				_f1aca_._fdac_._f2fb2_();

				try
				{
                    // The two mirror handlers differ only in the sign pair passed to MirrorSelectedObjects.
                    if (!_f1aca_.MirrorSelectedObjects(-1, 1))
					{
						_f1aca_._fdac_._f3012_();
					}
					_f1aeb_();
				}
				catch
				{
					_f1aca_._fdac_._f3012_();
				}
			}
		}
		
		public void MenuItemMirrorVertically_Click(object sender, EventArgs e)
		{
			if (_f1aca_ != null)
			{
				_f1aca_._f10e3_();
				_f1aca_._fdac_._f2fb2_();

				try
				{
                    if (!_f1aca_.MirrorSelectedObjects(1, -1))
					{
						_f1aca_._fdac_._f3012_();
					}
					_f1aeb_();
				}
				catch
				{
					_f1aca_._fdac_._f3012_();
				}
			}
		}
		
		private void ToolStripButtonHMirror_Click(object sender, EventArgs e)
		{
			MenuItemMirrorHorizontally_Click(sender, e);
		}
		
		private void ToolStripButtonVMirror_Click(object sender, EventArgs e)
		{
			MenuItemMirrorVertically_Click(sender, e);
		}
		
		public void MenuItemEnableScale_Click(object sender, EventArgs e)
		{
			// The menu handlers read Checked before it toggles, hence the negation, while the
			// toolbar handlers read the new state. Scaling and rotating exclude each other.
			_f1a98_ = _f1a9c_ = !MenuItemEnableScale.Checked;

			if (_f1a98_) 
			{
				_f1a99_ = false;
			}

			_f1aeb_();
		}
		
		public void MenuItemEnableRotate_Click(object sender, EventArgs e)
		{
			_f1a99_ = !MenuItemEnableRotate.Checked;

			if (_f1a99_) 
			{
				_f1a98_ = _f1a9c_ = false;
			}

			_f1aeb_();
		}
		
		private void ToolStripButtonEnableScale_Click(object sender, EventArgs e)
		{
			_f1a98_ = _f1a9c_ = ToolStripButtonEnableScale.Checked;

			if (_f1a98_)
			{
				_f1a99_ = false;
			}

			_f1aeb_();
		}
		
		private void ToolStripButtonEnableRotate_Click(object sender, EventArgs e)
		{
			_f1a99_ = ToolStripButtonEnableRotate.Checked;

			if (_f1a99_)
			{
				_f1a98_ = _f1a9c_ = false;
			}

			_f1aeb_();
		}

		public void MenuItemProtectConnectorTexts_Click(object sender, EventArgs e)
		{
			_f1aa9_._f257f_ = !_f1aa9_._f257f_;
			_f1aeb_();
		}

		// The snap buttons check themselves on a click; the drawing snaps by the settings they write.
		private void toolStripButtonSnap_Click(object sender, EventArgs e)
		{
			_f1aa9_._f230a_ = toolStripButtonSnapGrid.Checked;
			_f1aa9_._f230b_ = toolStripButtonSnapEndPoint.Checked;
			_f1aa9_._f230c_ = toolStripButtonSnapMidPoint.Checked;
			_f1aa9_._f230d_ = toolStripButtonSnapCenter.Checked;
			_f1aa9_._f230e_ = toolStripButtonSnapIntersection.Checked;
			_f1aa9_._f230f_ = toolStripButtonSnapConnector.Checked;
			_f1aeb_();
		}

		private bool _f1e4f_()
		{
			// Auto-connect is forced off unless at least one of these options, or the vertical
			// pneumatic option, is set; the value returned is the final state.
			if (_f1aa9_._f259e_ && !_f1aa9_._f2312_ && !_f1aa9_._f2313_ && !_f1aa9_._f2310_ && !_f1aa9_._f2311_ &&
				!_f1aa9_._f2597_ && !_f1aa9_._f2598_ && !_f1aa9_._f259b_ && !_f1aa9_._f259c_ &&
				!_f1f0c_(this, ProgramOptionsDialog.OptionsTab._e76_, Options.FTOptions.AutoConnectPneumaticVertical))
			{
				_f1aa9_._f259e_ = false;
			}

			return _f1aa9_._f259e_;
		}

		public void MenuItemConnectAutomatically_Click(object sender, EventArgs e)
		{
			_f1aa9_._f259e_ = !MenuItemConnectAutomatically.Checked;
			_f1aa9_._f259e_ = _f1e4f_();
			_f1aeb_();
		}

		private void ToolStripButtonConnectAutomatically_Click(object sender, EventArgs e)
		{
			_f1aa9_._f259e_ = ToolStripButtonConnectAutomatically.Checked;
			_f1aa9_._f259e_ = _f1e4f_();
			_f1aeb_();
		}

		public void MenuItemEditPolyline_Click(object sender, EventArgs e)
		{
			_f1a9a_ = !MenuItemEditPolyline.Checked;
			_f1aeb_();
		}

		private void ToolStripButtonEditPolyLine_Click(object sender, EventArgs e)
		{
			_f1a9a_ = ToolStripButtonEditPolyLine.Checked;
			_f1aeb_();
		}

		private void _f1e54_(bool enable)
		{
			_f1a9b_ = enable;
			// The flag is mirrored into shared state so other views see the same setting.
			SharedResources._f334e_ = _f1a9b_;

			if (_f1aca_ != null)
			{
				if (!_f1a9b_) _f1aca_.HideTableCellEditor();

				_f1aca_._fdac_._f2e58_();
				InvalidateAllViews(_f1aca_._fdac_, true);
			}
		}

		public void MenuItemEditList_Click(object sender, EventArgs e)
		{
			try { _f1e54_(!MenuItemEditList.Checked); }
			catch { }
			_f1aeb_();
		}

		private void toolStripButtonEditList_Click(object sender, EventArgs e)
		{
			try { _f1e54_(toolStripButtonEditList.Checked); }
			catch { }
			_f1aeb_();
		}

		private void MenuItemViewPartsList_Click(object sender, EventArgs e)
		{
			if (_f1aca_ != null)
			{
				_f1aca_.SwitchView(DrawingView.ViewKind._e48_, true);
				_f1aeb_();
			}
		}

		private void MenuItemViewCircuitDiagram_Click(object sender, EventArgs e)
		{
			if (_f1aca_ != null)
			{
				_f1aca_.SwitchView(DrawingView.ViewKind._e47_, true);
				_f1aeb_();
			}
		}

		private void _f1e59_(object sender, EventArgs e)
		{
			try
			{
				// Without an installed printer neither preview nor printing is attempted.
				if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count < 1) return;

				if (_f1aca_ != null)
				{
					printDocument.DocumentName = _f1aca_._fdac_.description;
					printPreview.Document = printDocument;
					printPreview.ShowDialog();
				}
			}
			catch { }
		}

		/// <summary>
		/// Starts from the default paper and only moves to another when it is too small, or when a
		/// smaller paper still fits. Returns the default when no paper in the list does better.
		/// </summary>
		private System.Drawing.Printing.PaperSize ChoosePaperSize()
		{
			System.Drawing.Printing.PaperSize paper = printDocument.DefaultPageSettings.PaperSize;
			// Both paper limits are truncated to whole hundredths of an inch to match PaperSize
			// units; e.g. 8.2675 becomes 826.
			double square_required = (int)(_f1aca_._fdac_._f26b1_.WidthInch * 100);  // core returns values with more than just 1/100 inch accuracy - must do a rounding here
			double min_width = (int)(_f1aca_._fdac_._f26b1_.HeightInch * 100);

			// Walks every paper the printer offers. While the current choice is too small in
			// either direction, any paper at least as large by area replaces it if its aspect
			// ratio is no further from the required one.
			foreach (System.Drawing.Printing.PaperSize paper2 in printDocument.DefaultPageSettings.PrinterSettings.PaperSizes)
			{
				if (paper.Width < square_required || paper.Height < min_width)
				{
					if (paper2.Width * paper2.Height >= paper.Width * paper.Height)
					{
						// A zero height or zero required minimum would divide by zero in the ratio
						// test, so the larger paper is taken outright.
						if (paper2.Height == 0 || min_width == 0) paper = paper2;
						else if (Math.Abs((double)paper2.Width / paper2.Height - square_required / min_width) <=
							Math.Abs((double)paper.Width / paper.Height - square_required / min_width)) paper = paper2;
					}
				}
				else if (paper2.Width >= square_required && paper2.Height >= min_width &&
					paper2.Width * paper2.Height < paper.Width * paper.Height)
				{
					// Even if logical, it is wrong to return the next bigger paper possible: No need in paper too big
					if (paper2.Height == 0 || min_width == 0) paper = paper2;
					else if (Math.Abs((double)paper2.Width / paper2.Height - square_required / min_width) <=
						Math.Abs((double)paper.Width / paper.Height - square_required / min_width)) paper = paper2;
				}
			}

			return paper;
		}
		
		/// <summary>
		/// Saves the project compressed to a temporary file and reads it back, so printing works on
		/// a separate in-memory copy. The caller's file name, position, compression flag, password
		/// and change flags are restored afterwards. Returns null on failure or cancel; print_circ
		/// is remapped to the matching circuit in the copy only on success.
		/// </summary>
		private GalriVia.FTProject CopyProjectForPrinting(GalriVia.FTProject Project, ref GalriVia.FTCircuit print_circ)
		{
			GalriVia.FTProject exp_prj = Project;
			GalriVia.FTCircuit active_circ = print_circ;

			try
			{
				Func<ValdeVan.Common.Controls.CancellableProgressDialog, CancellationToken, Task> exp = (dlg, token) =>
				{
					string file_name = Project.file_name;
					long exp_pos = Project._f1e62_;
					bool is_compressed = Project._f1e63_;
					string password = exp_prj.circuit_tree.password;
					try
					{
						// If no temp file name can be had, the work ends before the project is
						// touched and returns null instead of a task.
						exp_prj.file_name = SharedResources.GetTempFileName();
					}
					catch
					{
						return null;
					}
					exp_prj._f1e63_ = true;    // save it compressed
					// The copy is written without a password so it can be read straight back
					// below.
					exp_prj.circuit_tree.password = null;

					// remember the change-flag in below circuits
					bool changed = Project._f2f49_;
					Dictionary<GalriVia.FTCircuit, bool> circ_changed_list = new Dictionary<GalriVia.FTCircuit, bool>();
					foreach (GalriVia.FTCircuit c in Project.GetAllCircuits())
					{
						circ_changed_list[c] = c._f2f49_;
					}

					XMLInOut in_out = new XMLInOut(_f132f_);
					in_out._f2b95_ = token;

					try
					{
						in_out.WriteProjectFile(exp_prj.file_name, exp_prj, false);
						// On a write or read error exp_prj stays the original project, and the
						// restore below still runs.
						exp_prj = in_out.XMLReadProject(exp_prj.file_name);
					}
					catch { }

					Project.file_name = file_name;
					Project._f1e62_ = exp_pos;
					Project._f1e63_ = is_compressed;
					Project.circuit_tree.password = password;

					_f1e66_(Project, exp_prj);    // retain print collection

					// restore change-flag of below circuits
					Project._f2f49_ = changed;
					foreach (GalriVia.FTCircuit c in circ_changed_list.Keys)
					{
						c._f2f49_ = circ_changed_list[c];
					}

					// Update active circuit -----------
					try
					{
						if (active_circ != null && exp_prj != null && !token.IsCancellationRequested)
						{
							foreach (GalriVia.FTCircuit c in exp_prj.circuit_tree)
							{
								// Circuits are matched by that key plus description, because the
								// reloaded copy holds new objects.
								if (c._f2e30_ == active_circ._f2e30_ && c.description == active_circ.description)
								{
									active_circ = c;
									break;
								}
							}
						}
					}
					catch { }
					// ---------------------------------

					try
					{
						if (exp_prj != null)
						{
							// The temp file is deleted only when it is not the project's own file,
							// which is the case when reading back failed.
							if (System.IO.File.Exists(exp_prj.file_name) && exp_prj.file_name != Project.file_name) 
								System.IO.File.Delete(exp_prj.file_name);
						}
					}
					catch { }

					if (exp_prj != null)
					{
						exp_prj.file_name = file_name;
					}
					// Cancellation is thrown only after all restoring is done, so a cancel never
					// leaves the project pointing at the temp file.
					token.ThrowIfCancellationRequested();
					return Task.CompletedTask;
				};

				using (var progress_form = new ValdeVan.Common.Controls.CancellableProgressDialog(AppName, SharedResources.TransProg("~ButtonCancel"), exp,
					100, ProgressBarStyle.Marquee))
				{
					progress_form.OperationName = Project.file_name;
					progress_form.InfoText = SharedResources.TransProg("~TitleWaitWhileLoading");

					if (progress_form.ShowDialog(this) != DialogResult.OK) return null;
				}
			}
			catch
			{
				return null;
			}

			print_circ = active_circ;
			return exp_prj;
		}

        private static void _f1e66_(FTProject src_prj, FTProject dest_prj)
		{
			try
			{
                if (!ReferenceEquals(src_prj, dest_prj) && src_prj != null && dest_prj != null && src_prj.print_collection != null)
                {
                    dest_prj._fc83_ = src_prj._fc83_;
                    dest_prj.print_collection = new List<FTCircuit.CircuitModuleItem>();

                    foreach (FTCircuit.CircuitModuleItem circ_ptr in src_prj.print_collection)
                    {
                        dest_prj.print_collection.Add(new FTCircuit.CircuitModuleItem(dest_prj.circuit_tree._f4363_(circ_ptr.circ.file_name), circ_ptr._fc96_, circ_ptr.ModuleDesignation));
                    }
                }
			}
			catch { }
		}

		private void _f1e68_(object sender, EventArgs e)
		{
			// While a compressed print job is still running, a second print request is ignored.
			if (_f1aea_) return;
			bool compressed_export = true;

			try
			{
				// The timers are paused during printing, and the finally block always restarts
				// them.
				_f8fc_.Stop();
				_f1b67_.Stop();
				_f1b68_.Stop();
				SaveRecoveryFile();

				if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count < 1) return;

				GalriVia.FTCircuit single_print_circ = _f1aca_ != null ? _f1aca_._fdac_ : null;
				// Without an open circuit, the first circuit of the project for which _f2daf_ is
				// false is printed.
				GalriVia.FTProject prj = single_print_circ != null ? _f1456_(single_print_circ) : _f1a5f_;

				if (single_print_circ == null && prj != null && prj.circuit_tree != null)
				{
					foreach (GalriVia.FTCircuit c in prj.circuit_tree)
					{
						if (!c._f2daf_)
						{
							single_print_circ = c;
							break;
						}
					}
				}

				// Only compressed projects are copied through a temp file before printing.
				if (prj == null || !prj._f1e63_)
				{
					compressed_export = false;
				}

				GalriVia.FTProject exp_prj = prj;

				if (compressed_export && exp_prj != null)
				{
					exp_prj = CopyProjectForPrinting(prj, ref single_print_circ);
					if (exp_prj == null) return;
				}

				if (exp_prj != null)
				{
					Func<ValdeVan.Common.Controls.CancellableProgressDialog, CancellationToken, Task> exp = (dlg, token) =>
					{
						_f229d_.Clear();

						FTDataBase.DataBaseReader storage = new FTDataBase.DataBaseReader(AppName, _f1a2e_, _f1b7b_, _f1aa9_._f22fe_);
						exp_prj.circuit_tree.RefreshDisplayTexts(exp_prj);

						foreach (object circ in exp_prj.circuit_tree)
						{
							string circ_name = ((GalriVia.FTCircuit)circ)._f2efc_(exp_prj);

							if (!_f229d_.ContainsKey(circ_name))
							{
								List<GalriVia.XMLInOut.DkiDbStruct> project = storage.ReadDkiDb(circ_name);

								if (project != null)
								{
									// The dictionary is checked again inside the lock, because
									// another thread may have added the key after the first check.
									lock (_f229d_)
									{
										if (!_f229d_.ContainsKey(circ_name))
										{
											_f229d_.Add(circ_name, project);
										}
									}
								}
							}
						}
						token.ThrowIfCancellationRequested();
						return Task.CompletedTask;
					};

					using (ValdeVan.Common.Controls.CancellableProgressDialog progress_form = new ValdeVan.Common.Controls.CancellableProgressDialog(
						AppName, SharedResources.TransProg("~ButtonCancel"), exp))
					{
						progress_form.OperationName = prj.file_name;
						progress_form.InfoText = SharedResources.TransProg("~TitleWaitWhileLoading");

						DialogResult db_result = progress_form.ShowDialog(this);

						// Both panes are refreshed even when loading was cancelled.
						if (_f1a93_ != null)  // trades
						{
							_f1a93_._f1d74_(prj);
						}

						if (_f1a94_ != null)  // trades
						{
							_f1a94_._f1d74_(prj);
						}

						if (libraryWindow != null)    // data base search pane
						{
							libraryWindow.LayoutLibrary();
						}

						if (db_result != DialogResult.OK)
						{
							return;
						}
					}
				}

				_f1e67_ = new PageSetupDialog(this, exp_prj, single_print_circ, _f1aca_ != null && _f1aca_._fdac_ != null ? _f1aca_._fdd4_ : -1, onlyCountPrinted);
				_f1e67_.Document = printDocument;

				System.Drawing.Printing.PaperSize def_size = printDocument.DefaultPageSettings.PaperSize;
				// Assigning the same paper size back makes the preview use it on the first page.
				printDocument.DefaultPageSettings.PaperSize = def_size;
					// Workaround because of a bug in PrintPreviewDialog - without it the page size gets adjusted only when changing dlgUp-/-Down, but not at the first view

				int sel_page_no = 0;

				if (single_print_circ != null)
				{
					// The circuit's selected page is cleared for the dialog and restored after
					// printing.
					sel_page_no = single_print_circ._fc94_;
					single_print_circ._fc94_ = 0;
				}

				if (_f1e67_.ShowDialog() == DialogResult.OK)
				{
					try
					{
						_f1e66_(exp_prj, prj);    // retain print collection

						onlyCountPrinted = _f1e67_.onlyCountPrinted;

						if (onlyCountPrinted && exp_prj.print_collection != null)
						{
							SharedResources.print_project = exp_prj;    // print job settings
						}

						_f1aa9_._f2371_ = printDocument.DefaultPageSettings.Margins.Left;
						_f1aa9_._f2372_ = printDocument.DefaultPageSettings.Margins.Top;
						_f1aa9_._f2373_ = printDocument.DefaultPageSettings.Margins.Right;
						_f1aa9_._f2374_ = printDocument.DefaultPageSettings.Margins.Bottom;

						GalriVia.UIFileDialog file_dlg;

						if (printDocument.PrinterSettings.PrintToFile)
						{
							file_dlg = new GalriVia.UIFileDialog(new XMLInOut(_f132f_)._f3c82_, true, "");

							if (exp_prj != null)
								file_dlg.SaveFile.FileName = System.IO.Path.GetFileNameWithoutExtension(exp_prj.file_name) + ".bin";

							// A single circuit print offers that circuit's name instead of the
							// project's name.
							if (!_f1e67_.checkBox_prjfiles_checked.Checked)
								file_dlg.SaveFile.FileName = System.IO.Path.GetFileNameWithoutExtension(single_print_circ.file_name) + ".bin";

							file_dlg.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
							file_dlg.SaveFile.AddExtension = true;

							file_dlg.SaveFile.Filter = SharedResources.TransProg("~FileTypeBinaryFiles") + " (*.bin)|*.bin|" + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";

							DialogResult dlg_ret = file_dlg.ShowDialog(this);
							file_dlg.Dispose();

							if (dlg_ret == DialogResult.OK)
							{
								printDocument.PrinterSettings.PrintFileName = file_dlg.SaveFile.FileName;
							}
							else
							{
								return;
							}
						}

						if (_f1aca_ != null && _f1aca_._fdac_ != null)
						{
							InvalidateAllViews(_f1aca_._fdac_, true);
						}

						Update();

						printDocument.PrintController = new System.Drawing.Printing.StandardPrintController();
						_f1e73_ = 0;

						Func<ValdeVan.Common.Controls.CancellableProgressDialog, CancellationToken, Task> exp2 = (dlg, token) =>
						{
							if (compressed_export)
							{
#if OTHER_VERSION // left out: FTProject.file_name_compressed of another model (no twin; _f1e63_ below is this model's compressed flag)
								exp_prj.file_name_compressed = null;
#endif
								exp_prj._f1e63_ = false;
							}
							return Task.CompletedTask;
						};

						if (compressed_export)
						{
							// For compressed jobs the progress form is modeless and the method
							// returns; _f1aea_ blocks new print requests until that job ends.
							_f1aea_ = true;
							_f1aeb_();

							var progress_form = new ValdeVan.Common.Controls.CancellableProgressDialog(AppName, SharedResources.TransProg("~ButtonCancel"), exp2);
							progress_form.OperationName = exp_prj != null ? exp_prj.file_name : single_print_circ._f2ed1_;
							progress_form.InfoText = SharedResources.TransProg("~MenuItemPrintFile");
							progress_form.Show(this);
							progress_form.Location = PointToScreen(new System.Drawing.Point(ClientRectangle.Right - progress_form.Width, ClientRectangle.Top));
							return;
						}
						else
						{
							using (var progress_form = new ValdeVan.Common.Controls.CancellableProgressDialog(AppName, SharedResources.TransProg("~ButtonCancel"), exp2))
							{
								progress_form.OperationName = exp_prj != null ? exp_prj.file_name : single_print_circ._f2ed1_;
								progress_form.InfoText = SharedResources.TransProg("~TitlePleaseWait");

								DialogResult db_result = progress_form.ShowDialog(this);

								_f1e67_.Dispose();
								_f1e67_ = null;

								// A cancelled or failed print removes any partly written print
								// file.
								if (db_result != DialogResult.OK && printDocument.PrinterSettings.PrintToFile && printDocument.PrinterSettings.PrintFileName != null)
								{
									try
									{
										System.IO.File.Delete(printDocument.PrinterSettings.PrintFileName);
									}
									catch { }
								}
							}
						}
					}
					catch
					{
						_f1e67_ = null;
						SharedResources.print_project = null;
						_f1e6f_ = null;
						_f1e70_ = new CancellationToken();
					}

					if (progressDialog != null)
					{
						progressDialog.SetValue(100);
						progressDialog.Close();
					}
				}

				if (_f1aca_ != null && _f1aca_._fdac_ != null)
				{
					_f1aca_._fdac_._fc94_ = sel_page_no;
					_f1aca_._fdac_.SetChangedFlag();
				}
			}
			catch { }
			finally
			{
				_f8fc_.Start();
				_f1b67_.Start();
				_f1b68_.Start();
			}
		}

		public void UpdateAutomaticData(GalriVia.FTProject Project, GalriVia.ProgressForm.SetProgressBarValueDelegate set_progress_val = null)
		{
			UpdateAutomaticData(Project, new CancellationToken(), set_progress_val);
		}

		/// <summary>
		/// Loads the component databases of every circuit, including its includes, once into the
		/// shared cache before loading the project. The trade panes are refreshed only when no
		/// progress callback is given.
		/// </summary>
		public void UpdateAutomaticData(GalriVia.FTProject Project, CancellationToken token, GalriVia.ProgressForm.SetProgressBarValueDelegate set_progress_val = null)
        {
			try
			{
				if (Project != null && Project.circuit_tree != null)
				{
					RemoveExportedDeletedCircuits(Project, !_f1aa9_._f2591_, set_progress_val == null);

					Project.circuit_tree.RefreshDisplayTexts(Project);
					FTDataBase.DataBaseReader FTSmartDB = new FTDataBase.DataBaseReader(AppName, _f1a2e_, _f1b7b_, _f1aa9_._f22fe_);

					// load the project's plastics db file into memory in order to avoid accessing it for each plastic attribute again and again
					foreach (object circ in Project.circuit_tree)
					{
						string circ_full_name = ((GalriVia.FTCircuit)circ)._f2efc_(Project);    // with includes
						if (!_f229d_.ContainsKey(circ_full_name))
						{
							System.Collections.Generic.List<XMLInOut.DkiDbStruct> smart_db = FTSmartDB.ReadDkiDb(circ_full_name);
							if (smart_db != null)
							{
								lock(_f229d_)
								{
									if (!_f229d_.ContainsKey(circ_full_name))
									{
										_f229d_.Add(circ_full_name, smart_db);
									}
                                }
							}
						}
					}

					Project.UpdateAutomaticData(_f132f_, _f229d_, _f1aa9_._f2591_, _f1069_, _f1ecd_, token, set_progress_val,
						new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory());

					if (set_progress_val == null)
                    {
						if (_f1a93_ != null)
						{
							_f1a93_._f1d74_(Project);
						}

						if (_f1a94_ != null)
						{
							_f1a94_._f1d74_(Project);
						}
					}
				}
			}
			catch { }
		}

		private void MenuItemPrintFile_Click(object sender, EventArgs e)
		{
			_f1e68_(sender, e);
		}

		public GalriVia.FTCircuit _f1e71_
		{
			get
			{
				return _f1e6e_;
			}
		}
		public bool _f1a99_;
		public bool _f1a9a_;
		public bool _f1a9b_;
		public bool _f1a9c_;
		private bool _f1aea_;
		private PageSetupDialog _f1e67_;
		private CancellationToken _f1e70_;
		private int _f1e73_;
	}
}
