using ValdeVan.FluidTools;
using ValdeVan.FluidTools.FlexList.Adapter;
using FTControls;
using GalriVia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Runtime;
using System.Windows.Forms;


namespace FluidTools
{
    public partial class DrawingView : Form
    {
		/// <summary>
		/// Opens the in-place editor over a table cell; returns true only when a link-refs
		/// attribute is present and the editor is shown. The pending target point is reset to (-1,
		/// -1) on every exit.
		/// </summary>
		private bool OpenCellEditor(FTComponent cell_text_box, Point offset)
		{
			try
			{
				this.HideTableCellEditor();
				this._fdac_._f2f44_(false);
				this.HideTableButtons();
				bool result;
				// Nothing opens while _fe19_ is set or when the cell has no text box.
				if (cell_text_box != null && cell_text_box.GraphProps.text_box != null && !this._fe19_)
				{
					this._fe18_ = cell_text_box.GetAttributeValue("link-refs");
					this._fe1a_ = cell_text_box.GetAttributeValue("content-info");
					this._ff61_();
					this.InvalidateAllViews(true);
					if (this._fe18_ != null)
					{
						string[] linkRefs = this._fe18_.Split(";".ToCharArray());
						if (linkRefs != null && linkRefs.Length != 0)
						{
							this.ParentWnd._f1a9b_ = true;
							this.ParentWnd._f1aeb_();
							bool panelCreated = false;
							if (this.tableCellPanel == null)
							{
								this.tableCellPanel = new Panel();
								this.tableCellPanel.ForeColor = Color.Black;
								this.tableCellPanel.BorderStyle = BorderStyle.FixedSingle;
								panelCreated = true;
							}
							if (this.tableCellTextBox == null)
							{
								this.tableCellTextBox = new TextBox();
								this.tableCellTextBox.KeyPress += new KeyPressEventHandler(this.tableCellTextBox_KeyPress);
								this.tableCellTextBox.KeyDown += new KeyEventHandler(this.tableCellTextBox_KeyDown);
								this.tableCellTextBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this.tableCellTextBox_PreviewKeyDown);
								this.tableCellTextBox.AutoSize = false;
							}
							this.tableCellTextBox.Tag = new TableCellTag(cell_text_box.GroupParent.ID, cell_text_box.GraphProps.center._f3327_());
							Rectangle bounds = cell_text_box.GraphProps.GetRectangle(0.0, 0.0, 1.0);
							// Cell bounds are unscaled, so they are multiplied by zoom and shifted
							// by the offset; the extra 1 and the minus 1 in size keep the panel
							// inside the cell border.
							this.tableCellPanel.Location = new PointD((double)bounds.Location.X * this.zoom + (double)offset.X + 1.0, (double)bounds.Location.Y * this.zoom + (double)offset.Y + 1.0)._f3327_();
							this.tableCellPanel.Size = new SizeD((double)bounds.Size.Width * this.zoom - 1.0, (double)bounds.Height * this.zoom - 1.0)._f3327_();
							this.tableCellTextBox.BackColor = Color.FromArgb(199, 214, 240);
							// A non-empty _f367e_ takes precedence; otherwise the cell text is
							// shown and may be replaced by the linked value below.
							if (cell_text_box.GraphProps?.text_box?._f367e_?.Length > 0)
							{
								this.tableCellTextBox.Text = string.Join(Environment.NewLine, cell_text_box.GraphProps.text_box._f367e_);
							}
							else
							{
								this.tableCellTextBox.Text = string.Join(Environment.NewLine, cell_text_box.GraphProps.text_box.TextLines);
								try
								{
									FTProject project = this.ParentWnd._f1456_(this._fdac_);
									SharedResources.LanguageTable sharedContext = SharedResources.GetTranslationTable(this._fdac_, project);
									if (sharedContext != null)
									{
										string contentInfo = cell_text_box.GetAttributeValue("content-info");
										if (!string.IsNullOrEmpty(contentInfo))
										{
											string[] contentParts = contentInfo.Split(".".ToCharArray());
											if (contentParts != null && contentParts.Length > 1)
											{
												string[] objectIds;
												// A bracketed first part holds several ids separated
												// by ';'; only the first is used for display.
												if (contentParts[0].StartsWith("[O"))
												{
													objectIds = contentParts[0].Trim("[]".ToCharArray()).Split(new char[]
													{
														';'
													});
												}
												else
												{
													objectIds = new string[]
													{
														contentParts[0]
													};
												}
												long objectId;
												if (objectIds != null && long.TryParse(objectIds[0].Substring(1), out objectId))
												{
													FTComponent component = this._fdac_.FindComponent(objectId);
													FTLine line = this._fdac_._ff5a_(objectId);
													if (component == null && line == null && project != null)
													{
														FTCircuit owner;
														component = project.FindComponent(objectId, out owner);
														line = project._ff5a_(objectId, out owner);
													}
													if (component != null || line != null)
													{
														string linkedText = null;
														if (contentParts[1].StartsWith("user-attribute[") && contentParts[1].EndsWith("]"))
														{
															string attributeName = contentParts[1].Substring("user-attribute[".Length);
															attributeName = attributeName.Substring(0, attributeName.Length - 1);
															linkedText = ((component != null) ? component.GetAttributeValue(attributeName) : line.GetAttributeValue(attributeName));
														}
														else if (contentParts[1] == "description")
														{
															linkedText = ((component != null) ? component.DKI.description : line.DKI.description);
														}
														else if (contentParts[1] == "text")
														{
															// The "text" branch reads component without a null
															// check; a line-only match throws and is swallowed
															// by the catch below.
															if (component.GraphProps.text_box.IsLinkedText)
															{
																linkedText = string.Join(Environment.NewLine, component.GraphProps.text_box.LinkNames);
															}
															else
															{
																linkedText = string.Join(Environment.NewLine, component.GraphProps.text_box.TextLines);
															}
														}
														// When the converted value differs from the raw
														// linked text, the raw text is shown on the info
														// background color so it is edited instead of the
														// resolved value.
														if (FTCircuit._f2f0f_(sharedContext, linkedText, this._fdac_._f2f0d_(project)) != linkedText)
														{
															this.tableCellTextBox.BackColor = Color.FromKnownColor(KnownColor.Info);
															this.tableCellTextBox.Text = linkedText;
														}
													}
												}
											}
										}
									}
								}
								catch
								{
								}
							}
							// Multiline is turned on only when the text already contains a line
							// break.
							this.tableCellTextBox.Multiline = this.tableCellTextBox.Text.Contains(Environment.NewLine);
							// Font height is scaled by zoom and divided by the DPI scale so the
							// text matches the drawn cell size.
							this.tableCellTextBox.Font = SharedResources.GetFont(null, cell_text_box.GraphProps.text_box.font_name, cell_text_box.GraphProps.text_box.height * this.zoom / SharedResources.dpi_scale, cell_text_box.GraphProps.text_box._f242_);
							this.tableCellTextBox.BorderStyle = BorderStyle.None;
							this.tableCellPanel.Controls.Add(this.tableCellTextBox);
							this.tableCellTextBox.Dock = DockStyle.Fill;
							// The panel is added to DrawPanel only when just created; afterwards
							// it is reused and only shown.
							if (panelCreated)
							{
								this.DrawPanel.Controls.Add(this.tableCellPanel);
							}
							else
							{
								this.tableCellPanel.Show();
							}
							this.tableCellTextBox.Show();
							this.tableCellTextBox.Focus();
							result = true;
							return result;
						}
					}
				}
			}
			catch
			{
			}
			finally
			{
				this._fe1c_ = new Point(-1, -1);
			}
			return false;
		}

