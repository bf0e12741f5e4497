/*
 * Models a function diagram as a GraphicObject whose list from _f5818_ holds rows, free text
 * cells, marks (DiagramSignal) and signal lines, and keeps the diagram's width, height and row
 * layout in step as these change. Row operations (add, duplicate, delete, swap) move the free
 * objects and line points in the affected band. They then call _f5822_ and push a copy of the
 * diagram into a static ring buffer that Undo and Redo walk. Mouse and key handlers branch on the
 * static mode and cursorMode values set through SetMode and SetCursorMode, while SetMode and the
 * undo code work on the diagram in the static current field. The diagram can be written to and
 * read from a dsd XML element, wrapped into a fluidtools2 document, or rebuilt from an older token
 * list. The constructor assigns current, so creating a Dsd, for example while reading, makes it
 * the diagram that the static editing code works on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using GalriVia;

namespace FT_FunctionDiagram
{
  /// <summary>
  /// Diagramm mit funktioneller Beschreibung.
  /// </summary>
  partial class Dsd : GraphicObject
  {
    #region Konstanten

    /// <summary>
    /// Maximale Breite des Diagramms
    /// </summary>
    public const int MAX_WIDTH = 4850;
    /// <summary>
    /// Maximale Höhe des Diagramms
    /// </summary>
    public const int MAX_HEIGHT = 4850;
    public const int MIN_DISTANCE = 3;
    /// <summary>
    /// Fangtoleranz des Cursors an Signallinien
    /// </summary>
    public const int CURSOR_TOLERANCE = 5;
    /// <summary>
    /// Deckkraft der Füllung der Cursormarkierung
    /// </summary>
    public const int MARKER_FILL_ALPHA = 100;
    /// <summary>
    /// Identifikation des DSD-Objekts.
    /// </summary>
    public const int DSD = 1;
    #region Editiermodus (-> Dsd.Mode)

    /// <summary>
    /// Editiermodus (Marke einfügen)
    /// </summary>
    public const int MODE_MARK = 2;
    /// <summary>
    /// Also used as a cursor mode: SetCursorMode shows Cursors.SizeAll for 3.
    /// </summary>
    public const int MODE_MOVE = 3;
    /// <summary>
    /// Editiermodus (Signallinie einfügen)
    /// </summary>
    public const int MODE_SIGNAL_LINE = 4;
    public const int MODE_NODE = 5;
    /// <summary>
    /// As a cursor mode, 6 makes SetCursorMode show Cursors.No.
    /// </summary>
    public const int MODE_NOT_ALLOWED = 6;
    /// <summary>
    /// OnMouseDoubleClick leaves this mode and returns to mode 0; as a cursor mode it shows the
    /// form's transferFormatCursor.
    /// </summary>
    public const int MODE_TRANSFER_FORMAT = 16;
    /// <summary>
    /// Editiermodus (Text einfügen)
    /// </summary>
    public const int MODE_TEXT = 9;
    /// <summary>
    /// As a cursor mode, 7 shows the form's snappedCursor.
    /// </summary>
    public const int MODE_SNAPPED = 7;
    public const int MODE_CONFIRM = 8;
    /// <summary>
    /// Editiermodus (Übernahmeformat)
    /// </summary>
    public const int MODE_FORMAT = 17;
    /// <summary>
    /// Editiermodus (Description vertikal zentrieren)
    /// </summary>
    public const int MODE_CENTER_DESCRIPTION = 18;
    /// <summary>
    /// Editiermodus (Pfeilspitze vorn und hinten plazieren)
    /// </summary>
    public const int MODE_DOUBLE_ARROW = 19;
    /// <summary>
    /// Editiermodus (Verbindungslinie einfügen)
    /// </summary>
    public const int MODE_CONNECTION_LINE = 20;
    /// <summary>
    /// Editiermodus (Trenner einfügen)
    /// </summary>
    public const int MODE_SEPARATOR = 21;
    /// <summary>
    /// Editiermodus (Endmarkierung einfügen)
    /// </summary>
    public const int MODE_END_MARK = 22;
    /// <summary>
    /// Editiermodus (Separatorlinie einfügen)
    /// </summary>
    public const int MODE_SEPARATOR_LINE = 23;
    /// <summary>
    /// Cursor modes 10 to 13 make SetCursorMode show SizeNS, SizeNESW, SizeNWSE and SizeWE in that
    /// order.
    /// </summary>
    public const int MODE_RESIZE_NS = 10;
    public const int MODE_RESIZE_NESW = 11;
    /// <summary>
    /// Bearbeitung von Objekten verhindern
    /// </summary>
    public const int MODE_NO_EDIT = -1;
    /// <summary>
    /// keine Bearbeitung aber alle Fehlermeldungen unterdrücken
    /// </summary>
    public const int MODE_NO_EDIT_SILENT = -2;
    public const int MODE_DISABLED_3 = -3;
    public const int MODE_DISABLED_4 = -4;
    public const int MODE_DISABLED_5 = -5;
    public const int MODE_RESIZE_NWSE = 12;
    public const int MODE_RESIZE_WE = 13;
    /// <summary>
    /// Editiermodus (senkrechte Hilfslinie)
    /// </summary>
    public const int MODE_VERTICAL_LINE = 15;
    /// <summary>
    /// Editiermodus (waagerechte Hilfslinie)
    /// </summary>
    public const int MODE_HORIZONTAL_LINE = 14;
    public const int MODE_HELP = 24; // Hilfe

    #endregion
    /// <summary>
    /// Skalierung der Ausgabe
    /// </summary>
    public const double OUTPUT_SCALE = 0.5;

    /// <summary>
    /// Breite der leeren Spalte zwischen Beschreibungstexten und Skala
    /// </summary>
    public const int EMPTY_COLUMN_WIDTH = 0;
    /// <summary>
    /// Seitenzahl für FuDi
    /// </summary>
    public const int PAGE_COUNT = 3;
    /// <summary>
    /// Abstand der Beschreibungstexte untereinander
    /// </summary>
    public const int DESCRIPTION_SPACING = 10;
    /// <summary>
    /// Breite einer Spalte der Beschreibungstexte.
    /// </summary>
    public const int DESCRIPTION_COLUMN_WIDTH = 10;
    /// <summary>
    /// Zeichenfläche in x-Richtung
    /// </summary>
    public const int DRAWING_AREA_X = 20;
    /// <summary>
    /// Zeichenfläche in y-Richtung
    /// </summary>
    public const int DRAWING_AREA_Y = 18;
    /// <summary>
    /// Size of a newly inserted text cell; OnMouseDown and OnMouseMove use the literal values 80
    /// and 40 and centre the box on the cursor by subtracting half of each.
    /// </summary>
    public const int TEXT_BOX_WIDTH = 80;
    public const int TEXT_BOX_HEIGHT = 40;

    #region Indizes der Voreinstellungen

    /// <summary>
    /// Indices of the presets; SETTING_LAST is one past the highest index, so it equals the number
    /// of presets, 17.
    /// </summary>
    public const int SETTING_DIAGRAM_GRID_COLOR = 0;
    public const int SETTING_GRID_COLOR = 1;
    public const int SETTING_DESCRIPTION_FONT = 2;
    public const int SETTING_MAX_STEPS = 3;
    public const int SETTING_STEP_WIDTH = 4;
    public const int SETTING_ROW_HEIGHT = 5;
    public const int SETTING_DEFAULT_FONT = 6;
    public const int SETTING_DEFAULT_FONT_COLOR = 7;
    public const int SETTING_UNIT_LENGTH = 8;
    public const int SETTING_FORMAT_TEXTS = 9;
    public const int SETTING_HORIZONTAL_ALIGNMENT = 10;
    public const int SETTING_VERTICAL_ALIGNMENT = 11;
    public const int SETTING_TEXT_WRAP = 12;
    public const int SETTING_DESCRIPTION_WIDTH = 13;
    public const int SETTING_DESCRIPTION_COLUMNS = 14;
    public const int SETTING_SEPARATOR_STEPS = 15;
    public const int SETTING_SEPARATOR_START = 16;
    public const int SETTING_LAST = 17;

    #endregion

    #region Voreinstellungen

    public static FTUnitLength DefaultUnitLength = FTUnitLength.Unit_mm;
    /// <summary>
    /// Farbe der Gitterlinien in Funktionsdiagrammen.
    /// </summary>
    public static Color DefaultDiagramGridColor = Color.FromArgb(0, 192, 192, 192);
    /// <summary>
    /// Farbe der Gitterlinien in Schaltplänen und Funktionsdiagrammen.
    /// </summary>
    public static Color DefaultGridColor = Color.FromArgb(128, 220, 220, 220);
    /// <summary>
    /// Schriftart für die Beschreibungstexte
    /// </summary>
    public static Font DescriptionFont = SHARED_RESOURCES._f5869_("Arial", 10, FontStyle.Regular);
    /// <summary>
    /// Standard-Schriftart in Schaltplänen
    /// </summary>
    public static Font DefaultFont = SHARED_RESOURCES._f5869_("Arial", 16, FontStyle.Regular);
    /// <summary>
    /// Standard-Schriftfarbe für schwarz-weiße Farbübernahme
    /// </summary>
    public static Color DefaultFontColor = Color.Black;
    /// <summary>
    /// Die Texte werden mit dem Format verändert.
    /// </summary>
    public static bool DefaultFormatTexts = true;
    public static HorizontalAlignment DefaultHorizontalAlignment = HorizontalAlignment.Left;
    public static VerticalAlignment DefaultVerticalAlignment = VerticalAlignment.Center;
    public static bool DefaultTextWrap = false;
    /// <summary>
    /// Breite der Beschreibungsspalte
    /// </summary>
    public static double DefaultDescriptionWidth = 595;
    /// <summary>
    /// Anzahl der Beschreibungsspalten
    /// </summary>
    public static int DefaultNumOfDescriptionColumns = 7;
    /// <summary>
    /// Breite eines Schritts
    /// </summary>
    public static double DefaultStepWidth = 20;
    /// <summary>
    /// Maximale Anzahl der Schritte in x-Richtung
    /// </summary>
    public static int DefaultMaxSteps = 50;
    /// <summary>
    /// Höhe der Zeilen in y-Richtung
    /// </summary>
    public static double DefaultRowHeight = 79;

    #endregion

    #endregion
    #region Attribute

    /// <summary>
    /// Breite der Beschreibungsspalten.
    /// </summary>
    public double descriptionWidth;
    /// <summary>
    /// Anzahl der Beschreibungsspalten.
    /// </summary>
    public int numOfDescriptionColumns;
    /// <summary>
    /// Maximale Anzahl der Schritte in x-Richtung
    /// </summary>
    public int maxSteps;
    /// <summary>
    /// Breite eines Schritts
    /// </summary>
    public double stepWidth;
    /// <summary>
    /// Höhe der Zeilen in y-Richtung
    /// </summary>
    public double rowHeight;
    /// <summary>
    /// Farbe der Gitterlinien in Funktionsdiagrammen.
    /// </summary>
    public Color diagramGridColor;

    /// <summary>
    /// Anzahl der Steps vor einer starken Trennlinie in Funktionsdiagrammen
    /// </summary>
    public int separatorSteps;
    /// <summary>
    /// Startposition der starken Trennlinien
    /// </summary>
    public int separatorStart;

    #region aktuelle Voreinstellungen

    /// <summary>
    /// Standard-Schriftart für den aktuellen xml-file.
    /// </summary>
    public Font currentFont;
    /// <summary>
    /// Standard-Schriftfarbe für den aktuellen xml-file.
    /// </summary>
    public Color currentFontColor;
    /// <summary>
    /// Die Texte werden mit dem aktuellen Format verändert.
    /// </summary>
    public bool currentFormatTexts;
    /// <summary>
    /// The constructor sets only currentVerticalAlignment (to Center); the horizontal alignment and
    /// the wrap flag keep their type defaults.
    /// </summary>
    public HorizontalAlignment currentHorizontalAlignment;
    public VerticalAlignment currentVerticalAlignment;
    public bool currentTextWrap;

    #endregion

    public int revision;

    #endregion
    #region statische Attribute - Editiermodus

    /// <summary>
    /// aktueller Editiermodus
    /// </summary>
    public static int mode = 0;
    /// <summary>
    /// aktueller Cursor-Modus
    /// </summary>
    public static int cursorMode = 0;
    /// <summary>
    /// aktuelle Signallinie im Editiermodus
    /// </summary>
    static DsdSignalLine singleLine = null;
    /// <summary>
    /// Neue Punkte werden am Ende der aktuellen Signallinie angefügt.
    /// </summary>
    static bool singleLineAppend = true;

    /// <summary>
    /// SaveUndoCopy sets this to false before it takes each copy.
    /// </summary>
    public static bool isUnmodified = true;
    /// <summary>
    /// Editiermodus nach dem Einfügen beibehalten
    /// </summary>
    public static bool stayInEditMode = false;
    #endregion
    #region Doppelverkettete Liste für UNDO und REDO

    /// <summary>
    /// Maximale Anzahl der Undos und Redo's
    /// </summary>
    static Dsd[] undoBuffer = new Dsd[100];
    /// <summary>
    /// Steps that Undo and Redo may still take; both are capped at the buffer length of 100 and
    /// both drop to zero when copying throws.
    /// </summary>
    static int numOfAvailableUndos = 0;
    static int numOfAvailableRedos = 0;
    /// <summary>
    /// Slot of the newest saved copy. Starting at 99 makes the first SaveUndoCopy wrap to slot 0,
    /// since (99 + 1) % 100 = 0.
    /// </summary>
    static int undoIndex = 99;

    #endregion

    /// <summary>
    /// global zugänglicher Pointer, auf das aktuelle FD-Objekt
    /// </summary>
    public static Dsd current = null;

    /// <summary>
    /// Pointer in die GUI (wird nicht kopiert)
    /// </summary>
    public static FunctionDiagramGUI.OpenHelp openHelp = null;

    /// <summary>Zeigt eine Meldung an. Lautet die Mitteilung "DIAG_WIDTH_EXCEEDED" und
    /// gibt es einen Eintrag für "~MessageMaximumWExceeded" in der jeweiligen Sprachdatei,
    /// so wird dieser anstelle der Nachricht "DIAG_WIDTH_EXCEEDED" verwendet.
    /// </summary>
    /// <param name="msg"></param>
    public static void ShowMessage(string msg)
    {
      // DIAG_HEIGHT_EXCEEDED is mapped to ~MessageMaximumHeightExceeded in the same way; any other
      // text is looked up under its own value as key.
      string key = msg == "DIAG_WIDTH_EXCEEDED" ? "~MessageMaximumWExceeded" :
            msg == "DIAG_HEIGHT_EXCEEDED" ? "~MessageMaximumHeightExceeded" :
           msg;
      if (!FunctionDiagramGUI.FunctionDiagramEditorForm.tildeTextDic.TryGetValue(key, out string ret))
      {
        ret = msg;
      }

      // The dialog caption is the Text of the form held in _f5624_.
      MessageBox.Show(ret, FunctionDiagramGUI.FunctionDiagramEditorForm._f5624_.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>
    /// Initialisierung mit bzw. ohne Standardwerten.
    /// </summary>
    public Dsd(bool initWithDefaultValues)
      : base()
    {
      // These values are set for both constructor variants, so a Dsd built with false for reading
      // still has a font, font colour, alignment and separator start before Read or FromTokens
      // assign the rest.
      separatorStart = 1;
      currentFont = SHARED_RESOURCES._f5869_("Arial", 16, FontStyle.Regular);
      currentFontColor = Color.Black;
      currentFormatTexts = true;
      currentVerticalAlignment = VerticalAlignment.Center;
      revision = 1;
      // Each new Dsd becomes the diagram that SetMode, the undo code and GetCurrent return;
      // FromTokens depends on this because it reads the DSD record through current.
      current = this;
      // The diagram sits at 10,10; Read overwrites x and y from its attributes, also with 10 as
      // fallback.
      SetX(10);
      SetY(10);
      if (initWithDefaultValues)
      {
        // The default grid colour is passed through _f585d_ with 255 here, as Read does.
        diagramGridColor = GraphicObject._f585d_(DefaultDiagramGridColor, 255);
        maxSteps = DefaultMaxSteps;
        stepWidth = DefaultStepWidth;
        descriptionWidth = DefaultDescriptionWidth;
        numOfDescriptionColumns = DefaultNumOfDescriptionColumns;
        rowHeight = DefaultRowHeight;

        // With the defaults the diagram width is 595 + 50 * 20 = 1595.
        SetWidth(descriptionWidth + maxSteps * stepWidth);
        // AddRow appends the title row; AddRow itself calls _f5822_ and SaveUndoCopy, so building
        // a default diagram pushes undo entries for both rows.
        DsdRow row_title = AddRow(true);

        // Spaltentitel einfügen
        _c324_ cell = (row_title.GetDescription()?._f581f_(0)) as _c324_;
        // The null-conditional calls skip a label when the description column or cell is missing,
        // and the guards below label only the columns that numOfDescriptionColumns says exist; the
        // default of 7 labels all of them.
        cell?.SetText("Benennung");
        cell?.SetWidth(130);
        cell?._f5722_(SHARED_RESOURCES._f5869_("Arial", 22, FontStyle.Regular));
        // The title row's diagram column shows arrows but no grid, so UpdatePrimitives draws
        // neither state lines nor step lines in it.
        row_title._f5688_()?.SetDisplayArrows(true);
        row_title._f5688_()?.SetDisplayGridHorizontal(false);
        row_title._f5688_()?.SetDisplayGridVertical(false);
        //
        if (numOfDescriptionColumns > 1)
        {
          cell = (row_title.GetDescription()?._f581f_(1)) as _c324_;
          cell?.SetText("Antrieb");
          cell?.SetWidth(130);
          cell?._f5722_(SHARED_RESOURCES._f5869_("Arial", 22, FontStyle.Regular));
        }
        if (numOfDescriptionColumns > 2)
        {
          cell = (row_title.GetDescription()?._f581f_(2)) as _c324_;
          cell?.SetText("Stell-\r\nglied");
          cell?.SetWidth(75);
          cell?._f5722_(SHARED_RESOURCES._f5869_("Arial", 22, FontStyle.Regular));
        }
        if (numOfDescriptionColumns > 3)
        {
          cell = (row_title.GetDescription()?._f581f_(3)) as _c324_;
          cell?.SetText("Aus-\r\ngänge");
          cell?.SetWidth(75);
          cell?._f5722_(SHARED_RESOURCES._f5869_("Arial", 22, FontStyle.Regular));
        }
        if (numOfDescriptionColumns > 4)
        {
          cell = (row_title.GetDescription()?._f581f_(4)) as _c324_;
          cell?.SetText("Signalglied");
          cell?.SetWidth(130);
          cell?._f5722_(SHARED_RESOURCES._f5869_("Arial", 22, FontStyle.Regular));
        }
        if (numOfDescriptionColumns > 5)
        {
          cell = (row_title.GetDescription()?._f581f_(5)) as _c324_;
          cell?.SetText("Eingänge");
          cell?.SetWidth(130);
          cell?._f5722_(SHARED_RESOURCES._f5869_("Arial", 22, FontStyle.Regular));
        }
        if (numOfDescriptionColumns > 6)
        {
          cell = (row_title.GetDescription()?._f581f_(6)) as _c324_;
          cell?.SetText("Zu-\r\nstand");
          cell?._f5722_(SHARED_RESOURCES._f5869_("Arial", 22, FontStyle.Regular));
        }
        // The title row's diagram column gets no states and the number maxSteps - 1, 49 with the
        // defaults; its first two cells carry the scale texts.
        row_title._f5688_()?.SetNumOfStates(0);
        row_title._f5688_()?.SetBaseState(0);
        row_title._f5688_()?.SetNumber(maxSteps - 1);
        cell = (row_title._f5688_()?._f581f_(0)) as _c324_;
        cell?._f5835_(NO_INTERACTION, false);
        cell?.SetText("Zeit-Maßstab 5mm = 2s");
        cell?.SetWidth(120);
        cell = (row_title._f5688_()?._f581f_(1)) as _c324_;
        cell?._f5835_(NO_INTERACTION, false);
        cell?.SetText("Zustandsänderung");
        cell?.SetWidth(100);

        // vor-Rückzeile einfügen
        row_title = AddRow(true);
        // The second row only gets the direction label in column 6, in the colour 0,128,0, when at
        // least seven columns exist.
        if (numOfDescriptionColumns > 6)
        {
          cell = (row_title.GetDescription()?._f581f_(6)) as _c324_;
          cell?.SetText("vor-\r\n\r\nrück");
          cell?._f5722_(SHARED_RESOURCES._f5869_("Arial", 16, FontStyle.Regular));
          cell?._f5721_(Color.FromArgb(0, 128, 0));
          cell?._f5728_(J_RIGHT | A_LEFT);
        }
        // After both rows are in place the diagram is refreshed and the shared marker object from
        // _f584e_ is moved to the diagram's position.
        _f5822_();

        // Marker auf das Diagramm setzen
        GraphicObject._f584e_().SetX(_f45bd_());
        GraphicObject._f584e_().SetY(_f45be_());
      }
    }

    /// <summary>
    /// Rückgabe der Anzahl der Schritte
    /// </summary>
    /// <returns> Anzahl Schritte </returns>
    public int GetMaxSteps()
    {
      return maxSteps;
    }

    /// <summary>
    /// setzt die Anzahl der maximalen Schritte
    /// </summary>
    /// <param name="n"></param>
    public void SetMaxSteps(int n)
    {
      // Only n - 1 steps take width. With step width 20 and description width 595 the largest
      // accepted n is 213 (595 + 212 * 20 = 4835); 214 gives 4855, which exceeds 4850.
      double d = (n - 1) * GetStepWidth();
      if (GetDescriptionWidth() + d > MAX_WIDTH)
      {
        // When the width is exceeded nothing changes and the user sees the width message through
        // ShowMessage.
        ShowMessage("DIAG_WIDTH_EXCEEDED");
        return;
      }
      maxSteps = n;
      // The static default is updated as well, so diagrams built later with defaults start with
      // this count.
      DefaultMaxSteps = n;
      if (_f5818_() != null)
      {
        // Every row's diagram column is resized to the timeline width and every row to description
        // plus timeline, so all rows stay as wide as the diagram.
        foreach (GraphicObject obj in _f5818_())
        {
          DsdRow obj1 = obj as DsdRow;
          if (obj1 != null)
          {
            obj1._f5688_()?.SetWidth(d);
            obj1.SetWidth(GetDescriptionWidth() + d);
          }
        }
      }

      SetWidth(GetDescriptionWidth() + d);
      _f5822_();							// Aktualisieren
    }

    /// <summary>
    /// Rückgabe der Schrittweite
    /// </summary>
    /// <returns> double </returns>
    public double GetStepWidth()
    {
      return stepWidth;
    }

    /// <summary>
    /// Checks the width like SetMaxSteps but only stores the value: rows are not resized, no
    /// refresh is made and DefaultStepWidth stays as it is.
    /// </summary>
    public void SetStepWidth(double w)
    {
      if (GetDescriptionWidth() + w * (GetMaxSteps() - 1) > MAX_WIDTH)
      {
        ShowMessage("DIAG_WIDTH_EXCEEDED");
        return;
      }
      stepWidth = w;
    }

    /// <summary>
    /// Rückgabe der Gesamtbreite des Zeitstrahls
    /// </summary>
    /// <returns> double Breite </returns>
    public double GetTimelineWidth()
    {
      // With the defaults: (50 - 1) * 20 = 980.
      return (maxSteps - 1) * stepWidth;
    }

    /// <summary>
    /// Anzahl der Spalten für die Beschreibungs-Texte
    /// </summary>
    /// <returns></returns>
    public int GetNumOfDescriptionColumns()
    {
      return numOfDescriptionColumns;
    }

    /// <summary>
    /// Sets the count on every row's description column through _f55d0_ and also updates
    /// DefaultNumOfDescriptionColumns for later default diagrams. The count is not range-checked
    /// here; ToXml divides the description width by it.
    /// </summary>
    public void SetNumOfDescriptionColumns(int n)
    {
      numOfDescriptionColumns = n;
      DefaultNumOfDescriptionColumns = n;

      if (_f5818_() != null)
      {
        foreach (GraphicObject obj in _f5818_())
        {
          DsdRow obj1 = obj as DsdRow;
          if (obj1 != null)
          {
            obj1.GetDescription()?._f55d0_(n);
          }
        }
      }

      _f5822_();							// Aktualisieren
    }

    /// <summary>
    /// Rückgabe der Spaltenbreite für den Beschreibungstext
    /// </summary>
    /// <returns> double Breite </returns>
    public double GetDescriptionWidth()
    {
      return descriptionWidth;
    }

    /// <summary>
    /// Moves every diagram column to start at the new width, gives every description column that
    /// width and recomputes each row's width; the diagram then takes the width of the last row
    /// found.
    /// </summary>
    public void SetDescriptionWidth(double width)
    {
      // An unchanged width returns early and skips the relayout and refresh.
      if (width == descriptionWidth)
      {
        return;
      }

      descriptionWidth = width;
      DsdRow lastRow = null;
      if (_f5818_() != null)
      {
        foreach (GraphicObject obj in _f5818_())
        {
          DsdRow obj1 = obj as DsdRow;
          if (obj1 != null)
          {
            lastRow = obj1;
            DsdDescriptionColumn obj31 = obj1.GetDescription();
            DsdDiagramColumn obj20 = obj1._f5688_();
            if (obj20 != null)
            {
              obj20.SetX(width);
            }
            if (obj31 != null)
            {
              obj31.SetWidth(width);
            }
            if (obj20 != null)
            {
              obj1.SetWidth(width + obj20.GetWidth());
            }
          }
        }
      }

      // With no rows the diagram width stays as it was, although descriptionWidth has changed.
      if (lastRow != null)
      {
        SetWidth(lastRow.GetWidth());
      }

      _f5822_();							// Aktualisieren
    }

    /// <summary>
    /// Liefert die Anzahl der Steps vor einer starken Trennlinie in Funktionsdiagrammen
    /// </summary>
    /// <returns></returns>
    public int GetSeparatorSteps()
    {
      return separatorSteps;
    }

    /// <summary>
    /// Setzt die Anzahl der Steps vor einer starken Trennlinie in Funktionsdiagrammen
    /// </summary>
    /// <param name="separatorSteps"></param>
    public void SetSeparatorSteps(int separatorSteps)
    {
      this.separatorSteps = separatorSteps;
    }

    /// <summary>
    /// Step index from which UpdatePrimitives starts counting black separator lines; 1 after
    /// construction.
    /// </summary>
    public int GetSeparatorStart()
    {
      return separatorStart;
    }

    public void SetSeparatorStart(int separatorStart)
    {
      this.separatorStart = separatorStart;
    }

    /// <summary>
    /// Rückgabe der Zeilenhöhe
    /// </summary>
    /// <returns> double Höhe </returns>
    public double GetRowHeight()
    {
      return rowHeight;
    }

    /// <summary>
    /// setzt die Zeilenhöhe
    /// </summary>
    /// <param name="h"></param>
    public void SetRowHeight(double h)
    {
      // The check uses the current row count: with 12 rows any h above 404.16 is refused, and with
      // the default 79 up to 61 rows fit (61 * 79 = 4819).
      if (h * GetNumOfRows() > MAX_HEIGHT)
      {
        ShowMessage("DIAG_HEIGHT_EXCEEDED");
        return;
      }
      rowHeight = h;
      DefaultRowHeight = h;     // static variable
      // Rows are restacked from y = 0 in list order, each h high, so the third row lands at 2 * h.
      double y = 0;
      int n = GetNumOfDescriptionColumns();
      if (_f5818_() != null)
      {
        foreach (GraphicObject obj in _f5818_())
        {
          DsdRow obj1 = obj as DsdRow;
          if (obj1 != null)
          {
            DsdDescriptionColumn obj31 = obj1.GetDescription();
            DsdDiagramColumn obj20 = obj1._f5688_();

            // alle Beschreibungszellen
            if (obj31 != null)
            {
              // The base height of each of the first n description cells is set; the result of
              // _f568b_ is used without a null check, so each row is expected to hold n cells.
              for (int i = 0; i < n; i++)
              {
                obj31._f568b_(i).SetBaseHeight(h);
              }
            }
            obj1.SetHeight(h);
            obj1.SetY(y);
            // RealignNodes runs after the row's height and position have been set.
            obj20?.RealignNodes();
            y += h;
          }
        }
      }

      // The diagram height becomes rows * h, and UpdateFromRows applies the changed rows to marks
      // and signal lines before the refresh.
      SetHeight(GetNumOfRows() * GetRowHeight());
      UpdateFromRows();
      _f5822_();							// Aktualisieren
    }

    /// <summary>
    /// Kopiert alle Marken zwischen top und bottom und verschiebt die Kopien um offset.
    /// </summary>
    private void CopyMarks(double top, double bottom, double offset)
    {
      // Marks are compared by their vertical centre after _f5824_ converts it, so top and bottom
      // must be given in the same converted coordinates, as DuplicateRow does.
      if (_f5818_() == null)
      {
        return;
      }

      // Copies are gathered first and inserted after the loop, since inserting into the list while
      // it is being enumerated would disturb the foreach.
      List<DiagramSignal> copies = new List<DiagramSignal>();
      foreach (GraphicObject obj in _f5818_())
      {
        DiagramSignal mark = obj as DiagramSignal;
        if (mark != null)
        {
          double markY = mark._f45be_() + 0.5 * mark.GetHeight();
          double markX = 0.0;
          _f5824_(ref markX, ref markY);

          // Both bounds are inclusive, so a mark centred exactly on a row border is copied.
          if (markY >= top && markY <= bottom)
          {
            DiagramSignal copy = (DiagramSignal)GraphicObject.CreateCopy(mark);
            if (copy != null)
            {
              copies.Add(copy);
            }
          }
        }
      }

      foreach (DiagramSignal copy in copies)
      {
        // Each copy goes to index 0 and is moved by offset in its own y; with offset equal to the
        // row height it lands at the same place in the new row.
        _f581b_(copy, 0);
        copy.SetY(copy._f45be_() + offset);
      }
    }

    /// <summary>
    /// Verdoppelt die markierte Zeile.
    /// </summary>
    public void DuplicateRow()
    {
      // Only the first marked row from GetSelectedRow is duplicated; without one nothing happens
      // and no undo copy is made.
      DsdRow row = GetSelectedRow();

      if (row == null)
      {
        return;
      }

      DsdRow newRow = (DsdRow)GraphicObject.CreateCopy(row);
      int index = GetSubIndex(row);
      if (index >= 0)
      {
        double newY = row._f45be_() + row.GetHeight();

        // The copy is parked at y = -1000 before insertion, so ShiftObjectsBelow, which moves rows
        // whose y is above newY - 0.001, leaves it alone; it is then placed directly under the
        // original.
        newRow.SetY(-1000);
        _f581b_(newRow, index + 1);

        ShiftObjectsBelow(newY, newRow.GetHeight());
        newRow.SetY(newY);

        // The original row's band is converted with _f5824_ to match the converted mark centres in
        // CopyMarks; offset is the distance between the rows, 79 for a default row.
        double x0 = 0.0;
        double top = row._f45be_();
        _f5824_(ref x0, ref top);
        double bottom = top + row.GetHeight();

        double offset = newRow._f45be_() - row._f45be_();
        CopyMarks(top, bottom, offset);

        // The diagram grows by GetRowHeight, the shared row height, not by the copied row's own
        // height.
        SetHeight(GetHeight() + GetRowHeight());
        // The original row is unmarked and the state after duplication is saved for undo.
        row.UnmarkSubtree();
        _f5822_();						// Aktualisieren
        SaveUndoCopy();						// Undo-Kopie sichern
      }
    }

    /// <summary>
    /// fügt eine neue Zeile ins Diagramm am Ende ein (oder über der aktuellen Zeile)
    /// </summary>
    /// <param name="atBottom"></param>
    /// <returns></returns>
    public DsdRow AddRow(bool atBottom)
    {
      // Checks room for one more row: with height 79 and 61 rows, 79 * 62 = 4898 exceeds 4850, so
      // the row is refused and null is returned.
      if (GetRowHeight() * (1 + GetNumOfRows()) > MAX_HEIGHT)
      {
        ShowMessage("DIAG_HEIGHT_EXCEEDED");
        return null;
      }

      // The new row goes above the selected row only when atBottom is false and a row is marked;
      // otherwise it is appended at the bottom.
      DsdRow newRow = new DsdRow(true);
      DsdRow row = GetSelectedRow();
      if (!atBottom && (row != null))
      {
        newRow.GetDescription()?._f55d0_(GetNumOfDescriptionColumns());
        int n = GetSubIndex(row);
        if (n >= 0)
        {
          double y = row._f45be_();
          // As in DuplicateRow, the new row is parked at -1000 so ShiftObjectsBelow pushes the
          // selected row and everything beneath it down by the new row's height but not the new
          // row, which then takes the selected row's old y.
          newRow.SetY(-1000);
          _f581b_(newRow, n);
          ShiftObjectsBelow(y, newRow.GetHeight());
          newRow.SetY(y);
        }
      }
      else
      {
        _f581a_(newRow);
        // The diagram height before it grows is the bottom edge of the existing rows, so the
        // appended row starts there.
        newRow.SetY(GetHeight());
        newRow.GetDescription()?._f55d0_(GetNumOfDescriptionColumns());
      }
      SetHeight(GetHeight() + GetRowHeight());

      // Werte aus der darüber liegende Zeile übernehmen.
      if (GetNumOfRows() > 1)
      {
        // A row at index 2 or later copies text, font, colour and alignment of the last
        // description cell from the row above; a row at index 0 or 1 gets letter labels instead.
        // columns - 1 is the new row's last description cell.
        int n = GetRowIndex(newRow);
        int columns = newRow.GetDescription() != null ? newRow.GetDescription()._f55cf_() : 0;
        if (n > 1)
        {
          DsdRow prevRow = GetRow(n - 1);
          if (prevRow != null)
          {
            _c324_ prevRowbisDescriptionCell = (prevRow.GetDescription()?._f581f_(columns - 1)) as _c324_;
            if (prevRowbisDescriptionCell != null)
            {
              _c324_ bisDescriptionCell2 = (newRow.GetDescription()?._f581f_(columns - 1)) as _c324_;
              if (bisDescriptionCell2 != null)
              {
                bisDescriptionCell2.SetText(prevRowbisDescriptionCell.GetText());
                bisDescriptionCell2._f5722_(prevRowbisDescriptionCell.GetFont());
                bisDescriptionCell2._f5721_(prevRowbisDescriptionCell._f5720_());
                bisDescriptionCell2._f5728_(prevRowbisDescriptionCell._f5727_());
              }
            }
          }
        }
        else
        {
          int num2 = newRow._f5688_() != null ? newRow._f5688_().GetNumOfStates() : 0;
          string label = "A\r\n\r\nB\r\n\r\nC\r\n\r\nD\r\n\r\nE\r\n\r\nF\r\n\r\nG\r\n\r\nH\r\n\r\nI\r\n\r\nJ\r\n\r\nK\r\n\r\nL\r\n\r\nM\r\n\r\nN";
          // Each letter and its blank line take five characters, and length 5k - 2 keeps k
          // letters: for two states the 8 characters are A, a blank line, B and one line break. At
          // most 14 letters, A to N, are used.
          label = label.Substring(0, Math.Min(14, num2) * 5 - 2);
          _c324_ firstCellDescriptionCell = (newRow.GetDescription()?._f581f_(columns - 1)) as _c324_;
          firstCellDescriptionCell?.SetText(label);
          firstCellDescriptionCell?._f5722_(SHARED_RESOURCES._f5869_("Arial", 14, FontStyle.Regular));
          firstCellDescriptionCell?._f5721_(Color.FromArgb(0, 0, 0));
          firstCellDescriptionCell?._f5728_(A_RIGHT | J_RIGHT);
        }
      }

      // Every successful AddRow refreshes and saves an undo copy, including the calls from the
      // constructor.
      _f5822_();						// Aktualisieren
      SaveUndoCopy();						// Undo-Kopie sichern
      return newRow;
    }

    /// <summary>
    /// löscht eine Zeile, Rückgabe 1=ok, 0=nicht gelöscht
    /// </summary>
    /// <returns> int n </returns>
    public int DeleteRow()
    {
      // At least one row must remain, so with one row or none nothing is deleted and 0 is
      // returned.
      if (GetNumOfRows() <= 1)
      {
        return 0;			// immer mindestens 1!!
      }

      DsdRow row = GetSelectedRow();
      if (row == null)
      {
        return 0;
      }
      // The index is taken before deletion; the row that then holds this index is marked so the
      // selection keeps its place. When the last row was deleted, or only one row is left, _f5836_
      // is called instead.
      int n = row.GetRowIndex();

      row.Delete_GObject();
      if (n >= 0 && n < GetNumOfRows() && GetNumOfRows() > 1)
      {
        row = GetRow(n);
        row._f5688_().SetMarked(true);
      }
      else
      {
        _f5836_();
      }

      SaveUndoCopy();						// Undo-Kopie sichern
      return 1;
    }

    /// <summary>
    /// vertauscht die Objekte zweier Zeilen
    /// </summary>
    /// <param name="row1"></param>
    /// <param name="row2"></param>
    public void SwapRowObjects(DsdRow row1, DsdRow row2)
    {
      // oy is the distance from row1 down to row2; objects in row1's band move by +oy and those in
      // row2's band by -oy, so the two bands trade places. x is only a placeholder for the _f5824_
      // conversions of the band edges.
      double ry = row1._f45be_();
      double ry2Start = row2._f45be_();
      double oy = ry2Start - ry;
      double x = 0.0;

      _f5824_(ref x, ref ry);
      double ry1End = ry + row1.GetHeight();

      _f5824_(ref x, ref ry2Start);
      double ry2End = ry2Start + row2.GetHeight();

      foreach (GraphicObject obj in _f5818_())
      {
        // Only marks and free text cells (_f5726_() == -1) move as a whole, tested by their
        // converted centre; signal lines are moved point by point, so a line crossing other rows
        // keeps its other points.
        if (obj is DiagramSignal || (obj is _c324_ cell && cell._f5726_() == -1))
        {
          double centerY = obj._f45be_() + 0.5 * obj.GetHeight();
          _f5824_(ref x, ref centerY);
          if (centerY >= ry && centerY <= ry1End)
          {
            obj.SetY(obj._f45be_() + oy);
          }
          else if (centerY >= ry2Start && centerY <= ry2End)
          {
            obj.SetY(obj._f45be_() - oy);
          }
        }
        else
        {
          DsdSignalLine obj20 = obj as DsdSignalLine;
          if (obj20 != null)
          {
            // Each point is converted with the line's own _f5824_ for the test, but SetPointY gets
            // the unconverted point y plus or minus oy.
            int n = obj20._f56e8_();
            double pointX = 0.0;
            double pointY = 0.0;
            double globalY = 0.0;
            int nn = 0;
            for (int i = 0; i < n; i++)
            {
              obj20._f56e9_(i, ref pointX, ref pointY, ref nn);
              globalY = pointY;
              obj20._f5824_(ref x, ref globalY);
              if (globalY >= ry && globalY <= ry1End)
              {
                obj20.SetPointY(i, pointY + oy);
              }
              else if (globalY >= ry2Start && globalY <= ry2End)
              {
                obj20.SetPointY(i, pointY - oy);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Equal, negative or out-of-range indices return false and change nothing; the indices are
    /// ordered so row1 is the upper row.
    /// </summary>
    public bool SwapRows(int rowNo1, int rowNo2)
    {
      if (rowNo1 == rowNo2 || rowNo1 < 0 || rowNo2 < 0 || rowNo1 >= GetNumOfRows() || rowNo2 >= GetNumOfRows())
      {
        return false;
      }
      if (rowNo1 > rowNo2)
      {
        int temp = rowNo1;
        rowNo1 = rowNo2;
        rowNo2 = temp;
      }

      DsdRow row1 = GetRow(rowNo1);
      DsdRow row2 = GetRow(rowNo2);
      SwapRowObjects(row1, row2);

      // Die Zeilen müssen in der globalen Liste vertauscht werden:
      int n = GetSubIndex(row1);
      int m = GetSubIndex(row2);
      // Both rows are removed and reinserted at each other's old index, with row2 going in first.
      // This swaps their order in the child list.
      _f581c_(row1);
      _f581c_(row2);
      _f581b_(row2, n);
      _f581b_(row1, m);

      // After the list swap the rows also exchange x and y, so each takes the other's old place;
      // then the object from _f5823_ is refreshed and an undo copy saved.
      double x = row1._f45bd_();
      row1.SetX(row2._f45bd_());
      row2.SetX(x);

      double y = row1._f45be_();
      row1.SetY(row2._f45be_());
      row2.SetY(y);

      _f5823_()._f5822_();
      SaveUndoCopy();
      return true;
    }

    /// <summary>
    /// Returns the first DsdRow in list order, the title row of a default diagram; UpdatePrimitives
    /// takes the column dividers from its cells.
    /// </summary>
    public DsdRow GetFirstRow()
    {
      if (_f5818_() != null)
      {
        foreach (GraphicObject obj in _f5818_())
        {
          if (obj is DsdRow)
          {
            return (DsdRow)obj;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Counts only DsdRow entries; text cells, marks and signal lines in the same list are skipped.
    /// </summary>
    public int GetNumOfRows()
    {
      if (_f5818_() == null)
      {
        return 0;
      }
      int i = 0;
      foreach (GraphicObject obj in _f5818_())
      {
        if (obj is DsdRow)
        {
          i++;
        }
      }
      return i;
    }

    /// <summary>
    /// Ermittelt die Nummer eines Zeilenpointers
    /// </summary>
    /// <param name="pRow"> Pointer auf die Zeile </param>
    /// <returns> int </returns>
    public int GetRowIndex(DsdRow pRow)
    {
      // The index counts rows only. With no rows the result is -1; when pRow is not among them the
      // loop runs out and the last row's index is returned.
      int i = -1;
      if (_f5818_() == null)
      {
        return i;
      }
      foreach (GraphicObject obj in _f5818_())
      {
        if (obj is DsdRow)
        {
          i++;
          if (obj == pRow)
          {
            break;
          }
        }
      }
      return i;
    }

    /// <summary>
    /// no is counted down at each row and the row where it reaches zero is returned, so GetRow(0)
    /// is the first row; a negative or too large no gives null.
    /// </summary>
    public DsdRow GetRow(int no)
    {
      if (_f5818_() == null)
      {
        return null;
      }
      DsdRow obj1 = null;
      foreach (GraphicObject obj in _f5818_())
      {
        if (obj is DsdRow)
        {
          if (no-- == 0)
          {
            obj1 = obj as DsdRow;
            break;
          }
        }
      }
      return obj1;
    }

    /// <summary>
    /// Returns the first row whose HasMarked is true, or null; AddRow, DuplicateRow and DeleteRow
    /// act on this row.
    /// </summary>
    public DsdRow GetSelectedRow()
    {
      if (_f5818_() == null)
      {
        return null;
      }

      foreach (GraphicObject obj in _f5818_())
      {
        DsdRow obj1 = obj as DsdRow;

        if (obj1 != null && obj1.HasMarked())
        {
          return obj1;
        }
      }
      return null;
    }

    public static DsdSignalLine GetSingleLine()
    {
      return singleLine;
    }

    /// <summary>
    /// append is true when no line is in progress, so a fresh line grows at its end; otherwise the
    /// direction stored by SetSingleLine is reported.
    /// </summary>
    public static DsdSignalLine GetSingleLine(out bool append)
    {
      append = (singleLine == null) || Dsd.singleLineAppend;
      return singleLine;
    }

    /// <summary>
    /// Stores the line being drawn; append decides whether OnMouseDown adds points after the last
    /// point or before the first.
    /// </summary>
    public static void SetSingleLine(DsdSignalLine pLine, bool append = true)
    {
      singleLine = pLine;
      Dsd.singleLineAppend = append;
    }

    /// <summary>
    /// Übernimmt globale Einstellungen und Änderungen aus den Zeilen
    /// </summary>
    public void UpdateFromRows()
    {
      // Calls _f55f0_ on every mark and signal line, then refreshes; SetRowHeight and
      // DistributeDescriptionColumns call it after changing the rows.
      if (_f5818_() == null)
      {
        return;
      }
      foreach (GraphicObject obj in _f5818_())
      {
        if (obj is DiagramSignal)
        {
          ((DiagramSignal)obj)._f55f0_();
        }
        else if (obj is DsdSignalLine)
        {
          ((DsdSignalLine)obj)._f55f0_();
        }
      }
      _f5822_();
    }

    /// <summary>
    /// Löscht alle Objekte die vollständig innerhalb der definierten Zeile liegen.
    /// </summary>
    public void DeleteObjectsInRow(double yRow, double heightRow)
    {
      // yRow and heightRow are compared with the objects' own unconverted y. A free text cell
      // (_f5726_() == -1), mark or line lying strictly inside the band is deleted; a cell or mark
      // ending below yRow moves up by heightRow, clamped at 0.
      if (_f5818_() == null)
      {
        return;
      }

      double relStartVert = 0.0;
      double relEndVert = 0.0;
      int relDirection = 0;
      List<GraphicObject> collectedObjects = new List<GraphicObject>();

      foreach (GraphicObject obj in _f5818_())
      {
        double relY = obj._f45be_();
        double relDY = obj.GetHeight();
        if (obj is _c324_)
        {
          _c324_ cell;
          cell = (_c324_)obj;
          if (cell._f5726_() == -1)
          {
            if ((relY > yRow && relY + relDY < yRow + heightRow))
            {
              collectedObjects.Add(obj);
            }
            else if ((relY + relDY > yRow))
            {
              cell.SetY(Math.Max(0, relY - heightRow));
            }
          }
        }
        else if (obj is DiagramSignal)
        {
          DiagramSignal circle;
          circle = (DiagramSignal)obj;
          if ((relY > yRow && relY + relDY < yRow + heightRow))
          {
            collectedObjects.Add(obj);
          }
          else if ((relY + relDY > yRow))
          {
            circle.SetY(Math.Max(0, relY - heightRow));
          }
        }
        else if (obj is DsdSignalLine)
        {
          DsdSignalLine line;
          line = (DsdSignalLine)obj;
          if ((relY > yRow && relY + relDY < yRow + heightRow))
          {
            collectedObjects.Add(obj);
          }
          else
          {
            // Lines that stay are moved point by point: only points below the band's bottom move
            // up, and points inside the band keep their place.
            int l = line._f56e8_();
            for (int i = 0; i < l; i++)
            {
              line._f56e9_(i, ref relEndVert, ref relStartVert, ref relDirection);
              if (obj._f45be_() + relStartVert > yRow + heightRow)
              {
                line.SetPointY(i, relStartVert - heightRow);
              }
            }
          }
        }
      }

      // Deletion waits until after the loop so the enumerated list is not changed while it is
      // walked.
      foreach (GraphicObject obj in collectedObjects)
      {
        obj.Delete_GObject();
      }
      collectedObjects.Clear();
    }

    /// <summary>
    /// Verschiebt alle Objekte unterhalb von yRow um heightRow nach unten.
    /// </summary>
    public void ShiftObjectsBelow(double yRow, double heightRow)
    {
      // Moves rows, free text cells, marks and signal line points below yRow down by heightRow;
      // AddRow and DuplicateRow call it to make room for a new row.
      if (_f5818_() == null)
      {
        return;
      }

      double vert1 = 0.0;
      double vert2 = 0.0;
      int dir = 0;

      foreach (GraphicObject obj in _f5818_())
      {
        double relY = obj._f45be_();
        _ = obj.GetHeight();
        if (obj is DsdRow)
        {
          DsdRow row;
          row = (DsdRow)obj;
          // The 0.001 tolerance lets a row starting exactly at yRow move too, which pushes the
          // selected row down in AddRow; cells and marks must lie strictly below.
          if ((relY + 0.001 > yRow))
          {
            row.SetY(relY + heightRow);
          }
        }
        else if (obj is _c324_)
        {
          _c324_ descr;
          descr = (_c324_)obj;
          if (descr._f5726_() == -1 && relY > yRow)
          {
            descr.SetY(relY + heightRow);
          }
        }
        else if (obj is DiagramSignal)
        {
          DiagramSignal circle;
          circle = (DiagramSignal)obj;
          if ((relY > yRow))
          {
            circle.SetY(relY + heightRow);
          }
        }
        else if (obj is DsdSignalLine)
        {
          DsdSignalLine line;
          line = (DsdSignalLine)obj;
          int l = line._f56e8_();
          for (int i = 0; i < l; i++)
          {
            line._f56e9_(i, ref vert1, ref vert2, ref dir);
            // Points are tested by the line's y plus the point's y, but only the point's own y is
            // changed.
            if (obj._f45be_() + vert2 > yRow)
            {
              line.SetPointY(i, vert2 + heightRow);
            }
          }
        }
      }
    }

    /// <summary>
    /// Verteilt die Beschreibungsspalten gleichmäßig auf die Breite der Beschreibung.
    /// </summary>
    public void DistributeDescriptionColumns()
    {
      // Each row's description column is split into n equal cells from x = 0: width 595 with 7
      // columns gives 85 each, at 0, 85, 170 and so on. A missing cell is skipped without
      // advancing x, so the next cell takes its place; with no columns nothing is laid out.
      int n = GetNumOfDescriptionColumns();
      if (_f5818_() != null && n > 0)
      {
        foreach (GraphicObject obj in _f5818_())
        {
          if (obj is DsdRow row)
          {
            DsdDescriptionColumn obj31 = row.GetDescription();
            if (obj31 != null)
            {
              double cellWidth = obj31.GetWidth() / n;
              double x = 0.0;
              for (int i = 0; i < n; i++)
              {
                _c324_ cell = obj31._f568b_(i);
                if (cell != null)
                {
                  cell.SetX(x);
                  cell._f5810_(cellWidth);
                  x += cellWidth;
                }
              }
            }
          }
        }
      }

      UpdateFromRows();
      _f5822_();
    }

    public Color GetDiagramGridColor()
    {
      return diagramGridColor;
    }

    /// <summary>
    /// Only stores the colour; UpdatePrimitives uses it for the grid on its next run.
    /// </summary>
    public void SetDiagramGridColor(Color color)
    {
      diagramGridColor = color;
    }


    /// <summary>
    /// erzeugt die Grafikelemente des Diagramms im GUI-Objekt
    /// </summary>
    public override void UpdatePrimitives()
    {

      // All primitives are rebuilt on each call; when _f5834_(NO_INTERACTION) is true the diagram
      // draws nothing.
      _f37e3_();			// alle Primitive löschen

      if (this._f5834_(NO_INTERACTION))
      {
        return;
      }

      // *** 1: die waagerechten Zustandslinien und senkrechten Schrittlinien
      double y = 0.0;
      // y is the top of the current row, summed in list order, so the drawing assumes rows are
      // stacked in that order without gaps.
      if (_f5818_() != null)
      {
        foreach (GraphicObject obj in _f5818_())
        {
          DsdRow row = obj as DsdRow;
          if (row != null)
          {
            DsdDiagramColumn obj20 = row._f5688_();
            // State lines need at least two states and the horizontal grid enabled; their y comes
            // from YOfState relative to the row top, and they span the timeline from the
            // description width to its end.
            if (obj20 != null && obj20.GetNumOfStates() > 1 && obj20.GetDisplayGridHorizontal())
            {
              double x0 = GetDescriptionWidth();
              double x1 = x0 + obj20.GetWidth();

              for (int i = 0; i < obj20.GetNumOfStates(); i++)
              {
                double py = y + obj20.YOfState(i);
                AddLine(x0, py, x1, py, DashStyle.Solid, diagramGridColor, 1);
              }
            }
            if (obj20 != null && obj20.GetDisplayGridVertical())
            {
              double y0 = y;
              double y1 = y + row.GetHeight();
              int n = GetSeparatorSteps();           // Anzahl der Steps vor einer starken Trennlinie
              int m = GetSeparatorStart();           // Startposition

              // Step lines start at index 1 and stop before _f55c9_() - 1, so the outer steps get
              // none. Every n-th step from m is black: with n = 5 and m = 1 these are steps 1, 6,
              // 11 and so on; n = 0 disables the black lines.
              for (int i = 1; i + 1 < obj20._f55c9_(); i++)
              {
                double px = GetDescriptionWidth() + obj20.XOfStep(i);
                double pxx = px;
                if (n > 0 && i >= m && (i - m) % n == 0)
                {
                  AddLine(px, y0, pxx, y1, DashStyle.Solid, Color.Black, 1);
                }
                else
                {
                  AddLine(px, y0, pxx, y1, DashStyle.Solid, diagramGridColor, 1);
                }
              }
            }
            y += row.GetHeight();
          }
        }
      }

      // *** 2: obere und untere Zeilenabschlusslinien
      y = 0.0;
      if (_f5818_() != null)
      {
        foreach (GraphicObject obj in _f5818_())
        {
          DsdRow row = obj as DsdRow;
          if (row != null)
          {
            DsdDiagramColumn obj20 = row._f5688_();

            // ... Abschlüsse
            if (obj20 == null || obj20._f5699_() != 0)
            {
              // Rows whose diagram column gives a non-zero _f5699_ get black lines at their top
              // and bottom across the timeline.
              if (obj20 != null)
              {
                double x0 = GetDescriptionWidth();
                double x1 = x0 + obj20.GetWidth();
                double py = y;
                AddLine(x0, py, x1, py, DashStyle.Solid, Color.Black, 1);
                py += row.GetHeight();
                AddLine(x0, py, x1, py, DashStyle.Solid, Color.Black, 1);
              }
            }

            // ... Zeilenabschluss
            double prelY = y + row.GetHeight();
            // Under the description area a black line closes each row at its bottom edge, for
            // every row whose top lies more than 2 units above the diagram's bottom.
            if (y + 2 < GetHeight())
            {
              AddLine(0, prelY, GetDescriptionWidth(), prelY, DashStyle.Solid, Color.Black, 1);
            }

            y += row.GetHeight();
          }
        }
      }

      // *** 3: senkrechte Trennlinien
      DsdRow firstRowW = GetFirstRow();
      // Column dividers come from the first row's description cells: one full-height line at each
      // cell's right edge.
      if (firstRowW != null)
      {
        DsdDescriptionColumn titleRow = firstRowW.GetDescription();
        if (titleRow != null)
        {
          int n = GetNumOfDescriptionColumns();
          for (int i = 0; i < n; i++)
          {
            _c324_ cell = titleRow._f568b_(i);
            if (cell != null)
            {
              double x = cell._f45bd_() + cell.GetWidth();
              AddLine(x, 0.0, x, GetHeight(), DashStyle.Solid, Color.Black, 1);
            }
          }
        }
      }

      // *** 4: Rahmen um das gesamte Diagramm
      if (GetHeight() > 0)
      {
        // The frame around the whole diagram is drawn only when it has a height.
        _f36e0_(0.0, 0.0, GetWidth(), GetHeight(), DashStyle.Solid, Color.Black, GraphicObject._f585d_(SystemColors.Window, 0), 1);
      }
    }

    /// <summary>
    /// Behandlung einfacher Dsd-Operationen, mouseDown-Event
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public override int OnMouseDown(double x, double y)
    {
      // The base class handles the press first; a non-zero result ends handling here. Modes 9, 2
      // and 4 are MODE_TEXT, MODE_MARK and MODE_SIGNAL_LINE.
      int state = base.OnMouseDown(x, y);
      if (state != 0)
      {
        return state;
      }

      if (GetMode() == 9)
      {
        // einfügen eines Textes
        state = 1;
        // The new 80 by 40 cell is centred on the click: a click at 200,100 gives a box from
        // 160,80.
        _c324_ cell = new _c324_();
        cell._f5835_(MOUSE_INSIDE, DefaultFormatTexts);
        cell._f5835_(MOVEABLE, true);
        cell._f5835_(RESIZEABLE, true);
        cell._f5835_(FOREGROUND, true);
        cell.SetWidth(80);
        cell.SetHeight(40);
        cell.SetX(x - 40);
        cell.SetY(y - 20);
        int m = cell._f5727_();
        GraphicObject._f5835_(ref m, _f57ed_, true);
        cell._f5728_(m);
        cell._f5812_(2);		// defaultmäßig mit Rahmen anzeigen
        // The cell is only added when _f5737_ returns DialogResult.OK; it then grows to at least
        // the size _f572f_ reports for its text and font, goes to index 0 and is saved for undo.
        // Otherwise _f5836_ supplies the result and nothing is added.
        if (cell._f5737_() == DialogResult.OK)
        {
          _c324_._f572f_(cell.GetText(), cell.GetFont(), out int cxb, out int cyb);
          cell.SetWidth(Math.Max(cell.GetWidth(), cxb));
          cell.SetHeight(Math.Max(cell.GetHeight(), cyb));
          _f581b_(cell, 0);
          cell.UpdatePrimitives();
          SaveUndoCopy();						// Undo-Kopie sichern
          // Unless stayInEditMode is set, mode and cursor go back to 0 after each insertion or
          // cancel.
          if (!stayInEditMode)
          {
            SetCursorMode(0);
            SetMode(0);						// Editiermodus verlassen
          }
          cell.SetMarked(true);
        }
        else
        {
          state = _f5836_();
          if (!stayInEditMode)
          {
            SetCursorMode(0);
            SetMode(0);						// Editiermodus verlassen
          }
        }
      }
      else if (GetMode() == 2)
      {
        // einfügen einer Marke
        state = 1;
        // The row is chosen by GetRowAt, which clamps y, so a click below the last row targets the
        // last row.
        _f5836_();			// bestehende Wahl löschen
        int n = GetRowAt(y);

        DsdDiagramColumn row = GetRow(n)._f5688_();
        _f5825_(ref x, ref y, row);			// gemäß Kodierungssystem
        // The mark goes to index 0 of the diagram from GetCurrent() and takes the signal type used
        // last.
        DiagramSignal cir = new DiagramSignal(true);
        GetCurrent()._f581b_(cir, 0);
        cir.SetSignalType(DiagramSignal.LastSignalType, true);

        // Snapping runs only when _f582e_ is false and the row column's _f5814_ accepts the point;
        // the snapping happens between the _f5825_ call with row and the one with this, and
        // without it the mark stays where clicked.
        if (!GraphicObject._f582e_() && row._f5814_(x, y))
        {
          double stepWidth = GetStepWidth();
          // Snaps x to the middle of a step. Example: step width 20 and x = 47 go to step index
          // (47 + 10), and x becomes (index - 0.5) * 20; the exact index depends on NearestStep. y is
          // centred in the row.
          x = (row.NearestStep(x + stepWidth / 2.0) - 0.5) * stepWidth;  // auf step runden
          y = row.GetHeight() / 2.0;
        }

        row._f5825_(ref x, ref y, this);			// gemäß Kodierungssystem

        // The mark is centred on the final point by subtracting half its width and height.
        cir.SetX(x - cir.GetWidth() / 2);
        cir.SetY(y - cir.GetHeight() / 2);

        if (!stayInEditMode)
        {
          SetCursorMode(0);
          SetMode(0);						// Editiermodus verlassen
        }
        cir.SetMarked(true);
        SaveUndoCopy();						// Undo-Kopie sichern
      }
      else if (GetMode() == 4)
      {
        // einfügen einer Signallinie
        state = 1;
        // For a fresh line, GetSingleLine reports append as true, so its points are added at the
        // end.
        bool append;
        DsdSignalLine line = GetSingleLine(out append);
        if (line == null)
        {
          line = new DsdSignalLine(true);
          _f581b_(line, 0);
          SetSingleLine(line, true);
          _f5836_();		// bestehende Wahl löschen
          line.SetMarked(true);
        }

        _f5825_(ref x, ref y, line);

        // Before a point is added, the current end point (last when appending, first otherwise)
        // has MARKED cleared via _f5835_, so only the newly inserted point carries it.
        if (line._f56e8_() > 0)
        {
          double xxx = 0.0;
          int nn = 0;
          int m = append ? line._f56e8_() - 1 : 0;
          line._f56e9_(m, ref xxx, ref xxx, ref nn);
          GraphicObject._f5835_(ref nn, GraphicObject.MARKED, false);
          line.SetPointAttributes(m, nn);
        }

        // A click within CURSOR_TOLERANCE of the line, or the modifier state from IsDragging, ends
        // the line instead of adding a point.
        if (line.SnapToSegment(ref x, ref y, CURSOR_TOLERANCE) || GraphicObject.IsDragging())
        {
          // normales Ende
          line._f56dc_();
        }
        else if (append)
        {
          // Endpunkt einfügen
          if (GraphicObject.IsMoving())
          {
            // While IsMoving is true the new point is snapped orthogonally, passing the point
            // count as index when appending and 1 when prepending.
            line.SnapOrthogonal(ref x, ref y, line._f56e8_());
          }
          line.InsertPoint(line._f56e8_(), x, y, MARKED);
        }
        else
        {
          // Startpunkt einfügen
          if (GraphicObject.IsMoving())
          {
            line.SnapOrthogonal(ref x, ref y, 1);
          }
          line.InsertPoint(0, x, y, MARKED);
        }

        // Each click in line mode, whether it adds a point or ends the line, saves an undo copy.
        SaveUndoCopy();		// Undo-Kopie sichern
      }
      else
      {
        state = _f5836_();
      }

      return state;
    }

    /// <summary>
    /// Behandlung einfacher Dsd-Operationen, mouseUp-Event
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public override int OnMouseUp(double x, double y)
    {
      // As in OnMouseDown, a non-zero base result is returned at once; _f5832_ supplies the marked
      // object and the offsets lx and ly used below.
      int state = base.OnMouseUp(x, y);
      if (state != 0)
      {
        return state;
      }

      GraphicObject marked;            // markiertes Objekt
      double lx, ly;						// Versatz
      GraphicObject._f5832_(out marked, out lx, out ly);

      // Text cells are resized unless _f5726_() is -3; the offsets and the release point are both
      // converted through _f5825_ with the cell, and an undo copy is kept only when Resize reports
      // a change.
      if (marked is _c324_ && ((_c324_)marked)._f5726_() != -3)
      {
        // ... Bemaßungspunkte dürfen nicht verschoben werden!
        _c324_ cell = ((_c324_)marked);
        _f5823_()._f5825_(ref lx, ref ly, cell);
        _f5825_(ref x, ref y, cell);			// gemäß Kodierungssystem

        // ... Größenänderung des markierten Textes
        if (cell.Resize(lx, ly, x, y) != 0)
        {
          SaveUndoCopy();						// Undo-Kopie sichern
        }

      }
      else if (marked is DiagramSignal && (GetMode() == 0 || GetMode() == 2))
      {
        // Verschiebung einer markierten Marke
        DiagramSignal circ = ((DiagramSignal)marked);
        // The drop point is clamped to 0..4850 on both axes before the row under it is looked up.
        x = Math.Max(0, Math.Min(x, MAX_WIDTH));
        y = Math.Max(0, Math.Min(y, MAX_HEIGHT));
        GraphicObject._f5831_(null, -1, -1);

        double offsetX = lx;
        double offsetY = ly;
        _f5823_()._f5825_(ref offsetX, ref offsetY, circ);
        DsdDiagramColumn row = GetRow(GetRowAt(y))._f5688_();
        _f5825_(ref x, ref y, row);
        // When snapping, the column's own _f55cc_ serves as the step width and the mark is centred
        // in the row; otherwise the grab offset is subtracted so the mark keeps its position
        // relative to the cursor.
        if (!GraphicObject._f582e_() && row._f5814_(x, y))
        {
          double stepWidth = row._f55cc_();
          x = (row.NearestStep(x + stepWidth / 2.0) - 0.5) * stepWidth;  // auf step runden
          y = row.GetHeight() / 2.0;
          x -= circ.GetWidth() / 2; y -= circ.GetHeight() / 2;
        }
        else
        {
          x -= offsetX; y -= offsetY;		// Änderung
        }
        row._f5825_(ref x, ref y, this);			// gemäß Kodierungssystem
        circ.SetX(x);
        circ.SetY(y);
        circ._f5822_();						// Aktualisieren
        SaveUndoCopy();							// Undo-Kopie sichern
      }
      else if (marked is DsdSignalLine)
      {
        DsdSignalLine line = (DsdSignalLine)marked;
        // Lines are edited only in mode 0: the point found by FindPointNear at the press position,
        // within CURSOR_TOLERANCE, is moved to the release position.
        if (GetMode() == 0)
        {
          // Verschiebung einer markierten Linie
          GraphicObject._f5831_(null, -1, -1);

          _f5823_()._f5825_(ref lx, ref ly, line);
          int pointIndex = line.FindPointNear(lx, ly, CURSOR_TOLERANCE);
          _f5825_(ref x, ref y, line);		// zurück zu den Modellkoordinaten
          if (GraphicObject.IsMoving())
          {
            line.SnapOrthogonal(ref x, ref y, pointIndex);
          }
          line.SetPointX(pointIndex, x);
          line.SetPointY(pointIndex, y);

          SaveUndoCopy();						// Undo-Kopie sichern
        }
      }

      // Every branch ends here: the event is consumed and _f5831_ is called with null and -1, -1.
      state = 1;								// nicht weitergeben
      GraphicObject._f5831_(null, -1, -1);
      return state;
    }

    /// <summary>
    /// Behandlung einfacher Dsd-Operationen, Doppelklick.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public override int OnMouseDoubleClick(double x, double y)
    {
      // A double click ends format transfer mode (16) before the base class handles it.
      if (GetMode() == MODE_TRANSFER_FORMAT)
      {
        SetCursorMode(0);
        SetMode(0);						// Editiermodus verlassen
      }

      return base.OnMouseDoubleClick(x, y);
    }

    /// <summary>
    /// Behandlung einfacher Dsd-Operationen, Mouse-Bewegungs-Event
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public override int OnMouseMove(double x, double y)
    {
      // Here the base result does not end handling; the cursor mode decides which preview is drawn
      // on the marker object from _f584e_, and cursor modes 2, 4, 14, 15 and 9 match the insert
      // modes.
      int state = base.OnMouseMove(x, y);
      GraphicObject marked;                     // markiertes Objekt
      double lx, ly;			// Umrechnungs-Koordinaten
      GraphicObject._f5832_(out marked, out lx, out ly);

      if (GetCursorMode() == 2)
      {
        // neue Marke ziehen
        state = 1;
        // Preview size of a new mark: 60 by 24 for signal type 18, 20 by 20 otherwise, centred on
        // the snapped point.
        double w = DiagramSignal.LastSignalType == 18 ? 60 : 20;
        double h = DiagramSignal.LastSignalType == 18 ? 24 : 20;
        int n = GetRowAt(y);
        DsdDiagramColumn line = GetRow(n)._f5688_();

        _f5825_(ref x, ref y, line);			// gemäß Kodierungssystem

        if (!GraphicObject._f582e_() && line._f5814_(x, y))
        {
          double stepWidth = GetStepWidth();
          x = (line.NearestStep(x + stepWidth / 2.0) - 0.5) * stepWidth;  // auf step runden
          y = line.GetHeight() / 2.0;
        }
        line._f5825_(ref x, ref y, this);			// gemäß Kodierungssystem

        // lx and ly are reused as the opposite corner of the preview rectangle.
        x -= w / 2; y -= h / 2;
        lx = x + w; ly = y + h;

        GraphicObject.ClearObjectGroup();

        GraphicObject._f584e_()._f36e0_(x, y, lx, ly, DashStyle.Dot, Color.Black, Color.FromArgb(0, 255, 255, 255), 1);
      }
      else if (GetCursorMode() == 4)
      {
        // neue Linienverbindung ziehen
        if (marked == null || marked is DsdNode)
        {
          // The line preview appears only over empty space or a DsdNode: an 8 by 8 marker around
          // the cursor and, when a line is in progress, a dotted line from its current end point.
          state = 1;
          bool append;
          DsdSignalLine line = GetSingleLine(out append);
          // Orthogonal snapping of the preview runs only while IsMoving is true and the pointer is
          // not over a node.
          if (line != null && marked == null && GraphicObject.IsMoving())
          {
            _f5825_(ref x, ref y, line);
            line.SnapOrthogonal(ref x, ref y, append ? line._f56e8_() : 1);
            line._f5825_(ref x, ref y, this);			// gemäß Kodierungssystem
          }
          double h = 4;  // halbe Länge der Kreuzmarkierung
          GraphicObject.ClearObjectGroup();
          GraphicObject._f584e_()._f36e2_(x - h, y - h, x + h, y + h, DashStyle.Solid, GraphicObject._f585d_(DefaultDiagramGridColor, 255), GraphicObject._f585d_(DefaultDiagramGridColor, MARKER_FILL_ALPHA), 1);
          if (line != null)
          {
            int n = line._f56e8_();
            if (n > 0)
            {
              int nn = 0;
              line._f56e9_(append ? n - 1 : 0, ref lx, ref ly, ref nn);
              line._f5825_(ref lx, ref ly, this);
              GraphicObject._f584e_().AddLine(x, y, lx, ly, DashStyle.Dot, Color.Black, 1);
            }
          }
        }
      }
      else if (GetCursorMode() == 14)
      {
        // waagerechte Linie einfügen
        if (marked is DsdDiagramColumn || marked is _c324_)
        {
          state = 1;
          // The guide runs from -1000 to 10000 so it crosses the whole diagram, which is at most
          // 4850 wide and high.
          GraphicObject._f584e_()?.AddLine(-1000, y, 10000, y, DashStyle.Dot, Color.Black, 1);
        }
      }
      else if (GetCursorMode() == 15)
      {
        // senkrechte Linie einfügen
        if (marked is DsdDiagramColumn || marked is _c324_)
        {
          state = 1;
          GraphicObject._f584e_().AddLine(x, -1000, x, 10000, DashStyle.Dot, Color.Black, 1);
        }
      }
      else if (GetCursorMode() == 9)
      {
        // neuen Text ziehen
        state = 1;
        // Text preview: the same 80 by 40 box, centred on the cursor, that OnMouseDown will
        // create.
        x -= 40; y -= 20;
        lx = x + 80 - 1; ly = y + 40 - 1;
        GraphicObject._f584e_()._f36e0_(x, y, lx, ly, DashStyle.Dot, Color.Black, Color.FromArgb(0, 255, 255, 255), 1);
      }

      if (state != 0)
      {
        return state;
      }
      // When no preview was drawn, the cursor mode falls back to the edit mode, which restores the
      // matching cursor shape.
      SetCursorMode(GetMode());
      return state;
    }

    /// <summary>
    /// Behandlung einfacher Dsd-Operationen, Escape-Taste
    /// </summary>
    /// <returns> int </returns>
    public override int OnEscapeKey()
    {
      // Escape ends any line in progress through _f56dc_, resets the cursor and unmarks all
      // objects; the edit mode itself stays as it is, and 1 is always returned.
      GetSingleLine()?._f56dc_();
      GraphicObject._f5831_(null, -1, -1);
      SetCursorMode(GetMode());			// Cursor-Shape aktualisieren
      UnmarkSubtree();

      return 1;
    }


    /// <summary>
    /// setzt den verlangten Editiermodus
    /// </summary>
    /// <param name="m"></param>
    /// <returns> int old </returns>
    public static int SetMode(int m)
    {
      // stayInEditMode is cleared on every call, even when the mode does not change.
      stayInEditMode = false;
      int old = mode;
      mode = m;

      // On a real change, single-point signal lines are deleted from the current diagram, the
      // cursor follows the mode, and a line in progress is ended unless the new mode is 4; then
      // all marks are cleared and the viewport redrawn.
      if (m != old)
      {
        GetCurrent().DeleteIncompleteSignalLines();
        SetCursorMode(m);
        GraphicObject._f5831_(null, -1, -1);

        if (m != 4)
        {
          GetSingleLine()?._f56dc_();
        }

        GraphicObject.ClearObjectGroup();
        GetCurrent().UnmarkSubtree();	// Änderung über GUI: keine Notification versenden!
        GetCurrent()._f5822_();

        GraphicObject.GetViewport()?.Redraw();
      }

      return old;
    }

    /// <summary>
    /// Editiermodus holen
    /// </summary>
    public static int GetMode()
    {
      return mode;
    }

    /// <summary>
    /// Values without a case, such as 2, 4 and 9, get the arrow cursor; modes 14 and 15 share the
    /// cursors of 10 and 13.
    /// </summary>
    public static void SetCursorMode(int value)
    {
      Dsd.cursorMode = value;
      Cursor c = Cursors.Arrow;
      switch (Dsd.cursorMode)
      {
        case 0:
          c = Cursors.Arrow;
          break;
        case 3:
          c = Cursors.SizeAll;
          break;
        case 10:
          c = Cursors.SizeNS;
          break;
        case 11:
          c = Cursors.SizeNESW;
          break;
        case 12:
          c = Cursors.SizeNWSE;
          break;
        case 13:
          c = Cursors.SizeWE;
          break;
        case 14:
          c = Cursors.SizeNS;
          break;
        case 15:
          c = Cursors.SizeWE;
          break;
        case 7:
          c = FunctionDiagramGUI.FunctionDiagramEditorForm._f5624_.snappedCursor;
          break;
        case 6:
          c = Cursors.No;
          break;
        case 16:
          c = FunctionDiagramGUI.FunctionDiagramEditorForm._f5624_.transferFormatCursor;
          break;
        case 17:
          c = Cursors.SizeAll;
          break;
      }
      // Without a viewport only cursorMode is stored.
      if (GraphicObject.GetViewport() != null)
        GraphicObject.GetViewport().Cursor = c;
    }

    public static int GetCursorMode()
    {
      return Dsd.cursorMode;
    }

    /// <summary>
    /// Zugriff aufs (einzige) globale DSD-Objekt holen
    /// </summary>
    public static Dsd GetCurrent()
    {
      return current;
    }

    /// <summary>
    /// Turns diagram coordinates into fractional steps and rows: with description width 595, step
    /// width 20 and row height 79, the point 795,158 gives step 10 and row 2. FromStepCoordinates
    /// reverses it.
    /// </summary>
    public void ToStepCoordinates(double x, double y, ref double stepX, ref double stepY)
    {
      x -= GetDescriptionWidth();
      stepX = x / GetStepWidth();
      stepY = y / GetRowHeight();
    }

    public void FromStepCoordinates(double stepX, double stepY, ref double x, ref double y)
    {
      x = stepX * GetStepWidth();
      y = stepY * GetRowHeight();
      x += GetDescriptionWidth();
    }

    /// <summary>
    /// Ermittelt den <b>Typ</b> des nächsten Objekts in der Tokenliste
    /// </summary>
    private static int ReadType(string[] tokens, ref int pos)
    {
      // Scans forward for the token type and parses the token after it: -1 when that token is
      // missing or not an integer, -2 when the tokens run out first. pos ends after the last token
      // read.
      string s = _f5844_(tokens, ref pos);
      while (s != null)
      {
        if (s == "type")
        {
          s = _f5844_(tokens, ref pos);
          if (s != null)
          {
            if (int.TryParse(s, out int n))
            {
              return n;
            }
          }
          return -1;
        }
        else
        {
          s = _f5844_(tokens, ref pos);
        }
      }

      return -2;
    }

    /// <summary>
    /// Builds a fluidtools2 document with a properties section, a symbol-graphics section holding
    /// the diagram graphics, and a circuit-objects section. The latter holds a macro with one
    /// text-box per collected text symbol and a func-diag element whose diagram-data carries the
    /// ToXml output as unformatted CDATA. An exception, or null from ToXml, makes the result null.
    /// </summary>
    public XElement ToFluidtoolsXml()
    {
      XElement result = null;
      try
      {
        result = new XElement("fluidtools2",
          new XAttribute("creator", "Functional diagram 2"),
          new XAttribute("version", "1.0"));

        XElement pSection1 = new XElement("section",
          new XAttribute("type", "properties"));
        result.Add(pSection1);

        XElement pDrawingSize = new XElement("drawing-size",
          new XAttribute("width", "210"),
          new XAttribute("height", "297"),
          new XAttribute("unit", "mm"));
        pSection1.Add(pDrawingSize);

        pDrawingSize = new XElement("basic-length",
          new XAttribute("M", "1.5"),
          new XAttribute("unit", "mm"));
        pSection1.Add(pDrawingSize);

        XElement pSection2 = new XElement("section",
          new XAttribute("type", "symbol-graphics"));
        result.Add(pSection2);

        XElement symbol = new XElement("symbol",
          new XAttribute("ident", "sym1"));
        pSection2.Add(symbol);

        symbol.Add(new XAttribute("width", Double2String(GetWidth())));
        symbol.Add(new XAttribute("height", Double2String(GetHeight())));

        XElement symbolLayer = new XElement("symbol-layer",
          new XAttribute("ident", "default"));
        symbol.Add(symbolLayer);

        List<Text.TextSymbol> lsTextSymbol = new List<Text.TextSymbol>();
        // Lines, ellipses and _c331_ shapes go first, then rectangle backgrounds and foregrounds,
        // all shifted by minus half the size and minus the position so the symbol is centred on
        // its origin; texts go into pSection2 with only the position removed, and lsTextSymbol is
        // passed to each call for AddTextBoxes.
        WritePrimitives(symbolLayer, -0.5 * GetWidth() - _f45bd_(), -0.5 * GetHeight() - _f45be_(), GraphicPrimitive.PrimitiveShapes.Line | GraphicPrimitive.PrimitiveShapes.Ellipse | GraphicPrimitive.PrimitiveShapes._c331_,
          DrawMode._f53ca_, lsTextSymbol);
        WritePrimitives(symbolLayer, -0.5 * GetWidth() - _f45bd_(), -0.5 * GetHeight() - _f45be_(), GraphicPrimitive.PrimitiveShapes.Rectangle, DrawMode.DrawOnlyBackground, lsTextSymbol);
        WritePrimitives(symbolLayer, -0.5 * GetWidth() - _f45bd_(), -0.5 * GetHeight() - _f45be_(), GraphicPrimitive.PrimitiveShapes.Rectangle, DrawMode.DrawOnlyForeground, lsTextSymbol);
        WritePrimitives(pSection2, -_f45bd_(), -_f45be_(), GraphicPrimitive.PrimitiveShapes.Text, DrawMode.DrawOnlyBackground, lsTextSymbol);
        WritePrimitives(pSection2, -_f45bd_(), -_f45be_(), GraphicPrimitive.PrimitiveShapes.Text, DrawMode.DrawOnlyForeground, lsTextSymbol);

        XElement pSection3 = new XElement("section",
         new XAttribute("type", "circuit-objects"));
        result.Add(pSection3);

        // Each ident is O followed by a new GetNextId value, so macro, text boxes and func-diag
        // get distinct idents.
        XElement macro = new XElement("macro",
          new XAttribute("ident", $"O{GetNextId()}"),
          new XAttribute("x1", "0"),
          new XAttribute("y1", "0"));
        pSection3.Add(macro);

        macro.Add(new XAttribute("width", Double2String(GetWidth())));
        macro.Add(new XAttribute("height", Double2String(GetHeight())));
        macro.Add(new XAttribute("layer-ref", "1"));

        AddTextBoxes(macro, lsTextSymbol);

        XElement overviewSection = new XElement("func-diag",
          new XAttribute("ident", $"O{GetNextId()}"),
          new XAttribute("x1", "0"),
          new XAttribute("y1", "0"));
        macro.Add(overviewSection);

        overviewSection.Add(new XAttribute("width", Double2String(GetWidth())));
        overviewSection.Add(new XAttribute("height", Double2String(GetHeight())));
        overviewSection.Add(new XAttribute("symbol-ref", "sym1"));
        overviewSection.Add(new XAttribute("layer-ref", "1"));
        overviewSection.Add(new XAttribute("z-location", "background"));

        XElement diagramXml = new XElement("diagram-data");
        overviewSection.Add(diagramXml);
        XElement xwx = ToXml();
        if (xwx == null)
        {
          return null;
        }
        XCData cdata = new XCData(xwx.ToString(SaveOptions.DisableFormatting));
        diagramXml.Add(cdata);
      }
      catch (Exception)
      {
        result = null;
      }
      return result;
    }

    private static string GetIdent(XElement textSymbol)
    {
      var textSymbolXAttribute = textSymbol.Attribute("ident");
      return textSymbolXAttribute.Value;
    }

    /// <summary>
    /// Writes one text-box per text symbol, copying its position and size and pointing at it
    /// through symbol-ref; auto-size is always false.
    /// </summary>
    private void AddTextBoxes(XElement macro, List<Text.TextSymbol> textSymbols)
    {
      foreach (Text.TextSymbol textSymbol in textSymbols)
      {
        XElement texbox = new XElement("text-box",
            new XAttribute("ident", $"O{GetNextId()}"),
            new XAttribute("x1", textSymbol.x1),
            new XAttribute("y1", textSymbol.y1),
            new XAttribute("width", textSymbol.width),
            new XAttribute("height", textSymbol.height),
            new XAttribute("symbol-ref", textSymbol.ident),
            new XAttribute("layer-ref", "1"),
            new XAttribute("auto-size", "false"));
        macro.Add(texbox);
      }
    }

    /// <summary>
    /// Writes the dsd element: settings as attributes, then a viewport holding text boxes, rows and
    /// signal lines in that order. Any exception, or a null from _f5818_, gives null.
    /// </summary>
    public XElement ToXml()
    {
      try
      {
        XElement dom = new XElement("dsd");
        dom.Add(new XAttribute("x", Double2String(_f45bd_())));
        dom.Add(new XAttribute("y", Double2String(_f45be_())));
        dom.Add(new XAttribute("row-height", Double2String(GetRowHeight())));

        int n = GetNumOfDescriptionColumns();
        // The width is stored per column and multiplied back in Read: 595 over 7 columns is
        // written as 85. The step count is stored as maxSteps - 1 and Read adds the 1 back.
        dom.Add(new XAttribute("description-column-width", Double2String(GetDescriptionWidth() / n)));
        dom.Add(new XAttribute("description-column-count", n.ToString()));
        dom.Add(new XAttribute("diagram-column-step-count", (maxSteps - 1).ToString()));
        dom.Add(new XAttribute("diagram-column-separator", separatorSteps.ToString()));
        dom.Add(new XAttribute("diagram-column-separator-start", separatorStart.ToString()));
        dom.Add(new XAttribute("diagram-column-step-width", Double2String(stepWidth)));
        // The grid colour is written as its signed ARGB integer, which Read passes to
        // Color.FromArgb.
        dom.Add(new XAttribute("gridcolor", diagramGridColor.ToArgb().ToString()));

        XElement viewport = new XElement("viewport");
        dom.Add(viewport);
        viewport.Add(new XAttribute("x", "0"));
        viewport.Add(new XAttribute("y", "0"));
        viewport.Add(new XAttribute("width", Double2String(GetWidth())));
        viewport.Add(new XAttribute("height", Double2String(GetHeight())));
        // The viewport is written as resizeable but neither selectable nor moveable; Read only
        // sets the flags that are true.
        viewport.Add(new XAttribute("selectable", "False"));
        viewport.Add(new XAttribute("moveable", "False"));
        viewport.Add(new XAttribute("resizeable", "True"));

        if (_f5818_() == null)
          return null;
        List<DiagramSignal> marks = new List<DiagramSignal>();
        List<DsdSignalLine.LinePoint> linePoints = new List<DsdSignalLine.LinePoint>();
        List<DsdLineConnector> nodes = new List<DsdLineConnector>();

        // The first pass writes text cells at once and only gathers marks, line points and
        // connectors, which each row's _f5610_ then receives along with its row index.
        foreach (GraphicObject obj in _f5818_())
        {
          _c324_ cell = obj as _c324_;
          if (cell != null)
          {
            XElement textBox = new XElement("textbox");
            viewport.Add(textBox);
            cell._f5610_(textBox, false, false, false, false);
            continue;
          }
          DiagramSignal circle = obj as DiagramSignal;
          if (circle != null)
          {
            marks.Add(circle);
            continue;
          }
          DsdSignalLine line = obj as DsdSignalLine;
          if (line != null)
          {
            // AppendLinePoints adds to linePoints and nodes by reference, so the lists grow across
            // all lines before any row is written.
            line.AppendLinePoints(ref linePoints, ref nodes);
            continue;
          }
        }

        {
          int rowIndex = 0;
          foreach (GraphicObject obj in _f5818_())
          {
            DsdRow row = obj as DsdRow;
            if (row != null)
            {
              XElement pRow = new XElement("row");
              viewport.Add(pRow);
              row._f5610_(pRow, rowIndex++, marks, linePoints, nodes);
            }
          }

          // Signal lines are written after all rows, one signal-line element each.
          foreach (GraphicObject obj in _f5818_())
          {
            DsdSignalLine line = obj as DsdSignalLine;
            if (line != null)
            {
              XElement pSignalLine = new XElement("signal-line");
              viewport.Add(pSignalLine);
              line._f5610_(pSignalLine);
            }
          }
          return (dom);
        }
      }
      catch (Exception)
      {
        return (null);
      }
    }

    /// <summary>
    /// Erzeugt ein FD-Objekt aus einem XML-String
    /// </summary>
    public static Dsd Read(string xmlString)
    {
      // Malformed XML makes XElement.Parse throw, and that is not caught here; a root other than
      // dsd or a failed Read gives null, though the new Dsd has already become current.
      XElement diagramm = XElement.Parse(xmlString);
      if (diagramm?.Name != "dsd")
      {
        return null;
      }
      Dsd dsd = new Dsd(false);
      if (dsd.Read(diagramm) < 0)
      {
        return null;
      }
      return dsd;
    }

    /// <summary>
    /// Liest das Diagramm aus einem XML-Element.
    /// </summary>
    /// <param name="root"></param>
    /// <returns></returns>
    private int Read(XElement root)
    {
      // Maps signal line ids to lines; the map is filled in the first pass and passed to each
      // row's Read.
      Dictionary<int, GraphicObject> list = new Dictionary<int, GraphicObject>();

      // x, y, width and height are assigned directly rather than through SetX or SetWidth; the
      // shared marker object from _f584e_ follows x and y.
      x = _f5855_(root.Attribute("x")?.Value, 10);		// Marker am 10mm
      y = _f5855_(root.Attribute("y")?.Value, 10);
      GraphicObject._f584e_().SetX(x);
      GraphicObject._f584e_().SetY(y);
      rowHeight = _f5855_(root.Attribute("row-height")?.Value, 40);

      // Missing attributes fall back to one column of width 40, a step count of 2 (so 3 steps),
      // step width 1, row height 40, no separator and separator start 1.
      numOfDescriptionColumns = _f550d_(root.Attribute("description-column-count")?.Value, 1);
      descriptionWidth = numOfDescriptionColumns * _f5855_(root.Attribute("description-column-width")?.Value, 40);
      maxSteps = _f550d_(root.Attribute("diagram-column-step-count")?.Value, 2) + 1;
      separatorSteps = _f550d_(root.Attribute("diagram-column-separator")?.Value, 0);
      separatorStart = _f550d_(root.Attribute("diagram-column-separator-start")?.Value, 1);
      stepWidth = _f5855_(root.Attribute("diagram-column-step-width")?.Value, 1);
      diagramGridColor = _f585d_(DefaultDiagramGridColor, 255);
      string str = root.Attribute("gridcolor")?.Value;
      // A non-empty gridcolor replaces the default; _f550d_ receives the default colour's ARGB as
      // its second argument.
      if (!string.IsNullOrWhiteSpace(str))
      {
        int argb = _f550d_(str, diagramGridColor.ToArgb());
        diagramGridColor = Color.FromArgb(argb);
      }
      var viewports = root.Elements("viewport");
      if (viewports == null || viewports.Count() < 1)
      {
        return -1;
      }
      // Only the first viewport is read; without one, or without child elements in it, Read
      // returns -1.
      root = viewports.First();                                   // nur der erste Zeitstrahl wird als Dsd-Dokument übernommen.
      width = _f5855_(root.Attribute("width")?.Value, 3200);
      height = _f5855_(root.Attribute("height")?.Value, 2400);
      str = root.Attribute("selectable")?.Value;
      // These flags are only ever set to true here; a missing or other value leaves them as they
      // were.
      if (!string.IsNullOrWhiteSpace(str) && str.ToLower() == "true")
      {
        this._f5835_(SELECTABLE, true);
      }
      str = root.Attribute("moveable")?.Value;
      if (!string.IsNullOrWhiteSpace(str) && str.ToLower() == "true")
      {
        this._f5835_(MOVEABLE, true);
      }
      str = root.Attribute("resizeable")?.Value;
      if (!string.IsNullOrWhiteSpace(str) && str.ToLower() == "true")
      {
        this._f5835_(RESIZEABLE, true);
      }

      // Schleife um die Knoten
      var nodes = root.Elements();
      if (nodes == null || nodes.Count() < 1)
      {
        return -1;
      }

      GraphicObject lastObject = null;						// zuletzt platziertes GrafikObjekt
      int pos = 0;							// Position im Dokument

      List<DsdSignalLine> signalLines = new List<DsdSignalLine>();
      // First pass: text boxes and signal lines are appended; lines with an id of 0 or more are
      // registered in list so the rows read afterwards receive them.
      foreach (XElement pNode in nodes)		// alle Knoten des Dokumentes durchlaufen
      {
        if (pNode.Name == "textbox")
        {
          _c324_ cell = new _c324_();
          _f581a_(cell);
          lastObject = cell;
          cell._f5812_(2);
          cell.Read(pNode);
        }
        else if (pNode.Name == "signal-line")
        {
          DsdSignalLine line = new DsdSignalLine(true);
          _f581a_(line);
          lastObject = line;
          line.Read(pNode);

          if (line.id >= 0)
          {
            list[line.id] = line;
            signalLines.Add(line);
          }
        }
      }

      // pos becomes the index of the last object appended in the first pass, or 0, and is passed
      // by reference to each row's Read.
      if (lastObject != null)				// letztes Element in die Grafikliste ...
      {
        pos = GetSubIndex(lastObject);
        if (pos < 0)
        {
          pos = 0;
        }
      }

      // 2.Schleife um die Zeilen
      int numberRow = 0;
      // Second pass: rows are appended in document order and numbered from 0.
      foreach (XElement node in nodes)		// alle Knoten des Dokumentes durchlaufen
      {
        if (node.Name == "row")
        {
          DsdRow row = new DsdRow(false);
          _f581a_(row);
          row.Read(node, this, ref pos, list, numberRow++);
        }
      }


      // Ids are renumbered only once all objects exist; then each signal line's _f55f0_ runs and
      // all marks are cleared before the refresh.
      AssignIds();					// Ids setzen!
      foreach (DsdSignalLine pp in signalLines)
      {
        // Übernahme aus den Zeilen...
        pp._f55f0_();
      }
      UnmarkSubtree();					// Zeilennummern aktualisieren
      _f5822_();

      return 0;						// alles OK
    }

    /// <summary>
    /// Erzeugt ein FD-Objekt aus der Tokenliste des älteren Dateiformats
    /// </summary>
    public static Dsd FromTokens(string[] tokens)
    {
      // Tokens up to and including BEGINDSD are skipped; after that each record starts with a type
      // found by ReadType, and the loop ends when no type follows. Unknown types, failed records
      // or any exception give null.
      if (tokens == null)
        return null;
      try
      {
        Dictionary<int, GraphicObject> objects = new Dictionary<int, GraphicObject>();
        Dsd newDsd = new Dsd(false);
        int pos = 0;
        string token = _f5844_(tokens, ref pos);
        while (token != null && token != "BEGINDSD")
        {
          token = _f5844_(tokens, ref pos);
        }

        while (pos < tokens.Length)
        {
          int type = ReadType(tokens, ref pos);
          if (type == -2)
          {
            break;
          }

          string value;
          switch (type)
          {
            // The DSD record is read through current, which is newDsd because its constructor just
            // assigned it. Six key and value pairs must follow in exactly this order; a wrong key
            // or a missing value gives null.
            case DSD:
              if (!current._f5849_(tokens, ref pos, objects))
              {
                return null;
              }

              current.SetSuper(null);					// erstmal ungültig machen
              GraphicObject._f584e_().SetX(current._f45bd_());	// Marker setzen
              GraphicObject._f584e_().SetY(current._f45be_());

              if (_f5844_(tokens, ref pos) != "descriptionWidth" || (value = _f5844_(tokens, ref pos)) == null)
              {
                return null;
              }
              newDsd.descriptionWidth = _f5855_(value, 1);

              if (_f5844_(tokens, ref pos) != "numOfDescriptionColumns" || (value = _f5844_(tokens, ref pos)) == null)
              {
                return null;
              }
              newDsd.numOfDescriptionColumns = _f550d_(value, 1);

              if (_f5844_(tokens, ref pos) != "maxSteps" || (value = _f5844_(tokens, ref pos)) == null)
              {
                return null;
              }
              newDsd.maxSteps = _f550d_(value, 1);

              if (_f5844_(tokens, ref pos) != "stepWidth" || (value = _f5844_(tokens, ref pos)) == null)
              {
                return null;
              }
              newDsd.stepWidth = _f5855_(value, 1);

              if (_f5844_(tokens, ref pos) != "rowHeight" || (value = _f5844_(tokens, ref pos)) == null)
              {
                return null;
              }
              newDsd.rowHeight = _f5855_(value, 1);

              if (_f5844_(tokens, ref pos) != "diagramGridColor" || (value = _f5844_(tokens, ref pos)) == null)
              {
                return null;
              }
              // The grid colour in this format goes through ConvertLegacyColor instead of
              // Color.FromArgb.
              newDsd.diagramGridColor = ConvertLegacyColor(_f550d_(value, 1));
              break;

            case 2:
              DsdRow newRow = new DsdRow(false);
              if (!newRow._f5615_(tokens, ref pos, objects))
              {
                return null;
              }
              break;

            case 3:
              DsdDescriptionColumn newDescription = new DsdDescriptionColumn(false);
              if (!newDescription._f5615_(tokens, ref pos, objects))
              {
                return null;
              }
              break;

            case 4:
              DsdDiagramColumn newBauteil = new DsdDiagramColumn(false);
              if (!newBauteil._f5615_(tokens, ref pos, objects))
              {
                return null;
              }
              break;

            case 5:
              DsdNode newKnoten = new DsdNode();
              if (!newKnoten._f5615_(tokens, ref pos, objects))
              {
                return null;
              }
              break;

            case 6:
              DiagramSignal newCircle = new DiagramSignal(false);
              if (!newCircle._f5615_(tokens, ref pos, objects))
              {
                return null;
              }
              break;

            case 10:
              DsdSignalLine newStartlinie = new DsdSignalLine(false);
              if (!newStartlinie._f5615_(tokens, ref pos, objects))
              {
                return null;
              }
              break;

            case 11:
              _c324_ newText = new _c324_();
              if (!newText._f5615_(tokens, ref pos, objects))
              {
                return (null);
              }
              break;

            case 12:
              DsdArrowhead newObject12 = new DsdArrowhead();
              if (!newObject12._f5615_(tokens, ref pos, objects))
              {
                return null;
              }
              break;

            case 13:
              DsdLineConnector newObject13 = new DsdLineConnector();
              // The result of reading a connector is not checked, so a failed connector record
              // does not end the load.
              newObject13._f5615_(tokens, ref pos, objects);
              break;

            default:
              return null;
          }
        }

        // After all records, UpdateGObjectElements receives the objects map, then all marks are
        // cleared and the diagram refreshed.
        newDsd.UpdateGObjectElements(objects);
        newDsd.UnmarkSubtree();					// letztendlich Zeilennummern aktualisieren
        newDsd._f5822_();

        return newDsd;
      }
      catch (Exception)
      {
        return (null);
      }

    }

    #region undo/redo

    public static void SaveUndoCopy()
    {

      // Every call counts as a modification. The copy goes into the next ring slot; after 100
      // saves the oldest slot is overwritten and the undo count stays at 100, and any redo history
      // is dropped. If copying throws, both counts become zero.
      isUnmodified = false;
      try
      {
        Dsd copy = (Dsd)GraphicObject.CreateCopy(current);
        undoIndex = (undoIndex + 1) % undoBuffer.Length;
        undoBuffer[undoIndex] = copy;
        if (numOfAvailableUndos < undoBuffer.Length)
        {
          numOfAvailableUndos++;
        }
        numOfAvailableRedos = 0;
      }
      catch (Exception)
      {
        // Bei Speichermangel: Undo-Liste löschen
        numOfAvailableUndos = numOfAvailableRedos = 0;
      }
      // The editor's controls are updated after every save, successful or not.
      FunctionDiagramGUI.FunctionDiagramEditorForm._f5624_.UpdateControls();
    }

    /// <summary>
    /// The slot at undoIndex holds the newest saved state, so Undo steps back one slot and rebuilds
    /// current from that entry: after saves into slots 0, 1 and 2, undo restores slot 1. If
    /// CreateCopy throws, the old diagram stays current and both counts are cleared.
    /// </summary>
    public static void Undo() {
      Dsd old = current;					// backup
      try
      {
        if (numOfAvailableUndos > 0)
        {
          undoIndex = ((undoIndex + undoBuffer.Length) - 1) % undoBuffer.Length;			// Zeige auf den letzten Eintrag des UNDO-Stacks
          current = (Dsd)GraphicObject.CreateCopy(undoBuffer[undoIndex]);
          current.UnmarkSubtree();										// Zeilennummern aktualisieren
          current._f5822_();
          numOfAvailableUndos--;
          numOfAvailableRedos = Math.Min(numOfAvailableRedos + 1, undoBuffer.Length);
        }
      }
      catch (Exception)
      {
        // Bei Speichermangel: Undo-Liste löschen
        numOfAvailableUndos = numOfAvailableRedos = 0;
        current = old;
      }
    }

    public static void Redo()
    {
      Dsd old = current;					// backup
      try
      {
        // Redo moves one slot forward to the state that was undone and shifts one count from redo
        // to undo.
        if (numOfAvailableRedos > 0)
        {
          numOfAvailableUndos = Math.Min(numOfAvailableUndos + 1, undoBuffer.Length);
          numOfAvailableRedos--;
          undoIndex = (undoIndex + 1) % undoBuffer.Length;
          current = (Dsd)GraphicObject.CreateCopy(undoBuffer[undoIndex]);
          current.UnmarkSubtree();										// Zeilennummern aktualisieren
          current._f5822_();
        }
      }
      catch (Exception)
      {
        // Bei Speichermangel: Undo-Liste löschen
        numOfAvailableUndos = numOfAvailableRedos = 0;
        current = old;
      }
    }

    public static bool CanUndo()
    {
      // More than one entry is needed because the newest entry holds the state already shown;
      // ResetUndo leaves exactly one, so undo starts disabled.
      return numOfAvailableUndos > 1;
    }

    public static bool CanRedo()
    {
      return numOfAvailableRedos > 0;
    }

    /// <summary>
    /// Empties the ring and saves the current diagram as its only entry, in slot 0, leaving one
    /// undo entry and no redo.
    /// </summary>
    public static void ResetUndo()
    {
      numOfAvailableUndos = numOfAvailableRedos = 0;
      undoIndex = undoBuffer.Length - 1;
      SaveUndoCopy();
      FunctionDiagramGUI.FunctionDiagramEditorForm._f5624_.UpdateControls();
    }

    #endregion

    /// <summary>
    /// Soll abgeschnittene Signallinien löschen
    /// </summary>
    public void DeleteIncompleteSignalLines()
    {
      // A line with exactly one point counts as incomplete; lines with no points stay. The lines
      // are gathered first and deleted after the loop so the list is not changed while enumerated.
      if (_f5818_() == null)
      {
        return;
      }
      List<GraphicObject> incompleteLines = null;
      foreach (GraphicObject obj in _f5818_())
      {
        DsdSignalLine line = obj as DsdSignalLine;
        if (line != null && line._f56e8_() == 1)
        {
          if (incompleteLines == null)
          {
            incompleteLines = new List<GraphicObject>();
          }

          incompleteLines.Add(line);
        }
      }

      if (incompleteLines != null)
      {
        foreach (GraphicObject line in incompleteLines)
        {
          line.Delete_GObject();
        }
      }
    }

    /// <summary>
    /// Umrechnung einer Länge in mm bzw. inch in Pixel
    /// </summary>
    public static int ToPixels(double len_mm_or_inch, bool is_mm)
    {
      // Adding 0.5 before the int cast rounds non-negative pixel values to the nearest integer:
      // 12.4 gives 12 and 12.6 gives 13.
      return (int)(0.5 + FTConvert.Value2PX(len_mm_or_inch, is_mm ? FTUnitLength.Unit_mm : FTUnitLength.Unit_inch));
    }

    /// <summary>
    /// Durchlauf durch den Baum, Ids der Objekte neu vergeben
    /// </summary>
    static void AssignIds(GraphicObject obj)
    {
      // Numbers the tree depth-first, each object before its children, using the shared
      // GraphicObject.lastId counter.
      obj.id = ++GraphicObject.lastId;

      if (obj._f5818_() == null)
      {
        return;
      }
      foreach (GraphicObject obj2 in obj._f5818_())
      {
        AssignIds(obj2);
      }
    }

    /// <summary>
    /// Ids der Objekte neu vergeben
    /// </summary>
    public void AssignIds()
    {
      // Restarting the counter at 0 gives the diagram itself id 1.
      GraphicObject.lastId = 0;
      AssignIds(this);
    }

    /// <summary>
    /// Ermittelt die Zeilennummer am aktuellen Punkt
    /// </summary>
    public int GetRowAt(double y)
    {
      // Assumes all rows share GetRowHeight and clamps the result: with height 79, y = 200 gives
      // row 2, while negative y gives 0 and y past the last row gives the last index.
      double h = GetRowHeight();
      return Math.Max(0, Math.Min(GetNumOfRows() - 1, (int)(y / h)));
    }

  }
}
