using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;

using GALRIVIO48;

namespace FluidTools
{
	public partial class MainFrame : System.Windows.Forms.Form
	{
		// find single window (by window title) 
		public FluidTools.DrawingView FindWindowByTitle(string window_title)
		{
			// Any error, such as a null title, yields null rather than an exception.
			try
			{
				foreach (FluidTools.DrawingView cwnd in DrawingViews)
				{
					if (cwnd.Text.ToUpperInvariant() == window_title.ToUpperInvariant()) return cwnd;
				}
			}
			catch { }
			return null;
		}
		// find single window (by unique ID) 
		public FluidTools.DrawingView FindWindowByUniqueId(long unique_id)
		{
			try
			{
				// A negative ID never matches, since it marks windows without one.
				if (unique_id < 0) return null;
				foreach (FluidTools.DrawingView cwnd in DrawingViews)
				{
					if (cwnd._fdd4_ == unique_id) return cwnd;
				}
			}
			catch { }
			return null;
		}
		// find window/s viewing specific circuit (file)
		public FluidTools.DrawingView[] FindWindowsByFileName(string file_name)
		{
			try
			{
				List<FluidTools.DrawingView> matches = new List<FluidTools.DrawingView>();
				foreach (FluidTools.DrawingView cwnd in DrawingViews)
				{
					if (cwnd._fdac_ != null && cwnd._fdac_.file_name != null && cwnd._fdac_.file_name.ToUpperInvariant() == file_name.ToUpperInvariant()) 
						matches.Add(cwnd);
				}
				// Returns null instead of an empty array when nothing matches.
				if (matches.Count > 0) return matches.ToArray();
			}
			catch { }
			return null;
		}
		// find single window (by window title and optionally by unique ID, and optionally unique circuit ID exclusive of circuit file name) 
		public FluidTools.DrawingView FindWindowByTitleAndId(string title, long ID, long unique_id)
		{
			try
			{
				foreach (FluidTools.DrawingView cwnd in DrawingViews)
				{
					if (cwnd.Text == title)
					{
						// ID and unique_id below 1 act as wildcards; the title match is
						// case-sensitive, unlike FindWindowByTitle.
						if (ID < 1 || cwnd._fdac_.ID == ID)
						{
							if (unique_id < 1 || cwnd._fdd4_ == unique_id)
								return cwnd;
						}
					}
				}
			}
			catch { }
			return null;
		}
		// find window/s viewing a specific circuit (exact reference)
		public FluidTools.DrawingView[] FindWindowsByCircuit(GalriVia.FTCircuit circ)
		{
			try
			{
				List<FluidTools.DrawingView> matches = new List<FluidTools.DrawingView>();
				foreach (FluidTools.DrawingView cwnd in DrawingViews)
				{
					// Reference comparison: only windows holding this exact circuit object match,
					// not equal copies.
					if (cwnd._fdac_ != null && cwnd._fdac_ == circ)
						matches.Add(cwnd);
				}
				if (matches.Count > 0) return matches.ToArray();
			}
			catch { }
			return null;
		}

		// find schematic (active drawing) window at point (if any)
		public LibraryWindow _f1ad5_(System.Drawing.Point p)
		{
			System.Drawing.Point pp = PointToClient(p);
			try
			{
				// Searches at most two levels: the frame's direct child, then that child's child.
				System.Windows.Forms.Control child = this.GetChildAtPoint(pp, GetChildAtPointSkip.Invisible);
				if (child != null)
				{
					// get top level children at point
					if (child == libraryWindow) return (LibraryWindow)child;
					pp = child.PointToClient(p);
					child = child.GetChildAtPoint(pp, GetChildAtPointSkip.Invisible);
				}
				// check for schematic (window)
				if (child != null && child == libraryWindow) return (LibraryWindow)child;
				return null;
			}
			catch { return null; }
		}

