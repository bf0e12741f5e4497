using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	public partial class ObjectPropertiesDialog : Form
	{
		/// <summary>
		/// Renders the preview from a clone, so nothing typed into the dialog reaches c here. Every
		/// failure is swallowed and the preview box keeps its previous image.
		/// </summary>
		private void RenderPreview(FTComponent c)
		{
			using (Graphics g = this.PreviewBox.CreateGraphics())
			{
				try
				{
					// Connectors, attributes and links are cloned as well, so the preview can show
					// connector markers and resolved text links.
					FTComponent preview_comp = c.Clone(true, true, true);
					if (preview_comp.GraphProps.text_box != null)
					{
						Font font = this.fontDialog.Font;
						preview_comp.GraphProps.text_box._f242_ = font.Style;
						preview_comp.GraphProps.text_box.font_name = font.Name;
						preview_comp.GraphProps.text_box.height = font.Size;
						preview_comp.GraphProps.text_box.color = this.colorDialogText.Color;
						preview_comp.GraphProps.text_box._f2e82_ = this.colorDialogBackground.Color;
						FTComponent.ComponentGraphics.TextAlignHor halign = preview_comp.GraphProps.text_box._f2ff8_;
						// The buttons are tested in order, so if several are checked the last one
						// wins. If none is checked, the alignment cloned from the component is
						// kept.
						if (this.radioLeft.Checked)
						{
							halign = FTComponent.ComponentGraphics.TextAlignHor.Left;
						}
						if (this.radioHorizontalCenter.Checked)
						{
							halign = FTComponent.ComponentGraphics.TextAlignHor.Center;
						}
						if (this.radioRight.Checked)
						{
							halign = FTComponent.ComponentGraphics.TextAlignHor.Right;
						}
						FTComponent.ComponentGraphics.TextAlignVer valign = preview_comp.GraphProps.text_box._f2ff7_;
						if (this.radioTop.Checked)
						{
							valign = FTComponent.ComponentGraphics.TextAlignVer.Top;
						}
						if (this.radioVerticalCenter.Checked)
						{
							valign = FTComponent.ComponentGraphics.TextAlignVer.Center;
						}
						if (this.radioBottom.Checked)
						{
							valign = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
						}
						preview_comp.GraphProps.text_box._f2ff8_ = halign;
						preview_comp.GraphProps.text_box._f2ff7_ = valign;
						if (this.checkBoxFrameText.Checked)
						{
							// The selected index is also stored in _f14d4_. Indexes 1 to 3 pick a
							// frame shape; any other value, including 0 and -1, gives Rect.
							int num = _f14d4_ = this.comboBoxFrameStyle.SelectedIndex;
							if (num == 1)
							{
								preview_comp.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle._e195_;
							}
							else if (num == 2)
							{
								preview_comp.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.StadiumShape;
							}
							else if (num == 3)
							{
								preview_comp.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Ellipse;
							}
							else
							{
								preview_comp.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect;
							}
						}
						else
						{
							preview_comp.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
						}
						preview_comp.GraphProps.text_box._f3677_ = !this.checkBoxFixedTextWidth.Checked;
						preview_comp.GraphProps.text_box.IsLinkedText = this.checkBoxAttributeLink.Checked;
						if (this.checkBoxAttributeLink.Checked)
						{
							// The lines are joined with "\n" and split again, and each tab becomes
							// one space, so "a\tb" is stored as "a b".
							preview_comp.GraphProps.text_box.LinkNames = string.Join("\n", this.richTextBoxText.Lines).Replace("\t", " ").Split('\n');
							try
							{
								if (preview_comp.GraphProps.text_box.LinkNames != null && preview_comp.GraphProps.text_box.LinkNames.Length != 0)
								{
									// The link ID array is reallocated only when its length
									// differs from the line count. A new array is all zero, so a
									// line with no AttribLinkIDs entry keeps 0. A reused array
									// keeps its old value for such a line.
									if (preview_comp.GraphProps.text_box.LinkIds == null || preview_comp.GraphProps.text_box.LinkIds.Length != preview_comp.GraphProps.text_box.LinkNames.Length)
									{
										preview_comp.GraphProps.text_box.LinkIds = new long[preview_comp.GraphProps.text_box.LinkNames.Length];
									}
									for (int i = 0; i < preview_comp.GraphProps.text_box.LinkNames.Length; i++)
									{
										if (this.AttribLinkIDs.ContainsKey(preview_comp.GraphProps.text_box.LinkNames[i]))
										{
											preview_comp.GraphProps.text_box.LinkIds[i] = this.AttribLinkIDs[preview_comp.GraphProps.text_box.LinkNames[i]];
										}
									}
								}
							}
							catch
							{
							}
							try
							{
								if (this.comboBoxTranslationDatabase.SelectedItem != null && this.comboBoxTranslationDatabase.SelectedItem is AdoDb.LanguageDef)
								{
									AdoDb.LanguageDef drawing_lang2 = (AdoDb.LanguageDef)this.comboBoxTranslationDatabase.SelectedItem;
									preview_comp.GraphProps.text_box._f22fc_ = drawing_lang2.name_id;
								}
							}
							catch
							{
								preview_comp.GraphProps.text_box._f22fc_ = null;
							}
							FTCircuit.UpdateTextLinks(preview_comp, this.circ, this.prj, null, this._f23f_._f132f_);
							// The control is enabled only when the first line carries a positive
							// link ID.
							if (preview_comp.GraphProps.text_box.LinkIds != null && preview_comp.GraphProps.text_box.LinkIds.Length != 0 && preview_comp.GraphProps.text_box.LinkIds[0] > 0)
							{
								this.buttonSourceRefComp.Enabled = true;
							}
							else
							{
								this.buttonSourceRefComp.Enabled = false;
							}
						}
						else
						{
							// A one-element list is built so the list-based localization call can
							// be applied to the preview component alone.
							FTCircuit.ComponentList<FTComponent> components2 = new FTCircuit.ComponentList<FTComponent>(1, this.circ.basic_unit);
							components2.Add(preview_comp);
							preview_comp.GraphProps.text_box.TextLines = string.Join("\n", this.richTextBoxText.Lines).Replace("\t", " ").Split('\n');
							preview_comp.GraphProps.text_box._f367e_ = null;
							if (SharedResources._f3369_(SharedResources._f3363_.CustomLanguages))
							{
								try
								{
									if (this.comboBoxTranslationDatabase.SelectedItem != null && this.comboBoxTranslationDatabase.SelectedItem is AdoDb.LanguageDef)
									{
										AdoDb.LanguageDef drawing_lang = (AdoDb.LanguageDef)this.comboBoxTranslationDatabase.SelectedItem;
										preview_comp.GraphProps.text_box._f22fc_ = drawing_lang.name_id;
									}
								}
								catch
								{
									preview_comp.GraphProps.text_box._f22fc_ = null;
								}
								SharedResources.LanguageTable localization_info = SharedResources.GetTranslationTable(this.circ, this.prj);
								FTCircuit._f2f05_(components2, this.circ, this.prj, localization_info, null);
							}
						}
					}
					if (preview_comp.ClassType == FTObject.ObjectType.Bitmap)
					{
						try
						{
							if (!string.IsNullOrEmpty(this.textBoxImageLink.Text) && System.IO.File.Exists(this.textBoxImageLink.Text))
							{
								// Only the first drawing of layer 0 gets the image. Its size is
								// set to the file's pixel size, and the bitmap is disposed once
								// the size has been read.
								preview_comp.GraphProps.Layers[0]._f37e1_[0].is_linked = true;
								preview_comp.GraphProps.Layers[0]._f37e1_[0].image_link = this.textBoxImageLink.Text;
								using (Bitmap bmp = new Bitmap(this.textBoxImageLink.Text))
								{
									preview_comp.GraphProps.Layers[0]._f37e1_[0].w = bmp.Size.Width;
									preview_comp.GraphProps.Layers[0]._f37e1_[0].h = bmp.Size.Height;
								}
							}
						}
						catch
						{
						}
					}
					try
					{
						if (this.textBoxScaleX.Text.Length > 0)
						{
							// Commas become dots before parsing, so "1,5" reads as 1.5. Empty or
							// unparsable text leaves the cloned value in place; this also applies
							// to the other numeric fields below.
							double x = double.Parse(this.textBoxScaleX.Text.Replace(',', '.'), _f138_);
							preview_comp.GraphProps._f247_ = x;
						}
					}
					catch
					{
					}
					try
					{
						if (this.textBoxScaleY.Text.Length > 0)
						{
							double y = double.Parse(this.textBoxScaleY.Text.Replace(',', '.'), _f138_);
							preview_comp.GraphProps._f248_ = y;
						}
					}
					catch
					{
					}
					try
					{
						if (this.textBoxRotation.Text.Length > 0)
						{
							double rot = double.Parse(this.textBoxRotation.Text.Replace(',', '.'), _f138_);
							preview_comp.GraphProps.rotation = rot;
						}
					}
					catch
					{
					}
					if (preview_comp.ClassType == FTObject.ObjectType._e167_)
					{
						FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] drawings2 = preview_comp.GraphProps.Layers[0]._f37e1_;
						try
						{
							if (this.textBoxWidth.Text.Length > 0)
							{
								double v = this.ParseLength(this.textBoxWidth.Text, this.comboBoxWidthUnit);
								drawings2[0].w = v;
							}
						}
						catch
						{
						}
						try
						{
							if (this.textBoxHeight.Text.Length > 0)
							{
								double v2 = this.ParseLength(this.textBoxHeight.Text, this.comboBoxHeightUnit);
								drawings2[0].h = v2;
							}
						}
						catch
						{
						}
					}
					if (preview_comp.ClassType == FTObject.ObjectType._e169_)
					{
						FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] drawings = preview_comp.GraphProps.Layers[0]._f37e1_;
						try
						{
							if (this.textBoxArcStart.Text.Length > 0)
							{
								double v3 = double.Parse(this.textBoxArcStart.Text.Replace(',', '.'), _f138_);
								drawings[0]._f2f9c_ = v3;
							}
						}
						catch
						{
						}
						try
						{
							if (this.textBoxArcEnd.Text.Length > 0)
							{
								double v4 = double.Parse(this.textBoxArcEnd.Text.Replace(',', '.'), _f138_);
								drawings[0].end = v4;
							}
						}
						catch
						{
						}
						try
						{
							if (this.textBoxWidth.Text.Length > 0)
							{
								double v5 = this.ParseLength(this.textBoxWidth.Text, this.comboBoxWidthUnit);
								drawings[0].r1 = v5;
							}
						}
						catch
						{
						}
						try
						{
							if (this.textBoxHeight.Text.Length > 0)
							{
								double v6 = this.ParseLength(this.textBoxHeight.Text, this.comboBoxHeightUnit);
								drawings[0].r2 = v6;
							}
						}
						catch
						{
						}
						// Layer 0's drawings are replaced by a single arc built from the edited
						// values. The last argument passes the inverse of _f36d6_.
						if (!FTCompare._f4083_(drawings[0]._f2f9c_) || !FTCompare._f4083_(drawings[0].end))
						{
							FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] arc = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[1];
							arc[0]._f36e4_(new PointD(drawings[0].x1, drawings[0].y1), drawings[0].r1, drawings[0].r2, drawings[0]._f2f9c_, drawings[0].end, drawings[0]._f36d5_, drawings[0].thickness, drawings[0]._f334b_, drawings[0]._f2e82_, drawings[0].style, drawings[0]._f3527_, drawings[0]._f3528_, !drawings[0]._f36d6_);
							preview_comp.GraphProps.Layers[0]._f37e4_(arc);
						}
					}
					// These flags come from the original c, not the clone. Each one gates which
					// editor settings are copied into layer 0 below.
					bool start_or_end_updated = c.ClassType == FTObject.ObjectType._e167_ || c.ClassType == FTObject.ObjectType._e169_ || c.ClassType == FTObject.ObjectType._e168_;
					bool thickness_style_caps_updated = start_or_end_updated || c.ClassType == FTObject.ObjectType._e16a_;
					bool params_updated = c.ClassType == FTObject.ObjectType._e169_;
					try
					{
						// Per-drawing colour is applied only to a layer holding exactly one
						// drawing. When it is, the component colour is made transparent so that
						// only the drawing's own colours show.
						if (start_or_end_updated && preview_comp.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1)
						{
							preview_comp.GraphProps.color = Color.Transparent;
							FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] array = preview_comp.GraphProps.Layers[0]._f37e1_;
							array[0].color = this.colorControl.color;
							if (this.colorControlFill.Enabled)
							{
								array[0]._f2e82_ = this.colorControlFill.color;
							}
							else
							{
								array[0]._f2e82_ = Color.Transparent;
							}
						}
						else if (this.colorControl.Enabled && !FTCompare.AreColorsSame(this.colorControl.color, preview_comp.GraphProps.color))
						{
							preview_comp.GraphProps.color = this.colorControl.color;
						}
					}
					catch
					{
					}
					try
					{
						if (params_updated && preview_comp.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1)
						{
							preview_comp.GraphProps.Layers[0]._f37e1_[0]._f36d6_ = this.radioButtonSector.Checked;
						}
					}
					catch
					{
					}
					try
					{
						if (start_or_end_updated && preview_comp.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1)
						{
							if (this.checkBoxHatching.Checked)
							{
								// The hatching is anchored to the preview's position and rotation,
								// which were parsed above, so those steps must come first.
								preview_comp.GraphProps.Layers[0]._f37c6_(this.hatchingControl.HatchingSettings, preview_comp.GraphProps._f247_, preview_comp.GraphProps._f248_, preview_comp.GraphProps.rotation, 1.0, this.radioButtonPie.Checked, this.checkBoxScaleAndRotateHatching.Checked, this.checkBoxScaleAndRotateHatching.Checked);
							}
							else
							{
								preview_comp.GraphProps.Layers[0]._f37c6_(null, 1.0, 1.0, 0.0, 1.0, true, true, true);
							}
						}
					}
					catch
					{
					}
					try
					{
						if (thickness_style_caps_updated && preview_comp.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1)
						{
							preview_comp.GraphProps.Layers[0]._f37e1_[0].thickness = this.lineWidthControl.thickness;
						}
					}
					catch
					{
					}
					try
					{
						if (thickness_style_caps_updated && preview_comp.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1)
						{
							preview_comp.GraphProps.Layers[0]._f37e1_[0].style = this.lineStyleControl.style;
						}
					}
					catch
					{
					}
					try
					{
						if (thickness_style_caps_updated && preview_comp.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1)
						{
							preview_comp.GraphProps.Layers[0]._f37e1_[0]._f3527_ = this.startCapControl.cap;
						}
					}
					catch
					{
					}
					try
					{
						if (thickness_style_caps_updated && preview_comp.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1)
						{
							preview_comp.GraphProps.Layers[0]._f37e1_[0]._f3528_ = this.endCapControl.cap;
						}
					}
					catch
					{
					}
					// For bottom or centre alignment the origin is shifted down before the text
					// rectangle is measured. For example, an extent height of 20 moves a centred
					// box by 10.
					PointD origin = preview_comp.GraphProps.origin;
					if (preview_comp.GraphProps.text_box != null)
					{
						if (preview_comp.GraphProps.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Bottom)
						{
							origin.Y += preview_comp.GraphProps.extent.Height;
						}
						else if (preview_comp.GraphProps.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Center)
						{
							origin.Y += preview_comp.GraphProps.extent.Height / 2.0;
						}
						RectangleD tb_rect2 = preview_comp.GraphProps.text_box._f369e_(origin);
						// The origin and extent are replaced by the measured text rectangle, so
						// the bitmap is sized to the text.
						preview_comp.GraphProps.origin.Y = tb_rect2.Y;
						preview_comp.GraphProps.extent.Height = tb_rect2.Height;
						preview_comp.GraphProps.extent.Width = tb_rect2.Width;
					}
					// Connector markers are added only while the connector tab page is present.
					if (this.tabControlProperties.TabPages.Contains(this.tabPageConnectionLabels))
					{
						foreach (Control ctrl in this._f16be_.Controls)
						{
							if (ctrl is LabelCtrl._c2a6_)
							{
								LabelCtrl._c2a6_ lbl = (LabelCtrl._c2a6_)ctrl;
								if (lbl._f4cd1_)
								{
									this.AddPreviewConnectorCircle(c, preview_comp, lbl._f4cca_);
								}
							}
						}
					}
					if (this.TabPageSymbolVariants != null && this._f14ee_ != null)
					{
						this._f15c6_(preview_comp);
					}
					if (preview_comp.ClassType == FTObject.ObjectType._e164_)
					{
						try
						{
							Bitmap previewBmp = this._f11f8_._f8d8_();
							if (previewBmp != null)
							{
								// The bitmap is centred on a white canvas the size of the preview
								// box. For example, a 100 px image on a 200 px canvas is drawn at
								// offset 50.
								Bitmap bmp2 = new Bitmap(this.PreviewBox.ClientSize.Width, this.PreviewBox.ClientSize.Height);
								using (Graphics graphics = Graphics.FromImage(bmp2))
								{
									graphics.Clear(Color.White);
									graphics.DrawImage(previewBmp, (bmp2.Width - previewBmp.Width) / 2, (bmp2.Height - previewBmp.Height) / 2);
									this.PreviewBox.Image = bmp2;
								}
							}
						}
						catch
						{
						}
					}
					else
					{
						preview_comp._f2e58_();
						Bitmap bmp = preview_comp.GetBitmap(g, this.PreviewBox.ClientSize.Width, this.PreviewBox.ClientSize.Height, 0.0, null);
						this.PreviewBox.Image = bmp;
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Adds a marker circle for one connector, but only when that connector belongs to c. The
		/// diameter is four preview pixels expressed in drawing units, using the larger scale of
		/// the two axes. For example, an extent of 100x50 in a 200x200 box gives mx 0.5, my 0.25
		/// and d 2.0.
		/// </summary>
		private void AddPreviewConnectorCircle(FTComponent c, FTComponent preview_comp, long connector_id)
		{
			try
			{
				FTConnector conn = this.circ._ff5e_(connector_id);
				if (conn != null && ReferenceEquals(conn.component, c))
				{
					double mx = preview_comp.GraphProps.extent.Width / this.PreviewBox.ClientSize.Width;
					double my = preview_comp.GraphProps.extent.Height / this.PreviewBox.ClientSize.Height;
					double d = Math.Max(my, mx) * 4.0;
					double convx = conn.GraphProps._f3a8a_.X;
					double convy = conn.GraphProps._f3a8a_.Y;
					// The layer is matched by reference in c and then drawn at the same index in
					// the clone. The loop is bounded by the shorter layer array.
					for (int i = 0; i < Math.Min(c.GraphProps.Layers.Length, preview_comp.GraphProps.Layers.Length); i++)
					{
						if (ReferenceEquals(c.GraphProps.Layers[i], conn.layer))
						{
							FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive crc = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
							crc._f36e1_(new PointD(convx, convy), d, d / 2.0, Color.Black, Color.Red, LineStyle.STY_STDLINE, true);
							preview_comp.GraphProps.Layers[i]._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[1]
							{
							crc
							});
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
		/// Lists drawing layers 1 to 255, and list index i-1 maps to layer i. Empty slots are
		/// filled with new layer objects in the circuit itself.
		/// </summary>
		private void PopulateLayerList()
		{
			try
			{
				FTComponent c = this.circ.FindComponent(this._f23d_);
				// If the component is no longer in the circuit, the dialog closes.
				if (c == null)
				{
					this.Close();
					return;
				}
				this.comboBoxLayer.SuspendLayout();
				this.comboBoxLayer.Items.Clear();
				for (int i = 1; i < 256; i++)
				{
					if (this.circ.DrawingLayers.Layers[i] == null)
					{
						this.circ.DrawingLayers.Layers[i] = new FTCircuit.DrawingLayer();
					}
					string layer_description = (this.circ.DrawingLayers.Layers[i].description != null) ? this.circ.DrawingLayers.Layers[i].description : "";
					this.comboBoxLayer.Items.Add(i + " " + layer_description);
				}
				int layer = c.GraphProps.layer;
				// A layer outside 0 to 255 falls back to layer 1.
				if (layer < 0 || layer > 255)
				{
					layer = 1;
				}
				this.comboBoxLayer.SelectedIndex = layer - 1;
				this.comboBoxLayer.ResumeLayout();
			}
			catch
			{
			}
		}

		/// <summary>
		/// A body whose first layer name ends in "0" clears and disables the rod selector. Any
		/// other body enables it, defaulting to the first rod item.
		/// </summary>
		private void _f366_(SymCtrl.SymbolComboBox body)
		{
			if (object.ReferenceEquals(this.comboBoxCylinderBody, body))
			{
				FTComponent cyl_body = this.comboBoxCylinderBody.SymDraw;
				if (cyl_body != null && cyl_body.GraphProps.Layers != null && cyl_body.GraphProps.Layers.Length != 0)
				{
					if (cyl_body.GraphProps.Layers[0].name.EndsWith("0"))
					{
						this.comboBoxPistonRod.SymDraw = null;
						this.comboBoxPistonRod.Enabled = false;
					}
					else
					{
						this.comboBoxPistonRod.Enabled = true;
						if (this.comboBoxPistonRod.SymDraw == null)
						{
							this.comboBoxPistonRod.SymDraw = (FTComponent)this.comboBoxPistonRod.items[0];
						}
					}
				}
			}
			this._f365_();
		}

		/// <summary>
		/// Fills the body, piston and rod selectors from the template layers and infers the current
		/// choices from c's layer names. _f240_ stays true meanwhile so that AssembleCylinder does
		/// nothing while the controls are being set.
		/// </summary>
		private void SetupCylinder(FTComponent c, FTComponent template_comp)
		{
			this._f240_ = true;
			Dictionary<string, FTComponent> body_rod_dict = new Dictionary<string, FTComponent>();
			try
			{
				this.comboBoxCylinderBody.items = new ArrayList();
				this.comboBoxCylinderBody._f8d0_ = this._f366_;
				this.comboBoxPiston.items = new ArrayList();
				this.comboBoxPiston._f8d0_ = this._f366_;
				this.comboBoxPistonRod.items = new ArrayList();
				this.comboBoxPistonRod._f8d0_ = this._f366_;
				this.comboBoxCylinderBody.SymDraw = (this.comboBoxPiston.SymDraw = (this.comboBoxPistonRod.SymDraw = null));
				this.checkBoxLeft.Checked = (this.checkBoxRight.Checked = false);
				this.checkBoxCylinderCushioning.Checked = (this.checkBoxAdjustableCushioning.Checked = (this.checkBoxSelfAdjustingCushioning.Checked = false));
				this._f36b_.Checked = true;
				this.trackBarPistonPosition.Value = 0;
				FTComponent.ComponentGraphics.LayerInfo[] layers = template_comp.GraphProps.Layers;
				foreach (FTComponent.ComponentGraphics.LayerInfo crc in layers)
				{
					FTComponent preview_c = new FTComponent(FTObject.ObjectType.Component);
					preview_c.DKI.description = this._f363_(crc.name);
					preview_c.GraphProps.Layers = new FTComponent.ComponentGraphics.LayerInfo[1];
					FTComponent.ComponentGraphics.LayerInfo new_crc = crc.Clone(true, true);
					preview_c.GraphProps.Layers[0] = new_crc;
					new_crc.reference_x = (new_crc.reference_y = 0.0);
					RectangleD preview_comp_rect = new_crc.GetRealExtent();
					preview_c.GraphProps.extent = new SizeD(preview_comp_rect.Width, preview_comp_rect.Height);
					// Template layer names must be unique, or Add throws and the whole setup is
					// abandoned.
					body_rod_dict.Add(crc.name, preview_c);
					if (crc.name.StartsWith("CT_"))
					{
						this.comboBoxCylinderBody.items.Add(preview_c);
					}
					if (crc.name.StartsWith("PS_"))
					{
						this.comboBoxPiston.items.Add(preview_c);
					}
					// Rod layers containing "D" are excluded from the rod list.
					if (crc.name.StartsWith("PRS_") && !crc.name.Contains("D"))
					{
						this.comboBoxPistonRod.items.Add(preview_c);
					}
				}
				try
				{
					// The selector lists end up in the reverse of template layer order.
					this.comboBoxCylinderBody.items.Reverse();
					this.comboBoxPiston.items.Reverse();
					this.comboBoxPistonRod.items.Reverse();
				}
				catch
				{
				}
				double con_px = 0.0;
				double pr_px = 0.0;
				bool pist_found = false;
				bool rodpist_found = false;
				bool dual_rod = false;
				bool multi_cu1 = false;
				FTComponent.ComponentGraphics.LayerInfo[] layers2 = c.GraphProps.Layers;
				foreach (FTComponent.ComponentGraphics.LayerInfo crc2 in layers2)
				{
					// Only layers that also exist in the template are examined.
					if (!body_rod_dict.ContainsKey(crc2.name))
					{
						continue;
					}
					if (crc2.name.StartsWith("CON"))
					{
						con_px = crc2.reference_x;
						if (crc2.name.EndsWith("1"))
						{
							this._f36b_.Checked = true;
						}
						else if (crc2.name.EndsWith("1EX"))
						{
							this._f369_.Checked = true;
						}
						else
						{
							this.radioButtonDoubleActingCylinder.Checked = true;
						}
					}
					if (crc2.name.StartsWith("MC_") && crc2.name.EndsWith("_L"))
					{
						multi_cu1 = true;
					}
					if (crc2.name.StartsWith("SPL_"))
					{
						this.checkBoxLeft.Checked = true;
					}
					if (crc2.name.StartsWith("SPR_"))
					{
						this.checkBoxRight.Checked = true;
					}
					if (crc2.name.StartsWith("CU_"))
					{
						this.checkBoxCylinderCushioning.Checked = true;
						if (!crc2.name.EndsWith("_1") && !crc2.name.EndsWith("_4"))
						{
							this.checkBoxAdjustableCushioning.Checked = true;
						}
						if (crc2.name.EndsWith("_4"))
						{
							this.checkBoxSelfAdjustingCushioning.Checked = true;
						}
					}
					if (crc2.name.StartsWith("PS_") || crc2.name.StartsWith("PT_"))
					{
						pr_px = crc2.reference_x;
						if (crc2.name.StartsWith("PT_"))
						{
							pist_found = true;
						}
						// A PT_ layer selects its PS_ counterpart in the piston list.
						string pist_body_name = crc2.name.Replace("PT_", "PS_");
						foreach (FTComponent piston_comp in this.comboBoxPiston.items)
						{
							if (piston_comp.GraphProps.Layers[0].name == pist_body_name)
							{
								this.comboBoxPiston.SymDraw = piston_comp;
								break;
							}
						}
					}
					if (!crc2.name.StartsWith("PRS_") && !crc2.name.StartsWith("PRT_"))
					{
						continue;
					}
					rodpist_found = true;
					if (crc2.name.StartsWith("PRT_"))
					{
						pist_found = true;
					}
					if (crc2.name.Contains("_D"))
					{
						dual_rod = true;
					}
					// The rod name is normalised, so "PRT_X_D" becomes "PRS_X" before the lookup.
					string rod_name = crc2.name.Replace("PRT_", "PRS_");
					rod_name = rod_name.Replace("_D", "");
					rod_name = rod_name.Replace("_C", "");
					if (!body_rod_dict.ContainsKey(rod_name))
					{
						continue;
					}
					this.comboBoxPistonRod.SymDraw = body_rod_dict[rod_name];
				}
				try
				{
					// The body is chosen from the rod, piston and dual-rod flags. A missing
					// template key throws here and leaves the body null, and it is then filled
					// from the first list item further down.
					if (!rodpist_found)
					{
						this.comboBoxCylinderBody.SymDraw = body_rod_dict["CT_S_0"];
					}
					else if (!pist_found && !dual_rod)
					{
						this.comboBoxCylinderBody.SymDraw = body_rod_dict["CT_S_1"];
					}
					else if (!pist_found && dual_rod)
					{
						this.comboBoxCylinderBody.SymDraw = body_rod_dict["CT_S_2"];
					}
					else if (pist_found && !dual_rod)
					{
						this.comboBoxCylinderBody.SymDraw = body_rod_dict["CT_T_1"];
					}
					else if (pist_found && dual_rod)
					{
						if (!multi_cu1)
						{
							this.comboBoxCylinderBody.SymDraw = body_rod_dict["CT_T_2_1"];
						}
						else
						{
							this.comboBoxCylinderBody.SymDraw = body_rod_dict["CT_T_2_2"];
						}
					}
				}
				catch
				{
				}
				double layout_multiplyer = 1.0;
				try
				{
					RectangleD con_rect = default(RectangleD);
					string con_name = "";
					FTComponent.ComponentGraphics.LayerInfo[] layers3 = c.GraphProps.Layers;
					foreach (FTComponent.ComponentGraphics.LayerInfo crc3 in layers3)
					{
						if (crc3.name.StartsWith("CON"))
						{
							con_name = crc3.name;
							con_rect = crc3.GetRealExtent();
							break;
						}
					}
					FTComponent.ComponentGraphics.LayerInfo[] layers4 = template_comp.GraphProps.Layers;
					foreach (FTComponent.ComponentGraphics.LayerInfo crc4 in layers4)
					{
						if (crc4.name == con_name)
						{
							RectangleD crcrect = crc4.GetRealExtent();
							// The ratio of the CON layer height in c to its height in the
							// template. For example, 40 against 20 gives 2, which brings distances
							// back to template scale.
							layout_multiplyer = con_rect.Height / crcrect.Height;
							break;
						}
					}
				}
				catch
				{
				}
				// For example, pr_px 50, con_px 10 and a multiplier of 2 give 20, which sets the
				// value to 2. A width of 8 or less leaves 0.
				double seg_width = (pr_px - con_px) / layout_multiplyer;
				if (seg_width > 32.0)
				{
					this.trackBarPistonPosition.Value = 4;
				}
				else if (seg_width > 24.0)
				{
					this.trackBarPistonPosition.Value = 3;
				}
				else if (seg_width > 16.0)
				{
					this.trackBarPistonPosition.Value = 2;
				}
				else if (seg_width > 8.0)
				{
					this.trackBarPistonPosition.Value = 1;
				}
				// The two sub-options are cleared and disabled unless the main option is checked.
				if (!this.checkBoxCylinderCushioning.Checked)
				{
					this.checkBoxSelfAdjustingCushioning.Checked = (this.checkBoxAdjustableCushioning.Checked = false);
				}
				this.checkBoxSelfAdjustingCushioning.Enabled = (this.checkBoxAdjustableCushioning.Enabled = this.checkBoxCylinderCushioning.Checked);
				if (this.comboBoxCylinderBody.SymDraw == null)
				{
					this.comboBoxCylinderBody.SymDraw = (FTComponent)this.comboBoxCylinderBody.items[0];
				}
				if (this.comboBoxPiston.SymDraw == null)
				{
					this.comboBoxPiston.SymDraw = (FTComponent)this.comboBoxPiston.items[0];
				}
				this.comboBoxCylinderBody.Setup();
				this.comboBoxPiston.Setup();
				this.comboBoxPistonRod.Setup();
			}
			catch
			{
			}
			// Cleared even after a failure, so later edits assemble again.
			this._f240_ = false;
		}

		private void AssembleCylinder(FTComponent c, bool remove_lost_connector_obects)
		{
			// Skipped while the selectors are being set up, so the controls are not applied to c
			// part-way through.
			if (!this._f240_)
			{
				c.AssembleCylinder(this.circ.Components, remove_lost_connector_obects, this.trackBarPistonPosition.Value, this.trackBarPistonPosition.Maximum, this._f36b_.Checked, this._f369_.Checked, this.radioButtonDoubleActingCylinder.Checked, this.checkBoxLeft.Checked, this.checkBoxRight.Checked, this.checkBoxCylinderCushioning.Checked, this.checkBoxAdjustableCushioning.Checked, this.checkBoxSelfAdjustingCushioning.Checked, this.comboBoxCylinderBody.SymDraw, this.comboBoxPiston.SymDraw, this.comboBoxPistonRod.SymDraw);
				try
				{
					if (this.trackBarPistonPosition.Maximum > 0)
					{
						// Scales _f357_ by value over maximum; for example, 2 of 4 gives half. A
						// maximum of 0 leaves _f358_ unchanged.
						this._f358_ = this._f357_ * this.trackBarPistonPosition.Value / this.trackBarPistonPosition.Maximum;
					}
				}
				catch
				{
				}
			}
		}
	}
}
