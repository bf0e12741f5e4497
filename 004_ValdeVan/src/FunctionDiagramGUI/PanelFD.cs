/*
 * Hosts a function diagram in a Windows Forms panel and maps window pixels to diagram coordinates
 * through a shared DPI scale, a zoom factor and pan offsets. Mouse handlers convert each event
 * position with that mapping and pass it to fd_, repainting when the call returns a nonzero
 * result. Painting draws fd_ in background and foreground passes, then the objects returned by
 * GO.Current and GO.Get_GO_last_matched. It draws into an off-screen bitmap that OnResize keeps
 * sized to the panel, then copies it to the screen. Dragging past the panel edge scrolls the main
 * form's scroll bars instead of forwarding the move.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;

using FT_FunctionDiagram;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using System.Security.Cryptography;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Columns;
using System.Security.Policy;
using System.Messaging;
using System.Web.UI;
using System.Xml.XPath;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;


namespace FunctionDiagramGUI
{
    public class PanelFD : Panel
    {
        /// <summary>
        /// Static, so every panel shares one value and each constructor overwrites it; multiplied
        /// by zoom it gives pixels per diagram unit.
        /// </summary>
        public static double dpi_scale = 1.0;
        public GO fd_ = null; // the diagram object
        public int pan_x = 0; // setting pan value in horizontal dir
        public int pan_y = 0; // setting pan value in vertical dir
        /// <summary>
        /// Per-panel magnification applied on top of dpi_scale; the mouse handlers clamp the
        /// product to at least 1e-06 before dividing by it.
        /// </summary>
        public double zoom = 1d;
        /// <summary>
        /// Off-screen frame that OnPaint draws into; created lazily when null and recreated at the
        /// new size by OnResize.
        /// </summary>
        Bitmap bufferedImage = null;


        /// <summary>
        /// Constructor to create a PanelFD object 
        /// </summary>
        public PanelFD()
        {
            fd_ = new GO();

            try
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    // Windows treats 96 DPI as 100 percent, so a 144 DPI screen gives 144 / 96 =
                    // 1.5; the larger axis is used when horizontal and vertical DPI differ.
                    dpi_scale = Math.Max(g.DpiX, g.DpiY) * 1 / 96d;
                }
            }
            catch
            {
                // If the screen device context cannot be read, drawing uses unscaled pixels.
                dpi_scale = 1.0;
            }
        }

        /// <summary>
        /// Control.Refresh invalidates and repaints immediately, so callers see the updated frame
        /// before their handler returns.
        /// </summary>
        public void Refresh_LPanel()
        {
            Refresh();
        }
        /// <summary>
        /// Set functiondiagram when creating genuine document
        /// </summary>
        /// <param name="obj"></param>
        public void Set_FD(GO obj)
        {
            // A Get_state() result of 0 selects Load; any other state calls Reload on the given
            // object with a second argument of 0.
            if (fd_.Get_state() == 0)
            {
                fd_.Load(obj);
            }
            else
            {
                fd_.Reload(obj, 0);
            } // reload
        }
        /// <summary>
        /// Runs on the finalizer thread; every step is wrapped in an empty catch because an
        /// exception escaping a finalizer ends the process.
        /// </summary>
        ~PanelFD()
        {
            try
            {
                if (fd_ != null)
                {
                    fd_.Delete_GObject();
                }
                fd_ = null;
                if (bufferedImage != null)
                {
                    bufferedImage.Dispose();
                    bufferedImage = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves a scroll bar by a fraction of its Maximum, clamped to 0..Maximum; rel = -0.001
        /// with Maximum 1000 adds (int)(-1.0) = -1, and the cast truncates toward zero, so very
        /// small rel values move nothing.
        /// </summary>
        void Scroll(ScrollBar scrollBar, double rel)
        {
            int newValue = scrollBar.Value + (int)(rel * scrollBar.Maximum);
            newValue = Math.Max(0, Math.Min(scrollBar.Maximum, newValue));
            scrollBar.Value = newValue;
        }
        protected override void OnPaintBackground(PaintEventArgs ignore)
        {
            // Suppress windows paintbackground event since we want to avoid flicker and use double buffering
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Pixels per diagram unit; dividing pan by it gives the origin in diagram units, e.g.
            // pan_x 300 with dpi_scale 1.5 and zoom 2 gives an offset of -300 / 3 = -100.
            double tmp_scale_factor = dpi_scale * zoom;
            try
            {
                // Use buffered image to avoid flicker
                if (bufferedImage == null)
                {
                    // Math.Max(1, ...) keeps the size valid, because Bitmap throws for a zero
                    // width or height, as when the panel is minimized.
                    bufferedImage = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
                }
                using (Graphics g = Graphics.FromImage(bufferedImage))
                {
                    g.Clear(System.Drawing.SystemColors.Window);

                    FT_FunctionDiagram.GO po_current_GO_handle_;
                    double dx, dy;
                    bool current;
                    // The returned flag decides whether the handle is drawn; dx and dy shift it
                    // from the panned origin, and current is passed on to both passes over fd_.
                    bool draw_current_go = FT_FunctionDiagram.GO.Current(out po_current_GO_handle_, out dx, out dy, out current);

                    // The background pass comes first so the foreground pass and the two
                    // DrawOnlyDragGO objects below paint over it.
                    fd_.Draw(g, -pan_x / tmp_scale_factor, -pan_y / tmp_scale_factor, tmp_scale_factor, current, FT_FunctionDiagram.GO.DrawMode.DrawOnlyBackground);
                    fd_.Draw(g, -pan_x / tmp_scale_factor, -pan_y / tmp_scale_factor, tmp_scale_factor, current, FT_FunctionDiagram.GO.DrawMode.DrawOnlyForeground);

                    if (draw_current_go)
                    {
                       po_current_GO_handle_.Draw(g, (-pan_x / tmp_scale_factor) + dx, (-pan_y / tmp_scale_factor) + dy, tmp_scale_factor, true, FT_FunctionDiagram.GO.DrawMode.DrawOnlyDragGO);
                    }

                    // Drawn last, at the plain panned origin without the dx, dy shift used for the
                    // current handle.
                    var p = GO.Get_GO_last_matched();
                    if (p != null)
                    {
                        p.Draw(g, -pan_x / tmp_scale_factor, -pan_y / tmp_scale_factor, tmp_scale_factor, current, FT_FunctionDiagram.GO.DrawMode.DrawOnlyDragGO);
                    }
                }



                // Copies the finished bitmap to the screen in one step, so the cleared, partly
                // drawn frame is never visible.
                using (BufferedGraphics bg = BufferedGraphicsManager.Current.Allocate(e.Graphics, this.ClientRectangle))
                {
                    bg.Graphics.DrawImage(bufferedImage, 0, 0);
                    bg.Render();
                }
            }
            catch
            {
                // If the bitmap path throws, the same sequence is drawn straight onto e.Graphics;
                // a failure here is ignored and the frame is left as it is.
                try
                {
                    FT_FunctionDiagram.GO po_current_GO_handle_;
                    double dx, dy;
                    bool current;
                    bool draw_current_go = FT_FunctionDiagram.GO.Current(out po_current_GO_handle_, out dx, out dy, out current);

                    fd_.Draw(e.Graphics, -pan_x / tmp_scale_factor, -pan_y / tmp_scale_factor, tmp_scale_factor, current, FT_FunctionDiagram.GO.DrawMode.DrawOnlyBackground);

                    fd_.Draw(e.Graphics, -pan_x / tmp_scale_factor, -pan_y / tmp_scale_factor, tmp_scale_factor, current, FT_FunctionDiagram.GO.DrawMode.DrawOnlyForeground);

                    if (draw_current_go)
                    {
                        po_current_GO_handle_.Draw(e.Graphics, -pan_x / tmp_scale_factor + dx, -pan_y / tmp_scale_factor + dy, tmp_scale_factor, true, FT_FunctionDiagram.GO.DrawMode.DrawOnlyDragGO);
                    }

                    var p = GO.Get_GO_last_matched();
                    if (p != null)
                    {
                        p.Draw(e.Graphics, -pan_x / tmp_scale_factor, -pan_y / tmp_scale_factor, tmp_scale_factor, current, FT_FunctionDiagram.GO.DrawMode.DrawOnlyDragGO);
                    }
                }
                catch
                {
                }
            }

            // Reached after both the buffered and the direct path, once per paint.
            FT_FunctionDiagram.GO.GO_Current_invalidate();
        }

        protected override void OnResize(EventArgs eventargs)
        {
            try
            {
                // The old bitmap is disposed before it is replaced, so its GDI memory is released
                // at once rather than at collection.
                if (bufferedImage != null)
                {
                    bufferedImage.Dispose();
                }
                bufferedImage = new Bitmap(Math.Max(1,Width), Math.Max(1,Height));
                // Lets the main form update its controls after each resize.
                FD_WinMainForm.Instance.UpdateControls();
            }
            catch
            {
                // A null buffer makes the next OnPaint try to create one again.
                bufferedImage = null;
            }
        }

        /// <summary>
        /// Forwards an abort request to fd_.OnEscapeKey; any error is swallowed.
        /// </summary>
        public void OnAbort()
        {
            try
            {
                fd_.OnEscapeKey();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called when mouse is pressed down
        /// </summary>
        /// <param name="args"></param>
        protected override void OnMouseDown(MouseEventArgs args)
        {
            try
            {
                // The right button cancels instead of acting at a position: its coordinates are
                // never converted or sent to fd_.
                if (args.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    // In the copy state both actions are set, area select before copy paste, and
                    // only then does Abort_action run.
                    if (Dsd.Get_state() == Dsd.DSD_state.DSD_STATE_COPY_GO)
                    {
                        Dsd.Set_action(Dsd.Action.ACTION_AREA_SELECT);
                        Dsd.Set_action(Dsd.Action.ACTION_COPY_PASTE);
                    }

                    fd_.Abort_action();
                    Refresh_LPanel();
                    FD_WinMainForm.Instance.UpdateControls();
                    return;
                }

                // Inverse of the drawing transform, pixel plus pan divided by the scale: click X
                // 150, pan_x 300, dpi_scale 1.5 and zoom 2 give (150 + 300) / 3 = 150 diagram
                // units. The 1e-06 floor prevents a division by zero when zoom is 0.
                double scale_factor = Math.Max(1e-06, dpi_scale * zoom);
                double x = (args.X + (pan_x)) / scale_factor;
                double y = (args.Y + (pan_y)) / scale_factor;

                // A nonzero result triggers a repaint and a control update; zero leaves the screen
                // untouched.
                if (fd_.OnMouseDown(x, y) != 0)
                {
                    Refresh_LPanel();
                    FD_WinMainForm.Instance.UpdateControls();
                }
            }
            catch
            {
            }
        }





        /// <summary>
        /// Called when mouse button is released
        /// </summary>
        /// <param name="args"></param>
        protected override void OnMouseUp(MouseEventArgs args)
        {
            try
            {
                // The right button ends here; its press was already handled in OnMouseDown.
                if (args.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    return;
                }

                double scale_factor = Math.Max(1e-06, dpi_scale * zoom);
                double x = (args.X + pan_x) / scale_factor;
                double y = (args.Y + pan_y) / scale_factor;

                // Unlike a press or double click, a release only repaints and does not update the
                // main form's controls.
                if (fd_.OnMouseUp(x, y) != 0)
                {
                    Refresh_LPanel();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called when mouse has been double clicked
        /// </summary>
        /// <param name="args"></param>
        protected override void OnMouseDoubleClick(MouseEventArgs args)
        {
            try
            {
                if (args.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    return;
                }

                double scale_factor = Math.Max(1e-06, dpi_scale * zoom);
                double x = (args.X + pan_x) / scale_factor;
                double y = (args.Y + pan_y) / scale_factor;

                if (fd_.OnMouseDoubleClick(x, y) != 0)
                {
                    Refresh_LPanel();
                    FD_WinMainForm.Instance.UpdateControls();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called when mouse is being moved
        /// </summary>
        /// <param name="args"></param>
        protected override void OnMouseMove(MouseEventArgs args)
        {
            try
            {
                System.Drawing.Point coords = args.Location;
                var display_r = DisplayRectangle;

                // A point outside the client area scrolls the view instead of being forwarded to
                // fd_.
                if (!display_r.Contains(coords))
                {

                    double rel;
                    // A 2 pixel margin past each edge avoids scrolling on moves just outside the
                    // border; the horizontal and vertical checks are independent, so a corner
                    // scrolls both bars.
                    if (coords.X < -2)
                    {
                        // The step grows with distance: 50 pixels left of a 500 pixel wide panel
                        // gives rel = 0.01 * -50 / 500 = -0.001 of the bar's Maximum.
                        rel = 0.01 * (double)coords.X / (double)Math.Max(1, Width);
                        Scroll(FD_WinMainForm.Instance.hScrollBar_, rel);
                    }
                    if (coords.X > Width + 2)
                    {
                        rel = 0.01 * (coords.X - (double)Width) / (double)Math.Max(1, Width);
                        Scroll(FD_WinMainForm.Instance.hScrollBar_, rel);
                    }
                    if (coords.Y < -2)
                    {
                        rel = 0.01 * (double)coords.Y / (double)Math.Max(1, Height);
                        Scroll(FD_WinMainForm.Instance.vScrollBar_, rel);
                    }
                    if (coords.Y > Height + 2)
                    {
                        rel = 0.01 * ((double)coords.Y - Height) / (double)Math.Max(1, Height);
                        Scroll(FD_WinMainForm.Instance.vScrollBar_, rel);
                    }
                }
                else
                {
                    double scale_factor = Math.Max(1e-06, dpi_scale * zoom);
                    double x = (args.X + pan_x) / scale_factor;
                    double y = (args.Y + pan_y) / scale_factor;

                    bool redraw = false;
                    if (fd_.OnMouseMove(x, y) != 0)
                    {
                        redraw = true;
                    }
                    // Also repaints when GO.GO_queue_empty() reports false, even if OnMouseMove
                    // returned 0.
                    if (!GO.GO_queue_empty())
                    {
                        redraw = true;
                    }
                    if (redraw)
                    {
                        Refresh_LPanel();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called when mouse wheel is used
        /// </summary>
        /// <param name="args"></param>
        protected override void OnMouseWheel(MouseEventArgs args)
        {
            try
            {
                // Zoom happens only while GO.GO_is_editing() returns true; otherwise the wheel
                // gets the default handling.
                if (GO.GO_is_editing())
                {
                    // Unlike the other handlers, the point is pan-adjusted pixels not divided by
                    // the scale, passed to Zoom together with the wheel direction (Delta > 0).
                    double x = args.X + pan_x;
                    double y = args.Y + pan_y;
                    FD_WinMainForm.Instance.Zoom(args.Delta > 0, x, y);
                }
                else
                {
                    base.OnMouseWheel(args);
                }
            }
            catch
            {
            }
        }
    }
}
