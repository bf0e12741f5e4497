/*
 * Drives the toolbar drop-downs that set the line start cap, line end cap and tri-con style, plus
 * a group of view toggles on the main frame. Each drop-down follows the same path: its Paint
 * handlers draw the current choice and each menu entry, the ItemClicked handler stores the choice
 * in _f1aa9_, and the DropDownClosed handler compares it with the current selection in
 * m_FTView._fdac_ and, after a Yes to a question, writes it to the selected objects. The two line
 * menus use the saveDefaults flag, set on click and cleared on close, so closing without a click
 * changes nothing. Every handler here swallows exceptions in empty catch blocks, and most end by
 * calling _f1aeb_.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net.Http;
using GalriVia;
using GalriVia.RegistryBase;
using CompCtrls;
using CompCtrls.DynamicGauge;

namespace FluidTools
{
  public partial class MainFrame
  {

    #region Line End
    /// <summary>
    /// Finds the cap shared by every selected component of the four tested types and, when the
    /// FluidDrawV6 check passes, by every selected line; start true reads _f3527_, false reads
    /// _f3528_. Returns CAP_NO_VALUE when nothing qualifies or two values differ, e.g. end caps
    /// ARROW1, ARROW1, BLIND_PLUG0 give CAP_NO_VALUE while ARROW1, ARROW1 give ARROW1. Both out
    /// lists are assigned on every return path, including after an exception.
    /// </summary>
    private LineEndCap get_common_line_ends(out FTCircuit.ComponentList<FTComponent> sel_comps, out List<GalriVia.FTLine> sel_lines, bool start)
    {
      try
      {
        // CAP_NO_VALUE doubles as "nothing seen yet", so an object whose own cap is CAP_NO_VALUE
        // does not end the search; the next object's cap is taken instead.
        LineEndCap lec = LineEndCap.CAP_NO_VALUE;
        sel_lines = new List<FTLine>();
        // sel_comps receives every selected component, but only the four object types tested below
        // take part in the comparison.
        sel_comps = m_FTView._fdac_.GetSelectedComponents(-1);
        if (sel_comps.Count > 0)
        {
          foreach (FTComponent fTComponent in sel_comps)
          {
            if (fTComponent.ClassType == FTObject.ObjectType._e16a_ || fTComponent.ClassType == FTObject.ObjectType._e167_ || fTComponent.ClassType == FTObject.ObjectType._e169_ || fTComponent.ClassType == FTObject.ObjectType._e168_)
            {
              // Only the first graphic element of the first layer is read; set_line_end and
              // set_line_start write to this same element.
              var layer = fTComponent.GraphProps.Layers[0];
              var gps = layer._f37e1_;
              var le = start? gps[0]._f3527_ : gps[0]._f3528_;
              if (lec == LineEndCap.CAP_NO_VALUE)
              {
                lec = le;
              }
              else if (lec != le)
              {
                return LineEndCap.CAP_NO_VALUE;
              }
            }
          }
        }
        // When this check fails, sel_lines stays the empty list created above, so lines neither
        // affect the result nor are changed later by the callers.
        if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
        {
          sel_lines = m_FTView._fdac_.GetSelectedLines(-1);
          if (sel_lines.Count > 0)
          {
            foreach (FTLine line in sel_lines)
            {
              if (lec == LineEndCap.CAP_NO_VALUE)
              {
                lec = start ? line.GraphProps._f3527_ : line.GraphProps._f3528_;
              }
              else if (lec != (start? line.GraphProps._f3527_ : line.GraphProps._f3528_))
              {
                return LineEndCap.CAP_NO_VALUE;
              }
            }
          }
        }
        // An empty selection falls through to here with lec still CAP_NO_VALUE.
        return lec;
      }
      catch
      {
      }
      // Reached only after an exception; the out parameters are reset so callers see an empty
      // selection.
      sel_comps = new FTCircuit.ComponentList<FTComponent>();
      sel_lines = new List<GalriVia.FTLine>();
      return LineEndCap.CAP_NO_VALUE;
    }
    /// <summary>
    /// Paints the line end button: a label, a horizontal line to its right, and the current default
    /// end cap (_f1aa9_._f22f2_) at the line's right end. The line starts 46 pixels times dpi_scale
    /// past the content's left edge and stops 4 pixels before its right edge; e.g. with dpi_scale
    /// 1.5, content X 2 and content width 100 it runs from x 71 to x 98 at half the button height.
    /// </summary>
    private void toolStripLineEnd_Paint(object sender, PaintEventArgs e)
    {
      try
      {
        if (sender is ToolStripDropDownButton)
        {
          ToolStripDropDownButton tdd = (ToolStripDropDownButton)sender;
          int left_x = (int)(46 * SharedResources.dpi_scale);
          int left_y = tdd.Height / 2;
          // Overwritten below from ContentRectangle, so this first value never reaches the
          // drawing.
          int right_x = tdd.Width - 16;
          int right_y = tdd.Height / 2;
          left_x += ((ToolStripDropDownButton)sender).ContentRectangle.X;
          right_x = ((ToolStripDropDownButton)sender).ContentRectangle.Width + ((ToolStripDropDownButton)sender).ContentRectangle.X - 4;

          Color color = Color.FromKnownColor(KnownColor.MenuText);
          Pen pen = SharedResources.GetPen(color, SharedResources.dpi_scale);
          e.Graphics.DrawLine(pen, left_x, left_y, right_x, right_y);

          DrawLineEnd(e.Graphics, pen, color, new PointD(right_x, right_y), _f1aa9_._f22f2_, false);
          SolidBrush brush = SharedResources.GetBrush(Color.FromKnownColor(KnownColor.MenuText));
          // The label sits at the content's left edge, vertically centred by subtracting half the
          // font height from the midline.
          e.Graphics.DrawString(SharedResources.TransProg("~LineEnd"), Font, brush, ((ToolStripDropDownButton)sender).ContentRectangle.X, right_y - Font.Height / 2);
        }
      }
      catch
      { }
    }
    /// <summary>
    /// Paints one entry of the line end drop-down as a sample line with that entry's cap at its
    /// right end. The line is inset 4 pixels times dpi_scale on each side of the clip rectangle,
    /// e.g. with dpi_scale 1.25 and a clip width of 120 it runs from x 5 to x 115. The None entry
    /// matches no branch below and so shows a bare line.
    /// </summary>
    private void toolStripLineEnd_ItemMenu_Paint(object sender, PaintEventArgs e)
    {
      try
      {
        if (sender is ToolStripMenuItem)
        {
          ToolStripMenuItem tdd = (ToolStripMenuItem)sender;
          int width = tdd.Width;
          // The clip rectangle, not the item width read just above, sets the line length.
          width = e.ClipRectangle.Width;
          int height = e.ClipRectangle.Height;

          int left_x = (int)(4 * SharedResources.dpi_scale);
          int left_y = height / 2;
          int right_x = width - (int)(4 * SharedResources.dpi_scale);
          int right_y = height / 2;

          // A highlighted entry uses the highlight text colour so the sample stays visible against
          // the selection background.
          Color color = Color.FromKnownColor(tdd.Selected ? KnownColor.HighlightText : KnownColor.MenuText);
          Pen pen = SharedResources.GetPen(color, SharedResources.dpi_scale);
          e.Graphics.DrawLine(pen, left_x, left_y, right_x, right_y);

          if (sender == toolStripLineEnd_Arrow1)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(right_x, right_y), LineEndCap.CAP_ARROW1, false);
          }
          if (sender == toolStripLineEnd_Arrow2)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(right_x, right_y), LineEndCap.CAP_ARROW2, false);
          }
          if (sender == toolStripLineEnd_Arrow3)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(right_x, right_y), LineEndCap.CAP_ARROW3, false);
          }
          if (sender == toolStripLineEnd_BlindPlug0)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(right_x, right_y), LineEndCap.CAP_BLIND_PLUG0, false);
          }
          if (sender == toolStripLineEnd_BlindPlug1)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(right_x, right_y), LineEndCap.CAP_BLIND_PLUG1, false);
          }
          if (sender == toolStripLineEnd_BlindPlug2)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(right_x, right_y), LineEndCap.CAP_BLIND_PLUG2, false);
          }
          if (sender == toolStripLineEnd_ArrowR1)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(right_x, right_y), LineEndCap.CAP_ARROW1R, false);
          }
          if (sender == toolStripLineEnd_ArrowR2)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(right_x, right_y), LineEndCap.CAP_ARROW2R, false);
          }
          if (sender == toolStripLineEnd_ArrowR3)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(right_x, right_y), LineEndCap.CAP_ARROW3R, false);
          }
        }
      }
      catch
      { }
    }
    /// <summary>
    /// Maps the clicked entry to its cap and stores it in _f1aa9_._f22f2_, which the button's Paint
    /// handler draws. A clicked item matching none of the entries leaves CAP_NONE. Setting
    /// saveDefaults makes the following DropDownClosed apply the choice; the selection itself is
    /// not touched here.
    /// </summary>
    private void toolStripLineEnd_ItemMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      try
      {
        LineEndCap lec = LineEndCap.CAP_NONE;
        if (e.ClickedItem == toolStripLineEnd_None)
        {
          lec = LineEndCap.CAP_NONE;
        }
        if (e.ClickedItem == toolStripLineEnd_Arrow1)
        {
          lec = LineEndCap.CAP_ARROW1;
        }
        if (e.ClickedItem == toolStripLineEnd_Arrow2)
        {
          lec = LineEndCap.CAP_ARROW2;
        }
        if (e.ClickedItem == toolStripLineEnd_Arrow3)
        {
          lec = LineEndCap.CAP_ARROW3;
        }
        if (e.ClickedItem == toolStripLineEnd_BlindPlug0)
        {
          lec = LineEndCap.CAP_BLIND_PLUG0;
        }
        if (e.ClickedItem == toolStripLineEnd_BlindPlug1)
        {
          lec = LineEndCap.CAP_BLIND_PLUG1;
        }
        if (e.ClickedItem == toolStripLineEnd_BlindPlug2)
        {
          lec = LineEndCap.CAP_BLIND_PLUG2;
        }
        if (e.ClickedItem == toolStripLineEnd_ArrowR1)
        {
          lec = LineEndCap.CAP_ARROW1R;
        }
        if (e.ClickedItem == toolStripLineEnd_ArrowR2)
        {
          lec = LineEndCap.CAP_ARROW2R;
        }
        if (e.ClickedItem == toolStripLineEnd_ArrowR3)
        {
          lec = LineEndCap.CAP_ARROW3R;
        }
        _f1aa9_._f22f2_ = lec;
        saveDefaults = true;
      }
      catch
      { }
    }
    /// <summary>
    /// Runs when the line end menu closes. Without a click since the last close saveDefaults is
    /// false and nothing happens; otherwise the flag is cleared first, the choice is offered to the
    /// selection, and the button is invalidated so its Paint handler redraws with the new cap.
    /// </summary>
    private void toolStripLineEnd_DropDownClosed(object sender, EventArgs e)
    {
      if (saveDefaults==false)
      {
        return;
      }
      saveDefaults = false;

      set_line_end();
      toolStripLineEnd.Invalidate();
    }
    /// <summary>
    /// Offers the default end cap to the selected objects. Nothing is asked unless something is
    /// selected and its common end cap differs from the default; a mixed selection yields
    /// CAP_NO_VALUE and so always differs. Only Yes applies the change; No and Cancel leave the
    /// selection as it is, while the default keeps the new value.
    /// </summary>
    private void set_line_end()
    {
      if (m_FTView == null || m_FTView._fdac_ == null)
        return;

      // Read before any changes, from the value the click handler stored.
      LineEndCap lec = _f1aa9_._f22f2_;

      // Paired with _f2f46_ after the try block; because the catch is empty, that closing call
      // runs even when the body throws. The early return above skips both calls and _f1aeb_ as
      // well.
      m_FTView._fdac_._f2f44_(false);

      try
      {
        FTCircuit.ComponentList<FTComponent> sel_comps;
        List<GalriVia.FTLine> sel_lines;
        // Passing false makes get_common_line_ends compare _f3528_, the same property written
        // below.
        LineEndCap lec1 = get_common_line_ends(out sel_comps, out sel_lines, false);

        if (sel_comps.Count + sel_lines.Count > 0 && lec != lec1)
        {
          if (_fd00_(SharedResources.TransProg("~QuestionAssignPropertiesToSelectedObjects"), AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) == DialogResult.Yes)
          {
            // Called once before any property is written; _f3009_, _f2e58_ and SetChangedFlag
            // follow only after all writes are done.
            m_FTView._fdac_._f2fb2_(true);
            foreach (FTComponent component in sel_comps)
            {
              if (component.ClassType == FTObject.ObjectType._e16a_ || component.ClassType == FTObject.ObjectType._e167_ || component.ClassType == FTObject.ObjectType._e169_ || component.ClassType == FTObject.ObjectType._e168_)
              {
                var layer = component.GraphProps.Layers[0];
                var gps = layer._f37e1_;
                component.GraphProps.color = Color.Transparent;
                gps[0]._f3528_ = lec;
              }
            }
            // The same feature check as in get_common_line_ends, which leaves sel_lines empty when
            // it fails.
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
            {
              foreach (GalriVia.FTLine line in sel_lines)
              {
                line.GraphProps._f3528_ = lec;
              }
            }
            m_FTView._fdac_._f3009_("~ActionEditProperties", true, false, -1, false, false);
            m_FTView._fdac_._f2e58_();
            m_FTView._fdac_.SetChangedFlag();
          }
        }
      }
      catch
      { }

      m_FTView._fdac_._f2f46_();

      _f1aeb_();
    }
    #endregion

    #region Line Start

    /// <summary>
    /// Same layout as toolStripLineEnd_Paint, except that the start cap _f1aa9_._f22f1_ is drawn at
    /// the line's left end, with true as the last argument to DrawLineEnd.
    /// </summary>
    private void toolStripLineStart_Paint(object sender, PaintEventArgs e)
    {
      try
      {
        if (sender is ToolStripDropDownButton)
        {
          ToolStripDropDownButton tdd = (ToolStripDropDownButton)sender;
          int left_x = (int)(46 * SharedResources.dpi_scale);
          int left_y = tdd.Height / 2;
          int right_x = tdd.Width - 16;
          int right_y = tdd.Height / 2;
          left_x += ((ToolStripDropDownButton)sender).ContentRectangle.X;
          right_x = ((ToolStripDropDownButton)sender).ContentRectangle.Width + ((ToolStripDropDownButton)sender).ContentRectangle.X - 4;

          Color color = Color.FromKnownColor(KnownColor.MenuText);
          Pen pen = SharedResources.GetPen(color, SharedResources.dpi_scale);
          e.Graphics.DrawLine(pen, left_x, left_y, right_x, right_y);

          DrawLineEnd(e.Graphics, pen, color, new PointD(left_x, left_y), _f1aa9_._f22f1_, true);
          SolidBrush brush = SharedResources.GetBrush(Color.FromKnownColor(KnownColor.MenuText));
          e.Graphics.DrawString(SharedResources.TransProg("~LineStart"), Font, brush, ((ToolStripDropDownButton)sender).ContentRectangle.X, right_y - Font.Height / 2);
        }
      }
      catch
      { }
    }
    /// <summary>
    /// Start cap counterpart of toolStripLineEnd_ItemMenu_Paint: the same inset sample line, with
    /// each entry's cap drawn at the left point and true passed to DrawLineEnd.
    /// </summary>
    private void toolStripLineStart_ItemMenu_Paint(object sender, PaintEventArgs e)
    {
      try
      {
        if (sender is ToolStripMenuItem)
        {
          ToolStripMenuItem tdd = (ToolStripMenuItem)sender;
          int width = tdd.Width;
          width = e.ClipRectangle.Width;
          int height = e.ClipRectangle.Height;

          int left_x = (int)(4 * SharedResources.dpi_scale);
          int left_y = height / 2;
          int right_x = width - (int)(4 * SharedResources.dpi_scale);
          int right_y = height / 2;

          Color color = Color.FromKnownColor(tdd.Selected ? KnownColor.HighlightText : KnownColor.MenuText);
          Pen pen = SharedResources.GetPen(color, SharedResources.dpi_scale);
          e.Graphics.DrawLine(pen, left_x, left_y, right_x, right_y);

          if (sender == toolStripLineStart_Arrow1)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(left_x, left_y), LineEndCap.CAP_ARROW1, true);
          }
          if (sender == toolStripLineStart_Arrow2)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(left_x, left_y), LineEndCap.CAP_ARROW2, true);
          }
          if (sender == toolStripLineStart_Arrow3)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(left_x, left_y), LineEndCap.CAP_ARROW3, true);
          }
          if (sender == toolStripLineStart_BlindPlug0)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(left_x, left_y), LineEndCap.CAP_BLIND_PLUG0, true);
          }
          if (sender == toolStripLineStart_BlindPlug1)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(left_x, left_y), LineEndCap.CAP_BLIND_PLUG1, true);
          }
          if (sender == toolStripLineStart_BlindPlug2)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(left_x, left_y), LineEndCap.CAP_BLIND_PLUG2, true);
          }
          if (sender == toolStripLineStart_ArrowR1)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(left_x, left_y), LineEndCap.CAP_ARROW1R, true);
          }
          if (sender == toolStripLineStart_ArrowR2)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(left_x, left_y), LineEndCap.CAP_ARROW2R, true);
          }
          if (sender == toolStripLineStart_ArrowR3)
          {
            DrawLineEnd(e.Graphics, pen, color, new PointD(left_x, left_y), LineEndCap.CAP_ARROW3R, true);
          }
        }
      }
      catch
      { }
    }
    /// <summary>
    /// Stores the chosen start cap in _f1aa9_._f22f1_ and sets the same saveDefaults flag the line
    /// end menu uses, so set_line_start runs only after a click in this menu.
    /// </summary>
    private void toolStripLineStart_ItemMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      try
      {
        LineEndCap lec = LineEndCap.CAP_NONE;
        if (e.ClickedItem == toolStripLineStart_None)
        {
          lec = LineEndCap.CAP_NONE;
        }
        if (e.ClickedItem == toolStripLineStart_Arrow1)
        {
          lec = LineEndCap.CAP_ARROW1;
        }
        if (e.ClickedItem == toolStripLineStart_Arrow2)
        {
          lec = LineEndCap.CAP_ARROW2;
        }
        if (e.ClickedItem == toolStripLineStart_Arrow3)
        {
          lec = LineEndCap.CAP_ARROW3;
        }
        if (e.ClickedItem == toolStripLineStart_BlindPlug0)
        {
          lec = LineEndCap.CAP_BLIND_PLUG0;
        }
        if (e.ClickedItem == toolStripLineStart_BlindPlug1)
        {
          lec = LineEndCap.CAP_BLIND_PLUG1;
        }
        if (e.ClickedItem == toolStripLineStart_BlindPlug2)
        {
          lec = LineEndCap.CAP_BLIND_PLUG2;
        }
        if (e.ClickedItem == toolStripLineStart_ArrowR1)
        {
          lec = LineEndCap.CAP_ARROW1R;
        }
        if (e.ClickedItem == toolStripLineStart_ArrowR2)
        {
          lec = LineEndCap.CAP_ARROW2R;
        }
        if (e.ClickedItem == toolStripLineStart_ArrowR3)
        {
          lec = LineEndCap.CAP_ARROW3R;
        }
        _f1aa9_._f22f1_ = lec;
        saveDefaults = true;
      }
      catch
      { }
    }
    /// <summary>
    /// Start cap counterpart of toolStripLineEnd_DropDownClosed, applying the choice through
    /// set_line_start.
    /// </summary>
    private void toolStripLineStart_DropDownClosed(object sender, EventArgs e)
    {
      if (saveDefaults == false)
      {
        return;
      }
      saveDefaults = false;

      set_line_start();
      toolStripLineStart.Invalidate();
    }
    /// <summary>
    /// Mirrors set_line_end, but reads and writes the start cap _f3527_ and passes true to
    /// get_common_line_ends so the comparison uses that same property.
    /// </summary>
    private void set_line_start()
    {
      if (m_FTView == null || m_FTView._fdac_ == null)
        return;

      LineEndCap lec = _f1aa9_._f22f1_;

      m_FTView._fdac_._f2f44_(false);

      try
      {
        FTCircuit.ComponentList<FTComponent> sel_comps;
        List<GalriVia.FTLine> sel_lines;
        LineEndCap lec1 = get_common_line_ends(out sel_comps, out sel_lines, true);

        if (sel_comps.Count + sel_lines.Count > 0 && lec != lec1)
        {
          if (_fd00_(SharedResources.TransProg("~QuestionAssignPropertiesToSelectedObjects"), AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) == DialogResult.Yes)
          {
            m_FTView._fdac_._f2fb2_(true);
            foreach (FTComponent component in sel_comps)
            {
              if (component.ClassType == FTObject.ObjectType._e16a_ || component.ClassType == FTObject.ObjectType._e167_ || component.ClassType == FTObject.ObjectType._e169_ || component.ClassType == FTObject.ObjectType._e168_)
              {
                var layer = component.GraphProps.Layers[0];
                var gps = layer._f37e1_;
                component.GraphProps.color = Color.Transparent;
                // Writing _f3527_ here while get_common_line_ends with true reads it keeps the
                // comparison and the change on the same end of the line.
                gps[0]._f3527_ = lec;
              }
            }
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
            {
              foreach (GalriVia.FTLine line in sel_lines)
              {
                line.GraphProps._f3527_ = lec;
              }
            }
            m_FTView._fdac_._f3009_("~ActionEditProperties", true, false, -1, false, false);
            m_FTView._fdac_._f2e58_();
            m_FTView._fdac_.SetChangedFlag();
          }
        }
      }
      catch
      { }

      m_FTView._fdac_._f2f46_();

      _f1aeb_();
    }
    #endregion

    #region Tri-con style
    /// <summary>
    /// Returns the tri-con style shared by all selected components, or Undefined when the selection
    /// is empty, the styles differ or an exception occurs; e.g. styles A, A, B give Undefined.
    /// Unlike the line cap search it compares every component from _f330f_(-1) with no type filter,
    /// and a component whose style is Undefined counts as not yet seen.
    /// </summary>
    private FTComponent.ComponentGraphics.TriConStyle get_common_tri_con_styles(out FTCircuit.ComponentList<FTComponent> sel_comps)
    {
      try
      {
        FTComponent.ComponentGraphics.TriConStyle tcs = FTComponent.ComponentGraphics.TriConStyle.Undefined;
        sel_comps = m_FTView._fdac_._f330f_(-1);
        if (sel_comps.Count > 0)
        {
          foreach (FTComponent fTComponent in sel_comps)
          {
            if (tcs == FTComponent.ComponentGraphics.TriConStyle.Undefined)
            {
              tcs = fTComponent.GraphProps._f22f3_;
            }
            else if (tcs != fTComponent.GraphProps._f22f3_)
            {
              return FTComponent.ComponentGraphics.TriConStyle.Undefined;
            }
          }
        }
        return tcs;
      }
      catch
      {
      }
      sel_comps = new FTCircuit.ComponentList<FTComponent>();
      return FTComponent.ComponentGraphics.TriConStyle.Undefined;
    }
    /// <summary>
    /// Adds to bitmaps a copy of ori_bmp with its black pixels repainted in col and a 10 pixel
    /// border trimmed from every side; a 48 by 48 source gives a 28 by 28 image holding source
    /// pixels 10 to 37. On any exception, for example a source 20 pixels or less across, the
    /// original bitmap is added unchanged instead.
    /// </summary>
    void load_tri_con_bitmap(Dictionary<FTComponent.ComponentGraphics.TriConStyle, Bitmap> bitmaps, FTComponent.ComponentGraphics.TriConStyle style, Bitmap ori_bmp, Color col)
    {
      try
      {
        using (Bitmap bmp = new Bitmap(ori_bmp))
        {
          // Only pixels FTCompare.AreColorsSame reports as black are replaced; every other pixel
          // keeps its colour.
          for (int x = 0; x < bmp.Width; x++)
          {
            for (int y = 0; y < bmp.Height; y++)
            {
              if (FTCompare.AreColorsSame(bmp.GetPixel(x, y), Color.Black))
              {
                bmp.SetPixel(x, y, col);
              }
            }
          }

          // The new bitmap is 32-bit ARGB and cleared to transparent, so any area the shifted draw
          // does not cover stays see-through.
          Bitmap newBitmap = new Bitmap(bmp.Width - 20, bmp.Height - 20, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
          using (Graphics gfx = Graphics.FromImage(newBitmap))
          {
            gfx.CompositingQuality = CompositingQuality.HighQuality;
            gfx.Clear(Color.Transparent);
            // Drawing at -10, -10 shifts the copy up and left, so the canvas, 20 pixels smaller in
            // each direction, cuts 10 pixels from each edge.
            gfx.DrawImage(bmp, -10, -10);
          }
          // The dictionary keeps newBitmap; only the recoloured copy is disposed by the using
          // block.
          bitmaps.Add(style, newBitmap);
        }
      }
      catch
      {
        bitmaps.Add(style, ori_bmp);
      }
    }
    /// <summary>
    /// Builds the tri-con style drop-down: for each style that ArrowBitmaps returns a bitmap for,
    /// it creates two recoloured images, one in menu text colour and one in highlight text colour,
    /// and a menu item tagged with the style. Both dictionaries are replaced with new ones on each
    /// call rather than cleared.
    /// </summary>
    private void toolStripTriConStyles_load()
    {
      toolStripTriConStyles.TextImageRelation = TextImageRelation.Overlay;

      ArrowBitmaps arrows = new ArrowBitmaps();
      int def_comp_counter = 0;
      // The capacity is the number of enum values, an upper bound, since the four INT styles and
      // styles without bitmaps are left out.
      tri_con_bitmaps_norm = new Dictionary<FTComponent.ComponentGraphics.TriConStyle, Bitmap>(Enum.GetValues(typeof(FTComponent.ComponentGraphics.TriConStyle)).Length);
      tri_con_bitmaps_sel = new Dictionary<FTComponent.ComponentGraphics.TriConStyle, Bitmap>(Enum.GetValues(typeof(FTComponent.ComponentGraphics.TriConStyle)).Length);
      foreach (FTComponent.ComponentGraphics.TriConStyle ots in Enum.GetValues(typeof(FTComponent.ComponentGraphics.TriConStyle)))
      {
        // These four styles never get a menu entry or a bitmap.
        if (ots == FTComponent.ComponentGraphics.TriConStyle.INTL || ots == FTComponent.ComponentGraphics.TriConStyle.INTR || ots == FTComponent.ComponentGraphics.TriConStyle.INTB || ots == FTComponent.ComponentGraphics.TriConStyle.INTT)
        {
          continue;
        }

        ToolStripMenuItem itm = new ToolStripMenuItem();
        itm.Height = toolStripTriConStyles.Height;
        // The text is only spaces; the picture comes from toolStripTriConStyles_ItemMenu_Paint,
        // which reads the style back from Tag.
        itm.Text = "      ";
        Bitmap bmp = arrows.GetBitmap(ots);
        if (bmp != null)
        {
          load_tri_con_bitmap(tri_con_bitmaps_norm, ots, bmp, Color.FromKnownColor(KnownColor.MenuText));
          load_tri_con_bitmap(tri_con_bitmaps_sel, ots, bmp, Color.FromKnownColor(KnownColor.HighlightText));
          itm.Tag = ots;
          itm.Paint += new PaintEventHandler(toolStripTriConStyles_ItemMenu_Paint);
          toolStripTriConStyles.DropDownItems.Add(itm);
          // The counter counts only added items, so separators follow the third and seventh,
          // giving groups of three, four and the rest.
          if (++def_comp_counter == 3)
          {
            toolStripTriConStyles.DropDownItems.Add(new ToolStripSeparator());
          }
          if (def_comp_counter == 7)
          {
            toolStripTriConStyles.DropDownItems.Add(new ToolStripSeparator());
          }
        }

      }
    }
    /// <summary>
    /// Draws the style's bitmap in a menu entry, scaled to a square of side bs, taken from the
    /// highlight-coloured set while the entry is selected. The horizontal offset uses the bitmap's
    /// own width, not bs; e.g. a 60 pixel wide entry and a 28 pixel bitmap give x = (56 - 28) / 2 =
    /// 14. Entries without a style Tag or without a stored bitmap draw nothing.
    /// </summary>
    private void toolStripTriConStyles_ItemMenu_Paint(object sender, PaintEventArgs e)
    {
      try
      {
        ToolStripMenuItem tdd = (ToolStripMenuItem)sender;
        int width = tdd.Width;
        int height = tdd.Height;
        int bs = Math.Min(width, height) - 4;

        if (tdd.Tag is FTComponent.ComponentGraphics.TriConStyle)
        {
          FTComponent.ComponentGraphics.TriConStyle tcs = (FTComponent.ComponentGraphics.TriConStyle)tdd.Tag;
          if (tdd.Selected)
          {
            if (tri_con_bitmaps_sel.ContainsKey(tcs))
            {
              Bitmap bmp = tri_con_bitmaps_sel[tcs];
              int x = ((tdd.Width - 4) - bmp.Width) / 2;
              e.Graphics.DrawImage(bmp, x, 2, bs, bs);
            }
          }
          else
          {
            if (tri_con_bitmaps_norm.ContainsKey(tcs))
            {
              Bitmap bmp = tri_con_bitmaps_norm[tcs];
              int x = ((tdd.Width - 4) - bmp.Width) / 2;
              e.Graphics.DrawImage(bmp, x, 2, bs, bs);
            }
          }
        }
      }
      catch
      { }
    }

    /// <summary>
    /// Paints the tri-con button: the label at the content's left edge and the current default
    /// style's bitmap at the right, ending 16 pixels in from the button's right edge. With a 120 by
    /// 30 button, bs is 26 and the image spans x 78 to 104 at y 2. Nothing is drawn before
    /// toolStripTriConStyles_load has created the dictionaries.
    /// </summary>
    private void toolStripTriConStyles_Paint(object sender, PaintEventArgs e)
    {
      try
      {
        if (tri_con_bitmaps_norm != null)
        {
          ToolStripDropDownButton tdd = (ToolStripDropDownButton)sender;
          int width = tdd.Width - 16;
          int height = tdd.Height / 2;

          SolidBrush brush = SharedResources.GetBrush(Color.FromKnownColor(KnownColor.MenuText));
          e.Graphics.DrawString(SharedResources.TransProg("~T-DistributorShortWord"), Font, brush, ((ToolStripDropDownButton)sender).ContentRectangle.X, height - Font.Height / 2);

          int bs = Math.Min(tdd.Width, tdd.Height) - 4;
          if (tri_con_bitmaps_norm.ContainsKey(_f1aa9_._f22f3_))
          {
            Bitmap bmp = tri_con_bitmaps_norm[_f1aa9_._f22f3_];
            e.Graphics.DrawImage(bmp, width - bs, 2, bs, bs);
          }
        }
      }
      catch
      { }
    }
    /// <summary>
    /// Stores the clicked style in _f1aa9_._f22f3_. A clicked item that is not a ToolStripMenuItem
    /// makes the cast throw, which the empty catch ignores; a menu item without a style Tag is
    /// skipped.
    /// </summary>
    private void toolStripTriConStyles_ItemMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      try
      {
        ToolStripMenuItem itm = (ToolStripMenuItem)e.ClickedItem;
        if (itm.Tag is FTComponent.ComponentGraphics.TriConStyle)
        {
          FTComponent.ComponentGraphics.TriConStyle lec = (FTComponent.ComponentGraphics.TriConStyle)itm.Tag;
          _f1aa9_._f22f3_ = lec;
        }
      }
      catch
      { }
    }
    /// <summary>
    /// Unlike the line menus this checks no saveDefaults flag, so set_tri_con_style runs on every
    /// close, whether or not an item was clicked; it still asks only when the selection's common
    /// style differs from the default.
    /// </summary>
    private void toolStripTriConStyles_DropDownClosed(object sender, EventArgs e)
    {
      set_tri_con_style();
      toolStripTriConStyles.Invalidate();
    }
    /// <summary>
    /// Offers the default tri-con style to the selected components, asking only when some are
    /// selected and their common style differs; a Yes writes the style to every one of them. The
    /// early return for a missing view sits inside the outer try and also skips _f1aeb_, while any
    /// other failure still reaches it.
    /// </summary>
    private void set_tri_con_style()
    {
      try
      {
        FTComponent.ComponentGraphics.TriConStyle style = _f1aa9_._f22f3_;

        if (m_FTView == null || m_FTView._fdac_ == null)
          return;

        // As in set_line_end, the _f2f46_ call after the inner try closes this call on both
        // success and failure.
        m_FTView._fdac_._f2f44_(false);

        try
        {
          FTCircuit.ComponentList<FTComponent> sel_comps;
          FTComponent.ComponentGraphics.TriConStyle lec1 = get_common_tri_con_styles(out sel_comps);

          if (sel_comps.Count > 0 && style != lec1)
          {
            if (_fd00_(SharedResources.TransProg("~QuestionAssignPropertiesToSelectedObjects"), AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
              m_FTView._fdac_._f2fb2_(true);

              foreach (FTComponent component in sel_comps)
              {
                component.GraphProps._f22f3_ = style;
              }

              m_FTView._fdac_._f3009_("~ActionEditProperties", true, false, -1, false, false);
              m_FTView._fdac_._f2e58_();
              m_FTView._fdac_.SetChangedFlag();
            }
          }
        }
        catch
        { }

        m_FTView._fdac_._f2f46_();
      }
      catch
      { }

      _f1aeb_();

    }
    #endregion

    /// <summary>
    /// Forwards the click, with its sender and arguments, to _f1e80_.
    /// </summary>
    private void MenuItemViewNoZoom_Click(object sender, EventArgs e)
    {
      _f1e80_(sender, e);
    }

    //Bool Operators
    public void MenuItemShowPageBorders_Click(object sender, EventArgs e)
    {
      // Flips _fe44_ on the view and copies the new value into _f1aa9_ so both agree, then
      // invalidates all views of the circuit so they repaint. Nothing happens when there is no
      // view or no circuit.
      if (m_FTView != null && m_FTView._fdac_ != null)
      {
        m_FTView._fe44_ = !m_FTView._fe44_;
        _f1aa9_._fe44_ = m_FTView._fe44_;
        InvalidateAllViews(m_FTView._fdac_,false);
        _f1aeb_();
      }
    }

    /// <summary>
    /// Same pattern as the page border toggle, applied to _fe45_.
    /// </summary>
    public void MenuItemShowGrid_Click(object sender, EventArgs e)
    {
      if (m_FTView != null && m_FTView._fdac_ != null)
      {
        m_FTView._fe45_ = !m_FTView._fe45_;
        _f1aa9_._fe45_ = m_FTView._fe45_;
        InvalidateAllViews(m_FTView._fdac_, false);
        _f1aeb_();
      }
    }

    /// <summary>
    /// This flag is stored on the circuit rather than the view, so the change is flagged with
    /// SetChangedFlag instead of being copied into _f1aa9_; no views are invalidated here.
    /// </summary>
    public void MenuItemDisplaySwitchingElementsTable_Click(object sender, EventArgs e)
    {
      if (m_FTView != null && m_FTView._fdac_ != null)
      {
        m_FTView._fdac_._f2db2_ = !m_FTView._fdac_._f2db2_;
        m_FTView._fdac_.SetChangedFlag();
        _f1aeb_();
      }
    }
    /// <summary>
    /// Does nothing unless SharedResources._f3369_ accepts CurrentPathDisplay; otherwise flips
    /// _f2db5_ on the circuit and flags the change. _f1aeb_ and the repaint run even without a
    /// circuit, and a null m_FTView makes the repaint throw into the empty catch after _f1aeb_ has
    /// already run.
    /// </summary>
    public void _f2069_(object sender, EventArgs e)
    {
      try
      {
        if (!SharedResources._f3369_(SharedResources._f3363_.CurrentPathDisplay))
        {
          return;
        }
        if (m_FTView != null && m_FTView._fdac_ != null)
        {
          FTCircuit cir = m_FTView._fdac_;
          cir._f2db5_ = !cir._f2db5_;
          cir.SetChangedFlag();
        }
        _f1aeb_();
        m_FTView.InvalidateAllViews(false);
      }
      catch
      { }
    }

    /// <summary>
    /// Same as _f2069_ but toggles _f2db4_, with no feature check first.
    /// </summary>
    public void _f206a_(object sender, EventArgs e)
    {
      try
      {
        if (m_FTView != null && m_FTView._fdac_ != null)
        {
          FTCircuit cir = m_FTView._fdac_;
          cir._f2db4_ = !cir._f2db4_;
          cir.SetChangedFlag();
        }
        _f1aeb_();
        m_FTView.InvalidateAllViews(false);
      }
      catch
      { }
    }
    public void MenuItemShowRulers_Click(object sender, EventArgs e)
    {
      if (m_FTView != null && m_FTView._fdac_ != null)
      {
        // The setting is mirrored into _f1aa9_, then _f1aa9_'s UpdateRulersAndPageDividers is called before all views
        // are repainted.
        m_FTView._fe46_ = !m_FTView._fe46_;
        _f1aa9_._fe46_ = m_FTView._fe46_;
        m_FTView.UpdateRulersAndPageDividers();
        InvalidateAllViews(m_FTView._fdac_, false);
        _f1aeb_();
      }
    }
    // The page dividers, as the rulers above (key D in a drawing comes here too).
    public void MenuItemShowPageDividers_Click(object sender, EventArgs e)
    {
      if (m_FTView != null && m_FTView._fdac_ != null)
      {
        m_FTView._fe47_ = !m_FTView._fe47_;
        _f1aa9_._fe47_ = m_FTView._fe47_;
        m_FTView.UpdateRulersAndPageDividers();
        InvalidateAllViews(m_FTView._fdac_, false);
        _f1aeb_();
      }
    }
  }
}