		// find visible form under point
		private bool _f1ad6_(System.IntPtr handle, Control ctrl)
		{
			try
			{
				foreach (Control child in ctrl.Controls)
				{
					if (child.Handle == handle || _f1ad6_(handle, child)) return true;
				}
			}
			catch { }
			return false;
		}
		public StateDiagramDialog _f1ad7_(Point p)
		{
			try
			{
				// The handle found under the point may be a nested control, so each form's
				// children are searched recursively.
				System.IntPtr handle = GalriVia.OS.Win32Interop.WindowFromPoint(new GalriVia.OS.POINT(p.X, p.Y));
				foreach (Form frm in minorForms)
				{
					if (frm is StateDiagramDialog)
					{
						if (frm.Handle == handle || _f1ad6_(handle, frm)) return (StateDiagramDialog)frm;
					}
				}
			}
			catch { }
			return null;
		}

		// select window tab corresponding to current window
		public void SelectActiveWindowTab()
		{
			// Flag is held true while the tab selection changes and cleared on every exit path,
			// including on errors.
			_f1a92_ = true;
			try
			{
				DrawingView cwnd = _f1aca_;
				if (cwnd != null)
				{
					// check for unique ID first
					for (int i = 0; i < tabControl1.TabCount; i++)
					{
						// A window with an ID of 0 or more is matched only by tab Tag; a window
						// without one is matched by tooltip title, ignoring case.
						if (cwnd._fdd4_ >= 0)
						{
							if ((long)tabControl1.TabPages[i].Tag != cwnd._fdd4_) continue;
							tabControl1.SelectedIndex = i;
							_f1a92_ = false;
							return;
						}
						// no unique ID, check by window title
						else if (tabControl1.TabPages[i].ToolTipText.ToUpperInvariant() == cwnd.Text.ToUpperInvariant())
						{
							tabControl1.SelectedIndex = i;
							_f1a92_ = false;
							return;
						}
					}
				}
			}
			catch { }
			// No matching tab, or no current window, leaves no tab selected.
			tabControl1.SelectedIndex = -1;
			_f1a92_ = false;
		}

		// SYSTEM CLIPBOARD FUNCTIONS
		private bool _f1adb_()
		{
			// check if system clipboard has an image
			return (System.Windows.Forms.Clipboard.ContainsImage() || System.Windows.Forms.Clipboard.ContainsData(DataFormats.MetafilePict));
		}
		private bool _f1adc_()
		{
			// check if system clipboard has text
			return System.Windows.Forms.Clipboard.ContainsText();
		}

		// explicitely defocus control
		public void _f1add_(FluidTools.DrawingView cwnd)
		{
			try
			{
				if (!cwnd.Focused)
				{
					Control focused = Control.FromHandle(GalriVia.OS.Win32Interop.GetFocus());
					// Walks the parent chain so focus held by any nested child counts as cwnd
					// already having it.
					while (focused != null)
					{
						if (focused == cwnd) return; // already has the focus
						focused = focused.Parent;
					}
					cwnd.SuspendLayout();
					// The zero-sized child button takes focus away from the window's controls and
					// is disposed at once, leaving focus on no control in cwnd.
					using (Button b = new Button()) // create a dummy button (sink for focus from multi-line textbox)
					{
						b.Width = b.Height = 0;
						b.Parent = cwnd;
						b.Focus();
					}
					cwnd.ResumeLayout();
				}
			}
			catch { }
		}

		// what to do with changes to document when inserting a project
		public GalriVia.FTCircuit._f2dcb_ _f1ae0_(GalriVia.FTProject prj)
		{
			// This routine is here solely for allowing POSSIBLE user control over page settings 
			// now that - appearently - page size can be set independently for different page positions.
			return GalriVia.FTCircuit._f2dcb_.None;
		}

