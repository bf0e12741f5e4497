using System;
using System.Drawing;
using System.Windows.Forms;
using FT_FunctionDiagram;

namespace FunctionDiagramGUI
{
    /// <summary>
    /// The drawing area of the function diagram editor (FunctionDiagramEditorForm): draws the diagram at the zoom and scroll offset
    /// the editor sets and hands the mouse to it in diagram coordinates. The diagram (Dsd) lies in a root object
    /// (RootObject) at the origin, so that a position in the drawing area is (pixel + offset) / (scale * zoom) there.
    /// </summary>
    public class GraphicObjectPanel : Panel
    {
        /// <summary>Pixels per diagram unit at zoom 1 (the screen's dpi / 96), shared by all drawing areas.</summary>
        public static double DpiScale = 1.0;

        /// <summary>The root object holding the diagram shown.</summary>
        public GraphicObject RootObject = new GraphicObject();

        /// <summary>Horizontal scroll offset in pixels.</summary>
        public int ScrollOffsetX;

        /// <summary>Vertical scroll offset in pixels.</summary>
        public int ScrollOffsetY;

        public double zoom = 1.0;

        public GraphicObjectPanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            try
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    DpiScale = Math.Max(g.DpiX, g.DpiY) / 96d;
                }
            }
            catch
            {
                DpiScale = 1.0;
            }
        }

        /// <summary>Redraws the diagram.</summary>
        public void Redraw()
        {
            Invalidate();
        }

        /// <summary>Shows the given diagram (in place of the one shown).</summary>
        internal void ShowDiagram(Dsd dsd)
        {
            if (RootObject._f5818_() != null)
            {
                foreach (GraphicObject old in RootObject._f5818_().ToArray())
                {
                    RootObject._f581c_(old);
                }
            }
            if (dsd != null)
            {
                RootObject._f581a_(dsd);
            }
            Invalidate();
        }

        private double Scale => Math.Max(1e-06, DpiScale * zoom);

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(SystemColors.Window);
            try
            {
                double scale = Scale;
                double offsetX = -ScrollOffsetX / scale;
                double offsetY = -ScrollOffsetY / scale;
                bool frame = GraphicObject._f5833_(out GraphicObject frameObject, out double dx, out double dy, out bool drawDragged);
                RootObject.Draw(e.Graphics, offsetX, offsetY, scale, drawDragged, GraphicObject.DrawMode.DrawOnlyBackground);
                RootObject.Draw(e.Graphics, offsetX, offsetY, scale, drawDragged, GraphicObject.DrawMode.DrawOnlyForeground);
                // The preview shapes lie in the diagram's coordinates (their group is placed on the diagram).
                GraphicObject._f584e_().Draw(e.Graphics, offsetX, offsetY, scale, true, GraphicObject.DrawMode._f53ca_);
                if (frame)
                {
                    // The object dragged, at the offset its handler gave (relative to the root).
                    frameObject.Draw(e.Graphics, offsetX + dx, offsetY + dy, scale, true, GraphicObject.DrawMode._f53ca_);
                }
            }
            catch
            {
            }
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            try
            {
                FunctionDiagramEditorForm.Instance?.UpdateControls();
            }
            catch
            {
            }
        }

        private void ToDiagram(MouseEventArgs args, out double x, out double y)
        {
            x = (args.X + ScrollOffsetX) / Scale;
            y = (args.Y + ScrollOffsetY) / Scale;
        }

        protected override void OnMouseDown(MouseEventArgs args)
        {
            try
            {
                Focus();
                if (args.Button == MouseButtons.Right)
                {
                    // The right button ends what is being drawn.
                    RootObject.OnEscapeKey();
                    Invalidate();
                    FunctionDiagramEditorForm.Instance?.UpdateControls();
                    return;
                }
                ToDiagram(args, out double x, out double y);
                if (RootObject.OnMouseDown(x, y) != 0)
                {
                    Invalidate();
                    FunctionDiagramEditorForm.Instance?.UpdateControls();
                }
            }
            catch
            {
            }
        }

        protected override void OnMouseUp(MouseEventArgs args)
        {
            try
            {
                if (args.Button == MouseButtons.Right)
                {
                    return;
                }
                ToDiagram(args, out double x, out double y);
                if (RootObject.OnMouseUp(x, y) != 0)
                {
                    Invalidate();
                    FunctionDiagramEditorForm.Instance?.UpdateControls();
                }
            }
            catch
            {
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs args)
        {
            try
            {
                if (args.Button == MouseButtons.Right)
                {
                    return;
                }
                ToDiagram(args, out double x, out double y);
                if (RootObject.OnMouseDoubleClick(x, y) != 0)
                {
                    Invalidate();
                    FunctionDiagramEditorForm.Instance?.UpdateControls();
                }
            }
            catch
            {
            }
        }

        protected override void OnMouseMove(MouseEventArgs args)
        {
            try
            {
                if (!DisplayRectangle.Contains(args.Location))
                {
                    // Dragged past the edge: the view scrolls, faster the farther the pointer is out.
                    FunctionDiagramEditorForm editor = FunctionDiagramEditorForm.Instance;
                    if (editor != null)
                    {
                        if (args.X < -2 || args.X > Width + 2)
                        {
                            editor.Scroll(true, args.X > Width + 2);
                        }
                        if (args.Y < -2 || args.Y > Height + 2)
                        {
                            editor.Scroll(false, args.Y > Height + 2);
                        }
                    }
                    return;
                }
                ToDiagram(args, out double x, out double y);
                // Each move draws its previews anew: the preview shapes and the dragged frame of the last move go.
                bool hadPreview = !GraphicObject.IsObjectGroupEmpty() || GraphicObject._f5833_(out _, out _, out _, out _);
                GraphicObject.ClearObjectGroup();
                GraphicObject._f5833_(0, 0, null, true);
                if (RootObject.OnMouseMove(x, y) != 0 || hadPreview || !GraphicObject.IsObjectGroupEmpty())
                {
                    Invalidate();
                }
            }
            catch
            {
            }
        }

        protected override void OnMouseWheel(MouseEventArgs args)
        {
            try
            {
                // With Ctrl held the wheel zooms about the pointer; else the editor scrolls.
                if (GraphicObject.IsDragging())
                {
                    FunctionDiagramEditorForm.Instance?.Zoom(args.Delta > 0, args.X + ScrollOffsetX, args.Y + ScrollOffsetY);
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
