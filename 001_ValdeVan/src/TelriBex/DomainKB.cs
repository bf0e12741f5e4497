/*
 * Computes where the text labels of a drawn component go: one for the component's designation and
 * one per connector, each with alignment flags and a font name. Positions come from one of three
 * sources. The first is a knowledge base read from an XML stream at construction, keyed by
 * lower-cased symbol name. The second is a temporary entry built from a component's attribute
 * string. Otherwise hard-coded fallbacks by domain apply, with a special table for the symbol
 * CONFDV. Every offset passes through offset(), which multiplies it by the font scale factor that
 * the public determineTextPositions stores on the instance at each call. Parse errors are appended
 * to the static ErrorMessages and raised as exceptions, which determineTextPositions turns into a
 * null result.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Globalization;

namespace TelriBex
{
  public class DomainKB
  {
    /// <summary>
    /// Shared by every instance and cleared by each constructor; the parse steps append one line
    /// per syntax error before throwing.
    /// </summary>
    public static string ErrorMessages = "";

    /// <summary>
    /// Z is another name for Other, so the two compare equal.
    /// </summary>
    public enum FTDomain {P, H, E, Other, Z = Other}

    public class FTComponent
    {
      public long ID;
      public string symbolName;
      public double width; // Pixels.
      public double height; // Pixels.
      public string fts_componentType;
      public string fts_compAttr;
      public FTDomain domain;
      public FTConnector[] connectors;
    }

    public class FTConnector
    {
      public long ID;
      public double x; // Pixels. x pos of conn, relative to component top-left.
      public double y; // Pixels.
      public FTDomain domain;
      public string MoGateMapping;

      public override string ToString()
      {
        return "[" + this.ID.ToString() + "] " + this.domain.ToString() + " (" + x.ToString() + ";" + y.ToString() + ")";
      }
    }

    public class FTSignalUsage
    {
      public long ID; // Object ID. Can be a component or a connector.
      public double x; // Text pos in pixels, relative to object top-left.
      public double y; // Text pos in pixels, relative to component top-left.
      /// <summary>
      /// Every position routine here fills this with the font name, not a size.
      /// </summary>
      public string fsizeStr;
      public Alignment alignment;
      public string displayText;
      // The connector's label under the name the label placement reads it by.
      public string usedName { get { return displayText; } set { displayText = value; } }

      public override string ToString()
      {
        return "{ID: " + this.ID.ToString() + " # " + this.displayText + " # " + x.ToString() + ";" + y.ToString() + " " + this.alignment.ToString() + "}";
      }
    }

    /// <summary>
    /// One parsed position from the knowledge base. x and y are unscaled offsets. relative is true
    /// for compass positions, which are measured from the matching edge or centre of the body, and
    /// false for "x/y" positions, which are measured from the top-left corner.
    /// </summary>
    private class UserDefinedTextPosition
    {
      public double x;
      public double y;
      public string displayText;
      public bool relative;

      public override string ToString()
      {
        return "{"
        + (this.relative ? "relative: " : "")
        + x.ToString() + ";" + y.ToString() +  "}";
      }
    }

    /// <summary>
    /// Each value combines one horizontal bit (Left, CenterH, Right) with one vertical bit (Top,
    /// CenterV, Bottom). Center is both middle bits, and it is what alignmentFromOffset returns for
    /// NaN offsets.
    /// </summary>
    [Flags]
    public enum Alignment {Left=1, CenterH=2, Right=4, Top=8, CenterV=16, Bottom=32, Center=CenterH | CenterV};

    /// <summary>
    /// Keyed by lower-cased symbol name. Element 0 holds the designation position, and element i+1
    /// holds the position for the i-th connector in sorted order.
    /// </summary>
    Dictionary<string, UserDefinedTextPosition[]> textPosOfSymbol;

    public class ConnectorLabel
    {
      public long ID;
      public string label;

      public override string ToString()
      {
        return "[" + this.ID.ToString() + "] " + this.label;
      }

    }

    /// <summary>
    /// Set by each determineTextPositions call and read by offset(), so it scales every offset
    /// computed during that call until the next call replaces it.
    /// </summary>
    double GlobalFontScaleFactor = 1.0;

    /// <summary>
    /// With a null stream the table stays empty, so every lookup falls back to the hard-coded
    /// positions. Parse errors from the stream propagate out of the constructor.
    /// </summary>
    public DomainKB(Stream domainKbStream)
    {
      DomainKB.ErrorMessages = "";
      textPosOfSymbol = new Dictionary<string, UserDefinedTextPosition[]>();
      if (domainKbStream != null)
      {
        this.parseKB(domainKbStream);
      }
    }

    /// <summary>
    /// Returns one FTSignalUsage per label, with index 0 for the designation and i+1 for connector
    /// i, or null if any step throws. component.symbolName is swapped for a temporary name while a
    /// temporary entry is in use, and it is restored on every exit.
    /// </summary>
    public FTSignalUsage[] determineTextPositions(FTComponent component, double fontScaleFactor, bool useDomainKB)
    {
      FTSignalUsage[] textPositions = null;
      this.GlobalFontScaleFactor = fontScaleFactor;

      string originalSymbolName = component.symbolName;
      UserDefinedTextPosition[] userDefinedTextPositions;
      // A temporary entry is only built when the component has both a type and an attribute string
      // and its own symbol name is empty or absent from the table. The attribute string then
      // serves as the connector list; for example, "A,e;B,s" gives labels A and B, placed east and
      // south of their connectors.
      if (useDomainKB && !string.IsNullOrEmpty(component.fts_componentType) && !string.IsNullOrEmpty(component.fts_compAttr))
      {
        // Create a temporary symbol name that does not conflict with existing symbol names defined in the KB.
        if ((string.IsNullOrEmpty(component.symbolName) ||
             (!textPosOfSymbol.TryGetValue(component.symbolName.ToLowerInvariant(), out userDefinedTextPositions))))
        {
          // The temporary entry stays in textPosOfSymbol afterwards and is overwritten by the next
          // component that needs one.
          component.symbolName = "@XYZ_53784!";
          try
          {
            this.defineUserTextPositionsForSymbol(component.symbolName, component.domain, "", "", component.fts_componentType, component.fts_compAttr);
          }
          catch
          {
            // A malformed attribute string ends the call with null, and the error text stays in
            // ErrorMessages.
            component.symbolName = originalSymbolName;
            return null;
          }
        }
      }

      try
      {
        // A null connector array means the component has only a designation label.
        if (component.connectors == null)
        {
          textPositions = this.determineOnlyIdTextPosition(component, useDomainKB);
        }
        else
        {
          // The array has one slot more than there are connectors, because slot 0 holds the
          // designation.
          textPositions = new FTSignalUsage[component.connectors.Length + 1];
          for (int i = 0; i < textPositions.Length; i++)
          {
            textPositions[i] = new DomainKB.FTSignalUsage();
          }

          // The table entry is only used when it has exactly one position per connector plus one
          // for the designation. Any other count sends every label to the fallbacks.
          if (useDomainKB &&
            !string.IsNullOrEmpty(component.symbolName) &&
            (textPosOfSymbol.TryGetValue(component.symbolName.ToLowerInvariant(), out userDefinedTextPositions)) &&
            userDefinedTextPositions != null &&
            userDefinedTextPositions.Length == component.connectors.Length + 1)
          {
            textPositions = this.determineTextPositions(component, textPositions, userDefinedTextPositions);
          }
          else
          {
            this.determineComponentTextPosition(component, textPositions[0]); // Fallback
            for (int i = 0; i < component.connectors.Length; i++)
            {
              this.determineConnectorTextPosition(component, i, textPositions[i+1]); // Fallback
            }
          }
        }
      }
      catch
      {
        component.symbolName = originalSymbolName;
        textPositions = null;
      }
      
      // Restores the name on the success path too; the catch above already does so for failures.
      component.symbolName = originalSymbolName;
      return textPositions;
    }

    /// <summary>
    /// Connector label distance in unscaled units; defineTextPositionOfConnector uses 3.0 instead
    /// when placing a designation.
    /// </summary>
    static double connectorOffset
    {
      get
      {
        return 1.0;
      }
    }

    /// <summary>
    /// Fallback designation position. E-domain components get the label at x = width + 3 scaled and
    /// at half the height, aligned left and vertically centred. Other components get it at (-1, 4)
    /// scaled, aligned right and bottom.
    /// </summary>
    void determineComponentTextPosition(FTComponent component, FTSignalUsage textPosition)
    {
      textPosition.ID = component.ID;
      double w = component.width;
      double h = component.height;

      if (component.domain == FTDomain.E)
      {
        textPosition.x = w + offset(3);
        textPosition.y = 0.5 * h;
        textPosition.alignment = Alignment.Left | Alignment.CenterV;
      }
      else
      {
        textPosition.x = offset(-1);
        textPosition.y = offset(4);
        textPosition.alignment = Alignment.Right | Alignment.Bottom;
      }
      textPosition.fsizeStr = fontName;
    }

    /// <summary>
    /// Unlike the connector case, any non-empty table entry is accepted here. Only its first
    /// element is used, because determineTextPositions returns early for a one-slot array.
    /// </summary>
    FTSignalUsage[] determineOnlyIdTextPosition(FTComponent component, bool useDomainKB)
    {
      FTSignalUsage[] textPositions = new FTSignalUsage[1];
      textPositions[0] = new DomainKB.FTSignalUsage();

      UserDefinedTextPosition[] userDefinedTextPositions;
      if (useDomainKB &&
            !string.IsNullOrEmpty(component.symbolName) &&
            (textPosOfSymbol.TryGetValue(component.symbolName.ToLowerInvariant(), out userDefinedTextPositions)) &&
            userDefinedTextPositions != null && userDefinedTextPositions.Length > 0)
      {
        return this.determineTextPositions(component, textPositions, userDefinedTextPositions);
      }

      this.determineComponentTextPosition(component, textPositions[0]);

      return textPositions;
    }

    /// <summary>
    /// Fills the label for connector connIndex, taken from component.connectors in its current
    /// order, which determineTextPositions may already have sorted.
    /// </summary>
    void determineConnectorTextPosition(FTComponent component, int connIndex, FTSignalUsage textPosition)
    {
      FTConnector conn = component.connectors[connIndex];
      textPosition.ID = conn.ID;

      // CONFDV hard-wired stuff.
      if (component.symbolName == "CONFDV")
      {
        // Offsets stay zero unless a branch sets them. The compass branches borrow
        // defineTextPositionOfConnector in connector mode, where each step is connectorOffset
        // (1.0), so "s" gives (0, 1). The local vAlign collects any error text in place of
        // ErrorMessages.
        double offsetX = 0;
        double offsetY = 0;
        string vAlign = "";
        bool dummy;
        bool knownMapping = true;

        if (conn.MoGateMapping == "PL")
        {
          defineTextPositionOfConnector("dummy", DomainKB.FTDomain.P, "s", true, ref vAlign, out offsetX, out offsetY, out dummy);
          textPosition.alignment = Alignment.CenterH | Alignment.Top;
        }
        else if (conn.MoGateMapping == "PR")
        {
          defineTextPositionOfConnector("dummy", DomainKB.FTDomain.P, "s", true, ref vAlign, out offsetX, out offsetY, out dummy);
          textPosition.alignment = Alignment.CenterH | Alignment.Top;
        }
        else if (conn.MoGateMapping == "SEL")
        {
          defineTextPositionOfConnector("dummy", DomainKB.FTDomain.P, "sw", true, ref vAlign, out offsetX, out offsetY, out dummy);
          textPosition.alignment = Alignment.Right | Alignment.Top;
        }
        else if (conn.MoGateMapping == "PLE")
        {
          defineTextPositionOfConnector("dummy", DomainKB.FTDomain.P, "sw", true, ref vAlign, out offsetX, out offsetY, out dummy);
          textPosition.alignment = Alignment.Right | Alignment.Top;
        }
        else if (conn.MoGateMapping == "SER")
        {
          defineTextPositionOfConnector("dummy", DomainKB.FTDomain.P, "se", true, ref vAlign, out offsetX, out offsetY, out dummy);
          textPosition.alignment = Alignment.Left | Alignment.Top;
        }
        else if (conn.MoGateMapping == "PRE")
        {
          defineTextPositionOfConnector("dummy", DomainKB.FTDomain.P, "sw", true, ref vAlign, out offsetX, out offsetY, out dummy);
          textPosition.alignment = Alignment.Left | Alignment.Top;
        }
        else if (conn.MoGateMapping == "HL")
        {
          defineTextPositionOfConnector("dummy", DomainKB.FTDomain.H, "s", true, ref vAlign, out offsetX, out offsetY, out dummy);
          textPosition.alignment = Alignment.CenterH | Alignment.Top;
        }
        else if (conn.MoGateMapping == "HR")
        {
          defineTextPositionOfConnector("dummy", DomainKB.FTDomain.H, "s", true, ref vAlign, out offsetX, out offsetY, out dummy);
          textPosition.alignment = Alignment.CenterH | Alignment.Top;
        }
        else if (conn.MoGateMapping == "ML" || conn.MoGateMapping == "Y1")
        {
          defineTextPositionOfConnector("dummy", DomainKB.FTDomain.Other, "w", true, ref vAlign, out offsetX, out offsetY, out dummy);
          textPosition.alignment = Alignment.Right | Alignment.CenterV;
        }
        else if (conn.MoGateMapping == "MR" || conn.MoGateMapping == "Y2")
        {
          defineTextPositionOfConnector("dummy", DomainKB.FTDomain.Other, "e", true, ref vAlign, out offsetX, out offsetY, out dummy);
          textPosition.alignment = Alignment.Left | Alignment.CenterV;
        }
        else if (conn.MoGateMapping == "CON2.1")
        {
          // The CON mappings use a fixed vertical offset of 11 units in one direction or the
          // other, with no horizontal offset, and replace the label text with a digit.
          offsetY = 11;
          textPosition.alignment = Alignment.Right | Alignment.Bottom;
          textPosition.displayText = "2";
        }
        else if (conn.MoGateMapping == "CON2.2")
        {
          offsetY = -11;
          textPosition.alignment = Alignment.Right | Alignment.Top;
          textPosition.displayText = "1";
        }
        else if (conn.MoGateMapping == "CON3.1")
        {
          offsetY = 11;
          textPosition.alignment = Alignment.Right | Alignment.Bottom;
          textPosition.displayText = "2";
        }
        else if (conn.MoGateMapping == "CON3.2")
        {
          offsetY = -11;
          textPosition.alignment = Alignment.Right | Alignment.Top;
          textPosition.displayText = "1";
        }
        else if (conn.MoGateMapping == "CON3.3")
        {
          offsetY = -11;
          textPosition.alignment = Alignment.Left | Alignment.Top;
          textPosition.displayText = "3";
        }
        else if (conn.MoGateMapping == "CON4.1")
        {
          offsetY = 11;
          textPosition.alignment = Alignment.Right | Alignment.Bottom;
          textPosition.displayText = "4";
        }
        else if (conn.MoGateMapping == "CON4.2")
        {
          offsetY = -11;
          textPosition.alignment = Alignment.Right | Alignment.Top;
          textPosition.displayText = "1";
        }
        else if (conn.MoGateMapping == "CON4.3")
        {
          offsetY = -11;
          textPosition.alignment = Alignment.Left | Alignment.Top;
          textPosition.displayText = "3";
        }
        else if (conn.MoGateMapping == "CON4.4")
        {
          offsetY = 11;
          textPosition.alignment = Alignment.Left | Alignment.Bottom;
          textPosition.displayText = "2";
        }
        else if (conn.MoGateMapping == "CON5.1")
        {
          offsetY = 11;
          textPosition.alignment = Alignment.Right | Alignment.Bottom;
          textPosition.displayText = "4";
        }
        else if (conn.MoGateMapping == "CON5.2")
        {
          offsetY = -11;
          textPosition.alignment = Alignment.Right | Alignment.Top;
          textPosition.displayText = "5";
        }
        else if (conn.MoGateMapping == "CON5.3")
        {
          offsetY = -11;
          textPosition.alignment = Alignment.Right | Alignment.Top;
          textPosition.displayText = "1";
        }
        else if (conn.MoGateMapping == "CON5.4")
        {
          offsetY = 11;
          textPosition.alignment = Alignment.Right | Alignment.Bottom;
          textPosition.displayText = "2";
        }
        else if (conn.MoGateMapping == "CON5.5")
        {
          offsetY = -11;
          textPosition.alignment = Alignment.Left | Alignment.Top;
          textPosition.displayText = "3";
        }
        else
        {
          // Any other mapping falls through to the domain defaults below, the same path every
          // symbol other than CONFDV takes.
          knownMapping = false;
        }

        if (knownMapping)
        {
          // Offsets are scaled by the current font factor and added to the connector's own
          // position; for example, "HL" at connector (40, 20) with factor 2 lands at (40, 22).
          textPosition.x = conn.x + offset(offsetX);
          textPosition.y = conn.y + offset(offsetY);
          textPosition.fsizeStr = fontName;
          return;
        }
      }

      // default:
      if (conn.domain == FTDomain.E)
      {
        // E connectors put the label one scaled unit to the right of the connector, left-aligned.
        textPosition.x = conn.x + offset(connectorOffset);
        textPosition.y = conn.y;
        textPosition.alignment = Alignment.Left | Alignment.CenterV;
      }
      else if (conn.domain == FTDomain.Other)
      {
        // Other-domain labels move 3 scaled units outward from the vertical middle: a connector
        // left of the middle gets its label further left and right-aligned, and vice versa. For
        // example, width 60 and conn.x 10 give x = 7 at factor 1.
        textPosition.alignment = Alignment.CenterV;
        textPosition.y = conn.y;
        if (conn.x < component.width / 2.0)
        {
          textPosition.x = conn.x - offset(3.0);
          textPosition.alignment = textPosition.alignment | Alignment.Right;
        }
        else
        {
          textPosition.x = conn.x + offset(3.0);
          textPosition.alignment = textPosition.alignment | Alignment.Left;
        }
      }
      else
      {
        // P and H connectors put the label one scaled unit to the left of the connector,
        // right-aligned.
        textPosition.x = conn.x - offset(connectorOffset);
        textPosition.y = conn.y;
        textPosition.alignment = Alignment.Right | Alignment.CenterV;
      }

      textPosition.fsizeStr = fontName;
    }

    /// <summary>
    /// Turns lines of the form "key;label;label" into a map from key to label array; for example,
    /// "K;a;b" maps K to {a, b}. Empty lines, including the empty pieces between "\r" and "\n", are
    /// skipped, and a repeated key keeps its last line.
    /// </summary>
    static Dictionary<string, string[]> readConnectorLabelList(string connectorLabelList)
    {
      string[] lines = connectorLabelList.Split(new char[] { '\n', '\r' });
      char[] SEPARATOR = new[] { ';' };
      Dictionary<string, string[]> lists = new Dictionary<string, string[]>();
      try
      {
        foreach (string line in lines)
        {
          if (line == "") continue;
          string[] fields = line.Split(SEPARATOR);
          string[] connLabels = new string[fields.Length - 1];
          Array.Copy(fields, 1, connLabels, 0, connLabels.Length);
          lists[fields[0]] = connLabels;
        }
      }
      catch
      {
        lists = null;
      }
      return lists;
    }

    /// <summary>
    /// Connectors whose y values differ by less than 1 count as one row. Within a row the x
    /// difference is truncated to int, so x values less than 1 apart compare equal. For example, c1
    /// at (30, 10.2) against c2 at (5, 10.8) returns 25, so c2 sorts first.
    /// </summary>
    static int compareConnectors(FTConnector c1, FTConnector c2)
    {
      // Within a rotation-equivalence class, i.e. a set of connectors whose
      // y-coordinates differ less than 1, arrange connectors such that:
      // left-most connector < right-most connector.
      // Relevant for CONFDV component.

      if (Math.Abs(c1.y - c2.y) < 1.0)
      {
        return (int) (c1.x - c2.x);
      }
      if (c1.y < c2.y)
      {
        return -1;
      }
      return 1;
    }

    /// <summary>
    /// Applies a table entry. Slot 0 comes from the designation position, and slots 1..n come from
    /// the entry's connector positions, matched to the connectors after sorting them with
    /// compareConnectors.
    /// </summary>
    FTSignalUsage[] determineTextPositions(FTComponent component, FTSignalUsage[] textPositions, UserDefinedTextPosition[] userDefinedTextPositions)
    {
      // First, determine the component designation's text position.
      double offsetX = this.offset(userDefinedTextPositions[0].x);
      // Both offsets are scaled before the alignment test, so the 0.5 thresholds in
      // alignmentFromOffset apply to scaled values.
      double offsetY = this.offset(userDefinedTextPositions[0].y);
      double w = component.width;
      double h = component.height;
      Alignment align;
      // A compass (relative) position is judged by the sign of its own offset; an "x/y" position
      // is judged by its place relative to the body centre. For example, "4/-2" parses to (3,
      // -1.5). With width 20 and height 10 the test uses (-7, -6.5), which gives Right | Bottom,
      // and the label anchors at (3, -1.5).
      if (userDefinedTextPositions[0].relative)
      {
        align = alignmentFromOffset(offsetX, offsetY);
      }
      else
      {
        align = alignmentFromOffset(offsetX - w / 2.0, offsetY - h / 2.0);
      }
      // A centred or NaN result becomes Left | Top, and the branches below then apply the Left and
      // Top rules.
      if (align == Alignment.Center)
      {
        align = Alignment.Left | Alignment.Top;
      }
      // For relative positions, a Left anchor is measured from the right edge (plus w) and a Top
      // anchor from the far edge in y (plus h). Right and Bottom anchors stay at the raw offset
      // from the top-left corner.
      if ((align & Alignment.Right) != 0)
      {
        textPositions[0].x = offsetX;
      }
      else if ((align & Alignment.Left) != 0)
      {
        textPositions[0].x = offsetX + (userDefinedTextPositions[0].relative ? w : 0.0);
      }
      else if ((align & Alignment.CenterH) != 0)
      {
        textPositions[0].x = offsetX + (userDefinedTextPositions[0].relative ? w / 2.0 : 0.0);
      }

      if ((align & Alignment.Bottom) != 0)
      {
        textPositions[0].y = offsetY;
      }
      else if ((align & Alignment.Top) != 0)
      {
        textPositions[0].y = offsetY + (userDefinedTextPositions[0].relative ? h : 0.0);
      }
      else if ((align & Alignment.CenterV) != 0)
      {
        textPositions[0].y = offsetY + (userDefinedTextPositions[0].relative ? h / 2.0 : 0.0);
      }
      textPositions[0].ID = component.ID;
      textPositions[0].alignment = align;
      textPositions[0].fsizeStr = fontName;
      textPositions[0].displayText = userDefinedTextPositions[0].displayText;
      // For example, the non-E default "nw" is (-1, -1) and relative, which gives Right | Bottom
      // at (-1, -1). This shift then moves y to 4 at factor 1, matching the fallback in
      // determineComponentTextPosition.
      if ((align & Alignment.Right) != 0 && (align & Alignment.Bottom) != 0 && userDefinedTextPositions[0].relative)
      {
        // Account for two-line text.
        textPositions[0].y += offset(5.0);
      }

      if (textPositions.Length == 1)
      {
        // For a signal component with only one connector.
        return textPositions;
      }

      // Sort connectors: left-to-right /top-down.
      FTConnector[] sortedConns = component.connectors;
      // Sorts the component's own array in place. component.connectors keeps this order after the
      // call, and the fallback below, which indexes component.connectors, sees the same order.
      Array.Sort(sortedConns, compareConnectors);

      // Assign text-pos for each conn.
      for (int i = 0; i < sortedConns.Length; i++)
      {
        // Connectors beyond the entry's stored positions fall back to the domain default.
        if (i + 1 >= userDefinedTextPositions.Length)
        {
          determineConnectorTextPosition(component, i, textPositions[i + 1]);
        }
        else
        {
          UserDefinedTextPosition ldef = userDefinedTextPositions[i + 1];
          FTSignalUsage tpos = textPositions[i + 1];
          FTConnector conn = sortedConns[i];
          tpos.ID = conn.ID;
          // Alignment uses the unscaled offset, while the anchor uses the scaled one; for example,
          // "e" (1, 0) gives Left | CenterV.
          tpos.alignment = alignmentFromOffset(ldef.x, ldef.y);
          tpos.x = conn.x + offset(ldef.x);
          tpos.y = conn.y + offset(ldef.y);
          tpos.fsizeStr = fontName;
          tpos.displayText = ldef.displayText;
        }
      }

      return textPositions;
    }

    /// <summary>
    /// Loads the whole XML document. A root element other than fluidtools throws, and only the
    /// first section whose type is symbol-specification is read; any later ones are ignored.
    /// </summary>
    void parseKB(Stream domainKbStream)
    {
      XmlDocument xmlFTKB = new XmlDocument();
      xmlFTKB.Load(domainKbStream);
      XmlElement ft = xmlFTKB.DocumentElement;
      if (ft.Name != "fluidtools") throw new Exception();
      foreach (XmlElement sec in ft.SelectNodes("section"))
      {
        if (sec.GetAttribute("type") == "symbol-specification")
        {
          parseSymbolsNode(sec);
          return;
        }
      }
    }

    private static char[] symbolsSplitter ="; ".ToCharArray();
    /// <summary>
    /// A fixed en-US number format, so "x/y" values always use a period as the decimal separator
    /// whatever the current culture.
    /// </summary>
    private static System.Globalization.NumberFormatInfo usNFI = new CultureInfo("en-US", false).NumberFormat;
    private static string fontName = "Arial";

    void parseSymbolsNode(XmlElement node)
    {
      foreach (XmlElement sym in node.SelectNodes("symbol"))
      {
        parseSymbolNode(sym);
      }
    }

    /// <summary>
    /// Reads the symbol element's name, domain, designation-pos, designation and connectors
    /// attributes. Missing attributes read as empty strings, so an absent designation-pos takes the
    /// domain default. A later symbol with the same name, in any letter case, replaces an earlier
    /// one.
    /// </summary>
    void parseSymbolNode(XmlElement symbolNode)
    {
      string symbolName = symbolNode.GetAttribute("name");
      List<UserDefinedTextPosition> allTextPositions = new List<UserDefinedTextPosition>();
      UserDefinedTextPosition componentPos = new UserDefinedTextPosition();
      FTDomain domain = this.parseDomain(symbolNode.GetAttribute("domain"));
      defineTextPositionOfConnector(symbolName, domain, symbolNode.GetAttribute("designation-pos"), false, ref DomainKB.ErrorMessages, out componentPos.x, out componentPos.y, out componentPos.relative);
      componentPos.displayText = symbolNode.GetAttribute("designation");
      allTextPositions.Add(componentPos);
      string connectorsStr = symbolNode.GetAttribute("connectors");
      if (connectorsStr.Trim() != "")
      {
        this.defineConnectorPositions(symbolName, connectorsStr, allTextPositions);
      }

      if (allTextPositions != null)
      {
        textPosOfSymbol[symbolName.ToLowerInvariant()] = allTextPositions.ToArray();
      }
    }

    /// <summary>
    /// Builds the same kind of entry as parseSymbolNode from plain strings and stores it under the
    /// lower-cased name, replacing any entry already there.
    /// </summary>
    void defineUserTextPositionsForSymbol(string symbolName,
                                          FTDomain domain,
                                          string componentDesignationTextPosition,
                                          string componentDesignation,
                                          string fts_componentType,
                                          string connectorsWithTextPos)
    {
      List<DomainKB.UserDefinedTextPosition> newTextPositions = new List<DomainKB.UserDefinedTextPosition>();
      UserDefinedTextPosition componentPos = new UserDefinedTextPosition();
      // The designation goes to the given position (the domain default when empty), and the
      // attribute string is the list of connector labels.
      DomainKB.defineTextPositionOfConnector(symbolName, domain, componentDesignationTextPosition, false, ref DomainKB.ErrorMessages, out componentPos.x, out componentPos.y, out componentPos.relative);
      componentPos.displayText = componentDesignation;
      newTextPositions.Add(componentPos);

      if (connectorsWithTextPos.Trim() != "")
      {
        this.defineConnectorPositions(symbolName, connectorsWithTextPos, newTextPositions);
      }

      if (newTextPositions != null)
      {
        textPosOfSymbol[symbolName.ToLowerInvariant()] = newTextPositions.ToArray();
      }

      return;
    }

    /// <summary>
    /// Expects "label,pos" pairs separated by ';', each read in connector mode with domain E, so an
    /// empty pos means "e". A pair without exactly one comma records error (1) and throws; this
    /// includes the empty piece after a trailing ';'.
    /// </summary>
    private void defineConnectorPositions(string symbolName, string connectorsStr, List<UserDefinedTextPosition> newTextPositions)
    {
      string[] connectorsAndTextPos = connectorsStr.Split(new[] { ';' });
      char[] COMMA = new[] { ',' };

      foreach (string cur in connectorsAndTextPos)
      {
        string[] sTmp1 = cur.Split(COMMA);
        if (sTmp1 == null || sTmp1.Length != 2)
        {
          ErrorMessages += "Syntax error (1) in 'connectors' attribute of symbol " + symbolName + "\n";
          throw new Exception();
        }
        UserDefinedTextPosition connectorDef = new UserDefinedTextPosition();
        connectorDef.displayText = sTmp1[0];
        bool dummy;
        defineTextPositionOfConnector(symbolName, FTDomain.E, sTmp1[1], true, ref DomainKB.ErrorMessages, out connectorDef.x, out connectorDef.y, out dummy);
        newTextPositions.Add(connectorDef);
      }
    }

    /// <summary>
    /// Case-insensitive; anything other than p, h or e, including an empty attribute, maps to
    /// Other.
    /// </summary>
    FTDomain parseDomain(string domain)
    {
      domain = domain.ToLowerInvariant();
      if (domain == "p")
      {
        return FTDomain.P;
      }
      else if (domain == "h")
      {
        return FTDomain.H;
      }
      else if (domain == "e")
      {
        return FTDomain.E;
      }
      else
      {
        return FTDomain.Other;
      }
    }

    /// <summary>
    /// Scales an unscaled offset by the factor stored by the current determineTextPositions call.
    /// </summary>
    double offset(double offset)
    {
      return this.GlobalFontScaleFactor * offset;
    }

    /// <summary>
    /// Turns a position string into unscaled offsets. Compass words give fixed steps, and anything
    /// else must be "x/y" in en-US numbers, which is scaled by 0.75 and marked non-relative.
    /// Designations (isConnector false) step 3 straight and 1 diagonally and count as relative;
    /// connectors step 1 in both cases. Positive y is the "s" direction.
    /// </summary>
    static void defineTextPositionOfConnector(string symbolName, FTDomain domain, string posStr, bool isConnector, ref string ErrorMessages, out double x, out double y, out bool relativePos)
    {
      x = y = double.NaN;
      relativePos = !isConnector;
      double connectorOffset = (isConnector ? DomainKB.connectorOffset : 3.0);
      double diag = (isConnector ? DomainKB.connectorOffset : 1.0);
      posStr = posStr.Trim().ToLowerInvariant();
      // An empty string takes a default: connectors always get "e", and designations get "w" for E
      // and "nw" otherwise, so "nw" gives (-1, -1).
      if (string.IsNullOrEmpty(posStr))
      {
        if (domain == FTDomain.E)
        {
          posStr = (isConnector ? "e" : "w");
        }
        else
        {
          posStr = (isConnector ? "e" : "nw");
        }
      }

      if (posStr == "n")
      {
        x = 0.0;
        y = -connectorOffset;
      }
      else if (posStr == "ne")
      {
        x = diag;
        y = -diag;
      }
      else if (posStr == "e")
      {
        x = connectorOffset;
        y = 0.0;
      }
      else if (posStr == "se")
      {
        x = diag;
        y = diag;
      }
      else if (posStr == "s")
      {
        x = 0.0;
        y = connectorOffset;
      }
      else if (posStr == "sw")
      {
        x = -diag;
        y = diag;
      }
      else if (posStr == "w")
      {
        x = -connectorOffset;
        y = 0;
      }
      else if (posStr == "nw")
      {
        x = -diag;
        y = -diag;
      }
      else
      {
        // For example, "8/-4" gives (6, -3). A value without exactly one '/' adds error (2) and
        // throws, and a value with an unparsable half adds error (3) and throws.
        string[] vals = posStr.Split('/');
        if (vals == null || vals.Length != 2)
        {
          ErrorMessages += "Syntax error (2) in symbol " + symbolName + "\n";
          throw new Exception();
        }
        x = parseDouble(vals[0]) * 0.75;
        y = parseDouble(vals[1]) * 0.75;
        relativePos = false;
        if (Double.IsNaN(x) || Double.IsNaN(y))
        {
          ErrorMessages += "Syntax error (3) in symbol " + symbolName + "\n";
          throw new Exception();
        }
      }
      return;
    }

    /// <summary>
    /// Returns NaN for empty or unparsable text instead of throwing, leaving the caller to report
    /// it.
    /// </summary>
    private static double parseDouble(string str)
    {
      double res = double.NaN;
      if (!string.IsNullOrEmpty(str))
      {
        try
        {
          res = Double.Parse(str, usNFI);
        }
        catch
        {
          res = Double.NaN;
        }
      }
      return res;
    }

    /// <summary>
    /// A positive x beyond 0.5 gives Left, one below -0.5 gives Right, and anything between gives
    /// CenterH. y likewise gives Top, Bottom or CenterV, so (1, 0) gives Left | CenterV.
    /// </summary>
    static Alignment alignmentFromOffset(double x, double y)
    {
      if (double.IsNaN(x) || double.IsNaN(y))
      {
        return DomainKB.Alignment.Center;
      }

      DomainKB.Alignment align = 0;
      if (x > 0.5)
      {
        align |= DomainKB.Alignment.Left;
      }
      else if (x < -0.5)
      {
        align |= DomainKB.Alignment.Right;
      }
      else
      {
        align |= DomainKB.Alignment.CenterH;
      }

      if (y > 0.5)
      {
        align |= DomainKB.Alignment.Top;
      }
      else if (y < -0.5)
      {
        align |= DomainKB.Alignment.Bottom;
      }
      else
      {
        align |= DomainKB.Alignment.CenterV;
      }

      return align;
    }


  }
}
