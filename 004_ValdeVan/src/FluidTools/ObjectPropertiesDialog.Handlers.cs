using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The component properties window: the setup the main window calls before showing it (SetupDialog, the inverse of
	/// what Apply (ButtonApply_Click) writes back) and the handlers its designer (ObjectPropertiesDialog.Designer.cs) attaches that no
	/// piece holds; handlers the pieces hold under another name are handed on to them.
	/// </summary>
	public partial class ObjectPropertiesDialog
	{
		/// <summary>The drawing of the tube whose designation a text shows (set when such a tube is picked), and its id.</summary>
		private FTCircuit wiring_circuit;
		private long tube_id;

		private static readonly string[] EventHandlerSeparator = { "\n" };

		/// <summary>
		/// Fills every page from the edited component. With <paramref name="first_time"/> the pages that do not apply
		/// to the component are taken out and the lists are filled; Apply calls it again (false) to show the result.
		/// Returns false when the component is gone.
		/// </summary>
		public bool SetupDialog(bool first_time)
		{
			SharedResources.DebugLog("SetupDialog(" + first_time + ") start", false);
			FTComponent c = circ.FindComponent(_f23d_);
			if (c == null)
				return false;
			_f240_ = true;
			// Each part is filled on its own, so a part that fails leaves the others filled.
			Try(() => UpdateFullComponentIDPreview(c.designation ?? ""));
			if (first_time)
				Try(() => SetupPages(c));
			Try(() => SetupIdentification(c));
			Try(() => SetupLayerList(c));
			Try(() =>
			{
				if (c.DKI != null)
					SetupDKIAttributes(c.DKI, !first_time);
				dataGridViewUserAttributes.Rows.Clear();
				SetupUserAttributes(c.UserAttributes, false);
			});
			Try(() => SetupText(c));
			Try(() => SetupDrawing(c));
			Try(() => SetupEventHandlers(c));
			Try(() =>
			{
				if (c.TerminalStrip != null && tabControlProperties.TabPages.Contains(tabPageTerminals))
					SetupTerminalStrip(c.TerminalStrip);
				if (c._e16b_ != null && tabControlProperties.TabPages.Contains(tabPageElectricCable))
				{
					numericUpDownWireCount.Value = Math.Max(numericUpDownWireCount.Minimum, Math.Min(numericUpDownWireCount.Maximum, c._e16b_.Count));
					SetupCableBundle(c._e16b_);
				}
				if (c.ClassType == FTObject.ObjectType._e164_ && _f11f8_ != null)
				{
					_f11f8_.style = c.GraphProps._f22f3_;
					_f11f8_._f8d0_ = TriConStyleChanged;
					_f11f8_.Setup();
				}
				SetupCoordinateLabels(c);
			});
			_f240_ = false;
			RenderPreview(c);
			SharedResources.DebugLog("SetupDialog end", false);
			return true;
		}

		private static void Try(Action part)
		{
			try
			{
				part();
			}
			catch
			{
			}
		}

		private void SetupIdentification(FTComponent c)
		{
			textBoxFullDesignation.Text = c.designation ?? "";
			textBoxPartNumber.Text = c.DKI != null ? (c.DKI.part_nr ?? "") : "";
			textBoxDescription.Text = c.DKI != null ? (c.DKI.description ?? "") : "";
			checkBoxDisplayInPartsLists.Checked = c._f127b_;
			_f14d8_ = c._f34d7_._f14d8_ > 0 ? c._f34d7_._f14d8_ : c._f9de_;
			comboBoxSymbolType.SelectedIndex = c._f34d7_._f14d8_ > 0 ? 2 : (c._f9de_ > 0 ? 1 : 0);
			comboBoxParentDesignation.Text = c._f34d7_._f14d8_ > 0 ? (c._f34d7_._f1d2b_ ?? "") : (c._f1d2c_ ?? "");
			checkBoxTreatAsContactActuator.Checked = c._f3a3c_ != null && c._f3a3c_._f3963_;
			checkBoxDoNotUseForLineDesignation.Checked = c._f3a3c_ != null && c._f3a3c_._f3964_;
			FTComponent tube_parent = c._f34ef_;
			_f1676_.Checked = tube_parent != null && tube_parent.GraphProps.visible;
			if (tabControlProperties.TabPages.Contains(tabPageDesignationDetails))
			{
				designationControl.Setup(c._f34d7_, c.designation, c.ID, circ, prj, null, textBoxFullDesignation, _f9e1_, _f23f_._f401_, OpenDesignationFormat, SetDesignatingSystem, Control.ModifierKeys != Keys.Shift);
				designationControl.set_as_toggle_only();
			}
		}

		private void SetupLayerList(FTComponent c)
		{
			comboBoxLayer.Items.Clear();
			FTCircuit.DrawingLayer[] layers = circ.DrawingLayers.Layers;
			for (int i = 1; i < layers.Length; i++)
			{
				string description = layers[i] == null || layers[i].description == null ? "" : layers[i].description;
				if (description.StartsWith("~")) description = SharedResources.TransProg(description);
				comboBoxLayer.Items.Add(i.ToString() + ": " + description);
			}
			if (c.GraphProps.layer >= 1 && c.GraphProps.layer - 1 < comboBoxLayer.Items.Count)
				comboBoxLayer.SelectedIndex = c.GraphProps.layer - 1;
		}

		/// <summary>Takes out the pages that do not apply to the component and opens the requested one.</summary>
		private void SetupPages(FTComponent c)
		{
			FTObject.ObjectType type = c.ClassType;
			bool shape = type == FTObject.ObjectType._e167_ || type == FTObject.ObjectType._e169_ || type == FTObject.ObjectType._e168_ || type == FTObject.ObjectType._e16a_;
			if (c.GraphProps.text_box == null) RemoveTabPage(tabPageText);
			if (type != FTObject.ObjectType.Bitmap) RemoveTabPage(tabPageImage);
			if (!shape && type != FTObject.ObjectType.Bitmap && type != FTObject.ObjectType.Text) RemoveTabPage(tabPageDrawing);
			if (c.TerminalStrip == null) RemoveTabPage(tabPageTerminals);
			if (c._e16b_ == null) RemoveTabPage(tabPageElectricCable);
			if (type != FTObject.ObjectType._e164_) RemoveTabPage(tabPageRepresentation);
			if (!SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation)) RemoveTabPage(tabPageDesignationDetails);
			// Connection labels are offered only for components with visible connectors.
			bool connectors = false;
			foreach (FTConnector con in c.GetAllConnectors())
				if (con.GraphProps.visible) { connectors = true; break; }
			if (!connectors) RemoveTabPage(tabPageConnectionLabels);
			// The simulation pages (parameters, error model) belong to the simulation program.
			if (!SharedResources._f3369_(SharedResources._f3363_.Simulation))
			{
				RemoveTabPage(tabPageParameters);
				RemoveTabPage(tabPageErrorModel);
				RemoveTabPage(tabPageEventHandlers);
			}

			// The configurable valve and cylinder: the library's template of the symbol lists the selectable parts.
			FTComponent template = null;
			try
			{
				if (libraryWindow != null && c.DKI != null && !string.IsNullOrEmpty(c.DKI.sym_name))
				{
					FTCircuit lib = libraryWindow.GetSymbolBySymName(c.DKI.sym_name);
					if (lib != null && lib.Components.Count > 0) template = lib.Components[0];
				}
			}
			catch
			{
			}
			if (template != null && c.DKI.sym_name == "CONFDV")
			{
				_f909_ = c.GetAllConnectors().Length;
				SetupWayValve(c, template, _f909_);
			}
			else
			{
				_f909_ = 0;
				RemoveTabPage(tabPageConfigureValve);
			}
			bool cylinder = false;
			if (template != null && template.GraphProps.Layers != null)
				foreach (FTComponent.ComponentGraphics.LayerInfo layer in template.GraphProps.Layers)
					if (layer.name != null && layer.name.StartsWith("CT_")) { cylinder = true; break; }
			if (cylinder && c.DKI.sym_name != "CONFDV")
				SetupCylinder(c, template);
			else
				RemoveTabPage(tabPageConfigureCylinder);

			foreach (Control ctrl in _f16be_.Controls)
			{
				LabelCtrl._c2a6_ label = ctrl as LabelCtrl._c2a6_;
				if (label != null)
				{
					label.Visible = false;
					label._f4cd0_ = _f23f_.ShowCircuit;
				}
			}
			int index = 0;
			foreach (FTConnector con in c.GetAllConnectors())
			{
				if (!con.GraphProps.visible) continue;
				LabelCtrl._c2a6_ label = index < _f16be_.Controls.Count ? _f16be_.Controls[index] as LabelCtrl._c2a6_ : null;
				if (label == null) break;
				label.Visible = true;
				label._f4cd6_(con, con.designation);
				index++;
			}

			TabPage page = null;
			switch (tab)
			{
				case DialogTab._e5b_: page = null; break;
				default: page = null; break;
			}
			if (page != null && tabControlProperties.TabPages.Contains(page))
				tabControlProperties.SelectedTab = page;
		}

		private void SetupText(FTComponent c)
		{
			FTComponent.ComponentGraphics.FTTextBox box = c.GraphProps.text_box;
			if (box == null) return;
			checkBoxAttributeLink.Checked = box.IsLinkedText;
			string[] lines = box.IsLinkedText ? box.LinkNames : box.TextLines;
			richTextBoxText.Lines = lines ?? new string[0];
			colorDialogText.Color = box.color;
			checkBoxBackgroundColor.Checked = box._f2e82_ != Color.Transparent && box._f2e82_.A != 0;
			if (checkBoxBackgroundColor.Checked) colorDialogBackground.Color = box._f2e82_;
			buttonBackgroundColor.Enabled = checkBoxBackgroundColor.Checked;
			try
			{
				fontDialog.Font = SharedResources.GetFont(null, box.font_name, box.height, box._f242_);
			}
			catch
			{
			}
			radioLeft.Checked = box._f2ff8_ == FTComponent.ComponentGraphics.TextAlignHor.Left;
			radioHorizontalCenter.Checked = box._f2ff8_ == FTComponent.ComponentGraphics.TextAlignHor.Center;
			radioRight.Checked = box._f2ff8_ == FTComponent.ComponentGraphics.TextAlignHor.Right;
			radioTop.Checked = box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Top;
			radioVerticalCenter.Checked = box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Center;
			radioBottom.Checked = box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Bottom;
			FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle frame = box._f2dd3_;
			checkBoxFrameText.Checked = frame != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
			comboBoxFrameStyle.SelectedIndex = frame == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle._e195_ ? 1
				: frame == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.StadiumShape ? 2
				: frame == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Ellipse ? 3
				: (checkBoxFrameText.Checked ? 0 : Math.Max(0, Math.Min(3, _f14d4_)));
			comboBoxFrameStyle.Enabled = checkBoxFrameText.Checked;
			checkBoxFixedTextWidth.Checked = !box._f3677_;
			SetupTextLanguage(c);
			UpdateCommentLayout();
			UpdateDelimiterLinkLabel();
		}

		private void SetupDrawing(FTComponent c)
		{
			FillLengthUnits(comboBoxLeftUnit); FillLengthUnits(comboBoxTopUnit); FillLengthUnits(comboBoxWidthUnit); FillLengthUnits(comboBoxHeightUnit);
			FTComponent.ComponentGraphics g = c.GraphProps;
			double x = g.origin.X, y = g.origin.Y, w = g.extent.Width, h = g.extent.Height;
			FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] prims = g.Layers != null && g.Layers.Length > 0 ? g.Layers[0]._f37e1_ : null;
			bool has_prim = prims != null && prims.Length > 0;
			if (c.ClassType == FTObject.ObjectType._e169_ && has_prim)
			{
				w = prims[0].r1;
				h = prims[0].r2;
				textBoxArcEnd.Text = prims[0].end.ToString(_f138_);
				textBoxArcStart.Text = prims[0]._f2f9c_.ToString(_f138_);
			}
			else if (c.ClassType == FTObject.ObjectType._e16a_ && has_prim)
			{
				// The line is kept by its centre, length and rotation; the page shows its two end points.
				double length = prims[0].x2 - prims[0].x1;
				double cx = g.origin.X + g.extent.Width / 2.0, cy = g.origin.Y + g.extent.Height / 2.0;
				double a = g.rotation * Math.PI / 180.0;
				x = cx - length / 2.0 * Math.Cos(a); y = cy + length / 2.0 * Math.Sin(a);
				w = cx + length / 2.0 * Math.Cos(a); h = cy - length / 2.0 * Math.Sin(a);
			}
			textBoxLeft.Text = FormatLength(x, comboBoxLeftUnit);
			textBoxTop.Text = FormatLength(y, comboBoxTopUnit);
			textBoxWidth.Text = FormatLength(w, comboBoxWidthUnit);
			textBoxHeight.Text = FormatLength(h, comboBoxHeightUnit);
			// Apply compares against these to see whether the geometry was changed here.
			_f14dc_ = ParseLength(textBoxLeft.Text, comboBoxLeftUnit);
			old_top_cy = ParseLength(textBoxTop.Text, comboBoxTopUnit);
			_f14dd_ = ParseLength(textBoxWidth.Text, comboBoxWidthUnit);
			_f5c0a_ = ParseLength(textBoxHeight.Text, comboBoxHeightUnit);

			textBoxScaleX.Text = (c._f3993_ ? g.marker_scale_width : g._f247_).ToString(_f138_);
			textBoxScaleY.Text = (c._f3993_ ? g.marker_scale_height : g._f248_).ToString(_f138_);
			textBoxRotation.Text = g.rotation.ToString(_f138_);

			checkBoxLineColor.Checked = g.color != Color.Transparent && g.color.A != 0;
			if (has_prim && (c.ClassType == FTObject.ObjectType._e16a_ || c.ClassType == FTObject.ObjectType._e167_ || c.ClassType == FTObject.ObjectType._e169_ || c.ClassType == FTObject.ObjectType._e168_))
			{
				colorControl.color = prims[0].color;
				lineStyleControl.style = prims[0].style;
				lineWidthControl.thickness = prims[0].thickness;
				startCapControl.cap = prims[0]._f3527_;
				endCapControl.cap = prims[0]._f3528_;
				bool filled = prims[0]._f2e82_ != Color.Transparent && prims[0]._f2e82_.A != 0;
				checkBoxFillColor.Checked = filled;
				colorControlFill.color = filled ? prims[0]._f2e82_ : prims[0].color;
				colorControlFill.Enabled = filled;
				checkBoxLineColor.Checked = true;
			}
			else
			{
				colorControl.color = g.color;
			}
			colorControl.Enabled = checkBoxLineColor.Checked;
			radioButtonForeground.Checked = g.zLocation == FTComponent.ComponentGraphics.ZLocation.Foreground;
			radioButtonBackground.Checked = g.zLocation == FTComponent.ComponentGraphics.ZLocation.Background;

			if (c.ClassType == FTObject.ObjectType.Bitmap && has_prim)
			{
				textBoxImageLink.Text = prims[0].image_link ?? "";
				checkBoxExternalLink.Checked = prims[0].is_linked;
			}
		}

		private void SetupEventHandlers(FTComponent c)
		{
			ComboBox[] combos = { comboBoxLeftClickAction, comboBoxLeftDoubleClickAction, comboBoxRightClickAction, comboBoxRightDoubleClickAction, comboBoxMouseOverAction };
			TextBox[] boxes = { textBoxLeftClickTarget, textBoxLeftDoubleClickTarget, textBoxRightClickTarget, textBoxRightDoubleClickTarget, textBoxMouseOverTarget };
			FTComponent.EventHandlerItem._f3969_[] kinds = { FTComponent.EventHandlerItem._f3969_._e19f_, FTComponent.EventHandlerItem._f3969_._e1a0_, FTComponent.EventHandlerItem._f3969_._e1a1_, FTComponent.EventHandlerItem._f3969_._e1a2_, FTComponent.EventHandlerItem._f3969_._e1a3_ };
			for (int i = 0; i < combos.Length; i++)
			{
				combos[i].Items.Clear();
				// Entry 0 is "no action"; Apply stores only the others.
				foreach (FTComponent.EventHandlerItem._f396a_ action in Enum.GetValues(typeof(FTComponent.EventHandlerItem._f396a_)))
					combos[i].Items.Add(new FTComponent.EventHandlerItem(kinds[i], "", action));
				combos[i].SelectedIndex = 0;
				boxes[i].Text = "";
				if (c.event_handlers == null) continue;
				foreach (FTComponent.EventHandlerItem handler in c.event_handlers)
				{
					if (handler._f396b_ != kinds[i]) continue;
					boxes[i].Text = handler.obj ?? "";
					combos[i].SelectedIndex = (int)handler._f520_;
				}
			}
		}

		/// <summary>The preview follows the page with a short delay (the 100 ms timer), so typing is not slowed down.</summary>
		private void RequestPreview()
		{
			if (_f240_) return;
			_f249_.Stop();
			_f249_.Start();
		}

		/// <summary>Timer tick: the preview of the component with the page's current settings is drawn.</summary>
		private void OnTimerTick(object sender, EventArgs e)
		{
			_f249_.Stop();
			FTComponent c = circ.FindComponent(_f23d_);
			if (c == null) { Close(); return; }
			RenderPreview(c);
		}

		private void UpdateExamplePreview(FTComponent c) { RenderPreview(c); }



		/// <summary>The typed value of a position / size box in drawing units (same reader as everywhere on the page).</summary>
		private double ComponentRectValue(string text, ComboBox unit) { return ParseLength(text, unit); }

		/// <summary>Apply's name for writing the valve page into the component.</summary>
		private void RebuildValveSymbol(FTComponent c, int pins, bool remove_lost_connector_obects) { ApplyWayValve(c, pins, remove_lost_connector_obects); }

		/// <summary>The symbol variant chosen on the variant page is shown: of the VARIANT layers only the chosen one stays visible.</summary>
		private void _f15c6_(FTComponent c)
		{
			try
			{
				int chosen = _f14ee_.SelectedVariant, n = 0;
				foreach (FTComponent.ComponentGraphics.LayerInfo layer in c.GraphProps.Layers)
				{
					if (layer.name == null || !layer.name.StartsWith("VARIANT")) continue;
					layer.visible = n++ == chosen;
				}
			}
			catch
			{
			}
		}

		// ---- form ----

		private void CompProps_Load(object sender, EventArgs e)
		{
			try
			{
				colorControl.Click += LineColorChanged;
				AdjustHeightToSelectedTab();
				UpdateDelimiterLinkLabel();
				ButtonCancel.Focus();
			}
			catch
			{
			}
		}

		/// <summary>Coming back to the window: a component deleted meanwhile closes it.</summary>
		private void CompProps_Activated(object sender, EventArgs e)
		{
			if (circ.FindComponent(_f23d_) == null)
				Close();
		}

		private void CompProps_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				_f249_.Stop();
				_f23f_.minorForms.Remove(this);
				if (_f14fa_ != null)
				{
					_f14fa_.Activate();
					_f14fa_.BringToFront();
				}
			}
			catch
			{
			}
		}

		private void tabControlProperties_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateDelimiterLinkLabel();
			AdjustHeightToSelectedTab();
		}

		/// <summary>On the text page Enter starts a new line; elsewhere it confirms the dialog.</summary>
		private void tabPageText_Enter(object sender, EventArgs e) { AcceptButton = null; }
		private void tabPageText_Leave(object sender, EventArgs e) { AcceptButton = ButtonOK; }

		// ---- text editing (the text box and its context menu) ----

		private void MenuItemCut_Click(object sender, EventArgs e) { richTextBoxText.Cut(); }
		private void MenuItemCopy_Click(object sender, EventArgs e) { richTextBoxText.Copy(); }
		private void MenuItemPaste_Click(object sender, EventArgs e) { richTextBoxText.Paste(DataFormats.GetFormat(DataFormats.UnicodeText)); }
		private void MenuItemDelete_Click(object sender, EventArgs e) { richTextBoxText.SelectedText = ""; }
		private void MenuItemSelectAll_Click(object sender, EventArgs e) { richTextBoxText.SelectAll(); }
		private void MenuItemUndo_Click(object sender, EventArgs e) { richTextBoxText.Undo(); }
		private void MenuItemRedo_Click(object sender, EventArgs e) { richTextBoxText.Redo(); }

		private void _f1441_(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool selection = richTextBoxText.SelectionLength > 0;
			MenuItemUndo.Enabled = richTextBoxText.CanUndo;
			MenuItemRedo.Enabled = richTextBoxText.CanRedo;
			MenuItemCut.Enabled = MenuItemCopy.Enabled = MenuItemDelete.Enabled = selection;
			MenuItemPaste.Enabled = Clipboard.ContainsText();
		}

		private void InsertCharacter(string str)
		{
			richTextBoxText.SelectedText = str;
			richTextBoxText.Focus();
		}

		private void buttonInsertMultiply_Click(object sender, EventArgs e) { InsertCharacter("\u00d7"); }
		private void buttonInsertBullet_Click(object sender, EventArgs e) { InsertCharacter("\u2022"); }
		private void buttonInsertThreeQuarters_Click(object sender, EventArgs e) { InsertCharacter("\u00be"); }
		private void buttonInsertHalf_Click(object sender, EventArgs e) { InsertCharacter("\u00bd"); }
		private void buttonInsertQuarter_Click(object sender, EventArgs e) { InsertCharacter("\u00bc"); }
		private void buttonInsertPlusMinus_Click(object sender, EventArgs e) { InsertCharacter("\u00b1"); }
		private void buttonInsertDiameter_Click(object sender, EventArgs e) { InsertCharacter("\u00d8"); }

		/// <summary>The system's character map, for characters not offered by the buttons.</summary>
		private void ButtonLaunchCharacterMap_Click(object sender, EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("charmap.exe");
			}
			catch
			{
			}
		}

		private void richTextBoxText_TextChanged(object sender, EventArgs e) { RequestPreview(); }

		private void richTextBoxText_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.A)
			{
				richTextBoxText.SelectAll();
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>Font of the text.</summary>
		private void buttonFont_Click(object sender, EventArgs e)
		{
			if (fontDialog.ShowDialog(this) == DialogResult.OK)
				RequestPreview();
		}

		/// <summary>Colour of the text.</summary>
		private void buttonColor_Click(object sender, EventArgs e)
		{
			if (colorDialogText.ShowDialog(this) == DialogResult.OK)
				RequestPreview();
		}

		/// <summary>Background colour of the text ("..." beside the background switch).</summary>
		private void buttonBackgroundColor_Click(object sender, EventArgs e)
		{
			if (colorDialogBackground.ShowDialog(this) == DialogResult.OK)
			{
				checkBoxBackgroundColor.Checked = true;
				RequestPreview();
			}
		}

		private void checkBoxBackgroundColor_CheckedChanged(object sender, EventArgs e)
		{
			buttonBackgroundColor.Enabled = checkBoxBackgroundColor.Checked;
			RequestPreview();
		}

		private void checkBoxFrameText_CheckedChanged(object sender, EventArgs e)
		{
			comboBoxFrameStyle.Enabled = checkBoxFrameText.Checked;
			RequestPreview();
		}

		private void comboBoxFrameStyle_SelectedValueChanged(object sender, EventArgs e) { RequestPreview(); }
		private void radioAlignment_CheckedChanged(object sender, EventArgs e) { RequestPreview(); }

		/// <summary>Text shows attributes: the find / variable buttons appear and the text is shown linked.</summary>
		private void checkBoxAttributeLink_CheckedChanged(object sender, EventArgs e)
		{
			UpdateCommentLayout();
			RequestPreview();
		}

		private void ButtonShowTranslationTable_Click(object sender, EventArgs e) { toolStripButtonShowTranslationTable_Click(sender, e); }

		/// <summary>Entering a label / name box selects its text.</summary>
		private void _f161c_(object sender, EventArgs e)
		{
			TextBox box = sender as TextBox;
			if (box != null) box.SelectAll();
		}

		private void textBoxDescription_TextChanged(object sender, EventArgs e) { RequestPreview(); }
		private void _f15e6_(object sender, EventArgs e) { RequestPreview(); }

		/// <summary>Part number typed: it can be looked up only when there is one.</summary>
		private void textBoxPartNumber_TextChanged(object sender, EventArgs e)
		{
			buttonFind.Enabled = textBoxPartNumber.Text.Trim().Length > 0;
		}

		/// <summary>"Find" the part number in the catalogue: the description and the catalogue attributes come from the found entry.</summary>
		private void buttonFind_Click(object sender, EventArgs e)
		{
			try
			{
				string lang = circ._f2efb_(prj);
				List<XMLInOut.DkiDbStruct> db = _f23f_.GetDKIDBList(lang);
				if (db == null) return;
				string part_nr = textBoxPartNumber.Text.Trim();
				foreach (XMLInOut.DkiDbStruct entry in db)
				{
					if (entry.partno != null && string.Equals(entry.partno.Trim(), part_nr, StringComparison.OrdinalIgnoreCase))
					{
						if (!string.IsNullOrEmpty(entry.descrip))
							textBoxDescription.Text = entry.descrip;
						return;
					}
				}
				MessageBox.Show(this, SharedResources.TransProg("~MessageNoMatchingDataFound"), "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch
			{
			}
		}

		// ---- catalogue and user attribute tables ----

		private static void CopyRows(DataGridView grid)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (DataGridViewRow row in grid.SelectedRows)
			{
				if (row.IsNewRow) continue;
				sb.Append(row.Cells[0].Value).Append('\t').Append(row.Cells[1].Value).Append(Environment.NewLine);
			}
			if (sb.Length > 0) Clipboard.SetText(sb.ToString());
		}

		private static void DeleteRows(DataGridView grid)
		{
			foreach (DataGridViewRow row in grid.SelectedRows)
				if (!row.IsNewRow) grid.Rows.Remove(row);
		}

		private void _f1616_(object sender, EventArgs e) { CopyRows(dataGridViewCatalogue); }
		private void _f1617_(object sender, EventArgs e) { CopyRows(dataGridViewCatalogue); DeleteRows(dataGridViewCatalogue); RequestPreview(); }
		private void _f1618_(object sender, EventArgs e) { DeleteRows(dataGridViewCatalogue); RequestPreview(); }

		/// <summary>"Edit" of the catalogue table: the value of the current row is opened for editing.</summary>
		private void toolStripButtonDKIEdit_Click(object sender, EventArgs e)
		{
			if (dataGridViewCatalogue.CurrentRow != null && !dataGridViewCatalogue.CurrentRow.IsNewRow)
			{
				dataGridViewCatalogue.CurrentCell = dataGridViewCatalogue.CurrentRow.Cells[1];
				dataGridViewCatalogue.BeginEdit(true);
			}
		}

		private void _f161b_(object sender, DataGridViewCellEventArgs e) { RequestPreview(); }

		private void _f161a_(object sender, EventArgs e)
		{
			bool selection = dataGridViewCatalogue.SelectedRows.Count > 0;
			toolStripButtonDKICut.Enabled = toolStripButtonDKICopy.Enabled = toolStripButtonDKIDelete.Enabled = selection;
		}

		private void _f1610_(object sender, EventArgs e) { CopyRows(dataGridViewUserAttributes); }
		private void _f1611_(object sender, EventArgs e) { CopyRows(dataGridViewUserAttributes); DeleteRows(dataGridViewUserAttributes); RequestPreview(); }
		private void _f1612_(object sender, EventArgs e) { DeleteRows(dataGridViewUserAttributes); RequestPreview(); }

		/// <summary>Pasted lines "name TAB value" become user attributes; an existing name takes the new value.</summary>
		private void toolStripButtonUserPaste_Click(object sender, EventArgs e)
		{
			try
			{
				if (!Clipboard.ContainsText()) return;
				foreach (string line in Clipboard.GetText().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] parts = line.Split('\t');
					if (parts[0].Trim().Length == 0) continue;
					DataGridViewRow existing = null;
					foreach (DataGridViewRow row in dataGridViewUserAttributes.Rows)
						if (!row.IsNewRow && (string)row.Cells[0].Value == parts[0]) { existing = row; break; }
					if (existing == null)
					{
						int index = dataGridViewUserAttributes.Rows.Add();
						existing = dataGridViewUserAttributes.Rows[index];
						existing.Cells[0].Value = parts[0];
					}
					existing.Cells[1].Value = parts.Length > 1 ? parts[1] : "";
				}
				RequestPreview();
			}
			catch
			{
			}
		}

		/// <summary>The "show" check boxes of the user table take effect at once.</summary>
		private void _f15ea_(object sender, DataGridViewCellEventArgs e)
		{
			if (dataGridViewUserAttributes.IsCurrentCellDirty)
				dataGridViewUserAttributes.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		private void _f1614_(object sender, DataGridViewCellEventArgs e) { RequestPreview(); }

		private void _f1613_(object sender, EventArgs e)
		{
			bool selection = dataGridViewUserAttributes.SelectedRows.Count > 0;
			toolStripButtonUserCut.Enabled = toolStripButtonUserCopy.Enabled = toolStripButtonUserDelete.Enabled = selection;
		}


		// ---- drawing properties ----

		private void _f39c_(object sender, EventArgs e) { RequestPreview(); }

		private void checkBoxLineColor_CheckedChanged(object sender, EventArgs e)
		{
			colorControl.Enabled = checkBoxLineColor.Checked;
			RequestPreview();
		}


		private void checkBoxHatching_CheckedChanged(object sender, EventArgs e)
		{
			groupBoxHatching.Enabled = checkBoxHatching.Checked;
			RequestPreview();
		}

		/// <summary>"Reset" of the drawing page: unscaled, unrotated.</summary>
		private void buttonReset_Click(object sender, EventArgs e)
		{
			textBoxScaleX.Text = (1.0).ToString(_f138_);
			textBoxScaleY.Text = (1.0).ToString(_f138_);
			textBoxRotation.Text = (0.0).ToString(_f138_);
			RequestPreview();
		}

		/// <summary>Picture file of an image object.</summary>
		private void buttonBrowseImage_Click(object sender, EventArgs e)
		{
			try
			{
				using (OpenFileDialog dlg = new OpenFileDialog())
				{
					dlg.Filter = SharedResources.TransProg("~FilterImages") + " (*.bmp;*.png;*.jpg;*.jpeg;*.gif;*.tif;*.tiff)|*.bmp;*.png;*.jpg;*.jpeg;*.gif;*.tif;*.tiff|" + SharedResources.TransProg("~FilterAllFiles") + " (*.*)|*.*";
					if (!string.IsNullOrEmpty(textBoxImageLink.Text) && File.Exists(textBoxImageLink.Text))
						dlg.InitialDirectory = Path.GetDirectoryName(textBoxImageLink.Text);
					if (dlg.ShowDialog(this) == DialogResult.OK)
						textBoxImageLink.Text = dlg.FileName;
				}
			}
			catch
			{
			}
		}

		private void checkBoxExternalLink_CheckedChanged(object sender, EventArgs e) { RequestPreview(); }
		private void textBoxImageLink_TextChanged(object sender, EventArgs e) { RequestPreview(); }

		// ---- event handlers page: "Browse..." offers the pages and the objects of the drawing as targets ----

		private void BrowseTarget(TextBox box, Control button)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			try
			{
				IEnumerable<FTCircuit> pages = prj != null && prj.circuit_tree != null ? (IEnumerable<FTCircuit>)prj.GetAllCircuits() : new[] { circ };
				foreach (FTCircuit page in pages)
				{
					string name = string.IsNullOrEmpty(page.description) ? Path.GetFileNameWithoutExtension(page.file_name) : page.description;
					if (!string.IsNullOrEmpty(name)) menu.Items.Add(name, null, (s, a) => box.Text = name);
				}
				menu.Items.Add(new ToolStripSeparator());
				foreach (FTComponent comp in circ.Components)
				{
					string name = comp.designation;
					if (!string.IsNullOrEmpty(name) && comp.GraphProps.layer >= 1) menu.Items.Add(name, null, (s, a) => box.Text = name);
				}
				menu.Show(button, new Point(0, button.Height));
			}
			catch
			{
			}
		}

		private void buttonBrowseLeftClickTarget_Click(object sender, EventArgs e) { BrowseTarget(textBoxLeftClickTarget, buttonBrowseLeftClickTarget); }
		private void buttonBrowseLeftDoubleClickTarget_Click(object sender, EventArgs e) { BrowseTarget(textBoxLeftDoubleClickTarget, buttonBrowseLeftDoubleClickTarget); }
		private void buttonBrowseRightClickTarget_Click(object sender, EventArgs e) { BrowseTarget(textBoxRightClickTarget, buttonBrowseRightClickTarget); }
		private void buttonBrowseRightDoubleClickTarget_Click(object sender, EventArgs e) { BrowseTarget(textBoxRightDoubleClickTarget, buttonBrowseRightDoubleClickTarget); }
		private void buttonBrowseMouseOverTarget_Click(object sender, EventArgs e) { BrowseTarget(textBoxMouseOverTarget, buttonBrowseMouseOverTarget); }

		// ---- configurable valve: exclusive choices, enabled only with a plate / pilot on the same side ----

		private void UpdateValveEnables()
		{
			checkBoxLeftExternalSupply.Enabled = checkBoxLeftDuctedPilotAirExhaust.Enabled = checkBoxLeftPilotAirExhaust.Enabled = checkBoxLeftPiloted.Checked || checkBoxLeftPneumaticSpring.Checked;
			checkBoxRightExternalSupply.Enabled = checkBoxRightDuctedPilotAirExhaust.Enabled = checkBoxRightPilotAirExhaust.Enabled = checkBoxRightPiloted.Checked || checkBoxRightPneumaticSpring.Checked;
			checkBoxDominantSignal.Enabled = IsDomeAllowed();
		}

		private static void UncheckWhenDisabled(object sender)
		{
			CheckBox box = sender as CheckBox;
			if (box != null && !box.Enabled) box.Checked = false;
		}

		private void checkBoxRightPilotAirExhaust_CheckedChanged(object sender, EventArgs e) { if (checkBoxRightPilotAirExhaust.Checked) checkBoxRightDuctedPilotAirExhaust.Checked = false; RefreshPreview(); }
		private void checkBoxRightDuctedPilotAirExhaust_CheckedChanged(object sender, EventArgs e) { if (checkBoxRightDuctedPilotAirExhaust.Checked) checkBoxRightPilotAirExhaust.Checked = false; RefreshPreview(); }
		private void checkBoxLeftPilotAirExhaust_CheckedChanged(object sender, EventArgs e) { if (checkBoxLeftPilotAirExhaust.Checked) checkBoxLeftDuctedPilotAirExhaust.Checked = false; RefreshPreview(); }
		private void checkBoxLeftDuctedPilotAirExhaust_CheckedChanged(object sender, EventArgs e) { if (checkBoxLeftDuctedPilotAirExhaust.Checked) checkBoxLeftPilotAirExhaust.Checked = false; RefreshPreview(); }
		private void checkBoxRightPneumaticSpring_CheckedChanged(object sender, EventArgs e) { UpdateValveEnables(); RefreshPreview(); }
		private void checkBoxRightPiloted_CheckedChanged(object sender, EventArgs e) { UpdateValveEnables(); RefreshPreview(); }
		private void checkBoxLeftPneumaticSpring_CheckedChanged(object sender, EventArgs e) { UpdateValveEnables(); RefreshPreview(); }
		private void checkBoxLeftPiloted_CheckedChanged(object sender, EventArgs e) { UpdateValveEnables(); RefreshPreview(); }
		private void _f912_(object sender, EventArgs e) { RefreshPreview(); }
		private void checkBoxRightPilotAirExhaust_EnabledChanged(object sender, EventArgs e) { UncheckWhenDisabled(sender); }
		private void checkBoxRightDuctedPilotAirExhaust_EnabledChanged(object sender, EventArgs e) { UncheckWhenDisabled(sender); }
		private void checkBoxRightExternalSupply_EnabledChanged(object sender, EventArgs e) { UncheckWhenDisabled(sender); }
		private void checkBoxLeftPilotAirExhaust_EnabledChanged(object sender, EventArgs e) { UncheckWhenDisabled(sender); }
		private void checkBoxLeftDuctedPilotAirExhaust_EnabledChanged(object sender, EventArgs e) { UncheckWhenDisabled(sender); }
		private void checkBoxLeftExternalSupply_EnabledChanged(object sender, EventArgs e) { UncheckWhenDisabled(sender); }

		/// <summary>Dominant signal: the side is chosen only with it.</summary>
		private void checkBoxDominantSignal_CheckedChanged(object sender, EventArgs e)
		{
			radioButtonLeft.Enabled = radioButtonRight.Enabled = checkBoxDominantSignal.Checked;
			if (!checkBoxDominantSignal.Checked) radioButtonLeft.Checked = radioButtonRight.Checked = false;
			RefreshPreview();
		}

		private void checkBoxDominantSignal_EnabledChanged(object sender, EventArgs e) { UncheckWhenDisabled(sender); }

		// ---- configurable cylinder ----

		/// <summary>The cylinder as chosen on the page, assembled on a copy and previewed.</summary>
		private void CylinderPreview()
		{
			if (_f240_) return;
			FTComponent c = circ.FindComponent(_f23d_);
			if (c == null) { Close(); return; }
			FTComponent clone = c.Clone(true, true, true);
			clone.GroupParent = null;
			clone.GraphProps.rotation = 0;
			clone.GraphProps._f247_ = clone.GraphProps._f248_ = 1;
			AssembleCylinder(clone, false);
			RenderPreview(clone);
		}

		/// <summary>Cushioning: its two kinds are chosen only with it.</summary>
		private void checkBoxCylinderCushioning_CheckedChanged(object sender, EventArgs e)
		{
			if (!checkBoxCylinderCushioning.Checked) checkBoxSelfAdjustingCushioning.Checked = checkBoxAdjustableCushioning.Checked = false;
			checkBoxSelfAdjustingCushioning.Enabled = checkBoxAdjustableCushioning.Enabled = checkBoxCylinderCushioning.Checked;
			CylinderPreview();
		}

		// ---- terminals (handled by the terminal strip code under its readable names) ----

	}
}
