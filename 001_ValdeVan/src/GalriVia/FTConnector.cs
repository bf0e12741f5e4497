/*
 * Represents one connection point of a circuit symbol: its local position inside the owning
 * component's graphics, the line that starts at it and the connector at the other end. Origin and
 * Center push the local position through the layer transform and then the component transform.
 * Nearly every geometric query here is built on them (attached connectors, edge side, line
 * direction, routing), so component and layer must be set first. Connect picks start and end sides
 * from GetPosition and GetFreeDirections and lays out an orthogonal point list relative to this
 * connector's origin; when LineCost rates that route above 40000, it builds it once more in its
 * obstacle-avoiding form. Both Connect overloads set connection on both connectors and Disconnect
 * clears both, so the pair stays mutual, while pointer-based static helpers score routes against
 * obstacle rectangles and let OptimizeRoute search bend moves, remembering visited states in a
 * HashCache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace GalriVia
{
  public partial class FTConnector : FTObject
  {
    /// <summary>
    /// Holds the zero value of ObjectType. Components whose ClassType equals it get Center from
    /// GetPosition and are skipped by both IsConnectionWithoutSysoptThere overloads. When such a
    /// component is dropped on in Connect, the line it sits on can be split temporarily.
    /// </summary>
    private const FTObject.ObjectType NodeObjectType = default(FTObject.ObjectType);
    /// <summary>
    /// Not touched by the members shown here; Clone uses MemberwiseClone, so a clone shares this
    /// same list instance with the original.
    /// </summary>
    public List<FTComponent.ComponentAttribute> UserAttributes;
    /// <summary>
    /// Backing field shared by show_p, ShowPressure and ShowValue, so setting any one of the three
    /// changes what the other two return.
    /// </summary>
    private bool _show_p;
    /// <summary>
    /// Backing field shared by show_q and ShowFlow.
    /// </summary>
    private bool _show_q;
    /// <summary>
    /// Decides which rules apply: IsLineConnector, IsLabel, IsFluid, IsElectric and AssignFunction
    /// all branch on it, and Connect uses it to choose the tube or wiring list flags of new lines.
    /// </summary>
    public FTObject.SymbolType conType;
    /// <summary>
    /// Created on demand by AssignFunction for ElectricLabel connectors; Clone gives the copy its
    /// own CableProperties instance.
    /// </summary>
    public FTConnector.CableProperties cableProperties;
    /// <summary>
    /// Read and written through the line property, whose setter flags the owning component as
    /// changed.
    /// </summary>
    private FTLine _line;
    /// <summary>
    /// Partner connector at the other end of the link. Connect sets it on both sides and Disconnect
    /// clears both, so direct assignments must keep the pair mutual; is_unattached treats any
    /// non-null value as attached.
    /// </summary>
    public FTConnector connection;
    /// <summary>
    /// Owning component. Origin, Center, GetPosition and ToString read it without null checks, and
    /// Clone sets it to null on the copy, so it must be assigned before those are used.
    /// </summary>
    public FTComponent component;
    public FTComponent parentMacro;
    /// <summary>
    /// Set by AddFlowMarker when it draws a flow arrow and cleared by RemoveFlowMarker. While true,
    /// is_unattached is false and GetPosition measures from savedPosition instead of the shifted
    /// position.
    /// </summary>
    public bool hasPreviewLine;
    /// <summary>
    /// Supplies rotation, scales, reference point and offsets for the first stage of ComputeOrigin,
    /// and its name drives AssignFunction. Clone leaves it null on the copy.
    /// </summary>
    public FTComponent.ComponentGraphics.LayerInfo layer;
    public string name;
    public string label;
    public int con_state;
    public PointD tempDraggingAdd;
    private string _designation;
    /// <summary>
    /// When null, DesignationUnique falls back to designation.
    /// </summary>
    private string designationUnique;
    /// <summary>
    /// Function code such as Y1, Y2, PL or HR, set by AssignFunction from the layer name; ToString,
    /// IsSimOnly and MoGateMapping read it.
    /// </summary>
    public string Function;
    public const double connectionThruertWidth = 1.0;
    /// <summary>
    /// Position, extent, visibility and selection state. Clone replaces it with a member-wise copy,
    /// so the copy gets its own GraphProps object.
    /// </summary>
    public FTConnector.ConnectorGraphics GraphProps = new FTConnector.ConnectorGraphics();
    /// <summary>
    /// Set explicitly to None because the enum's zero value is NA; is_unattached only counts a
    /// connector as free while this stays None.
    /// </summary>
    public FTConnector.FittingType fitting_type = FTConnector.FittingType.None;

    /// <summary>
    /// Builds a debug string from ID, the owning component's ID, Function in brackets and
    /// designation after a quote, closed by an asterisk. ID 12, component 7, Function Y1 and
    /// designation X1 give 12 (7) [Y1] 'X1*. The component must be set because its ID is read
    /// directly.
    /// </summary>
    public override string ToString()
    {
      string str = this.ID.ToString() + " (" + this.component.ID.ToString() + ")";
      if (!string.IsNullOrEmpty(this.Function))
        str = str + " [" + this.Function + "]";
      if (!string.IsNullOrEmpty(this.designation))
        str = str + " '" + this.designation + "*";
      return str;
    }

    /// <summary>
    /// Only reads state: returns true when the owning component carries the Fitting label and any
    /// connector of that component has an attached connector in the Selected state. The break
    /// leaves only the innermost loop, but the flag stays true once set; any exception yields
    /// false.
    /// </summary>
    public bool SelectFittingTerminatorConnections(FTCircuit.ComponentList<FTComponent> components)
    {
      bool flag = false;
      try
      {
        if (FTCompare.LabelEqual(this.component, SharedResources.Fitting))
        {
          foreach (FTConnector connector in this.component.GetAllConnectors())
          {
            List<FTConnector> ftConnectorList = connector.GetAttachedConnectors(components);
            if (ftConnectorList != null)
            {
              foreach (FTConnector ftConnector in ftConnectorList)
              {
                if (ftConnector.GraphProps.state == FTConnector.ConnectorGraphics.State.Selected)
                {
                  flag = true;
                  break;
                }
              }
            }
          }
        }
      }
      catch
      {
      }
      return flag;
    }

    /// <summary>
    /// When the owning component is of class _e165_ and its _e165_ object exists, returns that
    /// object's designation and reports the component's ID. Otherwise it returns this connector's
    /// designation with this ID. Null designations become empty, and after an exception id keeps
    /// this ID and the result is empty.
    /// </summary>
    public string GetComponentDesignation(out long id)
    {
      id = this.ID;
      try
      {
        if (this.component != null && this.component.ClassType == FTObject.ObjectType._e165_ && this.component._e165_ != null)
        {
          id = this.component.ID;
          return this.component._e165_.designation ?? "";
        }
        return this.designation ?? "";
      }
      catch
      {
      }
      return "";
    }

    /// <summary>
    /// Same lookup with the reported ID discarded.
    /// </summary>
    public string GetComponentDesignation() => this.GetComponentDesignation(out long _);

    /// <summary>
    /// True for exactly eight symbol types, Pneumatic through Mechanical1d as listed; label types
    /// and ContactConnection give false.
    /// </summary>
    public bool IsLineConnector
    {
      get
      {
        return this.conType == FTObject.SymbolType.Pneumatic || this.conType == FTObject.SymbolType.Hydraulic || this.conType == FTObject.SymbolType.Electric || this.conType == FTObject.SymbolType.ElectricSinglePole || this.conType == FTObject.SymbolType.Digital || this.conType == FTObject.SymbolType.Grafcet || this.conType == FTObject.SymbolType.Rotational || this.conType == FTObject.SymbolType.Mechanical1d;
      }
    }

    /// <summary>
    /// Only invisible connectors that have a Function can count as simulation-only. The
    /// knowledge-base entry for sim-only must equal Function plus a colon plus true.ToString(),
    /// which is True with a capital T, so Function P matches only the value P:True. A null kb, a
    /// visible connector or any exception gives false.
    /// </summary>
    public bool IsSimOnly(FTKB.KBClass kb)
    {
      try
      {
        if (kb != null && !this.GraphProps.visible && this.Function != null)
        {
          string simOnly = kb._f25de_("sim-only");
          if (simOnly != null && simOnly == this.Function + ":" + true.ToString())
            return true;
        }
      }
      catch
      {
      }
      return false;
    }

    /// <summary>
    /// A ContactConnection counts only when it already has a partner.
    /// </summary>
    public bool IsContactConnection => this.conType == FTObject.SymbolType.ContactConnection && this.connection != null;

    public bool show_p
    {
      get => this._show_p;
      set => this._show_p = value;
    }

    public bool show_q
    {
      get => this._show_q;
      set => this._show_q = value;
    }

    /// <summary>
    /// Alias of show_p.
    /// </summary>
    public bool ShowPressure
    {
      get => this._show_p;
      set => this._show_p = value;
    }

    /// <summary>
    /// Alias of show_q.
    /// </summary>
    public bool ShowFlow
    {
      get => this._show_q;
      set => this._show_q = value;
    }

    /// <summary>
    /// Another alias of show_p, not of show_q.
    /// </summary>
    public bool ShowValue
    {
      get => this._show_p;
      set => this._show_p = value;
    }

    /// <summary>
    /// Creates a hidden text component showing the terminal's designation next to the terminal, and
    /// links the two through _f34ef_ and attached_object. Nothing is created when the designation
    /// is empty, _f3556_ is set, a label is already linked or the terminal is move-packed, so
    /// repeated calls do not add duplicates. Exceptions are swallowed.
    /// </summary>
    public void CreateTerminalLabel(FTComponent term, FTCircuit circ, FTProject prj)
    {
      try
      {
        if (string.IsNullOrEmpty(term.designation) || term._f3556_ || term._f34ef_ != null || term.is_move_packed)
          return;
        FTComponent ftComponent1 = new FTComponent(FTObject.ObjectType.Text, term._f397e_, false);
        ftComponent1.GraphProps.extent.Width = 10.0;
        ftComponent1.GraphProps.extent.Height = 10.0;
        // Offset from the terminal's centre to the label: half the terminal height plus 8, turned
        // by the terminal rotation through _f3597_.
        PointD pointD1 = FTObject._f3597_(term.GraphProps.rotation, new PointD(0.0, term.GraphProps.extent.Height / 2.0 + 8.0));
        FTComponent.ComponentGraphics.TextAlignHor fHorPosStyle = FTComponent.ComponentGraphics.TextAlignHor.Center;
        FTComponent.ComponentGraphics.TextAlignVer fVerPosStyle = FTComponent.ComponentGraphics.TextAlignVer.Center;
        // Alignment follows the side the offset lands on, with a ±10 dead zone that keeps Center.
        // If the turned offset comes out as (0, 13), X stays inside the zone so horizontal stays
        // Center, while Y above 10 selects Top.
        if (pointD1.X < -10.0)
          fHorPosStyle = FTComponent.ComponentGraphics.TextAlignHor.Right;
        if (pointD1.X > 10.0)
          fHorPosStyle = FTComponent.ComponentGraphics.TextAlignHor.Left;
        if (pointD1.Y < -10.0)
          fVerPosStyle = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
        if (pointD1.Y > 10.0)
          fVerPosStyle = FTComponent.ComponentGraphics.TextAlignVer.Top;
        // Turns the relative offset into an absolute point by adding the terminal centre.
        pointD1.Offset(term.GraphProps.center);
        ftComponent1.GraphProps.origin = pointD1;
        ftComponent1.GraphProps.layer = term.GraphProps.layer;
        // The text is the designation followed by FTConst.DotObjectID, in black with the computed
        // alignment.
        ftComponent1.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[1]
        {
          term.designation + FTConst.DotObjectID
        }, FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._f661_, 0.0, Color.Black, fHorPosStyle, fVerPosStyle, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
        // Frame style is 2 when _f3586_ accepts the circuit's designation format for this project,
        // otherwise 0.
        int frameStyle = term._f3586_(circ.GetDesignationFormat(prj)) ? 2 : 0;
        ftComponent1.GraphProps.text_box._f2dd3_ = (FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle) frameStyle;
        // The label is added to the circuit first, and then the terminal and label are made to
        // point at each other.
        circ.Components.Add(ftComponent1);
        term._f34ef_ = ftComponent1;
        ftComponent1.attached_object = term;
        // While the label's width is below 11, the text is replaced by the bare designation
        // without the DotObjectID suffix, and _f3641_ is called on its graphics.
        if (term._f34ef_ != null && term._f34ef_.GraphProps.extent.Width < 11.0)
        {
          term._f34ef_.GraphProps.text_box.TextLines = new string[1]
          {
            term.designation
          };
          term._f34ef_.GraphProps._f3641_();
        }
        // The label stays hidden after creation; only its visible flag needs changing to show it.
        ftComponent1.GraphProps.visible = false;
      }
      catch
      {
      }
    }

    /// <summary>
    /// Maps a side given for an unrotated component to the side it faces after the component's
    /// rotation, in three bands: over 45 and under 135, 135 to 225 inclusive, and over 225 and
    /// under 315. Any other angle, including exactly 45 or 315, keeps the input. With rotation 90,
    /// Bottom becomes Left and Top becomes Right.
    /// </summary>
    public FTConnector.Pos RotatePosition(FTConnector.Pos con_pos)
    {
      try
      {
        FTConnector ftConnector = this;
        double rotation = ftConnector.component.GraphProps.rotation;
        _ = ftConnector.component.GraphProps._f247_;
        _ = ftConnector.component.GraphProps._f248_;
        if (rotation > 45.0 && rotation < 135.0)
        {
          // In a rotated band any value not named in the band's tests, Center included, ends as
          // Bottom; in this band that catch-all also covers Right.
          if (con_pos == FTConnector.Pos.Bottom)
            con_pos = FTConnector.Pos.Left;
          else if (con_pos == FTConnector.Pos.Top)
            con_pos = FTConnector.Pos.Right;
          else if (con_pos == FTConnector.Pos.Left)
            con_pos = FTConnector.Pos.Top;
          else
            con_pos = FTConnector.Pos.Bottom;
        }
        else if (rotation >= 135.0 && rotation <= 225.0)
        {
          // Half turn: Right and Left swap and Bottom goes to Top; the catch-all sends Top to
          // Bottom.
          if (con_pos == FTConnector.Pos.Right)
            con_pos = FTConnector.Pos.Left;
          else if (con_pos == FTConnector.Pos.Bottom)
            con_pos = FTConnector.Pos.Top;
          else if (con_pos == FTConnector.Pos.Left)
            con_pos = FTConnector.Pos.Right;
          else
            con_pos = FTConnector.Pos.Bottom;
        }
        else if (rotation > 225.0 && rotation < 315.0)
        {
          // Three-quarter turn: Right goes to Top, Top to Left and Bottom to Right; Left falls to
          // the catch-all and becomes Bottom.
          if (con_pos == FTConnector.Pos.Right)
            con_pos = FTConnector.Pos.Top;
          else if (con_pos == FTConnector.Pos.Top)
            con_pos = FTConnector.Pos.Left;
          else if (con_pos == FTConnector.Pos.Bottom)
            con_pos = FTConnector.Pos.Right;
          else
            con_pos = FTConnector.Pos.Bottom;
        }
      }
      catch
      {
      }
      return con_pos;
    }

    /// <summary>
    /// Handles a short line primitive, under 15*bus in both spans, with one end on this connector's
    /// position. It returns the other end in bx, by and a step of 6*bus pointing from that far end
    /// toward the connector, in y for vertical lines and in x for horizontal ones. With bus 1, a
    /// line from (0,0) to (0,10) and position (0,10) gives vertical true, bx 0, by 0 and y 6.
    /// Zero-length lines and lines not ending at the position give false.
    /// </summary>
    private bool GetEndArrowParams(
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p,
      out double x,
      out double y,
      out double bx,
      out double by,
      out bool vertical,
      double bus)
    {
      x = y = bx = by = 0.0;
      vertical = false;
      try
      {
        if (p._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line)
        {
          PointD position = this.GraphProps.position;
          if (Math.Abs(p.x1 - p.x2) < 15.0 * bus && Math.Abs(p.y1 - p.y2) < 15.0 * bus)
          {
            // Vertical case: both X values and the connector X agree. vertical and bx are set
            // here, before it is known which end matches.
            if (FTCompare._f3bf1_(p.x1, p.x2) && FTCompare._f3bf1_(p.x1, position.X))
            {
              vertical = true;
              bx = p.x1;
              // The four cases cover which end touches the connector and which way the line runs;
              // the sign of the step always points from the free end toward the connector.
              if (FTCompare._f3bf1_(p.y2, position.Y) && p.y1 < p.y2)
              {
                y = 6.0 * bus;
                by = p.y1;
                return true;
              }
              if (FTCompare._f3bf1_(p.y2, position.Y) && p.y1 > p.y2)
              {
                y = -6.0 * bus;
                by = p.y1;
                return true;
              }
              if (FTCompare._f3bf1_(p.y1, position.Y) && p.y1 < p.y2)
              {
                y = -6.0 * bus;
                by = p.y2;
                return true;
              }
              if (FTCompare._f3bf1_(p.y1, position.Y) && p.y1 > p.y2)
              {
                y = 6.0 * bus;
                by = p.y2;
                return true;
              }
            }
            // Horizontal case, also reached when a vertical line matched none of its four cases;
            // vertical stays as already set, and by takes the shared Y.
            if (FTCompare._f3bf1_(p.y1, p.y2) && FTCompare._f3bf1_(p.y1, position.Y))
            {
              by = p.y1;
              if (FTCompare._f3bf1_(p.x2, position.X) && p.x1 < p.x2)
              {
                x = 6.0 * bus;
                bx = p.x1;
                return true;
              }
              if (FTCompare._f3bf1_(p.x2, position.X) && p.x1 > p.x2)
              {
                x = -6.0 * bus;
                bx = p.x1;
                return true;
              }
              if (FTCompare._f3bf1_(p.x1, position.X) && p.x1 < p.x2)
              {
                x = -6.0 * bus;
                bx = p.x2;
                return true;
              }
              if (FTCompare._f3bf1_(p.x1, position.X) && p.x1 > p.x2)
              {
                x = 6.0 * bus;
                bx = p.x2;
                return true;
              }
            }
          }
        }
      }
      catch
      {
      }
      return false;
    }

    private bool IsOnEdge(
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p,
      PointD point,
      double dx,
      double dy,
      bool vertical,
      double bus)
    {
      try
      {
        // The shift carries the point from the arrow's layer into the frame of the layer being
        // tested, since callers pass the difference of the two layers' reference points.
        point.Offset(dx, dy);
        double num1 = bus * 1.0;
        double num2 = bus * 0.2;
        if (p._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line)
        {
          // For a vertical arrow the edge must be horizontal: within 0.2*bus of the point in Y,
          // extending at least 1*bus past it on both sides and longer than 15*bus; either ordering
          // of the ends counts. With bus 1, point (50,0) and a line from (0,0.1) to (100,0.1)
          // pass. A rectangle's top or bottom qualifies the same way.
          if (vertical && FTCompare._f3bf1_(p.y1, p.y2) && Math.Abs(p.y1 - point.Y) < num2 && (p.x1 <= point.X - num1 && p.x2 >= point.X + num1 || p.x2 <= point.X - num1 && p.x1 >= point.X + num1) && Math.Abs(p.x1 - p.x2) > 15.0 * bus)
            return true;
        }
        else if (p._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Rectangle && (vertical && (Math.Abs(p.y1 - point.Y) < num2 || Math.Abs(p.y1 + p.h - point.Y) < num2) && (p.x1 <= point.X - num1 && p.x1 + p.w >= point.X + num1 || p.x1 + p.w <= point.X - num1 && p.x1 >= point.X + num1) && Math.Abs(p.w) > 15.0 * bus))
          return true;
        // Horizontal arrows are checked against vertical lines and a rectangle's left or right
        // side, with the same tolerances on the other axis.
        if (!vertical && p._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line)
        {
          if (FTCompare._f3bf1_(p.x1, p.x2) && Math.Abs(p.x1 - point.X) < num2 && (p.y1 <= point.Y - num1 && p.y2 >= point.Y + num1 || p.y2 <= point.Y - num1 && p.y1 >= point.Y + num1) && Math.Abs(p.y1 - p.y2) > 15.0 * bus)
            return true;
        }
        else if (p._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Rectangle && !vertical && (Math.Abs(p.x1 - point.X) < num2 || Math.Abs(p.x1 + p.w - point.X) < num2) && (p.y1 <= point.Y - num1 && p.y1 + p.h >= point.Y + num1 || p.y1 + p.h <= point.Y - num1 && p.y1 >= point.Y + num1) && Math.Abs(p.h) > 15.0 * bus)
          return true;
      }
      catch
      {
      }
      return false;
    }

    /// <summary>
    /// True when either end of a line primitive matches the point under _f3bf1_; other primitive
    /// types never match.
    /// </summary>
    private bool IsLineEndAt(
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p,
      PointD point)
    {
      try
      {
        if (p._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line)
        {
          if (FTCompare._f3bf1_(p.x1, point.X) && FTCompare._f3bf1_(p.y1, point.Y) || FTCompare._f3bf1_(p.x2, point.X) && FTCompare._f3bf1_(p.y2, point.Y))
            return true;
        }
      }
      catch
      {
      }
      return false;
    }

    /// <summary>
    /// With checkOnly it only reports whether a flow arrow exists or could be drawn. It returns
    /// true at once if one is already shown, otherwise when some short line ending at the connector
    /// (GetEndArrowParams) has its far end on a long edge of any primitive in any layer (IsOnEdge).
    /// Without checkOnly it draws the arrow into the first layer that qualifies, only for an
    /// unattached connector, and returns whether it did.
    /// </summary>
    public bool AddFlowMarker(double scale, bool checkOnly)
    {
      bool flag = false;
      try
      {
        if (checkOnly)
        {
          if (this.hasPreviewLine)
            return true;
          // Every layer is tested against every layer, itself included, so the edge can belong to
          // another layer; the reference difference aligns their coordinates.
          foreach (FTComponent.ComponentGraphics.LayerInfo outerLayer in this.component.GraphProps.Layers)
          {
            if (outerLayer.get_prim_count > 0)
            {
              foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p1 in outerLayer._f37e1_)
              {
                double x;
                double y;
                double bx;
                double by;
                bool vertical;
                if (p1._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line && this.GetEndArrowParams(p1, out x, out y, out bx, out by, out vertical, scale))
                {
                  foreach (FTComponent.ComponentGraphics.LayerInfo innerLayer in this.component.GraphProps.Layers)
                  {
                    if (innerLayer.get_prim_count > 0)
                    {
                      foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p2 in innerLayer._f37e1_)
                      {
                        if ((p2._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line || p2._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Rectangle) && this.IsOnEdge(p2, new PointD(bx, by), outerLayer.reference_x - innerLayer.reference_x, outerLayer.reference_y - innerLayer.reference_y, vertical, scale))
                          return true;
                      }
                    }
                  }
                }
              }
            }
          }
          return false;
        }
        // is_unattached already requires hasPreviewLine to be false, and once a marker is added,
        // the flag blocks further matches among later primitives of the same layer.
        if (!this.hasPreviewLine && this.is_unattached)
        {
          foreach (FTComponent.ComponentGraphics.LayerInfo outerLayer in this.component.GraphProps.Layers)
          {
            if (outerLayer.get_prim_count > 0)
            {
              // The layer's primitive list is rebuilt here and only swapped in through _f37e4_
              // when a marker was added.
              List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> primitives = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>();
              foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p3 in outerLayer._f37e1_)
              {
                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p4 = p3;
                double x;
                double y;
                double bx;
                double by;
                bool vertical;
                if (!this.hasPreviewLine && p3._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line && this.GetEndArrowParams(p3, out x, out y, out bx, out by, out vertical, scale))
                {
                  foreach (FTComponent.ComponentGraphics.LayerInfo innerLayer in this.component.GraphProps.Layers)
                  {
                    if (innerLayer.get_prim_count > 0)
                    {
                      foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p5 in innerLayer._f37e1_)
                      {
                        if ((p5._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line || p5._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Rectangle) && this.IsOnEdge(p5, new PointD(bx, by), outerLayer.reference_x - innerLayer.reference_x, outerLayer.reference_y - innerLayer.reference_y, vertical, scale))
                        {
                          // Records the arrow state: fitting type cleared, hasPreviewLine set and
                          // the current position saved so RemoveFlowMarker can restore it.
                          this.fitting_type = FTConnector.FittingType.None;
                          this.hasPreviewLine = true;
                          this.GraphProps.savedPosition = this.GraphProps.position;
                          flag = true;
                          // A nonzero y step means the arrow is vertical, since GetEndArrowParams
                          // sets y to ±6*scale only for vertical lines; this test relies on
                          // 6*scale exceeding 1.
                          if (Math.Abs(y) > 1.0)
                          {
                            // Two arrow strokes run from points 3*scale either side of the far end
                            // to the moved tip. With scale 1, x1 0, by 0 and y 6 they are
                            // (-3,0)-(0,6) and (3,0)-(0,6).
                            p4.AddLine(p3.x1 - 3.0 * scale, by, p3.x1, by + y, p3.thickness, p3.color, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                            p4.is_line_option = true;
                            primitives.Add(p4);
                            p4.AddLine(p3.x1 + 3.0 * scale, by, p3.x1, by + y, p3.thickness, p3.color, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                            p4.is_line_option = true;
                            primitives.Add(p4);
                            // The original line is kept as a transparent clone flagged
                            // is_line_option, which RemoveFlowMarker turns back into a visible
                            // line.
                            p4 = p3.Clone();
                            p4.is_line_option = true;
                            p4.color = Color.Transparent;
                            // The connector moves onto the arrow tip, so its position now differs
                            // from savedPosition by the step.
                            this.GraphProps.position.Y = by + y;
                            break;
                          }
                          // Horizontal arrow: the same two strokes mirrored onto the X axis, and
                          // the connector moves along X.
                          p4.AddLine(bx, p3.y1 - 3.0 * scale, bx + x, p3.y1, p3.thickness, p3.color, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                          p4.is_line_option = true;
                          primitives.Add(p4);
                          p4.AddLine(bx, p3.y1 + 3.0 * scale, bx + x, p3.y1, p3.thickness, p3.color, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                          p4.is_line_option = true;
                          primitives.Add(p4);
                          p4 = p3.Clone();
                          p4.is_line_option = true;
                          p4.color = Color.Transparent;
                          this.GraphProps.position.X = bx + x;
                          break;
                        }
                      }
                    }
                  }
                }
                // Adds either the untouched primitive or its transparent replacement, keeping the
                // layer's order.
                primitives.Add(p4);
              }
              // Only the first layer that received a marker is rewritten and its cache
              // invalidated; later layers are left as they are.
              if (flag)
              {
                outerLayer._f37e4_(primitives);
                outerLayer.InvalidateCache();
                break;
              }
            }
          }
        }
      }
      catch
      {
      }
      return flag;
    }

    /// <summary>
    /// Undoes AddFlowMarker: drops the coloured arrow strokes, turns the transparent placeholder
    /// back into a black line and moves the connector back to savedPosition. Returns false and
    /// changes no primitives when no marker was shown.
    /// </summary>
    public bool RemoveFlowMarker()
    {
      bool flag = false;
      try
      {
        if (this.hasPreviewLine)
        {
          // The flags are cleared before the search, so they end cleared even when no primitive
          // matches.
          this.hasPreviewLine = false;
          this.fitting_type = FTConnector.FittingType.None;
          foreach (FTComponent.ComponentGraphics.LayerInfo graphicsLayer in this.component.GraphProps.Layers)
          {
            List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> primitives = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>();
            foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p in graphicsLayer._f37e1_)
            {
              FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p1 = p;
              // Because && binds tighter than ||, a primitive matches when it is a flagged line
              // ending at the current position, or any line ending at savedPosition, flagged or
              // not.
              if (p.is_line_option && this.IsLineEndAt(p, this.GraphProps.position) || this.IsLineEndAt(p, this.GraphProps.savedPosition))
              {
                flag = true;
                // Coloured matches, the arrow strokes, are dropped. A transparent match is cloned
                // back as an ordinary black line, so its earlier colour is not kept.
                if (!FTCompare.AreColorsSame(p.color, Color.Transparent))
                  continue;
                p1 = p.Clone();
                p1.is_line_option = false;
                p1.color = Color.Black;
              }
              primitives.Add(p1);
            }
            // Position is restored only for the first layer that contained a match, after which
            // the rebuilt list replaces that layer's primitives.
            if (flag)
            {
              this.GraphProps.position = this.GraphProps.savedPosition;
              graphicsLayer._f37e4_(primitives);
              graphicsLayer.InvalidateCache();
              break;
            }
          }
        }
      }
      catch
      {
      }
      return flag;
    }

    /// <summary>
    /// Registers this connector under its ID and the containing circuit under the negated ID, so
    /// one table answers both which object and which circuit, then adds the line's IDs.
    /// </summary>
    public void CollectObjectIDs(Hashtable ids, FTCircuit containing_circ)
    {
      ids[this.ID] = this;
      ids[-this.ID] = containing_circ;
      if (this.line != null)
        this.line.CollectObjectIDs(ids, containing_circ);
    }

    public void SelectObject()
    {
      this.GraphProps.state = FTConnector.ConnectorGraphics.State.Selected;
    }

    /// <summary>
    /// The setter reads the current value through the getter and marks the owning component changed
    /// only when the reference really changes and a component is set.
    /// </summary>
    public FTLine line
    {
      get => this._line;
      set
      {
        if (this.line != value && this.component != null)
          this.component.changed = true;
        this._line = value;
      }
    }

    public string designation
    {
      get => this._designation;
      set => this._designation = value;
    }

    /// <summary>
    /// True only for pneumatic and hydraulic connectors.
    /// </summary>
    public bool IsFluid => this.conType == FTObject.SymbolType.Pneumatic || this.conType == FTObject.SymbolType.Hydraulic;

    public bool IsElectric => this.conType == FTObject.SymbolType.Electric;

    /// <summary>
    /// Falls back to designation while no distinct value is stored; assigning null restores the
    /// fallback.
    /// </summary>
    public string DesignationUnique
    {
      get => this.designationUnique ?? this.designation;
      set => this.designationUnique = value;
    }

    /// <summary>
    /// Returns A for components of class _e164_ or _e165_. For a directional-valve symbol, Y1 maps
    /// to EL, Y2 to ER, and other functions pass through. Otherwise it is A when _f35d3_ is set,
    /// else the Function itself. The component must be set.
    /// </summary>
    public string MoGateMapping
    {
      get
      {
        if (this.component.ClassType == FTObject.ObjectType._e164_ || this.component.ClassType == FTObject.ObjectType._e165_)
          return "A";
        if (this.component._f3a3c_ != null && this.component._f3a3c_._f52a_ == "directional-valve")
        {
          if (this.Function == "Y1")
            return "EL";
          if (this.Function == "Y2")
            return "ER";
        }
        else if (this.component._f35d3_)
          return "A";
        return this.Function;
      }
    }

    /// <summary>
    /// New connectors are 10 by 10; the ±5 adjustments in ComputeOrigin, GetPosition, the attach
    /// methods and the draw helpers are half of this size.
    /// </summary>
    public FTConnector(FTObject.SymbolType type)
    {
      this.ClassType = FTObject.ObjectType.Connector;
      this.conType = type;
      this.GraphProps.extent = new SizeD(10.0, 10.0);
    }

    /// <summary>
    /// True for exactly five label symbol types.
    /// </summary>
    public bool IsLabel
    {
      get
      {
        return this.conType == FTObject.SymbolType.DigitalLabel || this.conType == FTObject.SymbolType.ElectricLabel || this.conType == FTObject.SymbolType.MechanicalLabel || this.conType == FTObject.SymbolType.PropElectricLabel || this.conType == FTObject.SymbolType.RotationalLabel;
      }
    }

    /// <summary>
    /// A connector is free when it has no partner, no fitting and no flow arrow, and is visible;
    /// invisible connectors qualify only when they are ContactConnection. Both Connect overloads
    /// require the drop target to be free.
    /// </summary>
    public bool is_unattached => this.connection == null && this.fitting_type == FTConnector.FittingType.None && !this.hasPreviewLine && (this.GraphProps.visible || this.conType == FTObject.SymbolType.ContactConnection);

    /// <summary>
    /// Designates a terminal attached to this connector's component. It marks the terminal with a
    /// leading ? when the component's designating system is not active, or is neither _e1a9_ nor
    /// UserDefined. Otherwise it numbers the terminal's _f39c9_ value so it differs from
    /// designations of components attached at the other connectors. Callers can pass con_cols and
    /// con_origins to reuse one grid index across many calls; all exceptions are swallowed.
    /// </summary>
    public void AssignTerminalDesignation(
      FTComponent term,
      FTCircuit.ComponentList<FTComponent> comps,
      bool prefix,
      Dictionary<int, List<FTConnector>> con_cols = null,
      Dictionary<FTConnector, PointD> con_origins = null)
    {
      try
      {
        if (term == null || this.component == null)
          return;
        // Returns early when the component's system is active and its _f14d8_ equals the
        // terminal's ID.
        if (this.component._f34d7_._f39ce_ && this.component._f34d7_._f14d8_ == term.ID)
          return;
        // Each call on this path prepends another ?, so X1 becomes ?X1 and then ??X1.
        if (!this.component._f34d7_._f39ce_ || this.component._f34d7_.designating_system != FTComponent.DesignatingSystem._e1a9_ && this.component._f34d7_.designating_system != FTComponent.DesignatingSystem.UserDefined)
        {
          term._f34d7_._f39ce_ = false;
          term.designation = "?" + term.designation;
          return;
        }
        term._f34d7_._f39ce_ = true;
        // Seeds both the _f39c9_ value and the designation with X when the former is empty.
        if (string.IsNullOrEmpty(term._f34d7_._f39c9_))
          term._f34d7_._f39c9_ = term.designation = "X";
        if (comps != null && term.designation != null && !term._f3556_)
        {
          List<FTConnector> connectorList = new List<FTConnector>();
          // Builds the column index of connector origins once when the caller did not pass one.
          if (con_cols == null || con_origins == null)
          {
            con_cols = new Dictionary<int, List<FTConnector>>();
            con_origins = new Dictionary<FTConnector, PointD>();
            FTCircuit._f2ef2_(comps, ref con_cols, ref con_origins);
          }
          List<string> list = new List<string>();
          // Collects designations of components attached at the component's other connectors, plus
          // their _f39c9_ values when their own system is active; these are the names a new number
          // must avoid.
          foreach (FTConnector connector in this.component.GetAllConnectors(connectorList))
          {
            if (connector != this)
            {
              FTComponent attachedComponent = connector.GetAttachedComponent(comps, con_cols, con_origins);
              if (attachedComponent != null)
              {
                list.Add(attachedComponent.designation);
                if (attachedComponent._f34d7_._f39ce_)
                  list.Add(attachedComponent._f34d7_._f39c9_);
              }
            }
          }
          // Prefix mode numbers at the front. Because _f39ce_ was set true above, the _f39c9_
          // value gets the number: with _f39c9_ X and 1X taken, the result is 2X. The loop runs
          // when the designation is taken or does not start with a digit. An empty designation
          // throws here, and the outer catch ends the method before the steps below.
          if (prefix)
          {
            if (list.Contains(term.designation) || !char.IsDigit(term.designation[0]))
            {
              int num = 1;
              while (true)
              {
                if (term._f34d7_._f39ce_)
                {
                  if (!list.Contains(num.ToString() + term._f34d7_._f39c9_))
                  {
                    term._f34d7_._f39c9_ = num.ToString() + term._f34d7_._f39c9_;
                    break;
                  }
                }
                else if (!list.Contains(num.ToString() + term.designation))
                {
                  term.designation = num.ToString() + term.designation;
                  break;
                }
                ++num;
              }
            }
          }
          else if (list.Contains(term.designation) || !char.IsDigit(term.designation[term.designation.Length - 1]))
          {
            // Suffix mode appends the number with the same rules, testing the designation's last
            // character; with _f39c9_ X and X1 free, the result is X1.
            int num = 1;
            while (true)
            {
              if (term._f34d7_._f39ce_)
              {
                if (!list.Contains(term._f34d7_._f39c9_ + num.ToString()))
                {
                  term._f34d7_._f39c9_ += num.ToString();
                  break;
                }
              }
              else if (!list.Contains(term.designation + num.ToString()))
              {
                term.designation += num.ToString();
                break;
              }
              ++num;
            }
          }
        }
        // Records on the terminal which system designated it and the ID of the designating
        // component.
        term._f34d7_.designating_system = this.component._f34d7_.designating_system;
        term._f34d7_._f14d8_ = this.component.ID;
        try
        {
          // With SkipSubObjectsForAutoLineDesignation on, a terminal that is IsSymbol900001 gets
          // SymbolData created if missing and its _f3964_ flag set. Failures here are caught
          // separately, so the steps above still stand.
          if (Options.FTOptions.SkipSubObjectsForAutoLineDesignation.Value && term.IsSymbol900001)
          {
            if (term._f3a3c_ == null)
              term._f3a3c_ = new FTComponent.SymbolData();
            term._f3a3c_._f3964_ = true;
          }
        }
        catch
        {
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Derives Function, and for electric labels the cable properties, from the layer name compared
    /// case-insensitively through ToUpper. Layer names not listed leave Function unchanged for
    /// pneumatic and hydraulic connectors, and a missing layer ends the method in the catch.
    /// </summary>
    public void AssignFunction()
    {
      try
      {
        if (this.conType == FTObject.SymbolType.ElectricLabel)
        {
          if (this.cableProperties == null)
            this.cableProperties = new FTConnector.CableProperties();
          this.cableProperties.symbolType = "solenoid-valve-coil-target";
          bool left;
          // Layer names ending in L choose the left side and names ending in R the right side.
          if (this.layer.name.ToUpper() == "AEML")
            left = true;
          else if (this.layer.name.ToUpper() == "APNEUEML")
            left = true;
          else if (this.layer.name.ToUpper() == "AHYDEML")
            left = true;
          else if (this.layer.name.ToUpper() == "AEMR")
            left = false;
          else if (this.layer.name.ToUpper() == "APNEUEMR")
            left = false;
          else if (this.layer.name.ToUpper() == "AHYDEMR")
          {
            left = false;
          }
          else
          {
            // Unknown layer: decide by the position. A mostly horizontal offset is left when X is
            // negative; a mostly vertical one is left when Y is positive. (-20, 5) and (3, 20)
            // give left and Y1, and (3, -20) gives right and Y2; equal magnitudes count as
            // vertical.
            bool horizontal = Math.Abs(this.GraphProps.position.X) > Math.Abs(this.GraphProps.position.Y);
            left = horizontal && this.GraphProps.position.X < 0.0 || !horizontal && this.GraphProps.position.Y > 0.0;
          }
          // Left maps to Y1 and right to Y2; both get the same description and record the side in
          // cableProperties.
          if (left)
          {
            this.Function = "Y1";
            this.cableProperties.description = "~ElectricValveActuation";
            this.cableProperties.leftSide = true;
          }
          else
          {
            this.Function = "Y2";
            this.cableProperties.description = "~ElectricValveActuation";
            this.cableProperties.leftSide = false;
          }
        }
        else if (this.conType == FTObject.SymbolType.Pneumatic)
        {
          // Supply, actuation and exhaust layers map to codes ending in L or R; the APNEUEM layers
          // give the same PL and PR as the plain APNEU ones.
          if (this.layer.name.ToUpper() == "EXTSUPL")
            this.Function = "SEL";
          else if (this.layer.name.ToUpper() == "EXTSUPR")
            this.Function = "SER";
          else if (this.layer.name.ToUpper() == "APNEUL")
            this.Function = "PL";
          else if (this.layer.name.ToUpper() == "APNEUR")
            this.Function = "PR";
          else if (this.layer.name.ToUpper() == "APNEUEML")
            this.Function = "PL";
          else if (this.layer.name.ToUpper() == "APNEUEMR")
            this.Function = "PR";
          else if (this.layer.name.ToUpper() == "PLAIREXL")
            this.Function = "PLE";
          else if (this.layer.name.ToUpper() == "PLAIREXR")
            this.Function = "PRE";
        }
        else if (this.conType == FTObject.SymbolType.Hydraulic)
        {
          // Hydraulic layers follow the same pattern; the AHYDEM layers reuse HL and HR.
          if (this.layer.name.ToUpper() == "EXTSUPL")
            this.Function = "SEL";
          else if (this.layer.name.ToUpper() == "EXTSUPR")
            this.Function = "SER";
          else if (this.layer.name.ToUpper() == "AHYDL")
            this.Function = "HL";
          else if (this.layer.name.ToUpper() == "AHYDR")
            this.Function = "HR";
          else if (this.layer.name.ToUpper() == "AHYDEML")
            this.Function = "HL";
          else if (this.layer.name.ToUpper() == "AHYDEMR")
            this.Function = "HR";
        }
        else if (this.conType == FTObject.SymbolType.MechanicalLabel)
        {
          // A mechanical label keeps any Function other than empty or 1, so a value set elsewhere
          // survives; layer names are matched by prefix here.
          if (string.IsNullOrEmpty(this.Function) || this.Function == "1")
          {
            if (this.layer.name.ToUpper().StartsWith("AMECHL"))
              this.Function = "ML";
            else if (this.layer.name.ToUpper().StartsWith("AMECHR"))
              this.Function = "MR";
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Returns the visible connectors of other components with the same _f397e_ value whose Origin
    /// lies within distance 1 of this one. It gives null when there are none or this connector is
    /// hidden, and an exception returns what was found so far.
    /// </summary>
    public List<FTConnector> GetConnectorsAtOrigin(FTCircuit.ComponentList<FTComponent> comps)
    {
      List<FTConnector> ftConnectorList = null;
      if (this.GraphProps.visible)
      {
        PointD origin1 = this.Origin;
        try
        {
          foreach (FTComponent comp in comps)
          {
            if (comp != this.component && this.component._f397e_ == comp._f397e_)
            {
              foreach (FTConnector connector in comp.GetAllConnectors())
              {
                if (connector.GraphProps.visible && FTCompare.Distance(origin1, connector.Origin) < 1.0)
                {
                  if (ftConnectorList == null)
                    ftConnectorList = new List<FTConnector>();
                  ftConnectorList.Add(connector);
                }
              }
            }
          }
        }
        catch
        {
        }
      }
      return ftConnectorList;
    }

    /// <summary>
    /// Null input gives null; otherwise the list is wrapped in a ComponentList and searched like
    /// the overload below.
    /// </summary>
    public List<FTConnector> GetAttachedConnectors(List<FTComponent> comps)
    {
      return comps == null ? null : this.GetAttachedConnectors(new FTCircuit.ComponentList<FTComponent>((IEnumerable<FTComponent>) comps));
    }

    /// <summary>
    /// Like GetConnectorsAtOrigin, but limited to components of class Component or LineEnd and
    /// measured with Distance2 below 1. Null is returned rather than an empty list when nothing
    /// matches, and an exception returns the matches found so far.
    /// </summary>
    public List<FTConnector> GetAttachedConnectors(FTCircuit.ComponentList<FTComponent> comps)
    {
      List<FTConnector> ftConnectorList = null;
      if (comps != null && this.GraphProps.visible)
      {
        double num1 = 1.0;
        PointD origin1 = this.Origin;
        try
        {
          foreach (FTComponent comp in comps)
          {
            if ((comp.ClassType == FTObject.ObjectType.Component || comp.ClassType == FTObject.ObjectType.LineEnd) && comp != this.component && this.component._f397e_ == comp._f397e_)
            {
              foreach (FTConnector connector in comp.GetAllConnectors())
              {
                if (connector.GraphProps.visible && FTCompare.Distance2(origin1, connector.Origin) < num1)
                {
                  if (ftConnectorList == null)
                    ftConnectorList = new List<FTConnector>();
                  ftConnectorList.Add(connector);
                }
              }
            }
          }
        }
        catch
        {
        }
      }
      return ftConnectorList;
    }

    /// <summary>
    /// Grid variant: column keys are looked up as round(X/16) of this connector's origin, and
    /// origins_list supplies the other connectors' origins. A connector missing from origins_list
    /// throws, and the catch returns the matches collected before it.
    /// </summary>
    public List<FTConnector> GetAttachedConnectors(
      Dictionary<int, List<FTConnector>> con_cols,
      Dictionary<FTConnector, PointD> origins_list)
    {
      List<FTConnector> ftConnectorList = null;
      if (this.GraphProps.visible)
      {
        double num1 = 1.0;
        PointD origin1 = this.Origin;
        // Three columns are scanned so points near a column border are still found; X 100 gives
        // 6.25, key 6, columns 5 to 7.
        int num2 = (int) Math.Round(origin1.X / 16.0);
        try
        {
          for (int index = -1; index <= 1; ++index)
          {
            int key = num2 + index;
            if (con_cols.ContainsKey(key))
            {
              foreach (FTConnector connector in con_cols[key])
              {
                if (connector.GraphProps.visible && connector.component != this.component && this.component._f397e_ == connector.component._f397e_ && FTCompare.Distance2(origin1, origins_list[connector]) < num1)
                {
                  if (ftConnectorList == null)
                    ftConnectorList = new List<FTConnector>();
                  ftConnectorList.Add(connector);
                }
              }
            }
          }
        }
        catch
        {
        }
      }
      return ftConnectorList;
    }

    /// <summary>
    /// True when a visible connector of another non-node component with the same _f397e_ value
    /// already sits within distance 1 of this origin. Hidden connectors and connectors on
    /// node-class components always give false. Connect uses this to refuse a drop target that
    /// already touches something.
    /// </summary>
    public bool IsConnectionWithoutSysoptThere(FTCircuit.ComponentList<FTComponent> comps)
    {
      if (this.GraphProps.visible)
      {
        try
        {
          if (this.component.ClassType != NodeObjectType)
          {
            PointD origin1 = this.Origin;
            foreach (FTComponent comp in comps)
            {
              if (comp != this.component && comp.ClassType != NodeObjectType && this.component._f397e_ == comp._f397e_)
              {
                foreach (FTConnector connector in comp.GetAllConnectors())
                {
                  if (connector.GraphProps.visible && FTCompare.Distance(origin1, connector.Origin) < 1.0)
                    return true;
                }
              }
            }
          }
        }
        catch
        {
        }
      }
      return false;
    }

    /// <summary>
    /// Same test over the keys of connectors, with origins taken from origins_list; the dictionary
    /// values are not used.
    /// </summary>
    public bool IsConnectionWithoutSysoptThere(
      Dictionary<FTConnector, FTComponent> connectors,
      Dictionary<FTConnector, PointD> origins_list)
    {
      if (this.GraphProps.visible)
      {
        try
        {
          if (this.component.ClassType != NodeObjectType)
          {
            PointD origin1 = this.Origin;
            foreach (FTConnector connector in connectors.Keys)
            {
              if (connector.GraphProps.visible && connector.component != this.component && connector.component.ClassType != NodeObjectType && this.component._f397e_ == connector.component._f397e_ && FTCompare.Distance(origin1, origins_list[connector]) < 1.0)
                return true;
            }
          }
        }
        catch
        {
        }
      }
      return false;
    }

    /// <summary>
    /// Compares only the other connector's visibility, the _f397e_ value and a distance under 1. It
    /// does not exclude connectors of the same component, and a null argument gives false through
    /// the catch.
    /// </summary>
    public bool IsAttachedTo(FTConnector c_con)
    {
      try
      {
        return c_con.GraphProps.visible && this.component._f397e_ == c_con.component._f397e_ && FTCompare.Distance(this.Origin, c_con.Origin) < 1.0;
      }
      catch
      {
      }
      return false;
    }

    /// <summary>
    /// Finds the point the linked line heads toward from this connector, for GetLineDirection.
    /// Unconnected connectors, and errors, return the component centre.
    /// </summary>
    public PointD GetLineDirectionPoint()
    {
      try
      {
        if (this.connection == null)
          return this.component.GraphProps.center;
        PointD pointD1 = this.component.GraphProps.center;
        // This connector owns the line: from index 1, skip entries equal to their predecessor and
        // take the first that differs; for entries A, A, B, C this is B. If SymbolDoublesNear with
        // tolerance 1.5 puts it at the component centre and a further entry exists, the next one
        // is used.
        if (this.line != null)
        {
          int index = 1;
          while (index < this.line.GraphProps.point.Count - 1 && FTCompare._f3bf1_(this.line._f354a_(index), this.line._f354a_(index - 1)))
            ++index;
          pointD1 = this.line._f354a_(index);
          if (FTCompare.SymbolDoublesNear(this.component.GraphProps.center, pointD1, 1.5) && this.line.GraphProps.point.Count > index + 1)
            pointD1 = this.line._f354a_(index + 1);
        }
        else if (this.connection.line != null)
        {
          // The partner owns the line, so it ends here: walk back from the last entry past
          // duplicates and take the entry before, or the one before that when it is too near the
          // centre.
          int index = this.connection.line.GraphProps.point.Count - 1;
          while (index > 1 && FTCompare._f3bf1_(this.connection.line._f354a_(index), this.connection.line._f354a_(index - 1)))
            --index;
          pointD1 = this.connection.line._f354a_(index - 1);
          if (FTCompare.SymbolDoublesNear(this.component.GraphProps.center, pointD1, 1.5) && index > 1)
            pointD1 = this.connection.line._f354a_(index - 2);
        }
        return pointD1;
      }
      catch
      {
      }
      return this.component.GraphProps.center;
    }

    /// <summary>
    /// Returns 4 when the direction point's rounded X is smaller, 6 when larger, 8 when rounded X
    /// is equal and Y smaller, and 2 when Y is larger. It returns 5 for no partner, equal rounded
    /// points or an error. X is tested first, so a diagonal always gives 4 or 6. Centre (10,10)
    /// with direction point (10.4, 3) gives 8.
    /// </summary>
    public int GetLineDirection()
    {
      try
      {
        if (this.connection == null)
          return 5;
        PointD center = this.Center;
        int num1 = (int) Math.Round(center.X);
        int num2 = (int) Math.Round(center.Y);
        PointD pointD = this.GetLineDirectionPoint();
        int num3 = (int) Math.Round(pointD.X);
        int num4 = (int) Math.Round(pointD.Y);
        if (num3 < num1)
          return 4;
        if (num3 > num1)
          return 6;
        if (num4 < num2)
          return 8;
        if (num4 > num2)
          return 2;
      }
      catch
      {
      }
      return 5;
    }

    /// <summary>
    /// Returns the component attached at this connector only when all of these hold: the connector
    /// has no partner; exactly one connector is found at its origin; that connector's component is
    /// in this component's label group; and it has _f3a50_ equal to 1 or carries the Fitting label.
    /// Otherwise it returns null.
    /// </summary>
    public FTComponent GetAttachedComponent(FTCircuit.ComponentList<FTComponent> component_list)
    {
      try
      {
        if (this.connection != null)
          return null;
        List<FTConnector> ftConnectorList = this.GetAttachedConnectors(component_list);
        if (ftConnectorList == null || ftConnectorList.Count != 1)
          return null;
        FTConnector ftConnector = ftConnectorList[0];
        if (!this.component.IsMemberOfLabelGroup(ftConnector.component.GroupParent))
          return null;
        if (ftConnector.component._f3a50_ != 1 && !FTCompare.LabelEqual(ftConnector.component, SharedResources.Fitting))
          return null;
        return ftConnector.component;
      }
      catch
      {
      }
      return null;
    }

    /// <summary>
    /// Same rules, using the column grid to find the attached connector.
    /// </summary>
    public FTComponent GetAttachedComponent(
      Dictionary<int, List<FTConnector>> con_cols,
      Dictionary<FTConnector, PointD> origins_list)
    {
      try
      {
        if (this.connection != null)
          return null;
        List<FTConnector> ftConnectorList = this.GetAttachedConnectors(con_cols, origins_list);
        if (ftConnectorList == null || ftConnectorList.Count != 1)
          return null;
        FTConnector ftConnector = ftConnectorList[0];
        if (!this.component.IsMemberOfLabelGroup(ftConnector.component.GroupParent))
          return null;
        if (ftConnector.component._f3a50_ != 1 && !FTCompare.LabelEqual(ftConnector.component, SharedResources.Fitting))
          return null;
        return ftConnector.component;
      }
      catch
      {
      }
      return null;
    }

    /// <summary>
    /// comps is not used; the grid overload decides.
    /// </summary>
    public FTComponent GetAttachedComponent(
      FTCircuit.ComponentList<FTComponent> comps,
      Dictionary<int, List<FTConnector>> con_cols,
      Dictionary<FTConnector, PointD> origins_list)
    {
      return this.GetAttachedComponent(con_cols, origins_list);
    }

    /// <summary>
    /// Places the terminal so that its connector sits on this connector, puts both in one group and
    /// creates the group if the gate has none. term.GetFirstMarkedConnector() is used before its null check, so a
    /// terminal without that connector fails here.
    /// </summary>
    public void AttachTerminal(
      FTCircuit.ComponentList<FTComponent> components,
      FTComponent term,
      FTConnector.Pos con_pos)
    {
      FTComponent gate = this.component;
      double num = gate.GraphProps.rotation;
      FTConnector.Pos pos1 = con_pos;
      FTConnector connector = term.GetFirstMarkedConnector();
      FTConnector.Pos pos2 = connector.GetUnrotatedPosition(false);
      // Total rotation is the gate's rotation plus the turn from GetAttachRotation that makes the
      // terminal's connector face this connector's side.
      num += FTConnector.GetAttachRotation(pos1, pos2);
      if (connector != null)
      {
        PointD position = connector.GraphProps.position;
        // The terminal's connector offset is scaled by the gate's scales and turned by the total
        // rotation, and the terminal origin is set so that offset lands on this connector. The
        // -extent/2 + 5 terms move between the terminal's centre and the 10 by 10 connector box.
        double x = position.X * gate.GraphProps._f247_;
        double y = position.Y * gate.GraphProps._f248_;
        double num1 = FTObject._f3595_(1, num, x, y);
        double num2 = FTObject._f3595_(0, num, x, y);
        // The terminal takes over the gate's scales so both are mirrored the same way.
        term.GraphProps._f247_ = gate.GraphProps._f247_;
        term.GraphProps._f248_ = gate.GraphProps._f248_;
        term.GraphProps.origin = this.Origin + new SizeD(-num1 - term.GraphProps.extent.Width / 2.0 + 5.0, -num2 - term.GraphProps.extent.Height / 2.0 + 5.0);
      }
      term.GraphProps.rotation = num;
      components.Add(term);
      FTComponent ftComponent = gate.GroupParent;
      if (ftComponent == null)
      {
        ftComponent = new FTComponent(FTObject.ObjectType._e166_);
        ftComponent.GraphProps.layer = gate.GraphProps.layer;
        components.Add(ftComponent);
        gate.GroupParent = ftComponent;
        // Capacity 2 fits the gate and the terminal; the basic unit is taken from the circuit's
        // list.
        ftComponent.group_members = new FTCircuit.ComponentList<FTComponent>(2, components.basic_unit);
        ftComponent.group_members.Add(gate);
      }
      term.GroupParent = ftComponent;
      ftComponent.group_members.Add(term);
      // Called after membership changes so the group's links match group_members.
      ftComponent.RepairGroupLinks();
    }

    /// <summary>
    /// Returns the extra rotation in degrees that turns a terminal whose connector sits on termPos
    /// so it faces a gate connector on gatePos. Opposite sides give 0, for example gate Right and
    /// terminal Left, and equal sides give 180. The default branch treats Bottom and any other
    /// value, such as Center, the same way.
    /// </summary>
    private static double GetAttachRotation(FTConnector.Pos gatePos, FTConnector.Pos termPos)
    {
      switch (gatePos)
      {
        case FTConnector.Pos.Top:
          if (termPos == FTConnector.Pos.Top)
            return 180.0;
          if (termPos == FTConnector.Pos.Left)
            return 90.0;
          return termPos == FTConnector.Pos.Right ? 270.0 : 0.0;
        case FTConnector.Pos.Left:
          if (termPos == FTConnector.Pos.Top)
            return 270.0;
          if (termPos == FTConnector.Pos.Left)
            return 180.0;
          return termPos == FTConnector.Pos.Right ? 0.0 : 90.0;
        case FTConnector.Pos.Right:
          if (termPos == FTConnector.Pos.Top)
            return 90.0;
          if (termPos == FTConnector.Pos.Left)
            return 0.0;
          return termPos == FTConnector.Pos.Right ? 180.0 : 270.0;
        default:
          if (termPos == FTConnector.Pos.Top)
            return 0.0;
          if (termPos == FTConnector.Pos.Left)
            return 270.0;
          return termPos == FTConnector.Pos.Right ? 90.0 : 180.0;
      }
    }

    /// <summary>
    /// Same placement as AttachTerminal, with three differences. A negative Y scale on the gate
    /// adds 180 degrees. A newly created group inherits the gate's rotation. The group's scales are
    /// copied from the gate on every call. Exceptions are swallowed.
    /// </summary>
    public void AttachFittingToFitting(
      FTCircuit.ComponentList<FTComponent> components,
      FTComponent term,
      FTConnector.Pos con_pos)
    {
      try
      {
        FTComponent gate = this.component;
        double num = gate.GraphProps.rotation;
        FTConnector.Pos pos1 = con_pos;
        FTConnector connector = term.GetFirstMarkedConnector();
        FTConnector.Pos pos2 = connector.GetUnrotatedPosition(false);
        num += FTConnector.GetAttachRotation(pos1, pos2);
        if (connector != null)
        {
          PointD position = connector.GraphProps.position;
          double x = position.X * gate.GraphProps._f247_;
          double y = position.Y * gate.GraphProps._f248_;
          if (gate.GraphProps._f248_ < 0.0)
            num += 180.0;
          // Brings the angle below 360 by whole turns: 270 + 180 = 450 becomes 90. Negative angles
          // are left as they are.
          while (num >= 360.0)
            num -= 360.0;
          double num1 = FTObject._f3595_(1, num, x, y);
          double num2 = FTObject._f3595_(0, num, x, y);
          term.GraphProps._f247_ = gate.GraphProps._f247_;
          term.GraphProps._f248_ = gate.GraphProps._f248_;
          term.GraphProps.origin = this.Origin + new SizeD(-num1 - term.GraphProps.extent.Width / 2.0 + 5.0, -num2 - term.GraphProps.extent.Height / 2.0 + 5.0);
        }
        term.GraphProps.rotation = num;
        components.Add(term);
        FTComponent ftComponent1 = gate.GroupParent;
        if (ftComponent1 == null)
        {
          ftComponent1 = new FTComponent(FTObject.ObjectType._e166_);
          ftComponent1.GraphProps.layer = gate.GraphProps.layer;
          components.Add(ftComponent1);
          gate.GroupParent = ftComponent1;
          ftComponent1.group_members = new FTCircuit.ComponentList<FTComponent>(2, components.basic_unit);
          ftComponent1.group_members.Add(gate);
          ftComponent1.GraphProps.rotation = this.component.GraphProps.rotation;
        }
        term.GroupParent = ftComponent1;
        FTComponent ftComponent2 = ftComponent1;
        ftComponent2.group_members.Add(term);
        ftComponent2.RepairGroupLinks();
        ftComponent2.GraphProps._f247_ = this.component.GraphProps._f247_;
        ftComponent2.GraphProps._f248_ = this.component.GraphProps._f248_;
      }
      catch
      {
      }
    }

    /// <summary>
    /// Draws a placeholder for an unknown actuator at the connector: a stem 5 units long from the
    /// connector centre and a crossbar 8 units wide across its end, turned about the centre.
    /// </summary>
    public void DrawActuatorUnknown(
      Graphics g,
      Pen pen,
      double rotation,
      double scaleX,
      double scaleY,
      double zoom,
      PointF offset)
    {
      PointD origin = this.Origin;
      // The connector centre is Origin plus half the 10 by 10 box, scaled by zoom and then shifted
      // by the screen offset.
      double num1 = (origin.X + 5.0) * zoom + offset.X;
      origin = this.Origin;
      double num2 = (origin.Y + 5.0) * zoom + offset.Y;
      PointD pointD1 = new PointD(num1, num2);
      PointD pointD2 = new PointD(num1, num2 + 5.0 * zoom);
      PointD pointD3 = new PointD(num1 - 4.0 * zoom, num2 + 5.0 * zoom);
      PointD pointD4 = new PointD(num1 + 4.0 * zoom, num2 + 5.0 * zoom);
      // The scaling RotateAt overload is used unless _f4083_ holds for the rotation and both
      // scales compare equal to 1; in that case the plain rotation is used.
      if (!FTCompare._f4083_(rotation) || !FTCompare._f3bf1_(scaleX, 1f) || !FTCompare._f3bf1_(scaleY, 1f))
      {
        pointD2.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD3.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD4.RotateAt(pointD1, rotation, scaleX, scaleY);
      }
      else
      {
        pointD2.RotateAt(pointD1, rotation);
        pointD3.RotateAt(pointD1, rotation);
        pointD4.RotateAt(pointD1, rotation);
      }
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, pen, pointD1, pointD2);
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, pen, pointD3, pointD4);
    }

    /// <summary>
    /// Draws a triangle 10 units wide along the connector centre line, with its apex 8 units from
    /// the centre, turned about that centre.
    /// </summary>
    public void DrawFilterOrValve(
      Graphics g,
      Pen pen,
      double rotation,
      double scaleX,
      double scaleY,
      double zoom,
      PointF offset)
    {
      PointD origin = this.Origin;
      double num1 = (origin.X + 5.0) * zoom + offset.X;
      origin = this.Origin;
      double num2 = (origin.Y + 5.0) * zoom + offset.Y;
      PointD pointD1 = new PointD(num1, num2);
      PointD pointD2 = new PointD(num1 - 5.0 * zoom, num2);
      PointD pointD3 = new PointD(num1 + 5.0 * zoom, num2);
      PointD pointD4 = new PointD(num1, num2 + 8.0 * zoom);
      if (!FTCompare._f4083_(rotation) || !FTCompare._f3bf1_(scaleX, 1f) || !FTCompare._f3bf1_(scaleY, 1f))
      {
        pointD2.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD3.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD4.RotateAt(pointD1, rotation, scaleX, scaleY);
      }
      else
      {
        pointD2.RotateAt(pointD1, rotation);
        pointD3.RotateAt(pointD1, rotation);
        pointD4.RotateAt(pointD1, rotation);
      }
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, pen, pointD2, pointD3);
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, pen, pointD3, pointD4);
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, pen, pointD4, pointD2);
    }

    /// <summary>
    /// Draws a placeholder terminal: a 6 by 12 box hanging from the connector centre, and three
    /// short ticks at heights 3, 6 and 9 alternating right, left and right of the middle. Two
    /// strokes meet 2.5 units below the box.
    /// </summary>
    public void DrawTermUnknown(
      Graphics g,
      Pen pen,
      double rotation,
      double scaleX,
      double scaleY,
      double zoom,
      PointF offset)
    {
      PointD origin = this.Origin;
      double num1 = (origin.X + 5.0) * zoom + offset.X;
      origin = this.Origin;
      double num2 = (origin.Y + 5.0) * zoom + offset.Y;
      PointD pointD1 = new PointD(num1, num2);
      PointD pointD2 = new PointD(num1 - 3.0 * zoom, num2);
      PointD pointD3 = new PointD(num1 + 3.0 * zoom, num2);
      PointD pointD4 = new PointD(num1 - 3.0 * zoom, num2 + 12.0 * zoom);
      PointD pointD5 = new PointD(num1 + 3.0 * zoom, num2 + 12.0 * zoom);
      PointD pointD6 = new PointD(num1, num2 + 3.0 * zoom);
      PointD pointD7 = new PointD(num1 + 3.0 * zoom, num2 + 3.0 * zoom);
      PointD pointD8 = new PointD(num1 - 3.0 * zoom, num2 + 6.0 * zoom);
      PointD pointD9 = new PointD(num1, num2 + 6.0 * zoom);
      PointD pointD10 = new PointD(num1, num2 + 9.0 * zoom);
      PointD pointD11 = new PointD(num1 + 3.0 * zoom, num2 + 9.0 * zoom);
      PointD pointD12 = new PointD(num1 - 1.5 * zoom, num2 + 12.0 * zoom);
      PointD pointD13 = new PointD(num1 + 1.5 * zoom, num2 + 12.0 * zoom);
      PointD pointD14 = new PointD(num1, num2 + 14.5 * zoom);
      if (!FTCompare._f4083_(rotation) || !FTCompare._f3bf1_(scaleX, 1f) || !FTCompare._f3bf1_(scaleY, 1f))
      {
        pointD2.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD3.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD4.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD5.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD6.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD7.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD8.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD9.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD10.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD11.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD12.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD13.RotateAt(pointD1, rotation, scaleX, scaleY);
        pointD14.RotateAt(pointD1, rotation, scaleX, scaleY);
      }
      else
      {
        pointD2.RotateAt(pointD1, rotation);
        pointD3.RotateAt(pointD1, rotation);
        pointD4.RotateAt(pointD1, rotation);
        pointD5.RotateAt(pointD1, rotation);
        pointD6.RotateAt(pointD1, rotation);
        pointD7.RotateAt(pointD1, rotation);
        pointD8.RotateAt(pointD1, rotation);
        pointD9.RotateAt(pointD1, rotation);
        pointD10.RotateAt(pointD1, rotation);
        pointD11.RotateAt(pointD1, rotation);
        pointD12.RotateAt(pointD1, rotation);
        pointD13.RotateAt(pointD1, rotation);
        pointD14.RotateAt(pointD1, rotation);
      }
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, pen, pointD2, pointD3);
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, pen, pointD2, pointD4);
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, pen, pointD3, pointD5);
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, pen, pointD4, pointD5);
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, pen, pointD6, pointD7);
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, pen, pointD8, pointD9);
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, pen, pointD10, pointD11);
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, pen, pointD12, pointD14);
      FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, pen, pointD13, pointD14);
    }

    public void Draw(Graphics g, double zoom, PointF offset)
    {
    }

    /// <summary>
    /// Copies the connector: member-wise copy, an optional new ID, its own GraphProps and
    /// CableProperties, and the original and copy linked to each other through _f358d_. Line,
    /// partner, component and layer are cleared, so the caller must attach the copy to a component
    /// and layer before Origin or GetPosition is used.
    /// </summary>
    public FTConnector Clone(bool newId)
    {
      FTConnector connector = (FTConnector) this.MemberwiseClone();
      if (newId)
        connector.ID = SharedResources.NewObjectId;
      connector.GraphProps = this.GraphProps.Clone();
      if (this.cableProperties != null)
        connector.cableProperties = this.cableProperties.Clone();
      this._f358d_ = connector;
      connector._f358d_ = this;
      // Clearing line goes through the setter while component still refers to the original's
      // component, so a copy that held a line raises that component's changed flag.
      connector.line = null;
      connector.connection = null;
      connector.component = null;
      connector.layer = null;
      return connector;
    }

    /// <summary>
    /// Maps the local position to drawing coordinates in two stages. First it adds the layer
    /// offsets, scales by the layer scales and turns by the layer rotation. Then it adds the layer
    /// reference point, scales by the component scales and turns by the component rotation. The
    /// result is placed relative to the centre of bounds and moved back by 5.
    /// </summary>
    public PointD ComputeOrigin(
      double rotation,
      double layerRotation,
      double scaleX,
      double scaleY,
      double layerScaleX,
      double layerScaleY,
      double refX,
      double refY,
      double layerOffsetX,
      double layerOffsetY,
      RectangleD bounds)
    {
      double x1 = (this.GraphProps.position.X + layerOffsetX) * layerScaleX;
      double y1 = (this.GraphProps.position.Y + layerOffsetY) * layerScaleY;
      double rotatedX = FTObject._f3595_(1, layerRotation, x1, y1);
      double rotatedY = FTObject._f3595_(0, layerRotation, x1, y1);
      double x2 = (rotatedX + refX) * scaleX;
      double y2 = (rotatedY + refY) * scaleY;
      double finalX = FTObject._f3595_(1, rotation, x2, y2);
      double finalY = FTObject._f3595_(0, rotation, x2, y2);
      return new PointD(bounds.X + bounds.Width / 2.0 + finalX - 5.0, bounds.Y + bounds.Height / 2.0 + finalY - 5.0);
    }

    /// <summary>
    /// Top-left of the connector box, from the component's current rotation, scales and rectangle.
    /// </summary>
    public PointD Origin
    {
      get
      {
        return this.ComputeOrigin(this.component.GraphProps.rotation, this.layer.rotation, this.component.GraphProps._f247_, this.component.GraphProps._f248_, this.layer._f247_, this.layer._f248_, this.layer.reference_x, this.layer.reference_y, this.layer._fde8_, this.layer._fde9_, this.component.GraphProps.GetRect());
      }
    }

    /// <summary>
    /// Origin moved by half the connector's extent.
    /// </summary>
    public PointD Center
    {
      get
      {
        PointD center = this.ComputeOrigin(this.component.GraphProps.rotation, this.layer.rotation, this.component.GraphProps._f247_, this.component.GraphProps._f248_, this.layer._f247_, this.layer._f248_, this.layer.reference_x, this.layer.reference_y, this.layer._fde8_, this.layer._fde9_, this.component.GraphProps.GetRect());
        center.Offset(this.GraphProps.extent.Width / 2.0, this.GraphProps.extent.Height / 2.0);
        return center;
      }
    }

    /// <summary>
    /// Where the connector was before the current move. It uses the before-move rotation, scales
    /// and layer reference point and the marker rectangle, while the layer's own rotation, scales
    /// and offsets are the current ones.
    /// </summary>
    public PointD OriginBeforeMove
    {
      get
      {
        return this.ComputeOrigin(this.component.GraphProps.rotation_before_move, this.layer.rotation, this.component.GraphProps._f3611_, this.component.GraphProps._f3612_, this.layer._f247_, this.layer._f248_, this.layer.reference_x_before_move, this.layer.reference_y_before_move, this.layer._fde8_, this.layer._fde9_, this.component.GraphProps.GetMarkerRect(0.0, 0.0, 1.0));
      }
    }

    public PointD CenterBeforeMove
    {
      get
      {
        PointD center = this.OriginBeforeMove;
        center.Offset(this.GraphProps.extent.Width / 2.0, this.GraphProps.extent.Height / 2.0);
        return center;
      }
    }

    /// <summary>
    /// Decides which edge of the component's extent the connector sits on. Components of the zero
    /// ObjectType or of class _e164_ always give Center. With exact_edge, Center is also returned
    /// when the connector is farther than delta from every edge; delta 5 with distances 6, 40, 7
    /// and 30 gives Center.
    /// </summary>
    public FTConnector.Pos GetPosition(bool exact_edge, bool consider_macro_parent, double delta)
    {
      if (this.component.ClassType == NodeObjectType)
        return FTConnector.Pos.Center;
      if (this.component.ClassType == FTObject.ObjectType._e164_ || this.component.ClassType == NodeObjectType)
        return FTConnector.Pos.Center;
      FTComponent.ComponentGraphics.LayerInfo.ExtentOptions extentOptions = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
      extentOptions._f37c8_ = false;
      RectangleD extent = this.component.GraphProps.GetRealExtent(extentOptions);
      // Extents under 11 in both directions whose first layer has no primitives fall back to the
      // component rectangle.
      if (extent.Width < 11.0 && extent.Height < 11.0 && this.component.GraphProps.Layers != null && this.component.GraphProps.Layers.Length != 0 && this.component.GraphProps.Layers[0].get_prim_count < 1)
        extent = this.component.GraphProps.GetRect();
      PointD origin = this.Origin;
      // With a flow arrow shown, the connector sits on the arrow tip, so the shift is undone to
      // judge the side from the saved spot.
      if (this.hasPreviewLine)
        origin.Offset(this.GraphProps.savedPosition.X - this.GraphProps.position.X, this.GraphProps.savedPosition.Y - this.GraphProps.position.Y);
      // Moves from the box corner to the connector centre.
      origin.Offset(new PointD(5.0, 5.0));
      // A move-packed component is judged against the extent of the object returned by _f399e_
      // when consider_macro_parent is set.
      if (consider_macro_parent && this.component.is_move_packed)
        extent = this.component._f399e_().GraphProps.GetRealExtent();
      // Distances are rounded to whole units before comparing, so near-ties become exact ties.
      int distLeft = (int) Math.Round(Math.Abs(origin.X - extent.Left));
      int distRight = (int) Math.Round(Math.Abs(extent.Left + extent.Width - origin.X));
      int distTop = (int) Math.Round(Math.Abs(origin.Y - extent.Top));
      int distBottom = (int) Math.Round(Math.Abs(extent.Top + extent.Height - origin.Y));
      if (exact_edge && distLeft > delta && distRight > delta && distTop > delta && distBottom > delta)
        return FTConnector.Pos.Center;
      // A left-right tie counts as right, and a top-bottom tie counts as bottom.
      bool left = distLeft < distRight;
      bool right = !left;
      bool top = distTop < distBottom;
      int minHorizontal = Math.Min(distLeft, distRight);
      int minVertical = Math.Min(distTop, distBottom);
      // Equal nearest distances, as at a corner: a horizontal line in the first layer running
      // along the connector's Y and ending at its X picks a horizontal side. Without one, a
      // horizontal side wins only when the horizontal spread is larger and the connector is not on
      // the top or bottom edge. Distances L 0, R 20, T 0, B 10 give Top, because the nearest
      // vertical distance is 0.
      if (minHorizontal == minVertical)
      {
        bool horizontalLine = false;
        if (left | right)
        {
          try
          {
            if (this.component.GraphProps.Layers[0]._f37e1_ != null)
            {
              double x = this.GraphProps.position.X;
              double y = this.GraphProps.position.Y;
              foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p in this.component.GraphProps.Layers[0]._f37e1_)
              {
                if (p._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line && FTCompare._f3bf1_(p.y1, p.y2) && FTCompare._f3bf1_(p.y1, y) && (FTCompare._f3bf1_(p.x1, x) || FTCompare._f3bf1_(p.x2, x)))
                  horizontalLine = true;
              }
            }
          }
          catch
          {
          }
        }
        if (horizontalLine || Math.Max(distLeft, distRight) > Math.Max(distTop, distBottom) && Math.Min(distTop, distBottom) != 0)
          top = false;
        else
          left = right = false;
      }
      else if (Math.Min(distLeft, distRight) < Math.Min(distTop, distBottom))
        top = false;
      else
        left = right = false;
      // The surviving flags decide in the order Left, Right, Top, Bottom. Outside a tie the nearer
      // axis wins, so L 3, R 50, T 10, B 40 gives Left.
      if (left)
        return FTConnector.Pos.Left;
      if (right)
        return FTConnector.Pos.Right;
      if (top)
        return FTConnector.Pos.Top;
      return FTConnector.Pos.Bottom;
    }

    public FTConnector.Pos GetPosition(bool exact_edge, bool consider_macro_parent)
    {
      return this.GetPosition(exact_edge, consider_macro_parent, 5.0);
    }

    public FTConnector.Pos GetPosition() => this.GetPosition(false, true);

    /// <summary>
    /// Finds the side the connector would have at rotation 0 with both scales 1. It sets those
    /// values on the component, calls GetPosition and then writes the old values back.
    /// </summary>
    public FTConnector.Pos GetUnrotatedPosition(bool consider_macro_parent)
    {
      double rotation = this.component.GraphProps.rotation;
      double scaleX = this.component.GraphProps._f247_;
      double scaleY = this.component.GraphProps._f248_;
      this.component.GraphProps.rotation = 0.0;
      this.component.GraphProps._f247_ = 1.0;
      this.component.GraphProps._f248_ = 1.0;
      FTConnector.Pos pos = this.GetPosition(false, consider_macro_parent);
      this.component.GraphProps.rotation = rotation;
      this.component.GraphProps._f247_ = scaleX;
      this.component.GraphProps._f248_ = scaleY;
      return pos;
    }

    /// <summary>
    /// Breaks the link on both sides: the partner loses its line and back-reference, then this
    /// connector loses both. Both line assignments go through the setter and can mark the
    /// components changed. Returns false when there was no partner.
    /// </summary>
    public bool Disconnect()
    {
      if (this.connection == null)
        return false;
      this.connection.line = null;
      this.connection.connection = null;
      this.connection = null;
      this.line = null;
      return true;
    }

    /// <summary>
    /// Starts with all four directions free and closes those already used by lines at any connector
    /// of the same component, this one included. An own line closes the direction of its first
    /// segment. A partner's line that ends here closes the side its last segment arrives from. A
    /// segment with equal spans counts as horizontal.
    /// </summary>
    public void GetFreeDirections(out bool up, out bool down, out bool left, out bool right)
    {
      up = true;
      down = true;
      left = true;
      right = true;
      foreach (FTConnector connector in this.component.GetAllConnectors())
      {
        if (connector.line != null && connector.line.GraphProps.point != null && connector.line.GraphProps.point.Count > 1)
        {
          FTLine ownLine = connector.line;
          // An own line from (0,10) to (0,0) starts upward, so up is closed.
          if (Math.Abs(ownLine.Point(0).X - ownLine.Point(1).X) < Math.Abs(ownLine.Point(0).Y - ownLine.Point(1).Y))
          {
            if (ownLine.Point(0).Y > ownLine.Point(1).Y)
              up = false;
            else
              down = false;
          }
          else if (ownLine.Point(0).X > ownLine.Point(1).X)
            left = false;
          else
            right = false;
        }
        else
        {
          FTConnector other = connector.connection;
          if (other != null && other.line != null && other.line.GraphProps.point != null && other.line.GraphProps.point.Count > 1)
          {
            FTLine otherLine = other.line;
            int last = otherLine.GraphProps.point.Count - 1;
            // A partner line whose last segment runs from (0,0) down to (0,10) arrives from above,
            // so up is closed.
            if (Math.Abs(otherLine.Point(last).X - otherLine.Point(last - 1).X) < Math.Abs(otherLine.Point(last).Y - otherLine.Point(last - 1).Y))
            {
              if (otherLine.Point(last - 1).Y < otherLine.Point(last).Y)
                up = false;
              else
                down = false;
            }
            else if (otherLine.Point(last - 1).X < otherLine.Point(last).X)
              left = false;
            else
              right = false;
          }
        }
      }
    }

    /// <summary>
    /// Routes a new line from this connector to drop_con. It picks start and end sides, builds an
    /// orthogonal point list for that pair of sides, links both connectors, and rates the route
    /// with LineCost against the circuit's obstacles. Above 40000 it rebuilds the route once in its
    /// obstacle-avoiding form and then calls MoveBendsOffObstacles. When the preconditions fail
    /// nothing happens and true is still returned; false comes only from an exception.
    /// </summary>
    public bool Connect(
      SetStatusTextDelegate statusCallback,
      FTCircuit circ,
      FTConnector drop_con,
      bool drop_preview,
      FTLine line1,
      int sindex1,
      FTLine line2,
      int sindex2,
      Color color,
      double thickness,
      LineStyle style,
      LineEndCap startCap,
      LineEndCap endCap,
      int layerIndex,
      double extra_dist_grid,
      FTLine template = null)
    {
      try
      {
        bool avoidObstacles = false;
        // extra_dist_grid is the clearance of loops and jogs around the ends, capped at 24.
        if (extra_dist_grid > 24.0)
          extra_dist_grid = 24.0;
        // Requires a free drop target that is not this connector, no existing partner here and,
        // unless the target is of class _e164_, no other visible connector already at the target's
        // origin.
        if (this.connection == null && drop_con != null && this != drop_con && drop_con.is_unattached && (drop_con.component.ClassType == FTObject.ObjectType._e164_ || !drop_con.IsConnectionWithoutSysoptThere(circ.Components)))
        {
          FTComponent source = this.component;
          FTComponent target = drop_con.component;
          source.GraphProps.SymbolConnectsToBlindPlug(this, false);
          target.GraphProps.SymbolConnectsToBlindPlug(drop_con, false);
          FTComponent splitComponent = null;
          FTConnector splitConnector = null;
          FTConnector splitConnection = null;
          FTConnector originalDrop = null;
          // When dropping onto a node-class component along line2, line2 is split at sindex2 with
          // a temporary branch at the drop point, and the route is planned to that branch's
          // connector. The original line and links are put back at the end.
          if (target.ClassType == NodeObjectType && line2 != null && drop_con.component == target)
          {
            originalDrop = drop_con;
            PointD dropCenter = drop_con.Center;
            splitConnector = line2.connector;
            splitConnection = splitConnector.connection;
            // The splitting connector temporarily owns a clone, so InsertBranch works on the copy
            // and line2 itself is kept for restoring.
            splitConnector.line = line2.Clone(true, true, false);
            splitConnector.line.connector = splitConnector;
            splitComponent = splitConnector.line.InsertBranch(circ, sindex2, dropCenter.X, dropCenter.Y, color, thickness, style, FTComponent.ComponentGraphics.TriConStyle.None, false);
            if (splitComponent != null)
            {
              target = splitComponent;
              drop_con = splitComponent.GetFirstMarkedConnector();
              sindex2 = 0;
            }
          }
          FTConnector.Pos startPos = this.GetPosition();
          FTConnector.Pos endPos = drop_con.GetPosition();
          bool startUp = true;
          bool startDown = true;
          bool startLeft = true;
          bool startRight = true;
          bool endUp = true;
          bool endDown = true;
          bool endLeft = true;
          bool endRight = true;
          // A side-mounted connector may only leave straight out through that side; a Center
          // connector may leave in any direction no line already uses.
          if (startPos == FTConnector.Pos.Center)
          {
            this.GetFreeDirections(out startUp, out startDown, out startLeft, out startRight);
          }
          else
          {
            if (startPos == FTConnector.Pos.Left)
              startUp = startDown = startRight = false;
            if (startPos == FTConnector.Pos.Right)
              startUp = startDown = startLeft = false;
            if (startPos == FTConnector.Pos.Top)
              startLeft = startDown = startRight = false;
            if (startPos == FTConnector.Pos.Bottom)
              startUp = startLeft = startRight = false;
          }
          if (endPos == FTConnector.Pos.Center)
          {
            drop_con.GetFreeDirections(out endUp, out endDown, out endLeft, out endRight);
          }
          else
          {
            if (endPos == FTConnector.Pos.Left)
              endUp = endDown = endRight = false;
            if (endPos == FTConnector.Pos.Right)
              endUp = endDown = endLeft = false;
            if (endPos == FTConnector.Pos.Top)
              endLeft = endDown = endRight = false;
            if (endPos == FTConnector.Pos.Bottom)
              endUp = endLeft = endRight = false;
          }
          // When starting from a segment of line1, the route may not continue along the same axis;
          // a vertical segment closes up and down.
          if (line1 != null && sindex1 > 0)
          {
            if (Math.Abs(line1.Point(sindex1).X - line1.Point(sindex1 - 1).X) < Math.Abs(line1.Point(sindex1).Y - line1.Point(sindex1 - 1).Y))
              startUp = startDown = false;
            else
              startLeft = startRight = false;
          }
          if (line2 != null && sindex2 > 0)
          {
            if (Math.Abs(line2.Point(sindex2).X - line2.Point(sindex2 - 1).X) < Math.Abs(line2.Point(sindex2).Y - line2.Point(sindex2 - 1).Y))
              endUp = endDown = false;
            else
              endLeft = endRight = false;
          }
          bool positionsResolved = false;
          // Two Center connectors aligned within 1 unit face each other: (0,0) and (40,0.5) become
          // Right and Left, and a vertically aligned pair becomes Bottom and Top.
          if (startPos == FTConnector.Pos.Center && endPos == FTConnector.Pos.Center && (Math.Abs(this.Origin.Y - drop_con.Origin.Y) < 1.0 || Math.Abs(this.Origin.X - drop_con.Origin.X) < 1.0))
          {
            if (Math.Abs(this.Origin.Y - drop_con.Origin.Y) <= Math.Abs(this.Origin.X - drop_con.Origin.X))
            {
              if (this.Origin.X <= drop_con.Origin.X)
              {
                startPos = FTConnector.Pos.Right;
                endPos = FTConnector.Pos.Left;
              }
              else
              {
                startPos = FTConnector.Pos.Left;
                endPos = FTConnector.Pos.Right;
              }
            }
            else if (this.Origin.Y <= drop_con.Origin.Y)
            {
              startPos = FTConnector.Pos.Bottom;
              endPos = FTConnector.Pos.Top;
            }
            else
            {
              startPos = FTConnector.Pos.Top;
              endPos = FTConnector.Pos.Bottom;
            }
            positionsResolved = true;
          }
          if (!positionsResolved)
          {
            // A Center end turns toward a fixed opposite end when the geometry allows it, for
            // example Top when the drop end faces Bottom and lies above.
            if (startPos == FTConnector.Pos.Center)
            {
              if (endPos == FTConnector.Pos.Bottom && this.Origin.Y > drop_con.Origin.Y && startUp)
                startPos = FTConnector.Pos.Top;
              if (endPos == FTConnector.Pos.Top && this.Origin.Y < drop_con.Origin.Y && startDown)
                startPos = FTConnector.Pos.Bottom;
              if (endPos == FTConnector.Pos.Left && this.Origin.X < drop_con.Origin.X && startRight)
                startPos = FTConnector.Pos.Right;
              if (endPos == FTConnector.Pos.Right && this.Origin.X > drop_con.Origin.X && startLeft)
                startPos = FTConnector.Pos.Left;
            }
            if (endPos == FTConnector.Pos.Center)
            {
              if (startPos == FTConnector.Pos.Bottom && this.Origin.Y < drop_con.Origin.Y && endUp)
                endPos = FTConnector.Pos.Top;
              if (startPos == FTConnector.Pos.Top && this.Origin.Y > drop_con.Origin.Y && endDown)
                endPos = FTConnector.Pos.Bottom;
              if (startPos == FTConnector.Pos.Left && this.Origin.X > drop_con.Origin.X && endRight)
                endPos = FTConnector.Pos.Right;
              if (startPos == FTConnector.Pos.Right && this.Origin.X < drop_con.Origin.X && endLeft)
                endPos = FTConnector.Pos.Left;
            }
            PointD sourceOrigin = source.GraphProps.origin;
            PointD targetOrigin = target.GraphProps.origin;
            // For ordinary targets the component boxes override the sides, and each later matching
            // rule replaces earlier ones, so the diagonal rules beat the straight ones. A 20 by 20
            // source box at (0,0) and a target at (100,50) with all directions allowed pass
            // through Right/Left, Bottom/Top and Right/Top, and end with Bottom/Left.
            if (target.ClassType != NodeObjectType && target.ClassType != FTObject.ObjectType._e164_)
            {
              if (sourceOrigin.X + source.GraphProps.extent.Width < targetOrigin.X && startRight && endLeft)
              {
                startPos = FTConnector.Pos.Right;
                endPos = FTConnector.Pos.Left;
              }
              if (sourceOrigin.X > targetOrigin.X + target.GraphProps.extent.Width && startLeft && endRight)
              {
                startPos = FTConnector.Pos.Left;
                endPos = FTConnector.Pos.Right;
              }
              if (sourceOrigin.Y + source.GraphProps.extent.Height < targetOrigin.Y && startDown && endUp)
              {
                startPos = FTConnector.Pos.Bottom;
                endPos = FTConnector.Pos.Top;
              }
              if (sourceOrigin.Y > targetOrigin.Y + target.GraphProps.extent.Height && startUp && endDown)
              {
                startPos = FTConnector.Pos.Top;
                endPos = FTConnector.Pos.Bottom;
              }
              if (sourceOrigin.X < targetOrigin.X && sourceOrigin.Y < targetOrigin.Y && startRight && endUp)
              {
                startPos = FTConnector.Pos.Right;
                endPos = FTConnector.Pos.Top;
              }
              if (sourceOrigin.X < targetOrigin.X && sourceOrigin.Y < targetOrigin.Y && startDown && endLeft)
              {
                startPos = FTConnector.Pos.Bottom;
                endPos = FTConnector.Pos.Left;
              }
              if (sourceOrigin.X < targetOrigin.X && sourceOrigin.Y > targetOrigin.Y && startRight && endDown)
              {
                startPos = FTConnector.Pos.Right;
                endPos = FTConnector.Pos.Bottom;
              }
              if (sourceOrigin.X < targetOrigin.X && sourceOrigin.Y > targetOrigin.Y && startUp && endLeft)
              {
                startPos = FTConnector.Pos.Top;
                endPos = FTConnector.Pos.Left;
              }
              if (sourceOrigin.X > targetOrigin.X && sourceOrigin.Y < targetOrigin.Y && startLeft && endUp)
              {
                startPos = FTConnector.Pos.Left;
                endPos = FTConnector.Pos.Top;
              }
              if (sourceOrigin.X > targetOrigin.X && sourceOrigin.Y < targetOrigin.Y && startDown && endRight)
              {
                startPos = FTConnector.Pos.Bottom;
                endPos = FTConnector.Pos.Right;
              }
              if (sourceOrigin.X > targetOrigin.X && sourceOrigin.Y > targetOrigin.Y && startLeft && endDown)
              {
                startPos = FTConnector.Pos.Left;
                endPos = FTConnector.Pos.Bottom;
              }
              if (sourceOrigin.X > targetOrigin.X && sourceOrigin.Y > targetOrigin.Y && startUp && endRight)
              {
                startPos = FTConnector.Pos.Top;
                endPos = FTConnector.Pos.Right;
              }
            }
            // Any side still Center is chosen by where the other component lies. The vertical
            // tests run last, so they win when both axes apply, and ties count as right or bottom.
            if (startPos == FTConnector.Pos.Center)
            {
              if (startLeft && targetOrigin.X < sourceOrigin.X)
                startPos = FTConnector.Pos.Left;
              if (startRight && targetOrigin.X >= sourceOrigin.X)
                startPos = FTConnector.Pos.Right;
              if (startUp && targetOrigin.Y < sourceOrigin.Y)
                startPos = FTConnector.Pos.Top;
              if (startDown && targetOrigin.Y >= sourceOrigin.Y)
                startPos = FTConnector.Pos.Bottom;
            }
            if (endPos == FTConnector.Pos.Center)
            {
              if (endLeft && sourceOrigin.X < targetOrigin.X)
                endPos = FTConnector.Pos.Left;
              if (endRight && sourceOrigin.X >= targetOrigin.X)
                endPos = FTConnector.Pos.Right;
              if (endUp && sourceOrigin.Y < targetOrigin.Y)
                endPos = FTConnector.Pos.Top;
              if (endDown && sourceOrigin.Y >= targetOrigin.Y)
                endPos = FTConnector.Pos.Bottom;
            }
          }
          FTLine newLine;
          List<RectangleD> obstacles;
          // At most two passes: the first without obstacle avoidance and, only if its cost is too
          // high, a second with it.
          while (true)
          {
            // In V7 mode a template line is cloned. Otherwise a new line gets the given colour,
            // thickness, style and layer, plus end caps in V6 mode.
            if (template != null && SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
            {
              newLine = template.Clone(true, true, false);
            }
            else
            {
              bool inTubeList = false;
              bool inPartsList = false;
              // In V7 mode the parts-list flag comes from the options, and pneumatic or electric
              // connectors may be put into tube or wiring lists.
              if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
              {
                inPartsList = Options.FTOptions.DisplayLinesInPartsListsV7.Value;
                if (this.conType == FTObject.SymbolType.Pneumatic && Options.FTOptions.DisplayLinesInTubeListsV7.Value)
                  inTubeList = true;
                else if (this.conType == FTObject.SymbolType.Electric && Options.FTOptions.DisplayLinesInWiringListsV7.Value)
                  inTubeList = true;
              }
              newLine = new FTLine(inPartsList, inTubeList);
              newLine.GraphProps.color = color;
              newLine.GraphProps.thickness = thickness;
              newLine.GraphProps.style = style;
              newLine.GraphProps.layer = layerIndex;
              if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
              {
                newLine.GraphProps._f3527_ = startCap;
                newLine.GraphProps._f3528_ = endCap;
              }
              SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7);
            }
            // The line is attached before its points are set. Route points are offsets from this
            // origin, and the last point is always (dx, dy), the target's origin.
            this.line = newLine;
            newLine.connector = this;
            double x1 = this.Origin.X;
            double y1 = this.Origin.Y;
            double x2 = drop_con.Origin.X;
            double y2 = drop_con.Origin.Y;
            double dx = x2 - x1;
            double dy = y2 - y1;
            List<PointD> points;
            // Straight to a node with a single bend: start Top with dx 30 and dy -40 gives (0,0),
            // (0,-40), (30,-40).
            if (splitComponent == null && drop_con.component.ClassType == NodeObjectType && !drop_preview)
            {
              points = new List<PointD>(4);
              points.Add(new PointD(0.0, 0.0));
              if (startPos == FTConnector.Pos.Top || startPos == FTConnector.Pos.Bottom)
                points.Add(new PointD(0.0, dy));
              else
                points.Add(new PointD(dx, 0.0));
              points.Add(new PointD(dx, dy));
            }
            else if (startPos == FTConnector.Pos.Bottom && endPos == FTConnector.Pos.Top && this.Origin.Y < drop_con.Origin.Y || startPos == FTConnector.Pos.Top && endPos == FTConnector.Pos.Bottom && this.Origin.Y > drop_con.Origin.Y || startPos == FTConnector.Pos.Right && endPos == FTConnector.Pos.Left && this.Origin.X > drop_con.Origin.X || startPos == FTConnector.Pos.Left && endPos == FTConnector.Pos.Right && this.Origin.X < drop_con.Origin.X)
            {
              // Vertical sides facing each other, or horizontal sides facing away. Vertical pairs
              // get a Z whose cross segment lies at dy/2; horizontal pairs loop out by
              // extra_dist_grid at both ends. Right to Left with extra 16, dx -50 and dy 40 gives
              // (0,0), (16,0), (16,20), (-66,20), (-66,40), (-50,40).
              points = new List<PointD>(6);
              points.Add(new PointD(0.0, 0.0));
              double offsetX = 0.0;
              if (startPos == FTConnector.Pos.Left)
                offsetX = -extra_dist_grid;
              if (startPos == FTConnector.Pos.Right)
                offsetX = extra_dist_grid;
              if (offsetX != 0.0)
                points.Add(new PointD(offsetX, 0.0));
              // In the avoiding pass a vertical pair steps out by extra_dist_grid at both ends and
              // crosses at dx/2.
              if (offsetX == 0.0 && avoidObstacles)
              {
                double offsetY = startPos == FTConnector.Pos.Bottom ? extra_dist_grid : -extra_dist_grid;
                points.Add(new PointD(0.0, offsetY));
                points.Add(new PointD(dx / 2.0, offsetY));
                points.Add(new PointD(dx / 2.0, dy - offsetY));
                points.Add(new PointD(dx, dy - offsetY));
              }
              else
              {
                points.Add(new PointD(offsetX, dy / 2.0));
                offsetX = dx;
                if (endPos == FTConnector.Pos.Left)
                  offsetX = dx - extra_dist_grid;
                if (endPos == FTConnector.Pos.Right)
                  offsetX = dx + extra_dist_grid;
                points.Add(new PointD(offsetX, dy / 2.0));
                if (offsetX != dx)
                  points.Add(new PointD(offsetX, dy));
              }
              points.Add(new PointD(dx, dy));
            }
            else if (startPos == FTConnector.Pos.Right && endPos == FTConnector.Pos.Left && this.Origin.X < drop_con.Origin.X || startPos == FTConnector.Pos.Left && endPos == FTConnector.Pos.Right && this.Origin.X > drop_con.Origin.X || startPos == FTConnector.Pos.Bottom && endPos == FTConnector.Pos.Top && this.Origin.Y > drop_con.Origin.Y || startPos == FTConnector.Pos.Top && endPos == FTConnector.Pos.Bottom && this.Origin.Y < drop_con.Origin.Y)
            {
              // Mirror case: horizontal sides facing each other get a Z crossing at dx/2, and
              // vertical sides facing away loop out by extra_dist_grid at both ends.
              points = new List<PointD>(6);
              points.Add(new PointD(0.0, 0.0));
              double offsetY = 0.0;
              if (startPos == FTConnector.Pos.Top)
                offsetY = -extra_dist_grid;
              if (startPos == FTConnector.Pos.Bottom)
                offsetY = extra_dist_grid;
              if (offsetY != 0.0)
                points.Add(new PointD(0.0, offsetY));
              if (offsetY == 0.0 && avoidObstacles)
              {
                double offsetX = startPos == FTConnector.Pos.Right ? extra_dist_grid : -extra_dist_grid;
                points.Add(new PointD(offsetX, 0.0));
                points.Add(new PointD(offsetX, dy / 2.0));
                points.Add(new PointD(dx - offsetX, dy / 2.0));
                points.Add(new PointD(dx - offsetX, dy));
              }
              else
              {
                points.Add(new PointD(dx / 2.0, offsetY));
                offsetY = dy;
                if (endPos == FTConnector.Pos.Top)
                  offsetY = dy - extra_dist_grid;
                if (endPos == FTConnector.Pos.Bottom)
                  offsetY = dy + extra_dist_grid;
                points.Add(new PointD(dx / 2.0, offsetY));
                if (offsetY != dy)
                  points.Add(new PointD(dx, offsetY));
              }
              points.Add(new PointD(dx, dy));
            }
            else if (startPos == FTConnector.Pos.Top && endPos == FTConnector.Pos.Left && this.Origin.Y > drop_con.Origin.Y && this.Origin.X < drop_con.Origin.X || startPos == FTConnector.Pos.Top && endPos == FTConnector.Pos.Right && this.Origin.Y > drop_con.Origin.Y && this.Origin.X > drop_con.Origin.X || startPos == FTConnector.Pos.Bottom && endPos == FTConnector.Pos.Left && this.Origin.Y < drop_con.Origin.Y && this.Origin.X < drop_con.Origin.X || startPos == FTConnector.Pos.Bottom && endPos == FTConnector.Pos.Right && this.Origin.Y < drop_con.Origin.Y && this.Origin.X > drop_con.Origin.X)
            {
              // Vertical start and horizontal end on a direct path: one bend at (0, dy), or two
              // bends through the midpoint in the avoiding pass.
              points = new List<PointD>(5);
              points.Add(new PointD(0.0, 0.0));
              if (avoidObstacles)
              {
                points.Add(new PointD(0.0, dy / 2.0));
                points.Add(new PointD(dx / 2.0, dy / 2.0));
                points.Add(new PointD(dx / 2.0, dy));
              }
              else
                points.Add(new PointD(0.0, dy));
              points.Add(new PointD(dx, dy));
            }
            else if (startPos == FTConnector.Pos.Left && endPos == FTConnector.Pos.Top && this.Origin.Y < drop_con.Origin.Y && this.Origin.X > drop_con.Origin.X || startPos == FTConnector.Pos.Right && endPos == FTConnector.Pos.Top && this.Origin.Y < drop_con.Origin.Y && this.Origin.X < drop_con.Origin.X || startPos == FTConnector.Pos.Left && endPos == FTConnector.Pos.Bottom && this.Origin.Y > drop_con.Origin.Y && this.Origin.X > drop_con.Origin.X || startPos == FTConnector.Pos.Right && endPos == FTConnector.Pos.Bottom && this.Origin.Y > drop_con.Origin.Y && this.Origin.X < drop_con.Origin.X)
            {
              // Horizontal start and vertical end: one bend at (dx, 0), or two through the
              // midpoint when avoiding.
              points = new List<PointD>(4);
              points.Add(new PointD(0.0, 0.0));
              if (avoidObstacles)
              {
                points.Add(new PointD(dx / 2.0, 0.0));
                points.Add(new PointD(dx / 2.0, dy / 2.0));
                points.Add(new PointD(dx, dy / 2.0));
              }
              else
                points.Add(new PointD(dx, 0.0));
              points.Add(new PointD(dx, dy));
            }
            else if (startPos == FTConnector.Pos.Left && endPos == FTConnector.Pos.Left)
            {
              // Both ends face left: the route goes out to the left of the leftmost end by
              // extra_dist_grid. With extra 16, dx 30 gives min(14, -16) = -16, and dx -30 gives
              // -46.
              points = new List<PointD>(4);
              double margin = -extra_dist_grid;
              points.Add(new PointD(0.0, 0.0));
              if (avoidObstacles)
              {
                points.Add(new PointD(Math.Min(dx / 2.0 + margin, margin), 0.0));
                points.Add(new PointD(Math.Min(dx / 2.0 + margin, margin), dy / 2.0));
                if (this.Origin.X > drop_con.Origin.X)
                {
                  points.Add(new PointD(Math.Min(dx + margin, margin), dy / 2.0));
                  points.Add(new PointD(Math.Min(dx + margin, margin), dy));
                }
                else
                {
                  points.Add(new PointD(dx / 2.0 + margin, dy / 2.0));
                  points.Add(new PointD(dx / 2.0 + margin, dy));
                }
              }
              else
              {
                points.Add(new PointD(Math.Min(dx + margin, margin), 0.0));
                points.Add(new PointD(Math.Min(dx + margin, margin), dy));
              }
              points.Add(new PointD(dx, dy));
            }
            else if (startPos == FTConnector.Pos.Right && endPos == FTConnector.Pos.Right)
            {
              // Both ends face right: mirror of the left case, using the maximum.
              points = new List<PointD>(6);
              double margin = extra_dist_grid;
              points.Add(new PointD(0.0, 0.0));
              if (avoidObstacles)
              {
                points.Add(new PointD(Math.Max(dx / 2.0 + margin, margin), 0.0));
                points.Add(new PointD(Math.Max(dx / 2.0 + margin, margin), dy / 2.0));
                if (this.Origin.X < drop_con.Origin.X)
                {
                  points.Add(new PointD(Math.Max(dx + margin, margin), dy / 2.0));
                  points.Add(new PointD(Math.Max(dx + margin, margin), dy));
                }
                else
                {
                  points.Add(new PointD(dx / 2.0 + margin, dy / 2.0));
                  points.Add(new PointD(dx / 2.0 + margin, dy));
                }
              }
              else
              {
                points.Add(new PointD(Math.Max(dx + margin, margin), 0.0));
                points.Add(new PointD(Math.Max(dx + margin, margin), dy));
              }
              points.Add(new PointD(dx, dy));
            }
            else if (startPos == FTConnector.Pos.Top && endPos == FTConnector.Pos.Top)
            {
              // Both ends face up: the route rises above the higher end by extra_dist_grid.
              points = new List<PointD>(4);
              double margin = -extra_dist_grid;
              points.Add(new PointD(0.0, 0.0));
              if (avoidObstacles)
              {
                points.Add(new PointD(0.0, Math.Min(dy / 2.0 + margin, margin)));
                points.Add(new PointD(dx / 2.0, Math.Min(dy / 2.0 + margin, margin)));
                if (this.Origin.Y > drop_con.Origin.Y)
                {
                  points.Add(new PointD(dx / 2.0, Math.Min(dy + margin, margin)));
                  points.Add(new PointD(dx, Math.Min(dy + margin, margin)));
                }
                else
                {
                  points.Add(new PointD(dx / 2.0, dy / 2.0 + margin));
                  points.Add(new PointD(dx, dy / 2.0 + margin));
                }
              }
              else
              {
                points.Add(new PointD(0.0, Math.Min(dy + margin, margin)));
                points.Add(new PointD(dx, Math.Min(dy + margin, margin)));
              }
              points.Add(new PointD(dx, dy));
            }
            else if (startPos == FTConnector.Pos.Bottom && endPos == FTConnector.Pos.Bottom)
            {
              // Both ends face down: the route drops below the lower end by extra_dist_grid.
              points = new List<PointD>(4);
              double margin = extra_dist_grid;
              points.Add(new PointD(0.0, 0.0));
              if (avoidObstacles)
              {
                points.Add(new PointD(0.0, Math.Max(dy / 2.0 + margin, margin)));
                points.Add(new PointD(dx / 2.0, Math.Max(dy / 2.0 + margin, margin)));
                if (this.Origin.Y < drop_con.Origin.Y)
                {
                  points.Add(new PointD(dx / 2.0, Math.Max(dy + margin, margin)));
                  points.Add(new PointD(dx, Math.Max(dy + margin, margin)));
                }
                else
                {
                  points.Add(new PointD(dx / 2.0, dy / 2.0 + margin));
                  points.Add(new PointD(dx, dy / 2.0 + margin));
                }
              }
              else
              {
                points.Add(new PointD(0.0, Math.Max(dy + margin, margin)));
                points.Add(new PointD(dx, Math.Max(dy + margin, margin)));
              }
              points.Add(new PointD(dx, dy));
            }
            else if (startPos == FTConnector.Pos.Left && (endPos == FTConnector.Pos.Top || endPos == FTConnector.Pos.Bottom) && this.Origin.X < drop_con.Origin.X || startPos == FTConnector.Pos.Right && (endPos == FTConnector.Pos.Top || endPos == FTConnector.Pos.Bottom) && this.Origin.X > drop_con.Origin.X || (startPos == FTConnector.Pos.Right || startPos == FTConnector.Pos.Left) && endPos == FTConnector.Pos.Top && this.Origin.Y > drop_con.Origin.Y || (startPos == FTConnector.Pos.Right || startPos == FTConnector.Pos.Left) && endPos == FTConnector.Pos.Bottom && this.Origin.Y < drop_con.Origin.Y)
            {
              // Horizontal start and vertical end pointing away from each other: out sideways by
              // extra_dist_grid, along Y to just past the end, across, and in.
              double offsetX = startPos == FTConnector.Pos.Left ? -extra_dist_grid : extra_dist_grid;
              double offsetY = endPos == FTConnector.Pos.Top ? -extra_dist_grid : extra_dist_grid;
              points = new List<PointD>(4);
              points.Add(new PointD(0.0, 0.0));
              points.Add(new PointD(offsetX, 0.0));
              points.Add(new PointD(offsetX, dy + offsetY));
              points.Add(new PointD(dx, dy + offsetY));
              points.Add(new PointD(dx, dy));
            }
            else if ((startPos == FTConnector.Pos.Top || startPos == FTConnector.Pos.Bottom) && endPos == FTConnector.Pos.Left && this.Origin.X > drop_con.Origin.X || (startPos == FTConnector.Pos.Top || startPos == FTConnector.Pos.Bottom) && endPos == FTConnector.Pos.Right && this.Origin.X < drop_con.Origin.X || (endPos == FTConnector.Pos.Right || endPos == FTConnector.Pos.Left) && startPos == FTConnector.Pos.Top && this.Origin.Y < drop_con.Origin.Y || (endPos == FTConnector.Pos.Right || endPos == FTConnector.Pos.Left) && startPos == FTConnector.Pos.Bottom && this.Origin.Y > drop_con.Origin.Y)
            {
              // Vertical start and horizontal end pointing away: out along Y first, across to just
              // past the end along X, and in.
              double offsetY = startPos == FTConnector.Pos.Top ? -extra_dist_grid : extra_dist_grid;
              double offsetX = endPos == FTConnector.Pos.Left ? -extra_dist_grid : extra_dist_grid;
              points = new List<PointD>(4);
              points.Add(new PointD(0.0, 0.0));
              points.Add(new PointD(0.0, offsetY));
              points.Add(new PointD(dx + offsetX, offsetY));
              points.Add(new PointD(dx + offsetX, dy));
              points.Add(new PointD(dx, dy));
            }
            else if (!FTCompare._f3bf1_(x1, x2))
            {
              // Remaining cases. With different X values the route crosses at dy/2, except a Top
              // start whose target lies below, which crosses at -extra_dist_grid above the start.
              // With equal X it crosses at dx/2, or at -extra_dist_grid for a Left start whose
              // target is to the right.
              points = new List<PointD>(4);
              points.Add(new PointD(0.0, 0.0));
              if (startPos == FTConnector.Pos.Top && y2 > y1)
              {
                points.Add(new PointD(0.0, -extra_dist_grid));
                points.Add(new PointD(dx, -extra_dist_grid));
              }
              else
              {
                points.Add(new PointD(0.0, dy / 2.0));
                points.Add(new PointD(dx, dy / 2.0));
              }
              points.Add(new PointD(dx, dy));
            }
            else
            {
              points = new List<PointD>(4);
              points.Add(new PointD(0.0, 0.0));
              if (startPos == FTConnector.Pos.Left && x2 > x1)
              {
                points.Add(new PointD(-extra_dist_grid, 0.0));
                points.Add(new PointD(-extra_dist_grid, dy));
              }
              else
              {
                points.Add(new PointD(dx / 2.0, 0.0));
                points.Add(new PointD(dx / 2.0, dy));
              }
              points.Add(new PointD(dx, dy));
            }
            newLine.GraphProps.point = points;
            // Both connectors point at each other before the cost check, and the avoiding pass
            // sets the same links again.
            this.connection = drop_con;
            drop_con.connection = this;
            // Routes between two _e164_ components are normalised before costing.
            if (source.ClassType == FTObject.ObjectType._e164_ && target.ClassType == FTObject.ObjectType._e164_)
              newLine.NormaliseRoute();
            // Obstacles are gathered using the ID of the component's _f397e_ object, or 0 when
            // either is null.
            long groupId = this.component == null || this.component._f397e_ == null ? 0L : this.component._f397e_.ID;
            obstacles = circ.CollectRoutingObstacles(this, true, true, groupId);
            if (avoidObstacles)
              break;
            // Each unit a segment runs inside an obstacle adds 1000 to the route length. Length
            // 300 with 40 units inside costs 40300 and triggers the second pass, while 5 units
            // inside costs 5300 and keeps the route.
            if (!(FTConnector.LineCost(newLine.GraphProps.point, this.Center, obstacles) > 40000.0))
              break;
            avoidObstacles = true;
          }
          // The bends are pushed off obstacles only after an avoiding pass.
          if (avoidObstacles)
            this.MoveBendsOffObstacles(statusCallback, obstacles);
          // Removes the temporary branch and gives line2 and its original partner link back to the
          // split connector. It then relinks this connector to the node connector that was dropped
          // on, keeping the new line.
          if (splitComponent != null)
          {
            circ.Delete(splitComponent);
            splitConnector.line = line2;
            splitConnector.connection = splitConnection;
            splitConnection.connection = splitConnector;
            this.connection = originalDrop;
            originalDrop.connection = this;
            this.line = newLine;
          }
        }
        return true;
      }
      catch
      {
      }
      return false;
    }

    /// <summary>
    /// Links this connector to drop_con with a new line holding the given points, copied into a
    /// fresh list, or no points. With check_for_fixed_terminator and
    /// connect_only_if_no_fixed_terminator, it refuses when SymbolConnectsToBlindPlug returns true
    /// for either end. Returns the new line, or null when the preconditions fail.
    /// </summary>
    public FTLine Connect(
      FTConnector drop_con,
      PointD[] points,
      bool check_for_fixed_terminator,
      bool connect_only_if_no_fixed_terminator)
    {
      if (this.connection == null && drop_con != null && this != drop_con && drop_con.is_unattached)
      {
        FTComponent source = this.component;
        FTComponent target = drop_con.component;
        if (source != null && target != null)
        {
          if (check_for_fixed_terminator)
          {
            if (connect_only_if_no_fixed_terminator)
            {
              if (source.GraphProps.SymbolConnectsToBlindPlug(this, true))
                return null;
              if (target.GraphProps.SymbolConnectsToBlindPlug(drop_con, true))
                return null;
            }
            source.GraphProps.SymbolConnectsToBlindPlug(this, false);
            target.GraphProps.SymbolConnectsToBlindPlug(drop_con, false);
          }
          this.line = new FTLine(false, false);
          this.line.connector = this;
          if (points != null)
            this.line.GraphProps.point = new List<PointD>((IEnumerable<PointD>) points);
          this.connection = drop_con;
          drop_con.connection = this;
          return this.line;
        }
      }
      return null;
    }

    /// <summary>
    /// Keeps a line orthogonal after one end moved by (dx,dy). The saved points in points_before_move are
    /// reshaped and written back, and the line is left as it is if fewer than two saved points
    /// exist. c_gate == this means the start moved. Otherwise the end moved.
    /// </summary>
    public void AdjustLineEnds(FTConnector c_gate, double dx, double dy)
    {
      try
      {
        if (this.line.GraphProps.points_before_move == null)
          return;
        List<PointD> points = this.line.GraphProps.point;
        int pointCount = points.Count;
        int count = this.line.GraphProps.points_before_move.Length;
        if (pointCount < 2 || count < 2)
          return;
        // Works on a copy of the saved points, so each call starts from the shape before the move,
        // not from the current points.
        PointD[] original = (PointD[]) this.line.GraphProps.points_before_move.Clone();
        // The orientation of the first and last segments decides whether the moved end can slide
        // along its segment or needs a jog.
        bool startVertical = Math.Abs(original[0].Y - original[1].Y) > Math.Abs(original[0].X - original[1].X);
        bool endVertical = Math.Abs(original[count - 1].Y - original[count - 2].Y) > Math.Abs(original[count - 1].X - original[count - 2].X);
        if (c_gate == this)
        {
          if (startVertical)
          {
            // Points are offsets from the start, as Connect builds them, so moving the start by dy
            // is undone on every later point to keep them in place.
            if (dy != 0.0)
            {
              for (int index = 1; index < count; ++index)
                original[index].Y -= dy;
            }
            if (dx != 0.0)
            {
              // From the first horizontal segment onward every point is shifted back by dx, so the
              // part after the bend stays where it was.
              bool bent = false;
              for (int index = 1; index < count; ++index)
              {
                if (FTCompare._f3bf1_(original[index - 1].Y, original[index].Y))
                  bent = true;
                if (bent)
                  original[index].X -= dx;
              }
              // A single straight vertical run has no bend to absorb dx, so a horizontal jog is
              // inserted at the middle of the first segment: (0,0), (0,40) with dx 10 become
              // (0,0), (0,20), (-10,20), (-10,40).
              if (!bent)
              {
                double midY = (original[0].Y + original[1].Y) / 2.0;
                PointD[] result = new PointD[count + 2];
                result[0] = original[0];
                result[1] = new PointD(original[0].X, midY);
                result[2] = new PointD(original[1].X - dx, midY);
                for (int index = 1; index < count; ++index)
                {
                  result[index + 2].X = original[index].X - dx;
                  result[index + 2].Y = original[index].Y;
                }
                points.Clear();
                points.AddRange(result);
                return;
              }
            }
          }
          else
          {
            // Horizontal first segment: the mirror image, with X and Y swapped.
            if (dx != 0.0)
            {
              for (int index = 1; index < count; ++index)
                original[index].X -= dx;
            }
            if (dy != 0.0)
            {
              bool bent = false;
              for (int index = 1; index < count; ++index)
              {
                if (FTCompare._f3bf1_(original[index - 1].X, original[index].X))
                  bent = true;
                if (bent)
                  original[index].Y -= dy;
              }
              if (!bent)
              {
                double midX = (original[0].X + original[1].X) / 2.0;
                PointD[] result = new PointD[count + 2];
                result[0] = original[0];
                result[1] = new PointD(midX, original[0].Y);
                result[2] = new PointD(midX, original[1].Y - dy);
                for (int index = 1; index < count; ++index)
                {
                  result[index + 2].X = original[index].X;
                  result[index + 2].Y = original[index].Y - dy;
                }
                points.Clear();
                points.AddRange(result);
                return;
              }
            }
          }
          // Writes the reshaped copy into the live point list.
          points.Clear();
          points.AddRange(original);
        }
        else
        {
          if (endVertical)
          {
            // The end moved: only the last point follows dy, which keeps a vertical last segment
            // vertical.
            if (dy != 0.0)
              original[count - 1].Y += dy;
            if (dx != 0.0)
            {
              bool found = false;
              int bendIndex = -1;
              // Searches backward for the last horizontal segment and shifts every point from its
              // far end to the line's end by dx.
              for (int index = count - 1; index > 0; --index)
              {
                if (FTCompare._f3bf1_(original[index - 1].Y, original[index].Y))
                {
                  found = true;
                  bendIndex = index;
                  break;
                }
              }
              if (found)
              {
                for (int index = count - 1; index >= bendIndex; --index)
                  original[index].X += dx;
              }
              // Without such a segment, a jog is inserted at the middle of the first segment:
              // (0,0), (0,40) with dx 10 become (0,0), (0,20), (10,20), (10,40).
              if (!found)
              {
                double midY = (original[0].Y + original[1].Y) / 2.0;
                PointD[] result = new PointD[count + 2];
                result[0] = original[0];
                result[1] = new PointD(original[0].X, midY);
                result[2] = new PointD(original[1].X + dx, midY);
                for (int index = 1; index < count; ++index)
                {
                  result[index + 2].X = original[index].X + dx;
                  result[index + 2].Y = original[index].Y;
                }
                points.Clear();
                points.AddRange(result);
                return;
              }
            }
          }
          else
          {
            // Horizontal last segment: mirror image, with dx applied to the last point and dy to
            // the run after the last vertical segment.
            if (dx != 0.0)
              original[count - 1].X += dx;
            if (dy != 0.0)
            {
              bool found = false;
              int bendIndex = -1;
              for (int index = count - 1; index > 0; --index)
              {
                if (FTCompare._f3bf1_(original[index - 1].X, original[index].X))
                {
                  found = true;
                  bendIndex = index;
                  break;
                }
              }
              if (found)
              {
                for (int index = count - 1; index >= bendIndex; --index)
                  original[index].Y += dy;
              }
              if (!found)
              {
                double midX = (original[0].X + original[1].X) / 2.0;
                PointD[] result = new PointD[count + 2];
                result[0] = original[0];
                result[1] = new PointD(midX, original[0].Y);
                result[2] = new PointD(midX, original[1].Y + dy);
                for (int index = 1; index < count; ++index)
                {
                  result[index + 2].X = original[index].X;
                  result[index + 2].Y = original[index].Y + dy;
                }
                points.Clear();
                points.AddRange(result);
                return;
              }
            }
          }
          points.Clear();
          points.AddRange(original);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Converts the double-precision points to PointF and draws them as one connected polyline.
    /// </summary>
    public static void DrawLines(Graphics e, Pen pen, PointD[] pointsd)
    {
      PointF[] points = new PointF[pointsd.Length];
      for (int index = 0; index < pointsd.Length; ++index)
      {
        points[index].X = (float) pointsd[index].X;
        points[index].Y = (float) pointsd[index].Y;
      }
      e.DrawLines(pen, points);
    }

    /// <summary>
    /// Converts to RectangleF and draws all rectangles in one call.
    /// </summary>
    public static void DrawRectangles(Graphics e, Pen pen, RectangleD[] rectangles)
    {
      RectangleF[] rects = new RectangleF[rectangles.Length];
      for (int index = 0; index < rects.Length; ++index)
        rects[index] = new RectangleF((float) rectangles[index].X, (float) rectangles[index].Y, (float) rectangles[index].Width, (float) rectangles[index].Height);
      e.DrawRectangles(pen, rects);
    }

    /// <summary>
    /// Position-aware hash of one point: by operator precedence it is ((int)x &lt;&lt; i) XOR
    /// (((int)y &lt;&lt; i) + i + 1). For x 3, y 5 and i 1 this is 6 XOR 12 = 10. Including i makes
    /// the same point at different indices hash differently.
    /// </summary>
    private static int PointHash(double x, double y, int i) => (int) x << i ^ ((int) y << i) + i + 1;

    /// <summary>
    /// XOR of all point hashes. Because XOR undoes itself, the HashAfter helpers can update this
    /// value for moved points without rehashing the array.
    /// </summary>
    private static unsafe int ArrayHash(PointD* darray, int len)
    {
      int num = 0;
      for (int index = 0; index < len; ++index)
        num ^= FTConnector.PointHash(darray[index].X, darray[index].Y, index);
      return num;
    }

    /// <summary>
    /// Cost of one segment: its length along Y when the Y values differ, otherwise along X, plus
    /// 1000 per unit of overlap with each rectangle. A segment from (0,0) to (0,100) through a 20
    /// by 20 rectangle at (-10,40) costs 100 + 15 * 1000 = 15100, since a full crossing counts
    /// Height - 5.
    /// </summary>
    private static unsafe double LineCost(
      SegmentD line,
      RectangleD* rects,
      int rect_count)
    {
      double lineLen;
      if (!FTCompare._f3bf1_(line.p1.Y, line.p2.Y))
        lineLen = Math.Abs(line.p1.Y - line.p2.Y);
      else
        lineLen = Math.Abs(line.p1.X - line.p2.X);
      for (int index = 0; index < rect_count; ++index)
        lineLen += FTConnector.IntersectsWith(rects[index], line) * 1000.0;
      return lineLen;
    }

    /// <summary>
    /// Sums the segment costs of a point array, measuring along X when consecutive Y values match
    /// and along Y otherwise.
    /// </summary>
    private static unsafe double LineCost(
      PointD* p_array,
      int array_len,
      RectangleD* rects,
      int rect_count)
    {
      double lineLen = 0.0;
      double x = (*p_array).X;
      double y = (*p_array).Y;
      for (int index = 1; index < array_len; ++index)
      {
        double x2 = p_array[index].X;
        double y2 = p_array[index].Y;
        SegmentD line = new SegmentD(new PointD(x, y), new PointD(x2, y2));
        double num = FTCompare._f3bf1_(y, y2) ? Math.Abs(x - x2) : Math.Abs(y - y2);
        lineLen += num;
        for (int rectIndex = 0; rectIndex < rect_count; ++rectIndex)
          lineLen += FTConnector.IntersectsWith(rects[rectIndex], line) * 1000.0;
        x = x2;
        y = y2;
      }
      return lineLen;
    }

    /// <summary>
    /// List form used by Connect: each point is added to offset before its segment is scored.
    /// </summary>
    private static double LineCost(
      List<PointD> p_array,
      PointD offset,
      List<RectangleD> rects)
    {
      double lineLen = 0.0;
      double x = offset.X + p_array[0].X;
      double y = offset.Y + p_array[0].Y;
      for (int index = 1; index < p_array.Count; ++index)
      {
        double x2 = offset.X + p_array[index].X;
        double y2 = offset.Y + p_array[index].Y;
        SegmentD line = new SegmentD(new PointD(x, y), new PointD(x2, y2));
        double num = FTCompare._f3bf1_(y, y2) ? Math.Abs(x - x2) : Math.Abs(y - y2);
        lineLen += num;
        for (int index1 = 0; index1 < rects.Count; ++index1)
          lineLen += FTConnector.IntersectsWith(rects[index1], line) * 1000.0;
        x = x2;
        y = y2;
      }
      return lineLen;
    }

    /// <summary>
    /// Points on an edge count as inside.
    /// </summary>
    private static bool Contains(RectangleD rect, double x, double y)
    {
      if (x < rect.X || x > rect.X + rect.Width || y < rect.Y || y > rect.Y + rect.Height)
        return false;
      return true;
    }

    private static double IntersectsWith(RectangleD rect, SegmentD l)
    {
      return FTConnector.IntersectsWith(rect, l.p1.X, l.p1.Y, l.p2.X, l.p2.Y);
    }

    /// <summary>
    /// Returns how far a segment runs inside a rectangle, with the cross coordinate required to be
    /// strictly inside. A segment spanning the whole rectangle gets its size minus 5, a partial
    /// overlap gets the covered part, and a zero-length vertical segment strictly inside gets 1.
    /// Non-vertical segments are measured as horizontal at y1. A vertical segment from y 0 to 50
    /// through a rectangle from y 40 to 60 gives 10.
    /// </summary>
    private static double IntersectsWith(
      RectangleD rect,
      double x1,
      double y1,
      double x2,
      double y2)
    {
      if (FTCompare._f3bf1_(x1, x2))
      {
        if (FTCompare._f3bf1_(y1, y2) && x1 - 0.0 > rect.X && x1 + 0.0 < rect.X + rect.Width && y1 - 0.0 > rect.Y && y1 + 0.0 < rect.Y + rect.Height)
          return 1.0;
        if (x1 - 0.0 > rect.X && x1 + 0.0 < rect.X + rect.Width)
        {
          double num1 = Math.Min(y1, y2);
          double num2 = Math.Max(y1, y2);
          if (num2 <= rect.Y || num1 >= rect.Y + rect.Height)
            return 0.0;
          if (num1 <= rect.Y && num2 >= rect.Y + rect.Height)
            return rect.Height - 5.0;
          if (num1 <= rect.Y && num2 >= rect.Y)
            return num2 - rect.Y;
          return num1 <= rect.Y + rect.Height && num2 >= rect.Y + rect.Height ? rect.Y + rect.Height - num1 : num2 - num1;
        }
      }
      else
      {
        if (FTCompare._f3bf1_(x1, x2) && x1 - 0.0 > rect.X && x1 + 0.0 < rect.X + rect.Width && y1 - 0.0 > rect.Y && y1 + 0.0 < rect.Y + rect.Height)
          return 1.0;
        if (y1 - 0.0 > rect.Y && y1 + 0.0 < rect.Y + rect.Height)
        {
          double num3 = Math.Min(x1, x2);
          double num4 = Math.Max(x1, x2);
          if (num4 <= rect.X || num3 >= rect.X + rect.Width)
            return 0.0;
          if (num3 <= rect.X && num4 >= rect.X + rect.Width)
            return rect.Width - 5.0;
          if (num3 <= rect.X && num4 >= rect.X)
            return num4 - rect.X;
          return num3 <= rect.X + rect.Width && num4 >= rect.X + rect.Width ? rect.X + rect.Width - num3 : num4 - num3;
        }
      }
      return 0.0;
    }

    /// <summary>
    /// Moves x left until (x, y) lies outside the rectangles, which are expected sorted by
    /// descending X. A binary search skips a leading run of rectangles starting right of x, then
    /// one pass steps x to 8 units left of each containing rectangle. With x 50 and rectangles
    /// starting at 60, spanning 40 to 60 and spanning 20 to 35, all covering y, x goes to 32 and
    /// then 12.
    /// </summary>
    private static unsafe double FreeLeftX(RectangleD* rects, int rect_count, double x, double y)
    {
      int index1 = 0;
      int index2 = rect_count - 1;
      while (index2 - index1 > 1)
      {
        int index3 = (index1 + index2) / 2;
        if (rects[index1].X > x && rects[index3].X > x)
          index1 = index3;
        else
          index2 = index3;
      }
      bool flag = true;
      while (flag)
      {
        flag = false;
        for (int index4 = index1; index4 < rect_count; ++index4)
        {
          RectangleD rect = rects[index4];
          if (FTConnector.Contains(rect, x, y))
            x = rect.X - 8.0;
        }
      }
      return x;
    }

    /// <summary>
    /// Mirror for moving right, with rectangles sorted by ascending right edge, stepping to 8 units
    /// beyond each right edge.
    /// </summary>
    private static unsafe double FreeRightX(RectangleD* rects, int rect_count, double x, double y)
    {
      int index1 = 0;
      int index2 = rect_count - 1;
      while (index2 - index1 > 1)
      {
        int index3 = (index1 + index2) / 2;
        if (rects[index1].X < x && rects[index3].X < x)
          index1 = index3;
        else
          index2 = index3;
      }
      bool flag = true;
      while (flag)
      {
        flag = false;
        for (int index4 = index1; index4 < rect_count; ++index4)
        {
          RectangleD rect = rects[index4];
          if (FTConnector.Contains(rect, x, y))
            x = rect.X + rect.Width + 8.0;
        }
      }
      return x;
    }

    /// <summary>
    /// Moves y up to 8 units above each containing rectangle, with rectangles in descending Y
    /// order.
    /// </summary>
    private static unsafe double FreeTopY(RectangleD* rects, int rect_count, double x, double y)
    {
      int index1 = 0;
      int index2 = rect_count - 1;
      while (index2 - index1 > 1)
      {
        int index3 = (index1 + index2) / 2;
        if (rects[index1].Y > y && rects[index3].Y > y)
          index1 = index3;
        else
          index2 = index3;
      }
      bool flag = true;
      while (flag)
      {
        flag = false;
        for (int index4 = index1; index4 < rect_count; ++index4)
        {
          RectangleD rect = rects[index4];
          if (FTConnector.Contains(rect, x, y))
            y = rect.Y - 8.0;
        }
      }
      return y;
    }

    /// <summary>
    /// Moves y down to 8 units below each containing rectangle, with rectangles in ascending bottom
    /// order.
    /// </summary>
    private static unsafe double FreeBottomY(RectangleD* rects, int rect_count, double x, double y)
    {
      int index1 = 0;
      int index2 = rect_count - 1;
      while (index2 - index1 > 1)
      {
        int index3 = (index1 + index2) / 2;
        if (rects[index1].Y < y && rects[index3].Y < y)
          index1 = index3;
        else
          index2 = index3;
      }
      bool flag = true;
      while (flag)
      {
        flag = false;
        for (int index4 = index1; index4 < rect_count; ++index4)
        {
          RectangleD rect = rects[index4];
          if (FTConnector.Contains(rect, x, y))
            y = rect.Y + rect.Height + 8.0;
        }
      }
      return y;
    }

    /// <summary>
    /// Span form: moves a vertical segment at x, from y1 to y2, left until no rectangle overlaps it
    /// by more than 5 units.
    /// </summary>
    private static unsafe double FreeLeftX(
      RectangleD* rects,
      int rect_count,
      double x,
      double y1,
      double y2)
    {
      int index1 = 0;
      int index2 = rect_count - 1;
      while (index2 - index1 > 1)
      {
        int index3 = (index1 + index2) / 2;
        if (rects[index1].X > x && rects[index3].X > x)
          index1 = index3;
        else
          index2 = index3;
      }
      bool flag = true;
      while (flag)
      {
        flag = false;
        for (int index4 = index1; index4 < rect_count; ++index4)
        {
          RectangleD rect = rects[index4];
          if (FTConnector.IntersectsWith(rect, x, y1, x, y2) > 5.0)
            x = rect.X - 8.0;
        }
      }
      return x;
    }

    /// <summary>
    /// Span form that moves a vertical segment right.
    /// </summary>
    private static unsafe double FreeRightX(
      RectangleD* rects,
      int rect_count,
      double x,
      double y1,
      double y2)
    {
      int index1 = 0;
      int index2 = rect_count - 1;
      while (index2 - index1 > 1)
      {
        int index3 = (index1 + index2) / 2;
        if (rects[index1].X < x && rects[index3].X < x)
          index1 = index3;
        else
          index2 = index3;
      }
      bool flag = true;
      while (flag)
      {
        flag = false;
        for (int index4 = index1; index4 < rect_count; ++index4)
        {
          RectangleD rect = rects[index4];
          if (FTConnector.IntersectsWith(rect, x, y1, x, y2) > 5.0)
            x = rect.X + rect.Width + 8.0;
        }
      }
      return x;
    }

    /// <summary>
    /// Span form that moves a horizontal segment at y up.
    /// </summary>
    private static unsafe double FreeTopY(
      RectangleD* rects,
      int rect_count,
      double x1,
      double x2,
      double y)
    {
      int index1 = 0;
      int index2 = rect_count - 1;
      while (index2 - index1 > 1)
      {
        int index3 = (index1 + index2) / 2;
        if (rects[index1].Y > y && rects[index3].Y > y)
          index1 = index3;
        else
          index2 = index3;
      }
      bool flag = true;
      while (flag)
      {
        flag = false;
        for (int index4 = index1; index4 < rect_count; ++index4)
        {
          RectangleD rect = rects[index4];
          if (FTConnector.IntersectsWith(rect, x1, y, x2, y) > 5.0)
            y = rect.Y - 8.0;
        }
      }
      return y;
    }

    /// <summary>
    /// Span form that moves a horizontal segment at y down.
    /// </summary>
    private static unsafe double FreeBottomY(
      RectangleD* rects,
      int rect_count,
      double x1,
      double x2,
      double y)
    {
      int index1 = 0;
      int index2 = rect_count - 1;
      while (index2 - index1 > 1)
      {
        int index3 = (index1 + index2) / 2;
        if (rects[index1].Y < y && rects[index3].Y < y)
          index1 = index3;
        else
          index2 = index3;
      }
      bool flag = true;
      while (flag)
      {
        flag = false;
        for (int index4 = index1; index4 < rect_count; ++index4)
        {
          RectangleD rect = rects[index4];
          if (FTConnector.IntersectsWith(rect, x1, y, x2, y) > 5.0)
            y = rect.Y + rect.Height + 8.0;
        }
      }
      return y;
    }

    /// <summary>
    /// Moves point i to newX in place and returns the updated route cost. It subtracts the old
    /// costs of the two adjacent segments from lenBefore and adds the new ones. Needs 1 ≤ i ≤
    /// length - 2, and the caller restores the point afterwards.
    /// </summary>
    private static unsafe double MovePointX(
      PointD* p_array,
      RectangleD* rects,
      int rect_count,
      double lenBefore,
      int i,
      double newX)
    {
      double num1 = lenBefore - FTConnector.LineCost(new SegmentD(p_array[i], p_array[i - 1]), rects, rect_count) - FTConnector.LineCost(new SegmentD(p_array[i], p_array[i + 1]), rects, rect_count);
      p_array[i].X = newX;
      return num1 + (FTConnector.LineCost(new SegmentD(p_array[i], p_array[i - 1]), rects, rect_count) + FTConnector.LineCost(new SegmentD(p_array[i], p_array[i + 1]), rects, rect_count));
    }

    /// <summary>
    /// Updates an array hash for point i moving to newX: one XOR removes the old point's term and
    /// another adds the new one.
    /// </summary>
    private static unsafe int HashAfterMoveX(PointD* p_array, int i, double newX, int hash)
    {
      hash ^= FTConnector.PointHash(p_array[i].X, p_array[i].Y, i);
      hash ^= FTConnector.PointHash(newX, p_array[i].Y, i);
      return hash;
    }

    /// <summary>
    /// Y counterpart of MovePointX.
    /// </summary>
    private static unsafe double MovePointY(
      PointD* p_array,
      RectangleD* rects,
      int rect_count,
      double lenBefore,
      int i,
      double newY)
    {
      double num1 = lenBefore - FTConnector.LineCost(new SegmentD(p_array[i], p_array[i - 1]), rects, rect_count) - FTConnector.LineCost(new SegmentD(p_array[i], p_array[i + 1]), rects, rect_count);
      p_array[i].Y = newY;
      return num1 + (FTConnector.LineCost(new SegmentD(p_array[i], p_array[i - 1]), rects, rect_count) + FTConnector.LineCost(new SegmentD(p_array[i], p_array[i + 1]), rects, rect_count));
    }

    private static unsafe int HashAfterMoveY(PointD* p_array, int i, double newY, int hash)
    {
      hash ^= FTConnector.PointHash(p_array[i].X, p_array[i].Y, i);
      hash ^= FTConnector.PointHash(p_array[i].X, newY, i);
      return hash;
    }

    /// <summary>
    /// Moves points i-1 and i, the segment between them, to newX together, so three segments change
    /// cost: the one before, the segment itself and the one after. Needs i ≥ 2.
    /// </summary>
    private static unsafe double MoveSegmentX(
      PointD* p_array,
      RectangleD* rects,
      int rect_count,
      double lenBefore,
      int i,
      double newX)
    {
      double num1 = lenBefore - FTConnector.LineCost(new SegmentD(p_array[i], p_array[i - 1]), rects, rect_count) - FTConnector.LineCost(new SegmentD(p_array[i - 1], p_array[i - 2]), rects, rect_count) - FTConnector.LineCost(new SegmentD(p_array[i], p_array[i + 1]), rects, rect_count);
      p_array[i].X = p_array[i - 1].X = newX;
      return num1 + (FTConnector.LineCost(new SegmentD(p_array[i], p_array[i - 1]), rects, rect_count) + FTConnector.LineCost(new SegmentD(p_array[i - 1], p_array[i - 2]), rects, rect_count) + FTConnector.LineCost(new SegmentD(p_array[i], p_array[i + 1]), rects, rect_count));
    }

    /// <summary>
    /// Hash update for moving both points of a segment.
    /// </summary>
    private static unsafe int HashAfterSegmentMoveX(PointD* p_array, int i, double newX, int hash)
    {
      hash ^= FTConnector.PointHash(p_array[i].X, p_array[i].Y, i);
      hash ^= FTConnector.PointHash(p_array[i - 1].X, p_array[i - 1].Y, i - 1);
      hash ^= FTConnector.PointHash(newX, p_array[i].Y, i);
      hash ^= FTConnector.PointHash(newX, p_array[i - 1].Y, i - 1);
      return hash;
    }

    /// <summary>
    /// Y counterpart of MoveSegmentX.
    /// </summary>
    private static unsafe double MoveSegmentY(
      PointD* p_array,
      RectangleD* rects,
      int rect_count,
      double lenBefore,
      int i,
      double newY)
    {
      double num1 = lenBefore - FTConnector.LineCost(new SegmentD(p_array[i], p_array[i - 1]), rects, rect_count) - FTConnector.LineCost(new SegmentD(p_array[i - 1], p_array[i - 2]), rects, rect_count) - FTConnector.LineCost(new SegmentD(p_array[i], p_array[i + 1]), rects, rect_count);
      p_array[i].Y = p_array[i - 1].Y = newY;
      return num1 + (FTConnector.LineCost(new SegmentD(p_array[i], p_array[i - 1]), rects, rect_count) + FTConnector.LineCost(new SegmentD(p_array[i - 1], p_array[i - 2]), rects, rect_count) + FTConnector.LineCost(new SegmentD(p_array[i], p_array[i + 1]), rects, rect_count));
    }

    private static unsafe int HashAfterSegmentMoveY(PointD* p_array, int i, double newY, int hash)
    {
      hash ^= FTConnector.PointHash(p_array[i].X, p_array[i].Y, i);
      hash ^= FTConnector.PointHash(p_array[i - 1].X, p_array[i - 1].Y, i - 1);
      hash ^= FTConnector.PointHash(p_array[i].X, newY, i);
      hash ^= FTConnector.PointHash(p_array[i - 1].X, newY, i - 1);
      return hash;
    }

    /// <summary>
    /// Marks which cells of a 16 by 16 obstacle grid a segment touches. The grid covers 0 to 40000
    /// on both axes in cells of 2500, each tested with a 2-unit margin, and cells are numbered
    /// X-major. Cell 17 is X cell 1, Y cell 1, tested as the rectangle (2498, 2498, 2504, 2504).
    /// Only cells with a non-null rectangle list are flagged.
    /// </summary>
    private static unsafe void FlagGridCells(
      SegmentD line,
      RectangleD** rect_grid,
      bool* rects_flag)
    {
      int num1 = 16;
      int num2 = num1 * 1250 * 2;
      int num3 = num1 * 1250 * 2;
      int index = 0;
      for (int index1 = 0; index1 < num1; ++index1)
      {
        for (int index2 = 0; index2 < num1; ++index2)
        {
          if (rect_grid[index] != null && FTConnector.IntersectsWith(new RectangleD((double) (index1 * num2 / num1 - 2), (double) (index2 * num3 / num1 - 2), (double) (num2 / num1 + 4), (double) (num3 / num1 + 4)), line) > 0.0)
            rects_flag[index] = true;
          ++index;
        }
      }
    }

    /// <summary>
    /// Depth-first search over bend moves that pushes the route off obstacles. At each index from
    /// start it takes the segment ending there. For every obstacle that segment crosses, it tries
    /// moving the point or the whole segment to the nearest free spot on either side, recursing on
    /// the next index and undoing the move afterwards. The cheapest complete route goes into
    /// p_best_points, and done remembers hashes of explored states.
    /// </summary>
    private static unsafe double OptimizeRoute(
      PointD* p_array,
      int array_len,
      int start,
      RectangleD* rects,
      int rect_count,
      int rek,
      FTConnector.HashCache done,
      bool try_swap,
      ref double best_res,
      PointD* p_best_points,
      double lenBefore,
      int p_hash,
      RectangleD** rect_grid,
      RectangleD* p_sorted_rects_left,
      RectangleD* p_sorted_rects_right,
      int lr_rect_count,
      RectangleD* p_sorted_rects_top,
      RectangleD* p_sorted_rects_bottom,
      int tb_rect_count)
    {
      // A cost under 1 means there is no length or overlap left to improve.
      if (lenBefore < 1.0)
        return lenBefore;
      // Depth beyond 10 gives up with a large cost, so that branch never becomes the best.
      if (rek > 10)
        return 1000000.0;
      // Past the last movable point: record the state and keep it when it beats the best cost so
      // far.
      if (array_len - start < 2)
      {
        if (!done.ContainsKey(p_hash))
          done.Add(p_hash, lenBefore);
        if (lenBefore < best_res)
        {
          best_res = lenBefore;
          for (int index = 0; index < array_len; ++index)
            p_best_points[index] = p_array[index];
        }
        return lenBefore;
      }
      // If the current state is unexplored, first tries leaving the current point as it is; a
      // result under 1 ends the search at once.
      if (!done.ContainsKey(p_hash) && FTConnector.OptimizeRoute(p_array, array_len, start + 1, rects, rect_count, rek + 1, done, true, ref best_res, p_best_points, lenBefore, p_hash, rect_grid, p_sorted_rects_left, p_sorted_rects_right, lr_rect_count, p_sorted_rects_top, p_sorted_rects_bottom, tb_rect_count) < 1.0)
        return 0.0;
      int spacing = 0;
      for (int index = start; index < array_len - 1; ++index)
      {
        PointD beforePrevious = index > 1 ? p_array[index - 2] : default(PointD);
        PointD previous = p_array[index - 1];
        PointD current = p_array[index];
        PointD next = p_array[index + 1];
        // Orientation flags use exact equality, so moves only apply to exactly axis-aligned
        // segments.
        bool previousHorizontal = index > 1 && previous.Y == beforePrevious.Y;
        bool previousVertical = index > 1 && previous.X == beforePrevious.X;
        bool currentHorizontal = current.Y == previous.Y;
        bool currentVertical = current.X == previous.X;
        bool nextHorizontal = current.Y == next.Y;
        bool nextVertical = current.X == next.X;
        SegmentD segment = new SegmentD(current, previous);
        int gridSize = 16;
        // stackalloc memory starts zeroed, so only cells flagged by FlagGridCells are true.
        bool* rects_flag = stackalloc bool[gridSize * gridSize];
        FTConnector.FlagGridCells(segment, rect_grid, rects_flag);
        int cell = -1;
        for (int row = 0; row < gridSize; ++row)
        {
          for (int column = 0; column < gridSize; ++column)
          {
            if (!rects_flag[++cell])
              continue;
            int rectIndex = 0;
            while (true)
            {
              // Each cell's rectangle list ends with a rectangle whose X, Y and Height are all 0.
              RectangleD rect = rect_grid[cell][rectIndex++];
              if (rect.X == 0.0 && rect.Y == 0.0 && rect.Height == 0.0 && rect.Height == 0.0)
                break;
              if (FTConnector.IntersectsWith(rect, segment) <= 0.0)
                continue;
              // A point inside a horizontal run can slide along X to either side of the obstacle.
              // A point joining two vertical segments lets the horizontal segment between them
              // slide along Y.
              if (currentHorizontal)
              {
                if (nextHorizontal)
                {
                  double newX = FTConnector.FreeLeftX(p_sorted_rects_left, lr_rect_count, rect.X - 8.0, current.Y) - spacing;
                  int hash = FTConnector.HashAfterMoveX(p_array, index, newX, p_hash);
                  if (!done.ContainsKey(hash))
                  {
                    double length = FTConnector.MovePointX(p_array, rects, rect_count, lenBefore, index, newX);
                    FTConnector.OptimizeRoute(p_array, array_len, index + 1, rects, rect_count, rek + 1, done, true, ref best_res, p_best_points, length, hash, rect_grid, p_sorted_rects_left, p_sorted_rects_right, lr_rect_count, p_sorted_rects_top, p_sorted_rects_bottom, tb_rect_count);
                    // Undoing the move restores the array for the next alternative.
                    p_array[index].X = current.X;
                  }
                  newX = FTConnector.FreeRightX(p_sorted_rects_right, lr_rect_count, rect.X + rect.Width + 8.0, current.Y) + spacing;
                  hash = FTConnector.HashAfterMoveX(p_array, index, newX, p_hash);
                  if (!done.ContainsKey(hash))
                  {
                    double length = FTConnector.MovePointX(p_array, rects, rect_count, lenBefore, index, newX);
                    FTConnector.OptimizeRoute(p_array, array_len, index + 1, rects, rect_count, rek + 1, done, true, ref best_res, p_best_points, length, hash, rect_grid, p_sorted_rects_left, p_sorted_rects_right, lr_rect_count, p_sorted_rects_top, p_sorted_rects_bottom, tb_rect_count);
                    p_array[index].X = current.X;
                  }
                }
                if (index > 1 && previousVertical && nextVertical)
                {
                  double newY = FTConnector.FreeTopY(p_sorted_rects_top, tb_rect_count, current.X, previous.X, rect.Y - 8.0) - spacing;
                  int hash = FTConnector.HashAfterSegmentMoveY(p_array, index, newY, p_hash);
                  if (!done.ContainsKey(hash))
                  {
                    double length = FTConnector.MoveSegmentY(p_array, rects, rect_count, lenBefore, index, newY);
                    FTConnector.OptimizeRoute(p_array, array_len, index + 1, rects, rect_count, rek + 1, done, true, ref best_res, p_best_points, length, hash, rect_grid, p_sorted_rects_left, p_sorted_rects_right, lr_rect_count, p_sorted_rects_top, p_sorted_rects_bottom, tb_rect_count);
                    p_array[index].Y = p_array[index - 1].Y = current.Y;
                  }
                  newY = FTConnector.FreeBottomY(p_sorted_rects_bottom, tb_rect_count, current.X, previous.X, rect.Y + rect.Height + 8.0) + spacing;
                  hash = FTConnector.HashAfterSegmentMoveY(p_array, index, newY, p_hash);
                  if (!done.ContainsKey(hash))
                  {
                    double length = FTConnector.MoveSegmentY(p_array, rects, rect_count, lenBefore, index, newY);
                    FTConnector.OptimizeRoute(p_array, array_len, index + 1, rects, rect_count, rek + 1, done, true, ref best_res, p_best_points, length, hash, rect_grid, p_sorted_rects_left, p_sorted_rects_right, lr_rect_count, p_sorted_rects_top, p_sorted_rects_bottom, tb_rect_count);
                    p_array[index].Y = p_array[index - 1].Y = current.Y;
                  }
                }
              }
              // Vertical counterparts: slide a point inside a vertical run along Y, or slide the
              // vertical segment between two horizontal ones along X.
              if (currentVertical)
              {
                if (nextVertical)
                {
                  double newY = FTConnector.FreeTopY(p_sorted_rects_top, tb_rect_count, current.X, rect.Y - 8.0) - spacing;
                  int hash = FTConnector.HashAfterMoveY(p_array, index, newY, p_hash);
                  if (!done.ContainsKey(hash))
                  {
                    double length = FTConnector.MovePointY(p_array, rects, rect_count, lenBefore, index, newY);
                    FTConnector.OptimizeRoute(p_array, array_len, index + 1, rects, rect_count, rek + 1, done, true, ref best_res, p_best_points, length, hash, rect_grid, p_sorted_rects_left, p_sorted_rects_right, lr_rect_count, p_sorted_rects_top, p_sorted_rects_bottom, tb_rect_count);
                    p_array[index].Y = current.Y;
                  }
                  newY = FTConnector.FreeBottomY(p_sorted_rects_bottom, tb_rect_count, current.X, rect.Y + rect.Height + 8.0) + spacing;
                  hash = FTConnector.HashAfterMoveY(p_array, index, newY, p_hash);
                  if (!done.ContainsKey(hash))
                  {
                    double length = FTConnector.MovePointY(p_array, rects, rect_count, lenBefore, index, newY);
                    FTConnector.OptimizeRoute(p_array, array_len, index + 1, rects, rect_count, rek + 1, done, true, ref best_res, p_best_points, length, hash, rect_grid, p_sorted_rects_left, p_sorted_rects_right, lr_rect_count, p_sorted_rects_top, p_sorted_rects_bottom, tb_rect_count);
                    p_array[index].Y = current.Y;
                  }
                }
                if (index > 1 && previousHorizontal && nextHorizontal)
                {
                  double newX = FTConnector.FreeLeftX(p_sorted_rects_left, lr_rect_count, rect.X - 8.0, previous.Y, current.Y) - spacing;
                  int hash = FTConnector.HashAfterSegmentMoveX(p_array, index, newX, p_hash);
                  if (!done.ContainsKey(hash))
                  {
                    double length = FTConnector.MoveSegmentX(p_array, rects, rect_count, lenBefore, index, newX);
                    FTConnector.OptimizeRoute(p_array, array_len, index + 1, rects, rect_count, rek + 1, done, true, ref best_res, p_best_points, length, hash, rect_grid, p_sorted_rects_left, p_sorted_rects_right, lr_rect_count, p_sorted_rects_top, p_sorted_rects_bottom, tb_rect_count);
                    p_array[index].X = p_array[index - 1].X = current.X;
                  }
                  newX = FTConnector.FreeRightX(p_sorted_rects_right, lr_rect_count, rect.X + rect.Width + 8.0, previous.Y, current.Y) + spacing;
                  hash = FTConnector.HashAfterSegmentMoveX(p_array, index, newX, p_hash);
                  if (!done.ContainsKey(hash))
                  {
                    double length = FTConnector.MoveSegmentX(p_array, rects, rect_count, lenBefore, index, newX);
                    FTConnector.OptimizeRoute(p_array, array_len, index + 1, rects, rect_count, rek + 1, done, true, ref best_res, p_best_points, length, hash, rect_grid, p_sorted_rects_left, p_sorted_rects_right, lr_rect_count, p_sorted_rects_top, p_sorted_rects_bottom, tb_rect_count);
                    p_array[index].X = p_array[index - 1].X = current.X;
                  }
                }
              }
            }
          }
        }
      }
      return best_res;
    }

    /// <summary>
    /// Cable metadata for a connector; AssignFunction fills symbolType, description and leftSide
    /// for electric labels.
    /// </summary>
    public class CableProperties
    {
      public string symbolType;
      public string description;
      public bool editable;
      public bool locked;
      public bool hidden;
      public long cableId;
      public long fromId;
      public long toId;
      public string labelContent;

      /// <summary>
      /// Member-wise copy; all fields are strings, numbers or booleans, so the copy changes
      /// independently.
      /// </summary>
      public FTConnector.CableProperties Clone() => (FTConnector.CableProperties) this.MemberwiseClone();

      /// <summary>
      /// These four flags start true.
      /// </summary>
      public bool showKvFlowVal = true;
      public bool hideLabelInfoOnHeightWidthRatio = true;
      public bool leftSide = true;
      public bool targetLineVisible = true;
    }

    public partial class ConnectorGraphics
    {
      /// <summary>
      /// Local position of the connector inside the component, before layer and component
      /// transforms; AddFlowMarker moves it onto an arrow tip.
      /// </summary>
      public PointD position;
      /// <summary>
      /// Position before a flow arrow moved the connector; RemoveFlowMarker restores from it and
      /// GetPosition measures from it.
      /// </summary>
      public PointD savedPosition;
      public SizeD extent;
      public double weight;
      public int Layer;
      public FTConnector.ConnectorGraphics.State currentState;
      public FTConnector.ConnectorGraphics.State previousState;
      /// <summary>
      /// Bit set of SpecialState values.
      /// </summary>
      private int specialStates;

      /// <summary>
      /// Alias of currentState; previousState is not touched here.
      /// </summary>
      public FTConnector.ConnectorGraphics.State state
      {
        get => this.currentState;
        set => this.currentState = value;
      }

      /// <summary>
      /// True when all bits of state are set, so None, being 0, always matches, and a combined
      /// value needs every one of its bits.
      /// </summary>
      public bool HasSpecialState(FTConnector.ConnectorGraphics.SpecialState state)
      {
        return (this.specialStates & (int) state) == (int) state;
      }

      /// <summary>
      /// True when any listed state is present; an empty array gives false.
      /// </summary>
      public bool HasSpecialState(FTConnector.ConnectorGraphics.SpecialState[] states)
      {
        foreach (FTConnector.ConnectorGraphics.SpecialState state in states)
        {
          if (this.HasSpecialState(state))
            return true;
        }
        return false;
      }

      public bool HasNoSpecialState
      {
        get => this.specialStates == 0;
      }

      public void SetSpecialState(FTConnector.ConnectorGraphics.SpecialState state)
      {
        this.specialStates |= (int) state;
      }

      public void ClearSpecialState(FTConnector.ConnectorGraphics.SpecialState state)
      {
        this.specialStates &= ~(int) state;
      }

      /// <summary>
      /// Keeps only the bits that are also set in mask.
      /// </summary>
      public void MaskSpecialStates(int mask) => this.specialStates &= mask;

      public void ResetSpecialStates() => this.specialStates = 0;

      /// <summary>
      /// Member-wise copy, used by FTConnector.Clone.
      /// </summary>
      public FTConnector.ConnectorGraphics Clone()
      {
        return (FTConnector.ConnectorGraphics) this.MemberwiseClone();
      }

      /// <summary>
      /// New connectors are visible; most attachment queries here ignore invisible ones.
      /// </summary>
      public bool visible = true;

      public enum State
      {
        Normal,
        Selected,
        _f12e0_,
        _f12df_,
      }

      /// <summary>
      /// Powers of two, so several states can be combined in specialStates.
      /// </summary>
      public enum SpecialState
      {
        None = 0,
        OpenPneumatic = 1,
        OpenElectric = 2,
        OpenHydraulic = 4,
        OpenMechanical = 8,
        Flagged = 16, // 0x00000010
        DoubleIds = 32, // 0x00000020
        GrafcetConnection = 64, // 0x00000040
        IncompatibleConnection = 128, // 0x00000080
        ConIntersect = 256, // 0x00000100
        OpenDigital = 512, // 0x00000200
        AnimatedHighlighted = 1024, // 0x00000400
        DoubleObjectReferences = 2048, // 0x00000800
        _f4095_ = 4096,
      }
    }

    /// <summary>
    /// Fixed-size table of visited route states for OptimizeRoute. A key maps to slot |key| mod
    /// length, and a slot counts as filled when it holds a nonzero value. So keys with the same
    /// remainder share a slot, and a stored 0 reads as absent. Math.Abs throws OverflowException
    /// for int.MinValue.
    /// </summary>
    public class HashCache
    {
      private double[] array;
      /// <summary>
      /// The constructor replaces this default length.
      /// </summary>
      private int len = 10000;

      public HashCache(int l)
      {
        this.len = l;
        this.array = new double[this.len];
      }

      public bool ContainsKey(int key) => this.array[Math.Abs(key) % this.len] != 0.0;

      public void Add(int key, double val) => this.array[Math.Abs(key) % this.len] = val;
    }

    /// <summary>
    /// Orders by descending X. The difference is truncated to int, so X values less than 1 apart
    /// compare equal: 10.4 and 10.9 give 0.
    /// </summary>
    public class LeftComparer : IComparer<RectangleD>
    {
      public int Compare(RectangleD a, RectangleD b)
      {
        return -(int) (a.X - b.X);
      }
    }

    /// <summary>
    /// Orders by ascending right edge, truncated the same way.
    /// </summary>
    public class RightComparer : IComparer<RectangleD>
    {
      public int Compare(RectangleD a, RectangleD b)
      {
        return (int) (a.X + a.Width - b.X - b.Width);
      }
    }

    /// <summary>
    /// Orders by descending Y, truncated the same way.
    /// </summary>
    public class TopComparer : IComparer<RectangleD>
    {
      public int Compare(RectangleD a, RectangleD b)
      {
        return -(int) (a.Y - b.Y);
      }
    }

    /// <summary>
    /// Orders by ascending bottom edge, truncated the same way.
    /// </summary>
    public class BottomComparer : IComparer<RectangleD>
    {
      public int Compare(RectangleD a, RectangleD b)
      {
        return (int) (a.Y + a.Height - b.Y - b.Height);
      }
    }

    /// <summary>
    /// Side of the component a connector sits on. Center means no edge, and GetPosition never
    /// returns Unknown or Auto.
    /// </summary>
    public enum Pos
    {
      Left,
      Right,
      Top,
      Bottom,
      Center,
      Unknown,
      Auto,
      /// <summary>
      /// Shares the value 0 with Left, so it compares equal to Left everywhere.
      /// </summary>
      _f3a9d_ = Left,
    }

    /// <summary>
    /// NA is the zero value, so a default FittingType is NA, not None; the connector field
    /// therefore starts explicitly at None.
    /// </summary>
    public enum FittingType
    {
      NA,
      None,
      BlindPlug,
      _e1ce_,
      _e1cf_,
      Silencer,
      _e1d0_,
      _e1d1_,
      _e1d2_,
      Fitting,
      _f33ae_,
    }
  }
}