		// update drawing layer control from current schematic
		public void UpdateLayerControl() { UpdateLayerControl(_f1aca_, true); }
		private void UpdateLayerControl(DrawingView cwnd, bool update_layer_descriptions)
		{
			try
			{
				if (toolStripComboBoxLayer.Items.Count < 1) // fill list
				{
					// Fixed 256 entries so that list index equals layer number; index 0 is the
					// "preserve layer" entry, not a real layer.
					for (int k = 0; k < 256; k++)
					{
                        toolStripComboBoxLayer.Items.Add(new LayerItem(k, ""));
					}
				}
				if (cwnd != null && cwnd._fdac_ != null)
				{
					GalriVia.FTCircuit circ = cwnd._fdac_;
					int layer = GetSelectionLayer();
					// Index 0 is shown when the selection spans several layers (0), or when
					// nothing is selected (-1) and the circuit flag _f2e4b_ is set.
					if ((circ.DrawingLayers._f2e4b_ && layer < 0) || layer == 0)
					{
						toolStripComboBoxLayer.SelectedIndex = 0; // all items
						if (_f1a54_ != null) _f1a54_.SetImageDropDownIndex(barEditItemDrawingLayers, 0);
					}
					else
					{
						int i = layer > 0 ? layer : circ.DrawingLayers.currentLayer;
						// Out-of-range layers fall back to layer 1 so SelectedIndex stays inside
						// the 256-entry list.
						if (i < 0 || i > 255) i = 1;
						toolStripComboBoxLayer.SelectedIndex = i;
                        if (_f1a54_ != null) _f1a54_.SetImageDropDownIndex(barEditItemDrawingLayers, i);
                    }
					if (_f1a54_ != null)
					{
						try
						{
							// A ribbon dropdown whose count differs from the list is stale, so the
							// descriptions are rebuilt even if the caller did not ask for it.
							if (_f1a54_.GetFillImageDropDownCount(barEditItemDrawingLayers) != toolStripComboBoxLayer.Items.Count)
							{
								update_layer_descriptions = true; // force update
							}
						}
						catch { }
					}
					if (update_layer_descriptions)
					{
						RenlaRix.ListInformationContainer lic = new RenlaRix.ListInformationContainer();
                        LayerItem aux = new LayerItem(0, (string)GalriVia.SharedResources.TransProg("~OptionPreserveObjectLayer"));
                        lic.Items.Add(new RenlaRix.ListInformationItem(aux.ToString(), aux, null, null, RenlaRix.ListInformationItemType.None)); // add "preserve layer" entry
                        toolStripComboBoxLayer.Items[0] = aux;
                        for (int i = 1; i < 256; i++)
						{
							string description = circ.DrawingLayers.Layers[i] != null && circ.DrawingLayers.Layers[i].description != null ? circ.DrawingLayers.Layers[i].description : "";
                            aux = new LayerItem(i, description);
                            toolStripComboBoxLayer.Items[i] = aux;
                            lic.Items.Add(new RenlaRix.ListInformationItem(aux.ToString(), aux, null, null, RenlaRix.ListInformationItemType.None));
                        }
                        if (_f1a54_ != null)
                        {
                            try
                            {
                                RenlaRix.RibbonElement element = _f1a54_.GetRibbonElement(barEditItemDrawingLayers);
                                if (element != null)
                                {
                                    element.Enabled = false; // disable
                                    // Keeps the ribbon element disabled while it is refilled; the
                                    // time stamp 500 ms ahead is set alongside it.
                                    _f1a55_ = DateTime.Now.AddMilliseconds(500);
                                }
                            }
                            catch { }
                            _f1a54_.FillImageDropDown(barEditItemDrawingLayers, lic);
                            // Refilling the dropdown replaces its contents, so the selection is
                            // set again afterwards.
                            _f1a54_.SetImageDropDownIndex(barEditItemDrawingLayers, toolStripComboBoxLayer.SelectedIndex); // synchronize current selection
                        }
					}
					toolStripComboBoxLayer.Enabled = true;
				}
				else
				{
					// cannot interact with windowless tool!
					toolStripComboBoxLayer.Enabled = false;
				}
			}
			catch { }
		}
		/// <summary>
		/// Returns the shared layer of all selected components and lines, 0 if they differ, or -1
		/// if nothing is selected or an error occurs. On error both out lists are empty rather than
		/// null.
		/// </summary>
		private int GetSelectionLayer(out GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> sel_comps, out List<GalriVia.FTLine> sel_lines)
		{
			try
			{
				int layer = -1;
				sel_lines = new List<GalriVia.FTLine>();
				sel_comps = _f1aca_._fdac_._f330e_(-1);
				if (sel_comps.Count > 0)
				{
					foreach (GalriVia.FTComponent comp in sel_comps)
					{
						// The first selected item sets the reference layer; later items only
						// compare against it, and any mismatch returns at once.
						if (layer < 0) layer = comp.GraphProps.layer;
						else if (comp.GraphProps.layer != layer) return 0; // mixed layers
					}
				}
				sel_lines = _f1aca_._fdac_.GetSelectedLines(-1);
				if (sel_lines.Count > 0)
				{
					foreach (GalriVia.FTLine line in sel_lines)
					{
						if (layer < 0) layer = line.GraphProps.layer;
						else if (line.GraphProps.layer != layer) return 0; // mixed layers
					}
				}
				return layer;
			}
			catch { }
			sel_comps = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>();
			sel_lines = new List<GalriVia.FTLine>();
			return -1;
		}
		private int GetSelectionLayer()
		{
			GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> sel_comps;
			List<GalriVia.FTLine> sel_lines;
			return GetSelectionLayer(out sel_comps, out sel_lines);
		}
		// update scale (zoom) control from current schematic
		public void UpdateZoomControl(double zoom)
		{
			try
			{
				if (_f1a54_ != null)
				{
					// Incoming zoom includes DPI scaling; dividing it out keeps the trackbar and
					// percent text in user terms, e.g. 1.5 at dpi_scale 1.5 shows "100 %".
					zoom /= GalriVia.SharedResources.dpi_scale; // zoom level as it appears to user in UI control
					int track_value = ZoomFactorToUnits(zoom);
					_f1a54_.SetTrackbarValue(barEditItemZoomBar, track_value);
					_f1a54_.SetTextEditValue(barEditItemZoomText, Math.Round(zoom * 100).ToString() + " %");
				}
			}
			catch { }
		}