		/// <summary>
		/// Hides the table buttons and closes the popup menu; returns true if anything was hidden
		/// or closed.
		/// </summary>
		private bool HideTableButtons()
		{
			try
			{
				bool result = false;
				if (this.EditTablePopupButton.Visible)
				{
					this.EditTablePopupButton.Hide();
					result = true;
				}
				if (this.TablePropsButton.Visible)
				{
					this.TablePropsButton.Hide();
					result = true;
				}
				if (this._fdbf_ != EditMode._e19_ && this.contextMenuStripPopup.Visible)
				{
					this.contextMenuStripPopup.Close();
					result = true;
				}
				return result;
			}
			catch
			{
			}
			return false;
		}

		private void _f10c5_()
		{
			this._f11f0_.SetToolTip(this.EditTablePopupButton, SharedResources.TransProg(this.toolStripMenuItemEdit.Text));
			this._f11f0_.SetToolTip(this.TablePropsButton, SharedResources.TransProg(this.ContextMenuProperties.Text));
			if (!this.EditTablePopupButton.Visible)
			{
				this.EditTablePopupButton.Show();
			}
			if (!this.TablePropsButton.Visible)
			{
				this.TablePropsButton.Show();
			}
		}

		/// <summary>
		/// True while any in-place editor is active, so global key shortcuts stay off during text
		/// entry.
		/// </summary>
		public bool IsEditingText
		{
			get
			{
				try
				{
					if (this.tableCellTextBox != null && this.tableCellTextBox.Visible)
					{
						return true;
					}
					if (this.booksTreeView.Visible && this.booksTreeView.IsEditingText)
					{
						return true;
					}
					if (this._fdce_ == ViewKind._e48_ && this.partsListCtrl != null && this.partsListCtrl.IsEditingText)
					{
						return true;
					}
				}
				catch
				{
				}
				return false;
			}
		}

