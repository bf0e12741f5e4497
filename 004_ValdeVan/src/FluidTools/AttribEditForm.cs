/*
 * Part of a properties dialog for a single component: it lays out controls, fills the attribute
 * grids and handles the closing buttons. Helpers relabel coordinate fields, hide tab pages, grow
 * the form to fit the selected tab and move the comment box, all based on the edited object or the
 * checkbox state. SetupUserAttributes turns an attribute list into rows and sends each row to
 * either the catalogue grid or the user grid, depending on its flags. OK and Select both run
 * ButtonApply_Click before closing; OK can also move the objects returned by _f351d_(true) into
 * the view's circuit. Most methods swallow exceptions, so a failure leaves the dialog partly
 * updated rather than throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using System.Drawing.Drawing2D;
using Options = GalriVia.Options;


namespace FluidTools
{
	public partial class ObjectPropertiesDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// The text depends on prj._f4381_: when it is set, "#" in the translated text is replaced
		/// by the current delimiter character. Visibility comes from whichever tab is selected at
		/// the time of the call.
		/// </summary>
		private void UpdateDelimiterLinkLabel()
		{
			try
			{
				if (prj != null && linklabel_delim != null)
				{
					if (prj._f4381_)
					{
						linklabel_delim.Text = SharedResources.TransProg("~CharacterIsUsedAsDelimiter").Replace("#", prj.GetLinkDelimiter().ToString());
					}
					else
					{
						linklabel_delim.Text = SharedResources.TransProg("~SetupAttributeDelimiter");
					}

					if (tabControlProperties.SelectedTab == tabPageText)
					{
						linklabel_delim.Visible = true;
					}
					else
					{
						linklabel_delim.Visible = false;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Only _e169_ and _e16a_ change the labels; every other type keeps its default position
		/// and size captions.
		/// </summary>
		private void SetupCoordinateLabels(FTComponent c)
		{
			if (c.ClassType == FTObject.ObjectType._e169_)
            {
				labelLeft.Text = SharedResources.TransProg("~LabelCircleCenter") + " cx";
				labelTop.Text = SharedResources.TransProg("~LabelCircleCenter") + " cy";
				labelWidth.Text = SharedResources.TransProg("~LabelRadius") + " rx";
				labelHeight.Text = SharedResources.TransProg("~LabelRadius") + " ry";
            }
			else if (c.ClassType == FTObject.ObjectType._e16a_)
			{
				// For _e16a_ the size group holds the end point, so the width and height fields
				// carry that point's x and y rather than a size.
				groupBoxPosition.Text = SharedResources.TransProg("~LineStartPoint");
				groupBoxSize.Text = SharedResources.TransProg("~LineEndPoint");
				labelLeft.Text = SharedResources.TransProg("                    x");
				labelTop.Text = SharedResources.TransProg("                    y");
				labelWidth.Text = SharedResources.TransProg("                    x");
				labelHeight.Text = SharedResources.TransProg("                    y");
			}
		}

		/// <summary>
		/// Does nothing for a page that is not shown. A removed page is recorded in _f258_ only
		/// once, so repeated calls add no duplicates.
		/// </summary>
		private void RemoveTabPage(TabPage page)
		{
			if (tabControlProperties.TabPages.Contains(page))
			{
				tabControlProperties.TabPages.Remove(page);
				if (!_f258_.Contains(page))
                    _f258_.Add(page);
			}
		}

		/// <summary>
		/// _f14f4_ is the minimum tab height. With _f14f4_ = 400 and a selected tab 350 high, the
		/// form and tab control both grow by 50. The dialog never shrinks here. The buttons are
		/// then re-anchored _f14f5_ above the client bottom, and the checkbox is centred vertically
		/// on the Apply button.
		/// </summary>
		private void AdjustHeightToSelectedTab()
		{
			try
			{
				if (tabControlProperties.SelectedTab != null)
				{
					int missing_height = _f14f4_ - tabControlProperties.SelectedTab.Height;
					if (missing_height > 0)
					{
						this.Height += missing_height;
						tabControlProperties.Height += missing_height;
						Rectangle client_rect = ClientRectangle;
						int button_top = client_rect.Height - _f14f5_;

                        ButtonApply.Top = button_top;
                        ButtonOK.Top = button_top;
                        ButtonCancel.Top = button_top;
                        buttonHelp.Top = button_top;
						checkBoxShowAllSettings.Top = button_top + (ButtonApply.Height - checkBoxShowAllSettings.Height) / 2;
						SharedResources.global_dlg_handle = Handle;
					}
				}
			}
			catch 
			{
			}

        }

		/// <summary>
		/// If the component with ID _f23d_ no longer exists, the dialog closes without applying.
		/// Otherwise edits are applied before the selection changes.
		/// </summary>
		private void ButtonSelect_Click(object sender, EventArgs e)
		{
			FTComponent c = circ.FindComponent(_f23d_);

			if (c == null)
			{
				Close();
				return;
			}

			ButtonApply_Click(sender, e);

			// select this component and deselect others
			_f23f_._f1fc2_(c);
			Close();
		}

		/// <summary>
		/// Height is adjusted by the change in Top so the text box's bottom edge stays put. If Top
		/// moves from 100 to 140, Height shrinks by 40. When shown, the box sits below
		/// buttonSourceRefComp with the same gap that separates buttonBrowse's bottom from
		/// buttonSourceRefComp's top.
		/// </summary>
		private void UpdateCommentLayout()
		{
			try
			{
				int old_top = richTextBoxText.Top;
				if (!checkBoxAttributeLink.Checked)
				{
					buttonSourceRefComp.Visible = false;
					buttonAppendSymbol.Visible = false;
					richTextBoxText.Top = buttonSourceRefComp.Top;
				}
				else
				{
					buttonSourceRefComp.Visible = true;
					buttonAppendSymbol.Visible = true;
					richTextBoxText.Top = buttonSourceRefComp.Bottom + buttonSourceRefComp.Top - buttonBrowse.Bottom;
				}
				richTextBoxText.Height += old_top - richTextBoxText.Top;
			}
			catch
			{
			}
		}

        #region UserAttributesDataGridView

        /// <summary>
        /// With setup_custom_db_attribs_only, existing rows are kept and only _f3971_ attributes
        /// other than DKIDescription are added. Attributes flagged _f3972_ are always skipped. Each
        /// attribute has its own try block, so one bad entry is dropped without stopping the loop.
        /// </summary>
        private void SetupUserAttributes(List<FTComponent.ComponentAttribute> attribs, bool setup_custom_db_attribs_only)
		{
			try
			{
				// When _f14de_ is set, the third column (index 2) is removed, matching rows that
				// then get no visible-checkbox cell.
				if (_f14de_ && dataGridViewUserAttributes.ColumnCount > 3)
				{
					dataGridViewUserAttributes.Columns.RemoveAt(2);
				}

				DataGridViewCellStyle grayed_out_style = new DataGridViewCellStyle();
				grayed_out_style.BackColor = Color.FromKnownColor(KnownColor.ControlLight);

				string circ_key = circ._f2efc_(prj);
				SharedResources.LanguageTable substitutions = null;

				substitutions = SharedResources.GetTranslationTable(circ, prj);

				dataGridViewUserAttributes.Tag = substitutions;

                // A null list is treated as empty.
                int no_attribs = attribs != null ? attribs.Count : 0;
				if (!setup_custom_db_attribs_only)
				{
					dataGridViewUserAttributes.Rows.Clear();
				}

				for (int i = 0; i < no_attribs; i++)
				{
					try
					{
						bool promoted_component_attrib = false;
						int line_factor = 1;
						FTComponent.ComponentAttribute a = attribs[i];
                        
						if (setup_custom_db_attribs_only && !a._f3971_)
							continue;

						if (a._f3972_)
						{
							continue;
						}

						DataGridViewTextBoxCell attrib_name = new DataGridViewTextBoxCell();
						string p_s = a.name;

						if (setup_custom_db_attribs_only && p_s != null && p_s == FTConst.DKIDescription)
						{
							continue;
						}

						SharedResources._f3457_(p_s);

						// A "~" name that _f343d_ resolves to text without a leading "~" is shown
						// resolved and greyed, and it becomes read-only in the user grid. The Tag
						// keeps the raw name.
						if (p_s.StartsWith("~") && SharedResources._f343d_(p_s, circ_key, false).StartsWith("~") == false)
						{
							p_s = SharedResources._f343d_(p_s, circ_key, false);
							attrib_name.Style = grayed_out_style;
							promoted_component_attrib = true;
						}

						attrib_name.Tag = a.name;

						// A name found in the translation table is displayed translated and
						// highlighted with the Info colour.
						if (substitutions != null && substitutions.id_texts.ContainsKey(p_s))
						{
							p_s = substitutions.id_texts[p_s];
							attrib_name.Style.BackColor = Color.FromKnownColor(KnownColor.Info);
						}
						attrib_name.Value = p_s;

						DataGridViewTextBoxCell attrib_value = new DataGridViewTextBoxCell();
						string p_v = a.value;
						SharedResources._f3458_(a.name, p_v);
						// The Tag stores the raw value before substitution. The cell is
						// highlighted only when _f2f0f_ actually changed the text.
						attrib_value.Tag = p_v;

						string temp_value;
						if (substitutions != null && ((temp_value = FTCircuit._f2f0f_(substitutions, p_v, circ._f2f0d_(prj))) != p_v))
                        {
                            p_v = temp_value;
                            attrib_value.Style.BackColor = Color.FromKnownColor(KnownColor.Info);
                        }

                        attrib_value.Value = p_v;

						// Rows grow for long text: a 170-character value gives 170/80+1 = 3 lines,
						// and a 120-character comment gives 120/50+1 = 3. The larger factor
						// multiplies the row height.
						if (p_v != null && p_v.Length > 80)
						{
							line_factor = Math.Max(line_factor, p_v.Length / 80 + 1);
						}

						DataGridViewCheckBoxCell visible = new DataGridViewCheckBoxCell();
						// Checked only when _f3970_ exists, is visible, and is still present in
						// circ.
						visible.Value = (a._f3970_ != null &&
							a._f3970_.GraphProps.visible &&
							circ.FindComponent(a._f3970_.ID) != null);

						DataGridViewTextBoxCell comment = new DataGridViewTextBoxCell();
						comment.Value = a.comment; 
						SharedResources._f3459_(a.name, a.comment);
						if (a.comment != null && a.comment.Length > 50)
						{
							line_factor = Math.Max(line_factor, a.comment.Length / 50 + 1);
						}

						DataGridViewRow row = new DataGridViewRow();
						row.Tag = a;
						row.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
						if (line_factor > 1)
						{
							row.Height *= line_factor;
						}
						row.Cells.Add(attrib_name);
						row.Cells.Add(attrib_value);
						if (!_f14de_)
						{
							row.Cells.Add(visible);
						}

						// Catalogue rows get no comment cell. All other rows, including
						// DKIDescription, go to the user grid with a comment cell.
						if (a._f3971_ && (a.name == null || a.name != FTConst.DKIDescription))
						{
							dataGridViewCatalogue.Rows.Add(row);
						}
						else
						{
							row.Cells.Add(comment);
							dataGridViewUserAttributes.Rows.Add(row);

							if (promoted_component_attrib)
							{
								attrib_name.ReadOnly = true;
							}
						}
					}
					catch
					{
					}
				}
			}
			catch
            {
            }
        }

        #endregion

        #region Event Handlers

		/// <summary>
		/// _f14fa_ is activated and raised both before and after Close, so it is brought forward
		/// again once the dialog is gone.
		/// </summary>
		private void ButtonCancel_Click(object sender, System.EventArgs e)
		{
			_f23f_.Activate();
			if (_f14fa_ != null)
			{
				_f14fa_.Activate();
				_f14fa_.BringToFront();
			}
			Close();
			if (_f14fa_ != null)
			{
				_f14fa_.Activate();
				_f14fa_.BringToFront();
			}
		}

        /// <summary>
        /// Apply always runs. The object move below happens only when _f38d_ is set and both
        /// circuits pass prj._f2e71_.
        /// </summary>
        private void ButtonOK_Click(object sender, System.EventArgs e)
		{
			ButtonApply_Click(sender, e);

			if (_f38d_)
			{
				try
				{
					if (_f23f_._f1aca_ != null)
					{
						DrawingView view = _f23f_._f1aca_;
						if (prj != null && circ._f2db1_ && prj._f2e71_(circ) && view._fdac_ != null && prj._f2e71_(view._fdac_))
						{
							FTComponent c = circ.FindComponent(_f23d_);
							if (c == null)
							{
								Close();
								return;
							}

							// Each _f2f44_(false) here has a matching _f2f46_ call after the move.
							circ._f2f44_(false);
							List<FTComponent> moved_objects = c._f351d_(true);
							if (moved_objects != null && moved_objects.Count > 0)
							{
								FTCircuit target_circ = view._fdac_;
								target_circ._f2f44_(false);
								target_circ._f2fb2_();

								FTCircuit.ComponentList<FTComponent> selection = _f14da_ != null ? _f14da_.GetSelectedComponents() : null;
								FTComponent anchor = null;
								PointD insert_pos = default(PointD);
								// Only a single selected component acts as an anchor; its
								// _f353c_() position becomes the insertion point.
								if (selection != null && selection.Count == 1)
								{
									anchor = selection[0];
									insert_pos = anchor._f353c_();
								}
								target_circ._ff61_();

								Point cursor_pos = Cursor.Position;
								cursor_pos = view._fe0c_.PointToClient(cursor_pos);
								// The cursor offset is in client pixels divided by _fdb4_(). For
								// example, x = 300 with _fdb4_() = 2 adds 150 to each origin.
								double offset_x = cursor_pos.X / view._fdb4_();
								double offset_y = cursor_pos.Y / view._fdb4_();

								foreach (FTComponent m in moved_objects)
								{
									m.SelectObject();
									m.GraphProps.origin.Offset(offset_x, offset_y);
									circ.Components.Remove(m);
									// With an anchor, the origin becomes insert_pos, pushed down
									// 24 for each visible layer-1+ component (other than the
									// anchor) whose extent touches a 10x10 box there. Two hits
									// give Y + 48. Because insert_pos carries over, later objects
									// stack below earlier ones.
									if (anchor != null)
									{
										foreach (FTComponent o in target_circ.Components)
										{
											if (o != anchor && o.GraphProps.visible && o.GraphProps.layer >= 1)
											{
												if (o.GraphProps.GetRealExtent().IntersectsWith(new RectangleD(insert_pos, new SizeD(10d, 10d))))
												{
													insert_pos.Y += 24d;
												}
											}
										}
										m.GraphProps.origin = insert_pos;
									}
									target_circ.Components.Add(m);
									target_circ.SetChangedFlag();
								}

								// A rubber-band selection is started at the cursor only when there
								// was no anchor. The move is recorded as "~ActionInsertObjects".
								FTCircuit.UpdateTextLinks(target_circ, prj, _f23f_._f132f_);
								if (anchor == null)
								{
									view.StartSelectionRectangle(cursor_pos);
								}
								_f23f_.InvalidateAllViews(target_circ, false);
								target_circ._f3009_("~ActionInsertObjects", true, false, circ._f3011_, false, false);
								target_circ._f2f46_();
							}
							circ._f2f46_();
						}
					}
				}
				catch
				{
				}

				_f23f_.Activate();
				if (_f14fa_ != null)
				{
					_f14fa_.Activate();
					_f14fa_.BringToFront();
				}
				Close();
				if (_f14fa_ != null)
				{
					_f14fa_.Activate();
					_f14fa_.BringToFront();
				}
			}
		}

		/// <summary>
		/// _f240_ is true while the chosen dialog is open. The order is: the circuit's own format
		/// page unless it inherits, then the inherited page if one is found, otherwise the program
		/// options.
		/// </summary>
		public void OpenDesignationFormat(Form ParentDlg)
		{
			_f240_ = true;

			if (!circ.designation_format.inherit)
			{
				_f23f_.OpenCircuitProps(circ, ProjectNodePropertiesDialog.DialogTab.TabDesignationFormat, null, ParentDlg);
			}
			else
			{
				FTTreeNode node = circ.GetInheritedFormatPage(prj);
				if (node != null)
					_f23f_._f1dd6_(_f23f_._f1456_(circ), node, null, ProjectNodePropertiesDialog.DialogTab.TabDesignationFormat, ParentDlg);
				else
					_f23f_._f1f0c_(ParentDlg, ProgramOptionsDialog.OptionsTab._e80_, Options.FTOptions.DesignationFormatStringUserDefined);
			}

			_f240_ = false;
		}

		/// <summary>
		/// The default system removes the third item. It first resets a selection of index 2 to 0,
		/// so the selected index never points at the removed item. Any other system re-adds
		/// "~SubSymbol" when fewer than 3 items exist.
		/// </summary>
		public void SetDesignatingSystem(FTComponent.DesignatingSystem designating_system)
		{
            if (designating_system == default(FTComponent.DesignatingSystem))
            {
                if (comboBoxSymbolType.SelectedIndex == 2)
                {
                    comboBoxSymbolType.SelectedIndex = 0;
                }
                if (comboBoxSymbolType.Items.Count > 2)
                {
                    comboBoxSymbolType.Items.RemoveAt(2);
                }
            }
            else if (comboBoxSymbolType.Items.Count < 3)
            {
                comboBoxSymbolType.Items.Add(SharedResources.TransProg("~SubSymbol"));
            }
		}


		#endregion

		/// <summary>
		/// Does nothing for circ itself. The caller's lists collect each other circuit once: the
		/// first time, it is marked changed and added to undo with its action name, and _f2fb2_ is
		/// called.
		/// </summary>
		private void SaveChangedAndUndo(List<FTCircuit> changed_circuits, List<FTCircuit> undo_circuits, 
			Hashtable undo_actions, FTCircuit term_circ, string action_name)
		{

			try
			{
				if (term_circ != circ)
				{
					if (changed_circuits.Contains(term_circ) == false)
					{
						term_circ._f2f44_(false);
						term_circ.SetChangedFlag();
						changed_circuits.Add(term_circ);
					}
					// A blank name falls back to the default, so the null check that follows is
					// always true.
					if (string.IsNullOrWhiteSpace(action_name) == true)
						action_name = "~ActionEditComponentProperties";

					if (action_name != null && undo_circuits.Contains(term_circ) == false)
					{
						undo_circuits.Add(term_circ);
						if (undo_actions.ContainsKey(term_circ) == false)
						{
							undo_actions[term_circ] = action_name;
						}
						term_circ._f2fb2_();
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Evaluates a given expression with a DataTable and returns whether it is true or false
		/// </summary>
		/// <param name="expression">
		/// An expression, such as "87 != 87"
		/// </param>
		private static bool Evaluate(string expression)
		{
			// The expression is a computed column on a single row. "87 != 87" yields false. An
			// expression that fails to parse is not caught here.
			DataTable dt = new DataTable();
			DataColumn column = new DataColumn("Eval", typeof(bool), expression);
			dt.Columns.Add(column);
			dt.Rows.Add(0);
			return (bool)dt.Rows[0]["Eval"];
		}


	}

}
