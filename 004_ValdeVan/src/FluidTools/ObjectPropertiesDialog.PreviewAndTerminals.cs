using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using GalriVia;
using CB_Item = FluidTools.ObjectPropertiesDialog.DesignationItem;

namespace FluidTools
{
	public partial class ObjectPropertiesDialog : Form
	{
		// ---------------------------------------------
		public void UpdatePreview()
		{
			try {
				// When the component can no longer be found in the circuit, the dialog closes
				// instead of showing stale data.
				FTComponent CA = circ.FindComponent(_f23d_);
				if (CA == null) {
					this.Close();
					return;
				}

				// 11. Show the updated cables
				RenderPreview(CA);

			}
			catch {
			}
		}
		// ---------------------------------------------

		// ---------------------------------------------
		private void ShowHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try {
				_f23f_.ShowProjectRepresentation(prj);
				UpdateDelimiterLinkLabel();
			}
			catch {
			}
		}
		// ---------------------------------------------

		//---------------------------------------------
		private void SetupTerminalStrip(FTComponent.TerminalStripInfo TSD)
		{
			try {
				dataGridViewTerminals.SuspendLayout();

				// 1. Store current selecteion
				List<long> SelectedComponents = new List<long>();
				// The selection is remembered by the long ID in each row's Tag, because the rows
				// are rebuilt and their indexes do not stay the same.
				if (dataGridViewTerminals.SelectedRows != null && dataGridViewTerminals.SelectedRows.Count > 0) {
					foreach (DataGridViewRow C in dataGridViewTerminals.SelectedRows) {
						if (C.Tag is long) {
							SelectedComponents.Add((long)C.Tag);
						}
					}
				}

				// 2. Clear rows
				dataGridViewTerminals.Rows.Clear();

				// 3. Exit if no terminal strip
				if (TSD == null || TSD.terminals == null) {
					dataGridViewTerminals.ResumeLayout();
					return;
				}

				// 42. Prepare set of unique columns
				HashSet<FTCircuit> padCircuits = new HashSet<FTCircuit>();

				// 42a. Prepare links to other designations
				FTCircuit.UpdateTextLinks(circ, prj, _f23f_._f132f_);

				// 43. Cells with non-editable background color
				DataGridViewCellStyle _100_ = new DataGridViewCellStyle();
				// One shared style marks cells the user cannot edit.
				_100_.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlLight);

				// 46. for calculating maximum terminal number
				int maxTermNo = 0;
				int lastUsedTermNo = 0;

				// 47. Table to add rows in
				List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>(TSD.terminals.Length);

				// 51. For all terminals in the terminal strip
				foreach (FTComponent.TerminalStripInfo.TerminalEntry T in TSD.terminals) {
					try {

						// 52. One more terminal number
						maxTermNo++;

						// 53. Define and initialize cells
						DataGridViewTextBoxCell T_TerminalNumber = new DataGridViewTextBoxCell();
						// The number counts every terminal in the strip, connected or not, so it
						// matches the terminal's position. For example, the third entry is "3"
						// even if the first two are empty.
						T_TerminalNumber.Value = maxTermNo.ToString();
						T_TerminalNumber.Tag = maxTermNo;

						// 54. Designations
						DataGridViewTextBoxCell T_Designation = new DataGridViewTextBoxCell();

						// 55. Get the connected component
						FTCircuit S = circ;
						// Falls back to a search across the project. The out parameter replaces S
						// with the circuit that owns the component, so later connector lookups use
						// that circuit.
						FTComponent T_Connected = circ.FindComponent(T._fd4a_);
						if (T_Connected == null && prj != null) {
							T_Connected = prj.FindComponent(T._fd4a_, out S);
						}

						// 41. Mark this circuit as one to refresh
						if (S != null) {
							// Each circuit touched is flagged once. The HashSet makes sure _f2f46_
							// runs only once per circuit after the loop, however many terminals
							// share that circuit.
							S._f2f44_(false);
							padCircuits.Add(S);
						}

						// 57. Designation
						if (T_Connected != null && T_Connected._e165_ != null && T_Connected._e165_.designation != null) {
							T_Designation.Value = T_Connected._e165_.designation;
						}
						else if (T.Label != null) {
							T_Designation.Value = T.Label;

						}

						// 58. Level
						DataGridViewComboBoxCell T_Level = new DataGridViewComboBoxCell();
						if (T_Connected != null && T_Connected._e165_ != null) {
							T_Level.Items.Add("1");
							T_Level.Items.Add("2");
							T_Level.Items.Add("3");
							T_Level.Items.Add("4");
							T_Level.Value = T_Connected._e165_.level.ToString();
						}

						// 59. Bridge left
						DataGridViewComboBoxCell T_LeftBridge = new DataGridViewComboBoxCell();
						List<CB_Item> LBN = new List<CB_Item>();
						if (T_Connected != null && T_Connected._e165_ != null && T_Connected._e165_._f34ff_._f34fb_ != null) {

							// A blank entry with ID -1 is offered only when there are two or more
							// candidates, so the user can choose no bridge. Items and LBN are
							// filled in the same order, so an item's index also finds its CB_Item.
							if (T_Connected._e165_._f34ff_._f34fb_.Length > 1) {
								string N = " ";
								T_LeftBridge.Items.Add(N);
								LBN.Add(new CB_Item(-1, N));
							}

							foreach (long P in T_Connected._e165_._f34ff_._f34fb_) {

								FTConnector L = S._ff5e_(P);
								if (L == null && prj != null) {
									L = prj._ff5e_(P);
								}

								if (L != null) {
									FTComponent L_Component = L.component;
									if (L.component.is_move_packed) {
										L_Component = L.component._f399d_();
									}
									// Combines the component and connector designations, for
									// example "X1 : 4". A connector without its own designation
									// shows the component designation alone.
									string S_Text = L.designation == null ? L_Component.designation : (L_Component.designation + " : " + L.designation);

									if (L.component._f35c2_) {
										S_Text = L.component.GetAttributeValue(FTConst.PotentialDesignation);
									}

									if (S_Text == null) {
										S_Text = "";
									}

									T_LeftBridge.Items.Add(S_Text);
									LBN.Add(new CB_Item(L.ID, S_Text));
									// Preselects the entry that matches the currently stored
									// bridge.
									if (P == T_Connected._e165_._f34ff_._f110e_) {
										T_LeftBridge.Value = S_Text;
									}
								}
							}
							T_LeftBridge.Tag = LBN;
							// One candidate gives one entry and no blank, so the count stays below
							// 2 and the cell shows no drop-down arrow.
							if (LBN.Count < 2) {
								T_LeftBridge.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
							}
						}
						else {
							T_LeftBridge.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
						}

						// 60. Bridge Right
						DataGridViewComboBoxCell T_RightBridge = new DataGridViewComboBoxCell();
						List<CB_Item> RBN = new List<CB_Item>();
						if (T_Connected != null && T_Connected._e165_ != null && T_Connected._e165_._f34fe_._f34fb_ != null) {
							// Same rules as the left bridge: a blank with ID -1 only for two or
							// more candidates, and RBN kept in the same order as Items.
							if (T_Connected._e165_._f34fe_._f34fb_.Length > 1) {
								string NS = " ";
								T_RightBridge.Items.Add(NS);
								RBN.Add(new CB_Item(-1, NS));
							}
							foreach (long P in T_Connected._e165_._f34fe_._f34fb_) {
								FTConnector R = S._ff5e_(P);
								if (R == null && prj != null) {
									R = prj._ff5e_(P);
								}
								if (R != null) {
									FTComponent R_Component = R.component;
									if (R.component.is_move_packed) {
										R_Component = R.component._f399d_();
									}
									string R_Text = R.designation == null ? R_Component.designation : (R_Component.designation + " : " + R.designation);
									if (R.component._f35c2_) {
										R_Text = R.component.GetAttributeValue(FTConst.PotentialDesignation);
									}

									if (R_Text == null) {
										R_Text = "";
									}

									T_RightBridge.Items.Add(R_Text);
									RBN.Add(new CB_Item(R.ID, R_Text));
									if (P == T_Connected._e165_._f34fe_._f110e_) {
										T_RightBridge.Value = R_Text;
									}
								}
							}
							T_RightBridge.Tag = RBN;
							if (RBN.Count < 2) {
								T_RightBridge.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
							}
						}
						else {
							T_RightBridge.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
						}

						// 61. Add a button to find the terminal
                        DataGridViewButtonCell T_Find = new DataGridViewButtonCell();

						DataGridViewRow allCells = new DataGridViewRow();

						// 62. Add rows
						allCells.Cells.AddRange(new DataGridViewCell[] { T_TerminalNumber, T_Designation, T_Level, T_LeftBridge, T_RightBridge, T_Find });

						// Only connected components of object type _e165_ get a working Find
						// button and a row Tag. Rows without a Tag are never reselected after a
						// refresh.
						if (T_Connected != null && T_Connected.ClassType == FTObject.ObjectType._e165_ && T_Connected._e165_ != null) {

							// 64. Add find terminal strip text
							T_Find.Value = SharedResources.TransProg("~ButtonFind");
							T_Find.Tag = T_Connected.ID;

							// 65. Find this row in the grid using terminal as the tag
							allCells.Tag = T._fd4a_;

							// 66. Now keep this terminal number for when we scroll to bottom
							lastUsedTermNo = maxTermNo;
						}

						dataGridViewRows.Add(allCells);

						// 67. Set cell attributes
						if (T_RightBridge.Tag == null || T_RightBridge.Items.Count < 2) {
							T_RightBridge.ReadOnly = true;
							T_RightBridge.Style = _100_;
						}
						if (T_LeftBridge.Tag == null || T_LeftBridge.Items.Count < 2) {
							T_LeftBridge.ReadOnly = true;
							T_LeftBridge.Style = _100_;
						}
						if (T_Find.Tag == null) {
							T_Find.ReadOnly = true;
							T_Find.FlatStyle = FlatStyle.Flat;
							T_Find.Style = _100_;
						}
					}
					catch {
					}
				}

				// 132. Clear the circuit refresh flag
				foreach (FTCircuit S in padCircuits) {
					S._f2f46_();
				}

				// All rows are added in one call after the loop, instead of growing the grid one
				// row at a time.
				dataGridViewTerminals.Rows.AddRange(dataGridViewRows.ToArray());

				// 133. Make the selection as before
				foreach (DataGridViewRow C in dataGridViewTerminals.Rows) {
					if (C.Tag != null && C.Tag is long) {
						C.Selected = SelectedComponents.Contains((long)C.Tag);
					}
				}

				// 68. Set minimum for terminal number up/dn
				numericUpDownTerminalCount.Minimum = lastUsedTermNo;

				dataGridViewTerminals.ResumeLayout();
				try {
					// The earlier scroll position can be past the end of the new row list. In that
					// case the exception is ignored and the grid keeps its default scroll.
					dataGridViewTerminals.FirstDisplayedScrollingRowIndex = _f14df_;
				}
				catch {
				}
			}
			catch {
			}
		}
		//---------------------------------------------

		// ------------------------------------------------
		private int SetupCableBundle(FTComponent.HarnessInfo CD)
		{
			// 129. Return the number of wires in this bundle
			int NOW = 0;

			// Returns 0 when CD is null, when there are no cables, or when an exception occurs
			// outside a single cable. Otherwise it returns the total number of counted wires.
			try {
				if (CD == null) {
					return 0;
				}

				// Layout stays suspended during the rebuild. The early return below resumes it
				// first.
				dataGridViewCables.SuspendLayout();

				// 1. Store current selecteion
				List<long> SelectedComponents = new List<long>();
				if (dataGridViewCables.SelectedRows != null && dataGridViewCables.SelectedRows.Count > 0) {
					foreach (DataGridViewRow C in dataGridViewCables.SelectedRows) {
						if (C.Tag is long) {
							SelectedComponents.Add((long)C.Tag);
						}
					}
				}

				// 2. Clear rows
				dataGridViewCables.Rows.Clear();

				// 3. Exit if no cables
				if (CD == null || CD.cables == null) {
					dataGridViewCables.ResumeLayout();
					return 0;
				}

				// 129. Track total number of wires
				int NOW_T = 0;

				// 130. Update all equipment texts so that we can show the correct cable macro strop
				FTCircuit.UpdateTextLinks(circ, prj, _f23f_._f132f_);

				// 131. Cells with non-editable background color
				DataGridViewCellStyle _100_ = new DataGridViewCellStyle();
				_100_.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlLight);

				// 5. For all cables in the bundle
				int maxPairNo = 0;
				foreach (FTComponent.HarnessInfo.HarnessCable B in CD.cables) {

					// A cable ID below 1 means an empty slot. It is skipped and does not use up a
					// cable number.
					if (B._fd4a_ < 1) {
						// 20. No cable
						continue;
					}

					try {

						// 6. One more cable number
						maxPairNo++;

						// 7. Define and initialize cells
						DataGridViewTextBoxCell B_TerminalNumber = new DataGridViewTextBoxCell();
						B_TerminalNumber.Value = maxPairNo.ToString();
						B_TerminalNumber.Tag = maxPairNo;

						// 8. Wires
						DataGridViewTextBoxCell B_Wires = new DataGridViewTextBoxCell();

						// 10. Get the connected component
						FTCircuit S = circ;
						FTComponent B_Connected = circ.FindComponent(B._fd4a_);
						if (B_Connected == null && prj != null) {
							B_Connected = prj.FindComponent(B._fd4a_, out S);
						}

						int WP = 0;
						if (B_Connected != null && B_Connected.Cable != null && B_Connected.Cable.wires != null) {
							string WN = "";
							foreach (FTComponent.CableInfo.CableWireEntry WD in B_Connected.Cable.wires) {
								// Only wires whose _f19be_ is greater than 0 are listed and
								// counted. The names are joined with a trailing space, for example
								// "1 2 3 ", with WP set to 3.
								if (WD._f19be_ > 0) {
									WN = WN + WD.Name + " ";
									// NOW_T adds up the counted wires across all cables and
									// becomes the return value. WP holds the count for this cable
									// only.
									NOW_T++;
									WP++;
								}
							}
							B_Wires.Value = WN;
						}

						// 11. Number of wires
						DataGridViewTextBoxCell B_NOW = new DataGridViewTextBoxCell();
						if (B_Connected != null && B_Connected.Cable != null && B_Connected.Cable.wires != null) {
							B_NOW.Value = WP.ToString();
						}

						// 12. Cable macro
						DataGridViewTextBoxCell B_Macro = new DataGridViewTextBoxCell();
						if (S != null) {
							// Shows _f2ed1_ of the circuit where the cable was found, which can be
							// a different circuit in the project.
							B_Macro.Value = S._f2ed1_;
						}

						// 13. Add a button to find the cable set
                        DataGridViewButtonCell C_Find = new DataGridViewButtonCell();

						// 14. Add rows
						DataGridViewRow allCells = new DataGridViewRow();
						if (B_Connected != null) {

							// 15. Add find cable strip text
							C_Find.Value = SharedResources.TransProg("~ButtonFind");
							C_Find.Tag = B_Connected.ID;

							// 16. Find this cable set in the grid using cable as the tag
							allCells.Tag = B._fd4a_;
						}

						allCells.Cells.Add(B_TerminalNumber);
						allCells.Cells.Add(B_Wires);
						allCells.Cells.Add(B_NOW);
						allCells.Cells.Add(B_Macro);
						allCells.Cells.Add(C_Find);
						dataGridViewCables.Rows.Add(allCells);

						// 17. Make sure this row remains selected after refresh (if it was selected before)
						allCells.Selected = SelectedComponents.Contains(B._fd4a_);

						// 18. Set cell attributes
						if (B_Wires.Tag == null) {
							B_Wires.ReadOnly = true;
							B_Wires.Style = _100_;
						}
						if (B_NOW.Tag == null) {
							B_NOW.ReadOnly = true;
							B_NOW.Style = _100_;
						}
						if (B_Macro.Tag == null) {
							B_Macro.ReadOnly = true;
							B_Macro.Style = _100_;
						}
						if (C_Find.Tag == null) {
							C_Find.ReadOnly = true;
							C_Find.FlatStyle = FlatStyle.Flat;
							C_Find.Style = _100_;
						}
					}
					catch {

					}
				}

				dataGridViewCables.ResumeLayout();

				// 129. Return the number of wires in the bundle
				return NOW_T;
			}
			catch {
			}

			return NOW;
		}
		// ------------------------------------------------
	}
}