		public void HideTableCellEditor()
		{
			try
			{
				if (this.tableCellPanel != null && this.DrawPanel.Controls.Contains(this.tableCellPanel))
				{
					this.tableCellTextBox.Hide();
					this.tableCellPanel.Controls.Remove(this.tableCellTextBox);
					this.tableCellPanel.Hide();
				}
			}
			catch
			{
			}
		}

		public void tableCellTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			this._fdcc_ = false;
		}

		/// <summary>
		/// Return, Escape and Tab are swallowed here; their action runs in the PreviewKeyDown
		/// handler, which sees them before KeyDown.
		/// </summary>
		public void tableCellTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			this._fdcc_ = false;
			if (e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				return;
			}
			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				return;
			}
			if (e.KeyCode == Keys.Tab)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		public void tableCellTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			try
			{
				if (e.KeyCode == Keys.Return)
				{
					this.CommitCellEditor();
				}
				if (e.KeyCode == Keys.Escape)
				{
					this.HideTableCellEditor();
				}
				if (this.tableCellTextBox != null && this.tableCellTextBox.Visible && this.tableCellTextBox.Tag is TableCellTag)
				{
					TableCellTag cellProps = (TableCellTag)this.tableCellTextBox.Tag;
					// Tab and arrows commit first and then move to the neighbouring cell;
					// Shift+Tab moves left.
					if (e.KeyCode == Keys.Tab)
					{
						this.CommitCellEditor();
						this._f10d8_(cellProps, e.Shift ? -1 : 1, 0);
					}
					if (e.KeyCode == Keys.Down)
					{
						this.CommitCellEditor();
						this._f10d8_(cellProps, 0, 1);
					}
					if (e.KeyCode == Keys.Up)
					{
						this.CommitCellEditor();
						this._f10d8_(cellProps, 0, -1);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Adds the circuit once and marks it on first add only, so repeated edits in one circuit
		/// do not repeat the call.
		/// </summary>
		private void _f10cc_(FTCircuit circ, HashSet<FTCircuit> changedCircuits)
		{
			if (!changedCircuits.Contains(circ))
			{
				changedCircuits.Add(circ);
				circ._f2fb2_(true);
			}
		}

		/// <summary>
		/// Calls _f2f44_(false) once per circuit; CommitCellEditor pairs each entry with a later _f2f46_
		/// call.
		/// </summary>
		private void _f10cd_(FTCircuit circ, HashSet<FTCircuit> lockedCircuits)
		{
			if (!lockedCircuits.Contains(circ))
			{
				lockedCircuits.Add(circ);
				circ._f2f44_(false);
			}
		}

		/// <summary>
		/// Writes the text box contents back to every object listed in the cell's content-info,
		/// then hides the editor whether or not writing succeeded.
		/// </summary>
		private void CommitCellEditor()
		{
			try
			{
				if (this._fe1a_ != null)
				{
					HashSet<FTCircuit> changedCircuits = new HashSet<FTCircuit>();
					HashSet<FTCircuit> lockedCircuits = new HashSet<FTCircuit>();
					string[] contentRefs = this._fe1a_.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					// The split uses comma as separator and trims spaces around each value, so
					// "a, b" yields two values; if the value count differs from the reference count,
					// every reference gets the whole unsplit text instead.
					string[] values = this.tableCellTextBox.Text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
					string linkAttribute = null;
					List<FTObject> linkedObjects = new List<FTObject>();
					string linkedValue = null;
					if (contentRefs.Length != values.Length)
					{
						values = new string[contentRefs.Length];
						for (int n = 0; n < values.Length; n++)
						{
							values[n] = this.tableCellTextBox.Text;
						}
					}
					FTProject project = this.ParentWnd._f1456_(this._fdac_);
					if (project != null && project.StaticPosNo != null && project.StaticPosNo.EvaluatePosNo)
					{
						linkAttribute = project.StaticPosNo.AttributeName;
					}
					if (contentRefs != null && contentRefs.Length != 0)
					{
						for (int i = 0; i < contentRefs.Length; i++)
						{
							try
							{
								string contentRef = contentRefs[i];
								string value = values[i];
								string[] refParts = contentRef.Split(".".ToCharArray());
								if (refParts != null && refParts.Length > 1)
								{
									string[] objectIds = null;
									if (refParts[0].StartsWith("[O"))
									{
										objectIds = refParts[0].Trim("[]".ToCharArray()).Split(new char[]
										{
											';'
										});
									}
									else if (refParts[0].StartsWith("O"))
									{
										objectIds = new string[]
										{
											refParts[0]
										};
									}
									if (objectIds != null && objectIds.Length != 0)
									{
										foreach (string objectRef in objectIds)
										{
											try
											{
												long objectId;
												// Ids are written as a letter followed by digits,
												// for example "O123" gives 123; entries that do not
												// parse are skipped.
												if (long.TryParse(objectRef.Substring(1), out objectId))
												{
													// owner starts as the current circuit and is
													// replaced when the object is found only elsewhere
													// in the project, so lock, change and undo apply to
													// the circuit that holds the object.
													FTCircuit owner = this._fdac_;
													FTObject ftobject = this._fdac_._f2fe1_(objectId);
													if (ftobject == null && project != null)
													{
														ftobject = project._f2fe1_(objectId, out owner);
													}
													if (ftobject is FTComponent || ftobject is FTLine)
													{
														string circuitContext = owner._f2efc_(null);
														FTComponent component = ftobject as FTComponent;
														FTLine line = ftobject as FTLine;
														if (refParts[1].StartsWith("dki-attribute[") && refParts[1].EndsWith("]"))
														{
															string dkiName = refParts[1].Substring("dki-attribute[".Length);
															dkiName = dkiName.Substring(0, dkiName.Length - 1);
															FTComponent.ComponentAttribute componentAttribute = (component != null) ? component.DKI._f3a08_(dkiName) : line.DKI._f3a08_(dkiName);
															if (componentAttribute != null && componentAttribute.value != value)
															{
																this._f10cd_(owner, lockedCircuits);
																this._f10cc_(owner, changedCircuits);
																if (component != null)
																{
																	component.DKI.SetAttribute(dkiName, SharedResources._f343d_(dkiName, circuitContext, false), value, (componentAttribute != null) ? componentAttribute.comment : "");
																	if (project != null)
																	{
																		project.DeterminePositionNumbers(new FTCircuit.ComponentList<FTComponent>
																		{
																			component
																		}, new FlexListAdapterFactory().CreateProjectAdapter(project));
																	}
																}
																else
																{
																	line.DKI.SetAttribute(dkiName, SharedResources._f343d_(dkiName, circuitContext, false), value, (componentAttribute != null) ? componentAttribute.comment : "");
																	if (project != null)
																	{
																		project.DeterminePositionNumbers(new List<FTLine>
																		{
																			line
																		}, new FlexListAdapterFactory().CreateProjectAdapter(project));
																	}
																}
															}
														}
														else if (refParts[1].StartsWith("user-attribute[") && refParts[1].EndsWith("]"))
														{
															string attributeName = refParts[1].Substring("user-attribute[".Length);
															attributeName = attributeName.Substring(0, attributeName.Length - 1);
															string realAttributeName = (component != null) ? component._f3519_(attributeName) : line._f3519_(attributeName);
															string attributeValue = (component != null) ? component.GetAttributeValue(attributeName) : line.GetAttributeValue(attributeName);
															if (attributeValue != value)
															{
																this._f10cd_(owner, lockedCircuits);
																this._f10cc_(owner, changedCircuits);
																if (component != null)
																{
																	bool applyNow = true;
																	// When the edited attribute is the project's link
																	// attribute and it already had a non-empty value,
																	// the change is deferred and collected in
																	// linkedObjects so the user can be asked once, after
																	// all references are processed.
																	if (!string.IsNullOrEmpty(linkAttribute) && linkAttribute == attributeName && !string.IsNullOrEmpty(attributeValue) && attributeValue != value)
																	{
																		linkedObjects.Add(component);
																		applyNow = false;
																		linkedValue = value;
																	}
																	if (applyNow)
																	{
																		component.SetAttribute(attributeName, value, realAttributeName ?? "");
																		if (project != null)
																		{
																			project.DeterminePositionNumbers(new FTCircuit.ComponentList<FTComponent>
																			{
																				component
																			}, new FlexListAdapterFactory().CreateProjectAdapter(project));
																		}
																	}
																	if (attributeName == FTConst.DKIDescription && component.DKI != null)
																	{
																		component.DKI.description = value;
																	}
																}
																else
																{
																	bool applyNow = true;
																	if (!string.IsNullOrEmpty(linkAttribute) && linkAttribute == attributeName && !string.IsNullOrEmpty(attributeValue) && attributeValue != value)
																	{
																		linkedObjects.Add(line);
																		applyNow = false;
																		linkedValue = value;
																	}
																	if (applyNow)
																	{
																		line.SetAttribute(attributeName, value, realAttributeName ?? "");
																		if (project != null)
																		{
																			project.DeterminePositionNumbers(new List<FTLine>
																			{
																				line
																			}, new FlexListAdapterFactory().CreateProjectAdapter(project));
																		}
																	}
																	if (attributeName == FTConst.DKIDescription && line.DKI != null)
																	{
																		line.DKI.description = value;
																	}
																}
															}
														}
														else if (refParts[1] == "description")
														{
															// The description branch adds the circuit to
															// lockedCircuits even if the value turns out
															// unchanged; the change mark is taken only when it
															// differs.
															this._f10cd_(owner, lockedCircuits);
															if (component != null)
															{
																string description = component.DKI.description;
																if (value != description)
																{
																	this._f10cc_(owner, changedCircuits);
																	component.DKI.description = value;
																	// The description is mirrored into the description
																	// attribute, preferring the DKI attribute when one
																	// exists and otherwise the component's own
																	// attribute.
																	if (component.DKI._f3a08_(FTConst.DKIDescription) != null)
																	{
																		component.DKI.SetAttribute(FTConst.DKIDescription, SharedResources._f343d_(FTConst.DKIDescription, circuitContext, false), component.DKI.description, "");
																	}
																	else
																	{
																		component.SetAttribute(FTConst.DKIDescription, component.DKI.description, component._f3519_(FTConst.DKIDescription));
																	}
																}
															}
															else if (line != null)
															{
																string lineDescription = line.DKI.description;
																if (value != lineDescription)
																{
																	this._f10cc_(owner, changedCircuits);
																	line.DKI.description = value;
																	if (line.DKI._f3a08_(FTConst.DKIDescription) != null)
																	{
																		line.DKI.SetAttribute(FTConst.DKIDescription, SharedResources._f343d_(FTConst.DKIDescription, circuitContext, false), line.DKI.description, "");
																	}
																	else
																	{
																		line.SetAttribute(FTConst.DKIDescription, line.DKI.description, line._f3519_(FTConst.DKIDescription));
																	}
																}
															}
														}
														else if (refParts[1] == "text")
														{
															this._f10cd_(owner, lockedCircuits);
															if (component != null && component.GraphProps.text_box != null)
															{
																string currentText = null;
																if (component.GraphProps.text_box._f367e_ != null && component.GraphProps.text_box._f367e_.Length > 0)
																{
																	currentText = string.Join(Environment.NewLine, component.GraphProps.text_box._f367e_);
																}
																else if (component.GraphProps.text_box.LinkNames != null && component.GraphProps.text_box.LinkNames.Length > 0)
																{
																	currentText = string.Join(Environment.NewLine, component.GraphProps.text_box.LinkNames);
																}
																else if (component.GraphProps.text_box.TextLines != null && component.GraphProps.text_box.TextLines.Length > 0)
																{
																	currentText = string.Join(Environment.NewLine, component.GraphProps.text_box.TextLines);
																}
																if (value != currentText)
																{
																	this._f10cc_(owner, changedCircuits);
																	component.GraphProps.text_box.LinkIdLists = null;
																	// Lines are rejoined with a NUL separator and split
																	// on new char[1], whose single element is '\0', so
																	// each edited line becomes one array entry.
																	value = value.Replace(Environment.NewLine, "\0");
																	if (component.GraphProps.text_box.IsLinkedText)
																	{
																		component.GraphProps.text_box.LinkNames = value.Split(new char[1]);
																		// The per-line array is reallocated to match the new
																		// line count, keeping both arrays the same length.
																		component.GraphProps.text_box.LinkIds = new long[component.GraphProps.text_box.LinkNames.Length];
																	}
																	else
																	{
																		component.GraphProps.text_box.TextLines = value.Split(new char[1]);
																	}
																	component.GraphProps._f3641_();
																}
															}
														}
														else if (refParts[1] == "designation" && !string.IsNullOrEmpty(value))
														{
															if (component != null)
															{
																string designation = component.designation;
																if (value != designation)
																{
																	this._f10cd_(owner, lockedCircuits);
																	// Only the first duplicate triggers the prompt;
																	// declining restores the old designation, accepting
																	// keeps the duplicate.
																	foreach (FTComponent otherComponent in owner.Components)
																	{
																		if (otherComponent.designation == value)
																		{
																			if (MessageBox.Show(value + Environment.NewLine + SharedResources.TransProg("~QuestionAcceptDuplicatedIdentificationLabel"), "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
																			{
																				value = designation;
																			}
																			break;
																		}
																	}
																	if (value != designation)
																	{
																		if (component._f34d7_._f39ce_)
																		{
																			// Records whether this edit is the one that first
																			// marked the circuit, so cancelling the dialog below
																			// can unmark it without affecting other edits.
																			bool newlyChanged = !changedCircuits.Contains(owner);
																			this._f10cc_(owner, changedCircuits);
																			component.designation = value;
																			try
																			{
																				// The flag is cleared before parsing so that it
																				// stays false when parsing yields nothing, which
																				// opens the designation dialog.
																				component._f34d7_._f39ce_ = false;
																				FTComponent.DetailedDesignation detailedDesignation = FTComponent.DetailedDesignation._f39db_(value, project, owner, component._f34d7_, false);
																				if (detailedDesignation != null)
																				{
																					component._f34d7_ = detailedDesignation;
																					component._f34d7_._f39ce_ = true;
																				}
																				if (!component._f34d7_._f39ce_)
																				{
																					PartsListCtrl.DetailedDesignationForm designationDialog = new PartsListCtrl.DetailedDesignationForm(component, owner, project, this.ParentWnd._f401_);
																					// Cancelling the dialog restores the old designation
																					// and flag; the circuit is dropped from
																					// changedCircuits only if this edit added it.
																					if (designationDialog.ShowDialog() != DialogResult.OK)
																					{
																						component._f34d7_._f39ce_ = true;
																						component.designation = designation;
																						if (newlyChanged)
																						{
																							changedCircuits.Remove(owner);
																							owner._f3012_();
																						}
																					}
																				}
																				if (component._f34d7_._f39ce_)
																				{
																					bool updated;
																					FTCircuit._f2e29_(new FTCircuit.ComponentList<FTComponent>(1, owner.basic_unit)
																				{
																					component
																				}, owner, project, out updated, null);
																				}
																			}
																			catch
																			{
																			}
																		}
																		else
																		{
																			this._f10cc_(owner, changedCircuits);
																			component.designation = value;
																		}
																	}
																}
															}
															else if (line != null)
															{
																string lineDesignation = line.designation;
																if (value != lineDesignation)
																{
																	this._f10cd_(owner, lockedCircuits);
																	// Line duplicates are found through the connectors
																	// of the circuit's components, so a line not
																	// attached to any component is not checked; the flag
																	// exits both loops after the first match.
																	bool duplicateFound = false;
																	foreach (FTComponent otherComponent in owner.Components)
																	{
																		foreach (FTConnector connector in otherComponent.GetAllConnectors())
																		{
																			if (connector.line != null && connector.line.designation == value)
																			{
																				if (MessageBox.Show(value + Environment.NewLine + SharedResources.TransProg("~QuestionAcceptDuplicatedIdentificationLabel"), "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
																				{
																					value = lineDesignation;
																				}
																				duplicateFound = true;
																				break;
																			}
																		}
																		if (duplicateFound)
																		{
																			break;
																		}
																	}
																	if (value != lineDesignation)
																	{
																		this._f10cc_(owner, changedCircuits);
																		line.designation = value;
																		// Set to false after a line is renamed.
																		line._f2fcb_ = false;
																	}
																}
															}
														}
													}
												}
											}
											catch
											{
											}
										}
									}
								}
							}
							catch
							{
							}
						}
					}
					if (changedCircuits.Count > 0)
					{
						FTCircuit firstCircuit = null;
						this._fdac_.SetChangedFlag();
						// The first changed circuit opens an undo step with -1 as its group; every
						// later circuit passes the first circuit's value so all changes from one
						// cell edit undo together.
						foreach (FTCircuit changedCircuit in changedCircuits)
						{
							if (firstCircuit == null)
							{
								changedCircuit._f3009_("~ActionEditComponentProperties", true, false, -1L, false, false);
								firstCircuit = changedCircuit;
							}
							else
							{
								changedCircuit._f3009_("~ActionEditComponentProperties", true, false, firstCircuit._f3011_, false, false);
							}
							changedCircuit.SetChangedFlag();
							this.ParentWnd.InvalidateAllViews(changedCircuit, false);
						}
						if (project != null && project.StaticPosNo != null && linkedObjects.Count > 0)
						{
							bool linkedUpdated = false;
							linkAttribute = project.StaticPosNo.AttributeName;
							// The confirmation for linked objects is shown once for the whole
							// edit; a single linked value is used, taken from the last deferred
							// reference.
							if (MessageBox.Show(project._f4399_, "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
							{
								// If the project-level update succeeds, the per-object writes are
								// skipped; otherwise each deferred object gets the attribute set
								// directly.
								if (project.AssignUserPositionNumber(linkedObjects[0], linkedValue, firstCircuit, new FlexListAdapterFactory().CreateProjectAdapter(project)))
								{
									linkedUpdated = true;
								}
								else
								{
									foreach (FTObject linkedObject in linkedObjects)
									{
										FTComponent linkedComponent = linkedObject as FTComponent;
										if (linkedComponent != null)
										{
											linkedComponent.SetAttribute(linkAttribute, linkedValue, linkedComponent._f3519_(linkAttribute));
										}
										else
										{
											FTLine linkedLine = linkedObject as FTLine;
											if (linkedLine != null)
											{
												linkedLine.SetAttribute(linkAttribute, linkedValue, linkedLine._f3519_(linkAttribute));
											}
										}
									}
								}
							}
							// Refresh of the deferred objects runs whether the user answered yes
							// or no, unless the project-level update already succeeded.
							if (!linkedUpdated)
							{
								project.DeterminePositionNumbers(linkedObjects.ToArray(), new FlexListAdapterFactory().CreateProjectAdapter(project));
							}
						}
					}
					// Every circuit put into lockedCircuits by _f10cd_ gets _f2f46_ called here,
					// including circuits that ended up unchanged.
					foreach (FTCircuit lockedCircuit in lockedCircuits)
					{
						lockedCircuit._f2f46_();
					}
				}
			}
			catch
			{
			}
			this.HideTableCellEditor();
		}

		/// <summary>
		/// Computes a point just outside the current cell in the given direction and stores it as
		/// the next cell to edit; (-1, -1) means no move.
		/// </summary>
		private bool _f10d8_(TableCellTag cell_props, int dx, int dy)
		{
			try
			{
				if (cell_props.tableId > 0L)
				{
					FTComponent ftcomponent = this.FindComponent((double)cell_props.cellCenter.X, (double)cell_props.cellCenter.Y, 1.0, out this._fe26_, out this._fe27_, out this._fe28_, true, true, true, true, this.DrawPanel);
					if (ftcomponent != null)
					{
						Rectangle bounds = ftcomponent.GraphProps.GetRectangle(0.0, 0.0, 1.0);
						// The 6-unit step lands inside the neighbouring cell; with dx and dy both
						// zero it stays 6 units inside the top-left corner.
						int x = bounds.Left + 6;
						if (dx < 0)
						{
							x = bounds.Left - 6;
						}
						if (dx > 0)
						{
							x = bounds.Right + 6;
						}
						int y = bounds.Top + 6;
						if (dy < 0)
						{
							y = bounds.Top - 6;
						}
						if (dy > 0)
						{
							y = bounds.Bottom + 6;
						}
						double targetX;
						double targetY;
						// The point is transformed with the negated rotation so neighbours are
						// found in the table's own frame when it is rotated.
						UnrotatePoint(x, y, ftcomponent, -ftcomponent.GraphProps.rotation, ftcomponent.GraphProps.GetRect(), out targetX, out targetY);
						this._fdac_.SetChangedFlag();
						this._fe1c_ = new PointD(targetX, targetY)._f3327_();
						return true;
					}
				}
			}
			catch
			{
			}
			this._fe1c_ = new Point(-1, -1);
			return false;
		}

		public void _f10db_(object sender, KeyPressEventArgs e)
		{
			try
			{
				try
				{
					// Shortcuts are ignored while an editor or one of the listed panels reports
					// _f12dd_.
					if (this.IsEditingText)
					{
						return;
					}
					if (this.ParentWnd._f1a94_ != null && this.ParentWnd._f1a94_._f12dd_)
					{
						return;
					}
					if (this.ParentWnd.libraryWindow != null && this.ParentWnd.libraryWindow._f12dd_)
					{
						return;
					}
					if (this.ParentWnd._f1a94_ != null && this.ParentWnd._f1a94_._f12dd_)
					{
						return;
					}
					if (this.booksTreeView != null && this.booksTreeView._f12dd_)
					{
						return;
					}
				}
				catch
				{
				}
				// Upper-casing makes the letter shortcuts case-insensitive.
				char key = char.ToUpper(e.KeyChar);
				// Escape cancels the current action only if the main window did not consume the
				// key itself.
				if (key == '\u001b' && !this.ParentWnd.IsShortcutKey(Keys.Escape))
				{
					e.Handled = true;
					if (this.ParentWnd.libraryWindow != null)
					{
						this.ParentWnd.libraryWindow._f1490_(false);
					}
					if (this.pageSplitterH._fdb8_)
					{
						this.pageSplitterH.OnKeyPress_(e);
						return;
					}
					if (this.pageSplitterV._fdb8_)
					{
						this.pageSplitterV.OnKeyPress_(e);
						return;
					}
					if (this._fdac_ != null && this._fdac_.Components != null)
					{
						foreach (FTComponent component in this._fdac_.Components)
						{
							component.GraphProps._f3532_();
						}
					}
					this._fdc6_.Clear();
					this.ParentWnd.ResetDrawingTools(false);
					this._fe56_ = false;
					this._febd_(false);
					if (this._fdbf_ != EditMode._e19_)
					{
						this._fdac_.SetChangedFlag();
						this._fdac_._f2f46_();
						this._fdac_._f3012_();
					}
					this.ParentWnd.RefreshAllViews();
					if (this.ParentWnd.libraryWindow != null)
					{
						this.ParentWnd.libraryWindow.ClearIdentCodeCache();
					}
					this._fdac_._ff61_();
					this.ApplyCursor(Cursors.Default);
					SharedResources._f18e7_ = null;
					this.ParentWnd.ClearRowCache();
					// Requests a one-time compaction of the large object heap on the next
					// collection, which the following GC.Collect performs.
					GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
					GC.Collect();
					this.ParentWnd.ClearGlobalReferenceCache();
					this.ParentWnd.DeleteTemporaryImportProjects();
					this.InvalidateAllViews(true);
				}
				// Every key reaching this point is marked handled, including keys with no
				// shortcut.
				e.Handled = true;
				if (key == 'C')
				{
					this.ParentWnd._f20c6_(sender, e);
				}
				else if (key == '>')
				{
					this.ParentWnd.toolStripStatusBarZoomInButton_Click(sender, e);
				}
				else if (key == '<')
				{
					this.ParentWnd.toolStripStatusBarZoomOutButton_Click(sender, e);
				}
				else if (key == 'T')
				{
					this.ParentWnd._f20c5_(sender, e);
				}
				else if (key == 'N')
				{
					this.ParentWnd._f2069_(sender, e);
				}
				else if (key == 'B')
				{
					this.ParentWnd.MenuItemEditList_Click(sender, e);
				}
				else if (key == 'G')
				{
					this.ParentWnd.MenuItemShowGrid_Click(sender, e);
				}
				else if (key == 'D')
				{
					this.ParentWnd.MenuItemShowPageDividers_Click(sender, e);
				}
				else if (key == 'U')
				{
					this.ParentWnd.MenuItemShowRulers_Click(sender, e);
				}
				else if (key == 'I')
				{
					this.ParentWnd.MenuItemDisplaySwitchingElementsTable_Click(sender, e);
				}
				else if (key == 'P')
				{
					// P acts only on circuits of the Heat kind.
#if OTHER_VERSION // left out: the Heat kind of page of another model (FTCircuit._fdde_: no twin; _f2dcc_ holds the simulation state here)
					if (this._fdac_._f2dcc_ == FTCircuit._fdde_.Heat)
					{
						this.ParentWnd.MenuItemEditPolyline_Click(sender, e);
					}
#endif
				}
				else if (key == 'A')
				{
					this.ParentWnd.MenuItemConnectAutomatically_Click(sender, e);
				}
				else if (key == 'S')
				{
					this.ParentWnd.MenuItemEnableScale_Click(sender, e);
				}
				else if (key == 'R')
				{
					this.ParentWnd.MenuItemEnableRotate_Click(sender, e);
				}
				this.ParentWnd._f1aeb_();
			}
			catch
			{
			}
		}

		private void _f10dc_(ref FTCircuit._f2db8_ val, string name)
		{
		}

		private void _f10dd_(object sender, EventArgs e)
		{
			ListView listView = (ListView)sender;
			try
			{
				for (int i = 0; i < listView.Items.Count; i++)
				{
					// Assumes _fe89_ is ordered like the list items, one component per item.
					FTComponent ftcomponent = this._fe89_[i];
					if (listView.Items[i].Selected)
					{
						ftcomponent.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
					}
					else
					{
						ftcomponent.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Normal;
					}
				}
			}
			finally
			{
				this.InvalidateAllViews(false);
			}
		}

		private void _f10de_(object sender, EventArgs e)
		{
			ListView listView = (ListView)sender;
			try
			{
				int index = listView.FocusedItem.Index;
				this._fe89_[index].GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
			}
			catch
			{
			}
		}
	}
}
