/*
 * Hosts a list of GraphicObject instances on a WinForms panel, draws them through an off-screen
 * bitmap, and forwards mouse and key events to them. Objects whose _f66f5_ is true are skipped by
 * event forwarding and by rebuilding but are still drawn. Each handler lets the objects see the
 * event and repaints when any of them returned non-zero; only the double-click handler stops early
 * on consumed. Losing mouse capture while GraphicObject._f66fc_() is true aborts every object and
 * ends dragging.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FTools
{
    //
    // Panel-Klasse der Grafikobjekte verwaltet.
    //
    public class GraphicObjectPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Null until the first AddObject. Every handler and the drawing loop treat null as
        /// "nothing to do".
        /// </summary>
        protected List<GraphicObject> m_gobjects; // list of subparts

        public void AddObject(GraphicObject obj)
        {
            if (m_gobjects == null)
                m_gobjects = new List<GraphicObject>();

            m_gobjects.Add(obj);
            // Each added object is given this panel in _f6733_.
            obj._f6733_ = this;
        }

        public void ClearObjects()
        {
            // Dropping the list turns all handlers and object drawing into no-ops until AddObject
            // runs again.
            m_gobjects = null;
        }

        ~GraphicObjectPanel()
        {
            if (_m_buff!=null)
                _m_buff.Dispose();
        }


        /// <summary>
        /// Off-screen image sized to the client area, at least 1×1. It is created lazily in OnPaint
        /// or replaced in OnResize.
        /// </summary>
        System.Drawing.Bitmap _m_buff = null;



        // prüft ob das Fenster das "Capture" verloren hat, wenn ja wird Assistent mit "Abort" abgebrochen
        private bool CheckCaptureLost()
        {
            if (m_gobjects == null)
                return true;


            // Every object, including those with _f66f5_ set, gets OnAbort and a rebuild.
            // Returning false tells OnMouseMove to drop the event.
            if (Capture == false && GraphicObject._f66fc_())
            {
                GraphicObject.Dragging = false;
                Cursor = Cursors.Default;
                foreach (GraphicObject obj in m_gobjects)
                {
                    obj.OnAbort();
                    obj.RebuildPrimitives();
                }
                Invalidate();
                return false;
            }
            
            return true;
        }	//  bool CheckCaptureLost() 



        protected override void OnPaintBackground(PaintEventArgs ignore)
        {
            // don't paint the background; as this would cause flickering
        }



        protected override void OnPaint(PaintEventArgs e)
        {
            // An exception stops the frame, so objects later in the list are not drawn and nothing
            // is copied to the screen.
            try
            {
                // Called only for its abort side effect; the result is ignored while painting.
                CheckCaptureLost();                

                if (_m_buff == null)
                    _m_buff = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
                using (Graphics backBufferGraphics = System.Drawing.Graphics.FromImage(_m_buff))
                {                    
                    // clear buffer
                    backBufferGraphics.Clear(System.Drawing.SystemColors.Window);

                    // draw all objects [also invisible objects! -> rubber function]
                    if (m_gobjects != null)
                        foreach (GraphicObject o in m_gobjects)
                            o.draw(backBufferGraphics);
                }

                // The finished image is copied in one DrawImage, so the screen never shows a
                // partly drawn frame.
                using (BufferedGraphics bufferedGraphics = BufferedGraphicsManager.Current.Allocate(e.Graphics, ClientRectangle))
                {
                    // copy image to screen
                    bufferedGraphics.Graphics.DrawImage(_m_buff, 0, 0);
                    bufferedGraphics.Render();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The old buffer is disposed and replaced at the new size; the next OnPaint draws into it.
        /// </summary>
        protected override void OnResize(EventArgs eventargs)
        {
            if (_m_buff!=null)
                _m_buff.Dispose();

            _m_buff = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
        }




        public void RebuildPrimitives()
        {
            if (m_gobjects == null)
                return;

            foreach (GraphicObject o in m_gobjects)
                if (o._f66f5_ == false)
                    o.RebuildPrimitives();
        }

        public void OnAbort()
        {
            if (m_gobjects == null)
                return;

            foreach (GraphicObject o in m_gobjects)
                if (o._f66f5_ == false)
                    o.OnAbort();
        }



        protected override void OnMouseDown(MouseEventArgs args)
        {
            if (m_gobjects == null)
                return;

            // GraphicObject._f66fd_() runs before objects see a press, and again after they see a
            // release.
            GraphicObject._f66fd_();

            // consumed is passed along but not checked, so every object with _f66f5_ false
            // receives the press.
            bool consumed = false;
            int newState = 0;
            foreach (GraphicObject obj in m_gobjects)
            {
                if (obj._f66f5_ == false)
                {
                    int state = obj.OnMouseDown_(args, ref consumed);
                    if (state != 0)
                        newState = state;
                }
            }

            // Any non-zero state from any object triggers a repaint; which object returned it does
            // not matter.
            if (newState != 0)
                Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs args)
        {
            if (m_gobjects == null)
                return;
            bool consumed = false;
            int newState = 0;

            foreach (GraphicObject obj in m_gobjects)
            {
                if (obj._f66f5_ == false)
                {
                    int state = obj.OnMouseUp_(args, ref consumed);
                    if (state != 0)
                        newState = state;
                }
            }


            GraphicObject._f66fd_();
            if (newState != 0)
                Invalidate();

            // Dragging is cleared after every release, whatever the objects returned.
            GraphicObject.Dragging = false;
        }



        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (m_gobjects == null)
                return;
            
            bool consumed = false;
            int newState = 0;
            foreach (GraphicObject obj in m_gobjects)
            {
                if (obj._f66f5_ == false)
                {
                    int state = obj.OnMouseDoubleClick_(e.X, e.Y, ref consumed);
                    if (state != 0)
                        newState = state;
                    // Stops at the first object that sets consumed, so objects later in the list
                    // never see the double-click.
                    if (consumed)
                        break;
                }
            }

            if (newState != 0)
                Invalidate();

            GraphicObject.Dragging = false;
        }


        
        protected override void OnMouseMove(MouseEventArgs args)
        {
            if (m_gobjects == null)
                return;

            // A move that triggered the lost-capture abort is not forwarded to objects.
            if (!CheckCaptureLost())
                return;

            bool consumed = false;
            int newState = 0;

            foreach (GraphicObject obj in m_gobjects)
            {
                if (obj._f66f5_ == false)
                {
                    int state = obj.OnMouseMove_(args.X, args.Y, ref consumed);
                    if (state != 0)
                        newState = state;
                }
            }

            if (newState != 0)
                Invalidate();
        }

        /// <summary>
        /// Lets code outside the panel feed a key press through the same dispatch as OnKeyPress.
        /// </summary>
        public void OnKeyPress_(KeyPressEventArgs e)
        {
            this.OnKeyPress(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (m_gobjects == null)
                return;

            bool consumed = false;
            int newState = 0;

            foreach (GraphicObject obj in m_gobjects)
            {
                if (obj._f66f5_ == false)
                {
                    int state = obj.OnKeyPress_(e, ref consumed);
                    if (state != 0)
                        newState = state;
                }
            }

            if (newState != 0)
                Invalidate();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // GraphicObjectPanel
            this.ResumeLayout(false);

        }
    }
}