		// convert from discrete zoom units on trackbar into continuous zoom factors
		private double ZoomUnitsToFactor(int z)
		{
			// Inverse of ZoomFactorToUnits: 1.2 steps per power of ZoomStep, step 100 is factor 1.0. Ceiling
			// snaps to whole powers, e.g. z = 103 gives gen = ceil(2.5) = 3.
			int gen = (int)Math.Ceiling((z - 100) / 1.2);
			double zz = Math.Pow(ZoomStep, gen);
			// The schematic's limits are applied before the DPI scale, so they bound the zoom
			// level the user sees, not the device-scaled one.
			if (zz > _f1aca_._fdae_) zz = _f1aca_._fdae_;	// also honor minimum and maximum zoom factors as selected for schematic
			if (zz < _f1aca_._fdad_) zz = _f1aca_._fdad_;
			return zz * GalriVia.SharedResources.dpi_scale;
		}

		// convert back from zoom factor to discrete zoom units on trackbar
		private static int ZoomFactorToUnits(double zoom)
		{
			// Trackbar step from a zoom factor: 1.2 steps per power of ZoomStep, with zoom 1.0 at
			// step 100. The result is rounded and clamped to 0..200, so factors beyond that range
			// all map to an end of the bar.
			int z = (int)Math.Round(Math.Log(zoom) / Math.Log(ZoomStep) * 1.2 + 100);
			if (z > 200) z = 200; // some limits..
			if (z < 0) z = 0;
			return z;
		}

		// update screen after a layer change
		public void _f1aeb_() { _f1aeb_(false); }
	}
}
