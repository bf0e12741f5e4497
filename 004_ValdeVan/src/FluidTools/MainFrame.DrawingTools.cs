/*
 * Handles the drawing-tool commands and the pen width, style and colour dropdowns on the main
 * form. Each tool menu handler clears the tool flags with ResetDrawingTools and then passes its
 * own menu item to ToggleDrawingTool; toolbar buttons reuse those handlers with the matching menu
 * item as sender. In each pen dropdown, a click stores the chosen value in _f1aa9_ and raises the
 * shared _f203a_ flag. Closing the dropdown consumes the flag and calls the matching Apply method.
 * That method reads the selection's current value through a GetSelection method and, after
 * confirmation, writes the new value into the selected components and lines between _f2f44_ and
 * _f2f46_.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Resources;
using System.Messaging;
using DevExpress;
using GalriVia;
using DevExpress.XtraEditors.Repository;

namespace FluidTools
{
	public partial class MainFrame : System.Windows.Forms.Form
	{
		/// <summary>
		/// Every tool handler calls this first, so flags left by a previous tool are cleared before
		/// ToggleDrawingTool runs; passing true also calls _f1aeb_ afterwards.
		/// </summary>
		public void ResetDrawingTools( bool update_menu = false)
		{
			_f1a99_ = _f1a98_ = _f1a9c_ = _f1a9a_ = _f1a9b_ = false;
			_f1a9d_ = false;
			_f1e54_( false);
			if ( update_menu) _f1aeb_();
		}
		/// <summary>
		/// Leaves every drawing tool off; when a document (_f1aca_) is open it also calls _f10e3_,
		/// repaints all views without the flag passed as true and refreshes through _f1aeb_, which
		/// otherwise does not run here.
		/// </summary>
		private void ToolStripButtonSelect_Click(object sender, EventArgs e)
		{
			ResetDrawingTools( false);
			if ( _f1aca_ != null)
                {
				_f1aca_._f10e3_();
				_f1aca_.InvalidateAllViews( false);
				_f1aeb_();
			}
		}
		/// <summary>
		/// Every plain tool handler follows this reset-then-toggle pattern; the hard cast means
		/// sender must be a ToolStripMenuItem, which is why toolbar handlers pass the menu item
		/// explicitly instead of their own sender.
		/// </summary>
		private void MenuItemDrawLine_Click(object sender, EventArgs e)
		{
			ResetDrawingTools(false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void MenuItemDrawCable_Click(object sender, EventArgs e)
		{
			ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void MenuItemDrawConductionLine_Click(object sender, EventArgs e)
		{
			ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void MenuItemDrawRectangle_Click(object sender, EventArgs e)
		{
			ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void MenuItemDrawCircle_Click(object sender, EventArgs e)
		{
			ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void MenuItemDrawEllipse_Click(object sender, EventArgs e)
		{
			ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void MenuItemDrawText_Click(object sender, EventArgs e)
		{
			ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void MenuItemDrawImage_Click(object sender, EventArgs e)
		{
			 ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void MenuItemDrawFlexList_Click(object sender, EventArgs e)
		{
			// When _f3369_ accepts the FlexList entry, the work goes to _f20c0_ and no drawing
			// tool is reset or toggled.
			if ( SharedResources._f3369_( SharedResources._f3363_.FlexList))
				{
				_f20c0_( sender, e);
				return;
				}

			ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void MenuItemDimH_Click(object sender, EventArgs e)
		{
			 ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void MenuItemDimV_Click(object sender, EventArgs e)
		{
			 ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void MenuItemDimD_Click(object sender, EventArgs e)
		{
			ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void MenuItemDimA_Click(object sender, EventArgs e)
		{
			 ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void MenuItemDimF_Click(object sender, EventArgs e)
		{
			ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void _f201e_(object sender, EventArgs e)
		{
			// Forwards to the handler of the menu item, not the sender, so ToggleDrawingTool always gets the
			// ToolStripMenuItem cast it expects even when this is raised by a toolbar button.
			MenuItemDrawConductionLine_Click( MenuItemDrawConductionLine, e);
		}
		private void ToolStripButtonDrawLine_Click(object sender, EventArgs e)
		{
			MenuItemDrawLine_Click( MenuItemDrawLine, e);
		}
		private void MenuItemDrawPolyLine_Click(object sender, EventArgs e)
		{
			ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void MenuItemDrawTerminalAssignmentDiagram_Click(object sender, EventArgs e)
		{
			 ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void ToolStripButtonDrawListOrTable_Click(object sender, EventArgs e)
		{
			// Same _f3369_ gate as the FlexList menu handler, but _f20c0_ receives the FlexList
			// menu item as sender instead of the toolbar button.
			if ( SharedResources._f3369_( SharedResources._f3363_.FlexList))
				{
				_f20c0_( MenuItemDrawFlexList, e);
				return;
				}

			DrawInputDialog dialog = new DrawInputDialog();
			// Any result other than Cancel is treated as acceptance; if none of the checked dialog
			// flags is set, nothing happens.
			if ( dialog.ShowDialog() != DialogResult.Cancel)
				{
				// The flags are tested in a fixed order (_e21_, _e22_, _e23_, _e24_, _e26_, _e25_)
				// and only the first true one starts a tool, so _e26_ wins over _e25_ when both
				// are set.
				if ( dialog._e21_)
					{
					MenuItemDrawFlexList_Click( MenuItemDrawFlexList, e);
					}
				else if ( dialog._e22_)
					{
					MenuItemDrawTerminalAssignmentDiagram_Click( MenuItemDrawTerminalAssignmentDiagram, e);
					}

				else if ( dialog._e23_)
					{
					MenuItemDrawCableMap_Click( MenuItemDrawCableMap, e);
					}

				else if ( dialog._e24_)
					{
					MenuItemDrawCableList_Click( MenuItemDrawCableList, e);
					}

				else if ( dialog._e26_)
					{
					MenuItemDrawTubeList_Click( MenuItemDrawTubeList, e);
					}

				else if ( dialog._e25_)
					{
					MenuItemDrawWiringList_Click( MenuItemDrawWiringList, e);
					}
				}
		}
		private void ToolStripButtonDrawCable_Click(object sender, EventArgs e)
		{
			MenuItemDrawCable_Click( MenuItemDrawCable, e);
		}
		private void MenuItemDrawTerm_Click(object sender, EventArgs e)
		{
			ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);
		}
		private void ToolStripButtonDrawSingleTerminal_Click(object sender, EventArgs e)
		{
			MenuItemDrawTerm_Click( MenuItemDrawTerm, e);
		}
		/// <summary>
		/// Looks up a component by designation in the given circuit first and falls back to the
		/// whole project only when the circuit has no match, the project has circuit_tree set and
		/// _f2e71_ accepts the circuit.
		/// </summary>
		public FTComponent FindTerminalStrip( string designation, ref FTCircuit ref_circ) {
            try
                {
                FTProject prj = _f1456_(ref_circ);
					FTComponent comp = ref_circ.FindTerminalStrip( designation, prj);
					if ( comp == null &&
						prj != null && prj.circuit_tree != null &&
						prj._f2e71_( ref_circ))
						{
						// The out parameter always overwrites ref_circ on this path, even when the
						// project search finds nothing, so callers must not assume ref_circ still
						// holds the circuit they passed in.
						comp = prj.FindTerminalStrip( designation, out ref_circ);
						}

					return comp;
                }
				catch {}

            // Any exception thrown during either search is swallowed, and the caller gets null
            // just as for a plain miss.
            return null;
			}
		/// <summary>
		/// Same two-stage lookup as FindTerminalStrip, using the FindHarness search on circuit and project.
		/// </summary>
		public FTComponent FindHarness( string designation, ref FTCircuit ref_circ) {
            try
                {
                FTProject prj = _f1456_(ref_circ);
					FTComponent comp = ref_circ.FindHarness( designation, prj);
					if ( comp == null &&
						prj != null && prj.circuit_tree != null &&
						prj._f2e71_( ref_circ))
						{
						// As in FindTerminalStrip, ref_circ is replaced by the project search's
						// out value whenever this fallback runs.
						comp = prj.FindHarness( designation, out ref_circ);
						}

					return comp;
                }
				catch {}

            return null;
			}

		private void MenuItemDrawTerms_Click(object sender, EventArgs e)
		{
			ResetDrawingTools( false);
			ToggleDrawingTool((ToolStripMenuItem)sender);

			// The multi-terminal dialog opens only when a document and its _fdac_ exist and
			// _f104e_ allows it; otherwise the tool stays in the state set by the toggle above.
			if ( _f1aca_ != null &&
				 _f1aca_._fdac_ != null &&
				 _f1aca_._f104e_())
                {
				Terminalauswahldialog termsel = new Terminalauswahldialog( _f1aca_._fdac_, this);
				// The dialog is seeded from the document's _f100d_ and _f1009_ values, so previous
				// choices carry over.
				termsel._f1285_ = _f1aca_._f100d_;
				termsel.ShowLevel = _f1aca_._f1009_;
                // An OK with an empty TerminalStrip neither commits nor exits, so the dialog is
                // shown again until the user enters a strip or dismisses it.
                while ( true)
                    {
                    if ( termsel.ShowDialog() == DialogResult.OK)
                        {
                        if ( !string.IsNullOrEmpty( termsel.TerminalStrip))
                            {
                            // SetPermanentMode runs before _f100f_ receives all dialog values; the menu is
                            // refreshed and the method returns so the activation after the loop is
                            // skipped.
                            _f1aca_.SetPermanentMode();
							    _f1aca_._f100f_( termsel.TerminalStrip,
								termsel.FirstNumber, termsel._f28dd_, termsel.ShowStripLabel,
								termsel._f28fd_, termsel.Layer, termsel.AutoDesignation,
								termsel._f1285_, termsel.ShowLevel, termsel.Level);
                        _f1aeb_();
                        return;
                        }
                        }
                    else
                        {
                        break;
                        }
                    }
					// Reached only when the dialog is closed without OK. ToggleDrawingTool is then
					// called a second time with the same menu item.
					ToggleDrawingTool((ToolStripMenuItem)sender);

				}
		}


		private void ToolStripButtonDrawMultipleTerminals_Click(object sender, EventArgs e)
		{
			MenuItemDrawTerms_Click( MenuItemDrawTerms, e);
		}

		private void ToolStripButtonDrawPolyLine_Click(object sender, EventArgs e)
		{
			MenuItemDrawPolyLine_Click( MenuItemDrawPolyLine, e);
		}

		private void ToolStripButtonDrawRectangle_Click(object sender, EventArgs e)
		{
			MenuItemDrawRectangle_Click( MenuItemDrawRectangle, e);
		}

		private void ToolStripButtonDrawCircle_Click(object sender, EventArgs e)
		{
			MenuItemDrawCircle_Click( MenuItemDrawCircle, e);
		}
		private void ToolStripButtonDrawEllipse_Click(object sender, EventArgs e)
		{
			MenuItemDrawEllipse_Click( MenuItemDrawEllipse, e);
		}
		private void ToolStripButtonDrawText_Click(object sender, EventArgs e)
		{
			MenuItemDrawText_Click( MenuItemDrawText, e);
		}
		private void ToolStripButtonDrawImage_Click(object sender, EventArgs e)
		{
			MenuItemDrawImage_Click( MenuItemDrawImage, e);
		}
		private void ToolStripButtonDrawPartsList_Click(object sender, EventArgs e)
		{
			MenuItemDrawFlexList_Click( MenuItemDrawFlexList, e);
		}
		private void ToolStripButtonDimH_Click(object sender, EventArgs e)
		{
			MenuItemDimH_Click( MenuItemDimH, e);
		}
		private void ToolStripButtonDimV_Click(object sender, EventArgs e)
		{
			MenuItemDimV_Click( MenuItemDimV, e);
		}
		private void ToolStripButtonDimD_Click(object sender, EventArgs e)
		{
			MenuItemDimD_Click( MenuItemDimD, e);
		}
		private void ToolStripButtonDimA_Click(object sender, EventArgs e)
		{
			MenuItemDimA_Click( MenuItemDimA, e);
		}
		private void ToolStripButtonDimF_Click(object sender, EventArgs e)
		{
			MenuItemDimF_Click( MenuItemDimF, e);
		}
		/// <summary>
		/// Returns the thickness shared by the whole selection, or -1 when nothing contributes,
		/// when two thicknesses fail the _f3bf1_ test or when an exception occurs. Only the four
		/// component types listed below count, through the first primitive of layer 0; other
		/// components and all selected lines are still returned through the out lists. For example,
		/// lines of 0.5 and 0.5 give 0.5, while 0.5 and 0.7 give -1.
		/// </summary>
		private double GetSelectionLineWidth(out FTCircuit.ComponentList<FTComponent> sel_comps, out List<FTLine> sel_lines) {
            try
                {
                double line_width = -1;
                // Lines are fetched here as well as below, so both out parameters are already
                // assigned when the component loop returns early with -1.
                sel_lines = _f1aca_._fdac_.GetSelectedLines();

                sel_comps = _f1aca_._fdac_.GetSelectedComponents();
                if ( sel_comps.Count > 0)
                    {
                    foreach ( FTComponent comp in sel_comps)
						{
						if ( comp.ClassType == FTObject.ObjectType._e16a_ ||
							 comp.ClassType == FTObject.ObjectType._e167_ ||
							 comp.ClassType == FTObject.ObjectType._e169_ ||
							 comp.ClassType == FTObject.ObjectType._e168_)
							{
							FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] shapes =
								comp.GraphProps.Layers[ 0]._f37e1_;
							// A negative running value means no thickness has been seen yet, so
							// the first contributing shape sets it.
							if ( line_width < 0)
								line_width = shapes[ 0].thickness;
							else if ( !FTCompare._f3bf1_( line_width, shapes[ 0].thickness))
								return -1;
							}
						}
					}

					sel_lines = _f1aca_._fdac_.GetSelectedLines();
                if ( sel_lines.Count > 0)
                    {
                    foreach ( FTLine line in sel_lines)
                        {
                        if ( line_width < 0)
                            line_width = line.GraphProps.thickness;
                        else if ( !FTCompare._f3bf1_( line_width, line.GraphProps.thickness))
                            return -1;
                        }
                    }

                return line_width;
                }
            catch {}

            // After a failure the out lists are empty, so callers such as ApplyLineWidth see a
            // zero count and change nothing.
            sel_comps = new FTCircuit.ComponentList<FTComponent>();
            sel_lines = new List<FTLine>();
            return -1;
			}
		private void toolStripPenWidth_Paint(object sender, PaintEventArgs e)
		{
		int x1 = (int)(32.0*SharedResources.dpi_scale);
		int y = ((ToolStripDropDownButton)sender).Height / 2;
		int x2 = ((ToolStripDropDownButton)sender).Width - 16;

		// The preview line runs from 28 scaled pixels into the content rectangle to 4 pixels
		// before its right edge, leaving room at the left for the numeric label.
		x1 = ((ToolStripDropDownButton)sender).ContentRectangle.X + (int)(28.0*SharedResources.dpi_scale);
		x2 = ((ToolStripDropDownButton)sender).ContentRectangle.Width +
			 ((ToolStripDropDownButton)sender).ContentRectangle.X - 4;

		// The label is the stored width divided by 6 and rounded to two places; for example, a
		// width of 3 shows 0.5 (in the current culture's number format), while the pen is drawn at
		// 6.
		double th = Math.Round( _f1aa9_._f22ec_/6.0, 2);

		Color color = Color.FromKnownColor( KnownColor.MenuText);
		Pen pen = SharedResources.GetPen( color, _f1aa9_._f22ec_*2.0);
		e.Graphics.DrawLine( pen, x1, y, x2, y);

		SolidBrush textBrush = SharedResources.GetBrush( color);
		e.Graphics.DrawString( th.ToString(), Font, textBrush,
			((ToolStripDropDownButton)sender).ContentRectangle.X, y - Font.Height / 2);
		}
		/// <summary>
		/// Paints each entry of the width dropdown. The item's Tag is an index into thickness_list,
		/// and negative indices are drawn as index 0. A non-int Tag or an index past the end
		/// throws, and the exception is swallowed.
		/// </summary>
		private void _f203e_(object sender, PaintEventArgs e)
		{
			try
			{
				if ( sender is ToolStripMenuItem)
				{
					ToolStripMenuItem item = (ToolStripMenuItem)sender;

					double[] th_list = SharedResources.thickness_list();
					int index = (int)item.Tag;
					if ( index < 0)
						index = 0;

					double th = th_list[ index];
					double th_val = Math.Round( th/6.0, 2);
					int y = item.Height / 2;

					// The highlighted item uses HighlightText so the preview stays visible against
					// the selection background.
					Color color = Color.FromKnownColor( item.Selected == true ? KnownColor.HighlightText : KnownColor.MenuText);
	    			Pen pen = SharedResources.GetPen( color, (float)(th*2.0));

					int x1 = (int)(32.0*SharedResources.dpi_scale);
					e.Graphics.DrawLine( pen, x1, y, item.Width - 4, y);

					SolidBrush textBrush = SharedResources.GetBrush( color);
					e.Graphics.DrawString( th_val.ToString(), Font, textBrush, 2, y - Font.Height / 2);
				}
			}

			catch {}
		}
		/// <summary>
		/// Only records the chosen width as the new default and raises _f203a_. Applying it to the
		/// selection waits until the dropdown closes, and a failed Tag cast leaves the flag down,
		/// so closing then does nothing.
		/// </summary>
		private void toolStripPenWidth_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			try
			{
				double[] th_list = SharedResources.thickness_list();
				int index = (int)e.ClickedItem.Tag;
				if ( index < 0)
					index = 0;

				double th = th_list[ index];

				_f1aa9_._f22ec_ = th;
				_f203a_ = true;
			}

			catch {}
		}
		/// <summary>
		/// _f203a_ is shared by the width, style and colour dropdowns; it is cleared before
		/// applying, so each click is applied at most once.
		/// </summary>
		private void toolStripPenWidth_DropDownClosed(object sender, EventArgs e)
		{
			if ( !_f203a_)
				return;

			_f203a_ = false;

			ApplyLineWidth();
			toolStripPenWidth.Invalidate();
		}
		/// <summary>
		/// Pushes the default width onto the selection. The user is asked only when something is
		/// selected and the width differs from the selection's shared width; only Yes edits
		/// objects, while No or Cancel keep the new default. A mixed selection reads as -1, so
		/// choosing 0.5 then always prompts.
		/// </summary>
		private void ApplyLineWidth() {
			if ( _f1aca_ == null ||
				 _f1aca_._fdac_ == null) return;

			double line_width = _f1aa9_._f22ec_;

			// _f2f44_ and _f2f46_ bracket the whole apply; the closing call sits outside the try,
			// so it runs even when the edit throws.
			_f1aca_._fdac_._f2f44_();
			try {
				FTCircuit.ComponentList<FTComponent> sel_comps;
				List<FTLine> sel_lines;
				double prev_line_width = GetSelectionLineWidth( out sel_comps, out sel_lines);
				if ( sel_comps.Count + sel_lines.Count > 0 &&
					 !FTCompare._f3bf1_( line_width, prev_line_width) &&
					 _fd00_( SharedResources.TransProg( "~QuestionAssignPropertiesToSelectedObjects"),
						AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
					{
					// _f2fb2_(true) is called before any property is written, and _f3009_ with
					// "~ActionEditProperties" follows after all writes.
					_f1aca_._fdac_._f2fb2_( true);
					foreach ( FTComponent comp in sel_comps)
						{
						if ( comp.ClassType == FTObject.ObjectType._e16a_ ||
							 comp.ClassType == FTObject.ObjectType._e167_ ||
							 comp.ClassType == FTObject.ObjectType._e169_ ||
							 comp.ClassType == FTObject.ObjectType._e168_)
							{
							// These four types take the width only on their first shape, matching
							// how GetSelectionLineWidth reads them.
							comp.GraphProps.Layers[ 0]._f37e1_[ 0].thickness = line_width;
							}

						else if ( comp.ClassType == FTObject.ObjectType._e16c_ ||
								  comp.ClassType == FTObject.ObjectType._e165_ ||
								  comp.ClassType == FTObject.ObjectType.Cable)
							{
							// These three types, Cable included, get the width on every primitive
							// of layer 0; selected components of any other type are counted for
							// the prompt but left unchanged.
							FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] shapes =
								comp.GraphProps.Layers[ 0]._f37e1_;
							for ( int i = 0; i < shapes.Length; i++)
								{
								shapes[ i].thickness = line_width;
								}
							}
						}

					foreach ( FTLine line in sel_lines)
						{
						line.GraphProps.thickness = line_width;
						}

					// After the writes, _f3009_ records the edit, _f2e58_ runs and the document is
					// marked changed.
					_f1aca_._fdac_._f3009_( "~ActionEditProperties", true);
					_f1aca_._fdac_._f2e58_();
					_f1aca_._fdac_.SetChangedFlag();
					}
				}

			catch {}

			_f1aca_._fdac_._f2f46_();
			_f1aeb_();
			}

		/// <summary>
		/// Returns the line style shared by the selection, or STY_NO_VALUE when nothing is selected
		/// or styles differ. It applies the same type rules and failure handling as GetSelectionLineWidth.
		/// </summary>
		private LineStyle GetSelectionLineStyle( out FTCircuit.ComponentList<FTComponent> sel_comps, out List<FTLine> sel_lines)
		{
			try
			{
				LineStyle line_style = LineStyle.STY_NO_VALUE;
				sel_lines = _f1aca_._fdac_.GetSelectedLines();

				sel_comps = _f1aca_._fdac_.GetSelectedComponents();
				if ( sel_comps.Count > 0)
				{
					foreach ( FTComponent comp in sel_comps) {
                        if ( comp.ClassType == FTObject.ObjectType._e16a_ ||
                             comp.ClassType == FTObject.ObjectType._e167_ ||
                             comp.ClassType == FTObject.ObjectType._e169_ ||
                             comp.ClassType == FTObject.ObjectType._e168_) {
							FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] shapes =
								comp.GraphProps.Layers[ 0]._f37e1_;
							// STY_NO_VALUE doubles as the "nothing seen yet" marker, so a first
							// shape whose style is STY_NO_VALUE would not stop the next one from
							// becoming the running style.
							if ( line_style == LineStyle.STY_NO_VALUE)
								line_style = shapes[ 0].style;
							else if ( line_style != shapes[ 0].style)
								return LineStyle.STY_NO_VALUE;
							}
						}
					}

					sel_lines = _f1aca_._fdac_.GetSelectedLines();
				if ( sel_lines.Count > 0)
				{
					foreach ( FTLine line in sel_lines)
					{
						if ( line_style == LineStyle.STY_NO_VALUE)
							line_style = line.GraphProps.style;
						else if ( line_style != line.GraphProps.style)
							return LineStyle.STY_NO_VALUE;
					}
				}

				return line_style;
			}

			catch {}

			sel_comps = new FTCircuit.ComponentList<FTComponent>();
			sel_lines = new List<FTLine>();
			return LineStyle.STY_NO_VALUE;
		}
		private void toolStripPenStyle_Paint(object sender, PaintEventArgs e)
		{
		int x1 = 4;
		int y = ((ToolStripDropDownButton)sender).Height / 2;
		int x2 = ((ToolStripDropDownButton)sender).Width - 16;

		y = ((ToolStripDropDownButton)sender).Height / 2;
		// The style preview spans the content rectangle with a 2-pixel left and 4-pixel right
		// margin, drawn as a 1-unit pen in the default style _f22ed_.
		x1 = ((ToolStripDropDownButton)sender).ContentRectangle.X + 2;
		x2 = ((ToolStripDropDownButton)sender).ContentRectangle.Width +
			 ((ToolStripDropDownButton)sender).ContentRectangle.X - 4;
		{
		Color color = Color.FromKnownColor( KnownColor.MenuText);
		Pen pen = SharedResources.GetPen( 1, color, SharedResources.dpi_scale, _f1aa9_._f22ed_);

		e.Graphics.DrawLine( pen, x1, y, x2, y);
	}
	}
		/// <summary>
		/// Paints each style entry. The style is chosen by comparing the sender with the dash, dot
		/// and dash-dot items by reference; any other item, the solid one included, draws
		/// STY_STDLINE.
		/// </summary>
		private void _f2046_(object sender, PaintEventArgs e)
		{
			try
			{
				if (sender is ToolStripMenuItem)
				{
					ToolStripMenuItem item = (ToolStripMenuItem)sender;

					int h = item.Height;
					int w = item.Width;

					// The clip rectangle's size replaces the item's size, so the line is centred
					// and spans the painted area with 4 scaled pixels of margin on each side.
					w = e.ClipRectangle.Width;
					h = e.ClipRectangle.Height;

					LineStyle ps = LineStyle.STY_STDLINE;
					if ( sender == (object)MenuItemPenStyleDash)
						ps = LineStyle.STY_DASH;
					if ( sender == (object)MenuItemPenStyleDot)
						ps = LineStyle.STY_DOT;
					if ( sender == (object)MenuItemPenStyleDashDot)
						ps = LineStyle.STY_DASHDOT;

					Color color = Color.FromKnownColor( item.Selected == true ? KnownColor.HighlightText : KnownColor.MenuText);
					Pen pen = SharedResources.GetPen( 1, color, SharedResources.dpi_scale, ps);

					{
						e.Graphics.DrawLine( pen, (int)(4.0*SharedResources.dpi_scale), h / 2, w - (int)(4.0*SharedResources.dpi_scale), h / 2);
					}
				}
			}

			catch {}
		}
		/// <summary>
		/// Unlike the width and colour handlers, any clicked item raises _f203a_; an item that
		/// matches none of the four falls back to STY_STDLINE.
		/// </summary>
		private void toolStripPenStyle_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			try
			{
				LineStyle ps = LineStyle.STY_STDLINE;
				if ( e.ClickedItem == (object)MenuItemPenStyleSolid)
					ps = LineStyle.STY_STDLINE;
				if ( e.ClickedItem == (object)MenuItemPenStyleDash)
					ps = LineStyle.STY_DASH;
				if ( e.ClickedItem == (object)MenuItemPenStyleDot)
					ps = LineStyle.STY_DOT;
				if ( e.ClickedItem == (object)MenuItemPenStyleDashDot)
					ps = LineStyle.STY_DASHDOT;

				_f1aa9_._f22ed_ = ps;
				_f203a_ = true;
			}

			catch {}
		}
		private void toolStripPenStyle_DropDownClosed(object sender, EventArgs e)
		{
			if ( !_f203a_)
				return;

			_f203a_ = false;

			ApplyLineStyle();
			toolStripPenStyle.Invalidate();
			}
		/// <summary>
		/// Follows the same confirm-and-apply sequence as ApplyLineWidth, but everything sits
		/// inside an outer try, so failures in _f2f46_ or _f1aeb_ are swallowed too. The comparison
		/// is a plain inequality with the shared style, which is STY_NO_VALUE for mixed selections.
		/// </summary>
		private void ApplyLineStyle() {
            try
                {
                if ( _f1aca_ == null ||
                     _f1aca_._fdac_ == null) return;

					LineStyle line_style = _f1aa9_._f22ed_;

					_f1aca_._fdac_._f2f44_();
                try {
                    FTCircuit.ComponentList<FTComponent> sel_comps;
                    List<FTLine> sel_lines;
                    LineStyle prev_line_style = GetSelectionLineStyle( out sel_comps, out sel_lines);
                    if ( sel_comps.Count + sel_lines.Count > 0 &&
                         line_style != prev_line_style &&
                         _fd00_( SharedResources.TransProg( "~QuestionAssignPropertiesToSelectedObjects"),
                            AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
						{
						_f1aca_._fdac_._f2fb2_( true);
                        foreach ( FTComponent comp in sel_comps) {
						if ( comp.ClassType == FTObject.ObjectType._e16a_ ||
                             comp.ClassType == FTObject.ObjectType._e167_ ||
                             comp.ClassType == FTObject.ObjectType._e169_ ||
                             comp.ClassType == FTObject.ObjectType._e168_)
							{
                            // For the four types, GraphProps.color is cleared to Transparent and
                            // the style goes on the first primitive only.
                            comp.GraphProps.color = Color.Transparent;
                            comp.GraphProps.Layers[ 0]._f37e1_[ 0].style = line_style;
							}
						else if ( comp.ClassType == FTObject.ObjectType._e16c_)
							{
							FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] shapes =
								comp.GraphProps.Layers[ 0]._f37e1_;
							for ( int i = 0; i < shapes.Length; i++)
								{
								shapes[ i].style = line_style;
								}
							}
						}

                        foreach ( FTLine line in sel_lines) {
							line.GraphProps.style = line_style;
							}

						_f1aca_._fdac_._f3009_( "~ActionEditProperties", true);
                        _f1aca_._fdac_._f2e58_();
                        _f1aca_._fdac_.SetChangedFlag();
                        }
                    }

                catch {}

                _f1aca_._fdac_._f2f46_();
                _f1aeb_();
                }

            catch {}
			}
		/// <summary>
		/// Returns the colour shared by the selection, or Transparent when nothing is selected or
		/// colours differ. The selection comes from _f330e_ and not from GetSelectedComponents like the width and
		/// style reads.
		/// </summary>
		private Color GetSelectionColor( out FTCircuit.ComponentList<FTComponent> sel_comps, out List<FTLine> sel_lines) {
            try
                {
                Color line_color = Color.Transparent;
                sel_lines = _f1aca_._fdac_.GetSelectedLines();

                sel_comps = _f1aca_._fdac_._f330e_();
                if ( sel_comps.Count > 0)
                    {
                    foreach ( FTComponent comp in sel_comps)
                        {
                        // A component's colour comes from the first primitive for the four types,
                        // then from a text box if present, and otherwise from GraphProps.color.
                        // ApplyLineColor writes in the same order.
                        Color c = comp.GraphProps.color;
							if ( comp.ClassType == FTObject.ObjectType._e16a_ ||
								 comp.ClassType == FTObject.ObjectType._e167_ ||
								 comp.ClassType == FTObject.ObjectType._e169_ ||
								 comp.ClassType == FTObject.ObjectType._e168_)
							{
								c = comp.GraphProps.Layers[ 0]._f37e1_[ 0].color;
							}
							else if ( comp.GraphProps.text_box != null)
							{
								c = comp.GraphProps.text_box.color;
							}

						// ColorIsTransparent on the running value is the "nothing seen yet" test, so the
						// first colour read starts the comparison.
						if ( FTCompare.ColorIsTransparent( line_color))
                            line_color = c;
                        else if ( !FTCompare.AreColorsSame( c, line_color))
                            return Color.Transparent;
                        }
					}

					sel_lines = _f1aca_._fdac_.GetSelectedLines();
                if ( sel_lines.Count > 0)
                    {
                    foreach ( FTLine line in sel_lines)
                        {
                        if ( FTCompare.ColorIsTransparent( line_color))
                            line_color = line.GraphProps.color;
                        else if ( !FTCompare.AreColorsSame( line.GraphProps.color, line_color))
                            return Color.Transparent;
                        }
                    }

                return line_color;
                }

            catch {}

            sel_comps = new FTCircuit.ComponentList<FTComponent>();
            sel_lines = new List<FTLine>();
            return Color.Transparent;
			}
		private void toolStripPenColor_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				if ( sender is ToolStripDropDownButton)
				{
					ToolStripDropDownButton item = (ToolStripDropDownButton)sender;

					using ( SolidBrush brush = new SolidBrush( _f1aa9_._f22ee_)) {
						int w = item.Width;
						int h = item.Height;

						int x = ((ToolStripDropDownButton)sender).ContentRectangle.X;
						int wb = ((ToolStripDropDownButton)sender).ContentRectangle.Width;

						// The swatch fills the content rectangle shrunk by 1 pixel on each side
						// with the current default colour _f22ee_.
						Rectangle r = ((ToolStripDropDownButton)sender).ContentRectangle;
						r.Inflate( -1, -1);
						e.Graphics.FillRectangle( brush, r);
						}
					}
			}

			catch {}
		}
		/// <summary>
		/// Paints a colour swatch for each dropdown entry whose Tag holds a Color; entries with a
		/// null Tag draw nothing. At dpi_scale 1.5 the swatch starts at (9, 6) and is 15 pixels
		/// narrower and 12 pixels shorter than the item.
		/// </summary>
		private void _f204c_(object sender, PaintEventArgs e)
		{
			try
			{
				if ( sender is ToolStripMenuItem)
				{
					ToolStripMenuItem item = (ToolStripMenuItem)sender;

					if ( item.Tag != null)
					{
						using ( SolidBrush brush = new SolidBrush( (Color)item.Tag)) {
						e.Graphics.FillRectangle( brush,
							new Rectangle( (int)(6.0*SharedResources.dpi_scale), (int)(4.0*SharedResources.dpi_scale),
							item.Width - (int)(10.0*SharedResources.dpi_scale), item.Height - (int)(8.0*SharedResources.dpi_scale)));
						}
					}
				}
			}

			catch {}
		}
		private void toolStripPenColor_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			try
			{
				// Entries with a null Tag do not raise _f203a_, so closing the dropdown after
				// clicking one applies nothing; a clicked item that is not a ToolStripMenuItem
				// throws, and the exception is swallowed.
				if ( ((ToolStripMenuItem)(object)e.ClickedItem).Tag != null)
				{
					Color color = (Color)((ToolStripMenuItem)(object)e.ClickedItem).Tag;

					_f1aa9_._f22ee_ = color;
					_f203a_ = true;
				}
			}

			catch {}
		}
		private void toolStripPenColor_DropDownClosed(object sender, EventArgs e)
		{
			if ( !_f203a_)
				return;

			_f203a_ = false;

			ApplyLineColor();
			toolStripPenColor.Invalidate();
			}
		/// <summary>
		/// Unlike width and style, every selected component receives the colour, through one of
		/// three branches that mirror how GetSelectionColor reads it. The selection comes from
		/// _f330e_ through GetSelectionColor.
		/// </summary>
		private void ApplyLineColor() {
			if ( _f1aca_ == null ||
				 _f1aca_._fdac_ == null) return;

			Color line_color = _f1aa9_._f22ee_;

			_f1aca_._fdac_._f2f44_();
			try {
				FTCircuit.ComponentList<FTComponent> sel_comps;
				List<FTLine> sel_lines;
				Color prev_line_color = GetSelectionColor( out sel_comps, out sel_lines);
				if ( sel_comps.Count + sel_lines.Count > 0 &&
					 !FTCompare.AreColorsSame( line_color, prev_line_color) &&
					 _fd00_( SharedResources.TransProg( "~QuestionAssignPropertiesToSelectedObjects"),
						AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
					{
					_f1aca_._fdac_._f2fb2_( true);
					foreach ( FTComponent comp in sel_comps)
						{
						if ( comp.ClassType == FTObject.ObjectType._e16a_ ||
							 comp.ClassType == FTObject.ObjectType._e167_ ||
							 comp.ClassType == FTObject.ObjectType._e169_ ||
							 comp.ClassType == FTObject.ObjectType._e168_)
							{
								// In both special branches GraphProps.color is set to Transparent,
								// so only the primitive or text-box colour holds the new value.
								comp.GraphProps.color = Color.Transparent;
								comp.GraphProps.Layers[ 0]._f37e1_[ 0].color = line_color;
							}
							else if ( comp.GraphProps.text_box != null)
							{
								comp.GraphProps.color = Color.Transparent;
								comp.GraphProps.text_box.color = line_color;
							}
							else
							{
								comp.GraphProps.color = line_color;
						}
						}

					foreach ( FTLine line in sel_lines)
						{
						line.GraphProps.color = line_color;
						}

					_f1aca_._fdac_._f3009_( "~ActionEditProperties", true);
					_f1aca_._fdac_._f2e58_();
					_f1aca_._fdac_.SetChangedFlag();
					}
				}

			catch {}

			_f1aca_._fdac_._f2f46_();
			_f1aeb_();
			}

		/// <summary>
		/// Forwards to the static LayerPrimitive.DrawLineEnd, passing the form's dpi_scale for both
		/// of its scale arguments, fixed constants for the rest, and the caller's cap and reverse
		/// flag.
		/// </summary>
		private void DrawLineEnd( Graphics e, Pen pen, Color color, PointD point,
			LineEndCap cap, bool reverse)
		{
        double dpi_scale = SharedResources.dpi_scale;

				FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLineEnd( e, pen, color,
					point, cap, 1.0, 1.0, 1.0, 1.0,
					dpi_scale, dpi_scale, 0, 0,
					0, reverse, true, 1.0);
		}
			/// <summary>
			/// Cleared by ResetDrawingTools on a separate line from the other five tool flags; it
			/// is public, unlike the rest.
			/// </summary>
			public bool _f1a9d_;
			/// <summary>
			/// Raised by a DropDownItemClicked handler and consumed by the matching DropDownClosed
			/// handler, so a dropdown closed without a valid pick applies nothing.
			/// </summary>
			private bool _f203a_;
		}
}
