using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
    public partial class DrawingView : Form
    {
        /// <summary>
        /// _fc94_ is a zero-based page index and _f2e03_ returns the last valid index, so the label
        /// shows both plus one. For example, index 0 with _f2e03_ = 2 shows "1 / 3" and disables
        /// First and Prev.
        /// </summary>
        private void UpdatePageLabel()
        {
            if (panelPageList.Visible)
            {
                int pages = _fdac_._f2e03_();
                buttonFirst.Enabled = (_fdac_._fc94_ > 0);
                buttonPrev.Enabled = (_fdac_._fc94_ > 0);
                buttonLast.Enabled = (_fdac_._fc94_ < pages);
                buttonNext.Enabled = (_fdac_._fc94_ < pages);
                string new_label = SharedResources.TransProg("~LabelListsAndTables") + string.Format("  {0} / {1}", _fdac_._fc94_ + 1, pages + 1);
                // The label is assigned only when its text changes, so repeated refreshes don't
                // reassign the same text.
                if (labelTablePages.Text != new_label)
                {
                    labelTablePages.Text = new_label;
                }
            }
        }

        private void _fb_(object sender, EventArgs e)
        {
            // The index is clamped at 0, so Prev on the first page leaves the page unchanged.
            _fdac_._fc94_--;
            if (_fdac_._fc94_ < 0)
            {
                _fdac_._fc94_ = 0;
            }
            UpdatePageLabel();
            ParentWnd.UpdateCaptions(_fdac_);
            InvalidateAllViews(true);
        }

        private void _fc_(object sender, EventArgs e)
        {
            _fdac_._fc94_++;
            int pages = _fdac_._f2e03_();
            // The index is clamped at the last index from _f2e03_, never beyond it.
            if (_fdac_._fc94_ > pages)
            {
                _fdac_._fc94_ = pages;
            }
            UpdatePageLabel();
            ParentWnd.UpdateCaptions(_fdac_);
            InvalidateAllViews(true);
        }

        private void _fea1_(object sender, EventArgs e)
        {
            _fdac_._fc94_ = 0;
            UpdatePageLabel();
            ParentWnd.UpdateCaptions(_fdac_);
            InvalidateAllViews(true);
        }

        private void _fea2_(object sender, EventArgs e)
        {
            _fdac_._fc94_ = _fdac_._f2e03_();
            UpdatePageLabel();
            ParentWnd.UpdateCaptions(_fdac_);
            InvalidateAllViews(true);
        }

        private void EditTablePopupButton_Click(object sender, EventArgs e)
        {
            // Every exception in this handler is swallowed, so a failure at any step silently
            // skips the rest.
            try
            {
                HideTableCellEditor();
                ParentWnd.ResetDrawingTools(true);
                ParentWnd._f1a9b_ = SharedResources._f334e_ = true;
                ParentWnd._f1a9d_ = true;
                HideTableButtons();
                _fdac_._f2e58_();
                InvalidateAllViews(true);
                ParentWnd._f1aeb_();
                if (sender == EditTablePopupButton)
                {
                    FTCircuit.ComponentList<FTComponent> selected = _fdac_._f331b_(2);
                    // The table editor opens only when exactly one component is selected and its
                    // _f3978_ is set.
                    if (selected != null && selected.Count == 1 && selected[0]._f3978_ != null)
                    {
                        // The button position is turned back into diagram coordinates: it is
                        // shifted 5 pixels left, scaled by dpi_scale, has the view offset removed,
                        // and is divided by zoom.
                        FTComponent component = FindComponent((EditTablePopupButton.Location.X - 5 * SharedResources.dpi_scale - _fe61_.X) / zoom, (EditTablePopupButton.Location.Y - _fe61_.Y) / zoom, zoom, out _fe26_, out _fe27_, out _fe28_, true, true, _fdbf_ != EditMode._e1a_ && _fdbf_ != EditMode._e1b_ && _fdbf_ != EditMode._e1c_ && _fdbf_ != EditMode._e1e_, true, DrawPanel);
                        if (component != null)
                        {
                            OpenCellEditor(component, _fe61_);
                        }
                    }

                }
            }
            catch { }
        }


        #region tooltips

        #region private
        Boolean _feca_(FTComponent comp)
        {
            // If reading the properties throws, for example on a null component, the part counts
            // as visible.
            try
            {
                return comp.GraphProps.visible;
            }
            catch { }
            return true;
        }

        Boolean _fecb_(FTLine line)
        {
            try
            {
                return _feca_(line.connector.component);
            }
            catch { }
            return true;
        }

        Boolean _fecc_(double x, double y)
        {
            try
            {
                if (_fe17_ != null && _fe17_._f3999_)
                {
                    List<TextLink> boxes = _fe17_.GraphProps.text_box.rich_text_renderer.Links;
                    if (boxes != null)
                    {
                        foreach (TextLink text_box in boxes)
                        {
                            // The point is made relative to the component origin, which is scaled
                            // by zoom to match x and y.
                            if (text_box.Contains(new Point((int)(x - _fe17_.GraphProps.origin.X * zoom), (int)(y - _fe17_.GraphProps.origin.Y * zoom))))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch { }
            return false;
        }
        #endregion


        #endregion

        #region interface

        public void _febd_(bool delay)
        {
            // Without a delay the counter is pushed past the threshold, so both lists clear on
            // this call.
            if (!delay)
            {
                _febc_ = 1000;
            }
            if (_fdbd_.Count > 0 || _fdbe_.Count > 0)
            {
                // With a delay, clearing happens on the twelfth consecutive call while marks
                // remain, because the counter is post-incremented from 0 until it exceeds 10.
                if (_febc_++ > 10)
                {
                    _fdbd_.Clear();
                    _fdbe_.Clear();
                    if (delay)
                    {
                        Invalidate();
                    }
                    _febc_ = 0;
                }
            }
            else
            {
                // When there are no marks the counter restarts, so each new set of marks gets the
                // full delay.
                _febc_ = 0;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // When this flag is set, the custom painter replaces the base form painting entirely.
            if (SharedResources._f3376_)
            {
                DrawPanel_Paint(null, e);
            }
            else
            {
                base.OnPaint(e);
            }
        }
        #endregion
    }

}
