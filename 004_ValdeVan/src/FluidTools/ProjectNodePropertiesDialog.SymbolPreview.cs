using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using GalriVia;


namespace FluidTools
{
    public partial class ProjectNodePropertiesDialog : System.Windows.Forms.Form
    {
		/// <summary>
		/// Extract attribute names and values for components. 
		/// </summary>
		/// <param name="circuit">Circuit overriding component. This optional parameter. When specified, "compNode" may be null</param>
		/// <param name="compNode">Component node. When compNode is null, circuit must be specified</param>
		private void _f126a_(GalriVia.FTCircuit circuit, FTTreeNode compNode, System.Collections.ArrayList targetAttribs, Dictionary<string, bool> added_attribs)
		{
			// Any exception, such as a null compNode when circuit is also null, ends the fill
			// quietly, and rows already added stay in the grid.
			try
			{
				List<GalriVia.FTComponent.ComponentAttribute> attribs =
					circuit != null ? circuit.UserAttributes : compNode.UserAttributes;
				if (attribs != null)
				{
					DataGridViewCellStyle grayStyle = new DataGridViewCellStyle();
					grayStyle.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
					DataGridViewRow selectedRow = null;

					string circName = circuit != null ? circuit._f2efc_(prj) : compNode._f434a_();

					GalriVia.SharedResources.LanguageTable codeTable = null;
					if (_f2a72_.Tag != null && _f2a72_.Tag is GalriVia.SharedResources.LanguageTable)
					{
						codeTable = (GalriVia.SharedResources.LanguageTable)_f2a72_.Tag;
					}


					foreach (GalriVia.FTComponent.ComponentAttribute attr in attribs)
					{
						// Inherited are not displayed here since they exist
						if (!attr.inherited)
						{
							if (circ != null)
							{
								circ.GetAttributeValue(attr.name);
							}
							else
							{
								node.GetAttributeValue(attr.name);
							}
							// Rows are editable only when they come from the circuit, or from the
							// node itself when no circuit is set; rows reached through a parent
							// are read-only.
							bool editable = (circuit != null || circ == null && node == compNode) ? true : false;

							// Each attribute name is added only once
							if (!added_attribs.ContainsKey(attr.name))
							{
								bool disabled = false;
								added_attribs.Add(attr.name, true);

								DataGridViewTextBoxCell nameCell = new DataGridViewTextBoxCell();
								string name = attr.name;
								// if Name starts with ~ and its translation does not, show the translation and disable
								if (name.StartsWith("~") && !GalriVia.SharedResources._f343d_(name, circName, false).StartsWith("~"))
								{
									name = GalriVia.SharedResources._f343d_(name, circName, false);
									nameCell.Style = new DataGridViewCellStyle(grayStyle);
									disabled = true;
								}
								// The cell Tag keeps the raw attribute name, so a translated or
								// code-table label in Value does not replace the stored key.
								nameCell.Tag = attr.name;

								// The lookup uses the name after any translation, so a translated
								// name is matched in the code table by its shown text.
								if (codeTable != null && codeTable.id_texts.ContainsKey(name))
								{
									name = codeTable.id_texts[name];
									nameCell.Style.BackColor = Color.FromKnownColor(KnownColor.Info);
								}

								nameCell.Value = name;

								DataGridViewTextBoxCell valueCell = new DataGridViewTextBoxCell();
								string value = attr.value.ToString();
								// The Tag keeps the raw value text before any code-table lookup
								// replaces what is shown.
								valueCell.Tag = value;

								if (codeTable != null && codeTable.id_texts.ContainsKey(value))
								{
									value = codeTable.id_texts[value];
									valueCell.Style.BackColor = Color.FromKnownColor(KnownColor.Info);
								}

								valueCell.Value = value;

								DataGridViewButtonCell buttonCell = new DataGridViewButtonCell();

								GalriVia.DataGridViewDisableCheckBoxCell checkCell = new DataGridViewDisableCheckBoxCell();

								DataGridViewTextBoxCell commentCell = new DataGridViewTextBoxCell();
								commentCell.Value = attr.comment;
								commentCell.ToolTipText = attr.comment;

								DataGridViewRow row = new DataGridViewRow();
								row.Cells.AddRange(nameCell, valueCell, buttonCell, checkCell, commentCell);
								row.Tag = attr;
								if (selected_attrib_inner != null && attr.name == selected_attrib_inner)
									selectedRow = row;

								// Attributes that do not belong to the edited element are shown read-only
								if (!editable)
								{
									checkCell.Value = true;
									// Non-editable
									nameCell.ReadOnly = valueCell.ReadOnly = commentCell.ReadOnly = true;
									// This shared style replaces the gray or Info styles set above
									// on these cells.
									nameCell.Style = valueCell.Style = commentCell.Style = DataGridViewDisableCheckBoxCell.False;
								}

								if (targetAttribs != null && targetAttribs.Contains(attr.name))
								{
									buttonCell.Value = " " + GalriVia.SharedResources.TransProg("~ButtonFindTarget") + " ";
									checkCell.Enabled = true;
									checkCell.Style = GalriVia.DataGridViewDisableCheckBoxCell.True;
									if (compNode == null) buttonCell.Tag = null;
									else
									{
										buttonCell.Tag =
											(compNode.Parent != null) ?
												compNode.FindAttributeDefinitionNode(attr.name) : compNode;
										// When the lookup on the parent chain yields null, the
										// find button falls back to the component node itself.
										if (buttonCell.Tag == null) buttonCell.Tag = compNode;
									}
								}
								_f2a72_.Rows.Add(row);
								// ReadOnly is set again after the row is added, so a translated
								// "~" name stays read-only as a row in the grid.
								if (disabled)
								{
									nameCell.ReadOnly = true;
								}
								// The current cell is set after each row is added, once a row with
								// the name in selected_attrib_inner has been found, and it points at that row's
								// value column.
								if (selectedRow != null)
									_f2a72_.CurrentCell = selectedRow.Cells[1];
							} // if !added_attribs.ContainsKey
						} // if(!attr.inherited)
					} // foreach
				}

				// The recursion walks from the circuit to compNode and then up through each
				// parent, so attributes nearer the edited element claim a name first and a
				// parent's row with the same name is skipped.
				if (circuit != null)
				{
					if (compNode != null)
						_f126a_(null, compNode, targetAttribs, added_attribs);
				}
				else if (compNode.Parent != null)
				{
					// Add attributes from the parent node
					_f126a_(null, compNode.Parent, targetAttribs, added_attribs);
				}
			}
			catch { }
		}

		#region COMPONENT GRAPHICS
		private void OnSymbolPaint(object sender, PaintEventArgs e)
		{
			try
			{
				Graphics g = e.Graphics;
				Rectangle r = panelOrientationPreview.ClientRectangle;
				r.Inflate(-1, -1);

				// We reserve the space such that there is a border one pixel wide on the outside
				if (circ._f26b1_.landscape)
				{
					// In this branch the height shrinks by a quarter of the width and the
					// rectangle moves down by half of the difference. For a 100 by 100 area it
					// becomes 100 by 75 and is offset by 12.
					r.Height -= r.Width / 4;
					r.Offset(0, (r.Width - r.Height) / 2);
				}
				else
				{
					r.Width -= r.Height / 4;
					r.Offset((r.Height - r.Width) / 2, 0);
				}
				g.FillRectangle(Brushes.White, r);
				g.DrawRectangle(Pens.Black, r);
			}
			catch { }
		}
		private void OnSymbolSizeChanged()
		{
			try
			{
				panelOrientationPreview.Invalidate();
			}
			catch { }
		}
		#endregion COMPONENT GRAPHICS		
	}
}
