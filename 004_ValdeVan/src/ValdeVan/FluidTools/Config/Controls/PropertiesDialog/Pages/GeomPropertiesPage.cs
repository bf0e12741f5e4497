/*
 * Builds and runs a property page that edits the drawing geometry of one circuit component:
 * position, size, scale, rotation, colours, fill, hatching, ellipse arc, outline style, caps and
 * drawing order. Create rejects components the page cannot handle. The constructor lays out the
 * page description and then loads the component through SetOptionValues, whose Set methods copy
 * component data into the option objects and show only the options that apply. Each edit, and the
 * reset button, flows back through ApplyValuesTo, whose Apply methods write the options into the
 * component and its layer-0 primitive; the preview callback runs afterwards. Positions are stored
 * in normalised pixels in the component and are converted to the chosen length unit only for
 * display.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PageBuilder = ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using GalriVia;
using FluidTools_Options = ValdeVan.FluidTools.Config.Base.Options;
using LineCtrlCell = ValdeVan.FluidTools.Config.Controls.ColorOptionCell;
using HatchingCtrlCell = ValdeVan.FluidTools.Config.Controls.HatchingOptionCell;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    public class GeomPropertiesPage : ValdeVan.FluidTools.Config.Base.OptionsPage.OptionsPage
    {
        #region Properties

        public SetStatusTextDelegate StatusTextDelegate { get; set; }
        /// <summary>
        /// Reads and writes the same delegate as StatusTextDelegate, so setting either property
        /// changes both.
        /// </summary>
        public SetStatusTextDelegate _f1c9f_ { get => StatusTextDelegate; set => StatusTextDelegate = value; }
        /// <summary>
        /// Factory that returns null instead of a page when the component cannot be edited here.
        /// That covers a null component or null graphics, a terminal strip or component group, and
        /// a component whose first layer holds no primitive unless it has a text box or is a
        /// StructElement. An exception raised while checking or constructing also yields null, so
        /// callers must treat null as "no page for this component".
        /// </summary>
        public static GeomPropertiesPage Create(
            List<PageBuilder.Style> pageStyles,
            FTComponent c, FTCircuit circuit,
            Action updatePreview, string unit, double basicUnitScale,
            Action<bool> lockDialog)
        {
            try
            {
                if (c == null || c.GraphProps == null)
                {
                    return null;
                }

                if (c.Type == FTObject.ObjectType.TerminalStrip)
                {
                    return null;
                }

                if (c.Type == FTObject.ObjectType.ComponentGroup)
                {
                    return null;
                }

                // The conditions are evaluated left to right, so Layers[0] is read only after the
                // array is known to hold an element. Example: a component with one empty layer and
                // no text box returns null, while a StructElement with the same empty layer still
                // gets a page.
                if (c.GraphProps.Layers == null || c.GraphProps.Layers.Length < 1 ||
                    c.GraphProps.Layers[0].get_prim_count < 1)
                {
                    if (c.GraphProps.text_box == null && !(c.Type == FTObject.ObjectType.StructElement))
                    {
                        return null;
                    }
                }

                return new GeomPropertiesPage(pageStyles,
                    c, circuit,
                    updatePreview, unit, basicUnitScale, lockDialog);
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        #region Common

        /// <summary>
        /// Holds the left edge for boxes, the centre x for an ellipse and the start x for a line,
        /// in the display unit. SetPositionAndSize fills it from normalised pixels, and
        /// GetMeasureAsNormPixel converts it back.
        /// </summary>
        public FluidTools_Options.MeasureOption LeftCx { get; set; } =
            new FluidTools_Options.MeasureOption("LeftCx", 0.0, "mm", 0.0, 2.51e+6,
                new LengthUnitConverter());
        
        public FluidTools_Options.MeasureOption TopCy { get; set; } =
            new FluidTools_Options.MeasureOption("TopCy", 0.0, "mm", 0.0, 2.51e+6,
                new LengthUnitConverter());
        
        /// <summary>
        /// Holds a width for rectangles and the x radius for ellipses. For a line, CreatePageXml
        /// relabels it and SetPositionAndSize stores the end point x in it, so it is a coordinate
        /// rather than a length.
        /// </summary>
        public FluidTools_Options.MeasureOption WidthRx { get; set; } =
            new FluidTools_Options.MeasureOption("WidthRx", 0.01, "mm", 0.0, 2.51e+6,
                new LengthUnitConverter());
        
        public FluidTools_Options.MeasureOption HeightRy { get; set; } =
            new FluidTools_Options.MeasureOption("HeightRy", 0.01, "mm", 0.0, 2.51e+6,
                new LengthUnitConverter());

        /// <summary>
        /// Scale values are edited as plain factors. UpdatePositionAndSize divides them by the
        /// component's stored scale to get the multiplier that is applied to the head component.
        /// </summary>
        public FluidTools_Options.DoubleOption ScaleX { get; set; } =
            new FluidTools_Options.DoubleOption("ScaleX", 1.0, 0.01, 1000);
        
        public FluidTools_Options.DoubleOption ScaleY { get; set; } =
            new FluidTools_Options.DoubleOption("ScaleY", 1.0, 0.01, 1000);

        /// <summary>
        /// Rotation is in degrees. For a line, HandleCADLineChange keeps it in step with the end
        /// points and writes values in the 0 to 360 range.
        /// </summary>
        public FluidTools_Options.DoubleOption Rotation { get; set; } =
            new FluidTools_Options.DoubleOption("Rotation", 0.0, -360.0, 360.0);
        
        /// <summary>
        /// StartAng and EndAng are the arc angles for an ellipse. ApplyEllipseArc builds an arc
        /// only when the two differ and are not both zero.
        /// </summary>
        public FluidTools_Options.DoubleOption StartAng { get; set; } =
            new FluidTools_Options.DoubleOption("StartAng", 0, -360.0, 360.0);
        
        public FluidTools_Options.DoubleOption EndAng { get; set; } =
            new FluidTools_Options.DoubleOption("EndAng", 0, -360.0, 360.0);
        
        /// <summary>
        /// For lines, rectangles, ellipses and polylines this is the primitive's own outline
        /// colour. For other components it is the component colour override, which applies only
        /// while OverrideColor is true.
        /// </summary>
        public FluidTools_Options.ColorOption Color { get; set; } =
            new FluidTools_Options.ColorOption("Color", System.Drawing.Color.Black);
        
        public FluidTools_Options.BoolOption OverrideColor { get; set; } =
            new FluidTools_Options.BoolOption("OverrideColor", false);
        
        public FluidTools_Options.ColorOption FillColor { get; set; } =
            new FluidTools_Options.ColorOption("FillColor", System.Drawing.Color.Black);
        
        public FluidTools_Options.BoolOption FillArea { get; set; } =
            new FluidTools_Options.BoolOption("FillArea", false);

        public FluidTools_Options.BoolOption Hatching { get; set; } =
            new FluidTools_Options.BoolOption("Hatching", false);

        public FluidTools_Options.BoolOption TransformHatching { get; set; } =
            new FluidTools_Options.BoolOption("TransformHatching", false);
        
        public GalriVia.Options.HatchingCtrlOption HatchingSettings { get; set; } =
            new GalriVia.Options.HatchingCtrlOption("HatchingSettings");
        
        /// <summary>
        /// Value 0 is shown as Pie and value 1 as Sector, with images attached in
        /// OptionCellCreated. ApplyEllipseFillMode stores value 1 as true in the primitive's
        /// _f36d6_ flag, and ApplyEllipseArc and ApplyHatching treat value 0 as their pie flag.
        /// </summary>
        public FluidTools_Options.IntegerOption EllipseFillMode { get; set; } =
            new FluidTools_Options.IntegerOption("EllipseFillMode", 0)
            {
                ValueRange = new List<int>() { 0, 1 },
                ValueNames = new List<string>
                    { "Pie", "Sector" }
            };
        
        public FluidTools_Options.DoubleOption LineWidth { get; set; } =
            new FluidTools_Options.DoubleOption("LineWidth", SharedResources.c_default_line_thickness);
        
        public FluidTools_Options.EnumOption<GalriVia.LineStyle> LineStyle { get; set; } =
            new FluidTools_Options.EnumOption<GalriVia.LineStyle>("LineStyle", GalriVia.LineStyle.STY_STDLINE);

        public FluidTools_Options.EnumOption<GalriVia.LineEndCap>
            LineStartCap { get; set; } =
                new FluidTools_Options.EnumOption<GalriVia.LineEndCap>("LineStartCap",
                    GalriVia.LineEndCap.CAP_NONE);

        public FluidTools_Options.EnumOption<GalriVia.LineEndCap>
            LineEndCap { get; set; } =
                new FluidTools_Options.EnumOption<GalriVia.LineEndCap>("LineEndCap",
                    GalriVia.LineEndCap.CAP_NONE);
        
        /// <summary>
        /// True means Background. ValueNames labels true and false in that order, so the radio
        /// group lists the background choice first. ApplyZLocation maps false to Foreground.
        /// </summary>
        public FluidTools_Options.BoolOption ZLocationBG { get; set; } =
            new FluidTools_Options.BoolOption("ZLocationBG", false)
            {
                ValueRange = new List<bool>() { true, false },
                ValueNames = new List<string>
                    { "~OptionImageLocationBackground", "~OptionImageLocationForeground" }
            };
        #endregion
        #endregion Properties
        #region Constructors
        //--------------------------------------------------------------------------------
        protected GeomPropertiesPage(List<PageBuilder.Style> pageStyles,
            FTComponent c, FTCircuit circuit,
            Action updatePreview, string unit, double basicUnitScale,
            Action<bool> lockDialog) :
            base("geom-props")
        {
            // Callbacks, circuit and unit scale are stored before the page is built, because
            // OptionCellCreated and the apply paths read them later. _component is not set here;
            // SetOptionValues assigns it.
            _updatePreview = updatePreview;
            _basicUnitScale = basicUnitScale;
            _lockDialog = lockDialog;
            _circuit = circuit;

            // Picks a details key for each of the five plain drawing types and a general key for
            // everything else. CreatePageXml copies this key into the page description.
            DisplayName = "~TabDrawingProperties";
            if (c.Type == FTObject.ObjectType.Line)
            {
                SymbolDetails = "dlg-line";
            }
            else if (c.Type == FTObject.ObjectType.Rectangle)
            {
                SymbolDetails = "dlg-rect";
            }
            else if (c.Type == FTObject.ObjectType.Ellipse)
            {
                SymbolDetails = "dlg-ellipse";
            }
            else if (c.Type == FTObject.ObjectType.Bitmap)
            {
                SymbolDetails = "dlg-img";
            }
            else if (c.Type == FTObject.ObjectType.Polyline)
            {
                SymbolDetails = "dlg-polyline";
            }
            else
            {
                SymbolDetails = "dialog-comp-props-tab-drawing-props";
            }

            // The layout depends only on the component type. SetOptionValues then loads the values
            // and decides visibility, so the page description does not depend on the loaded
            // values.
            CreatePageXml(pageStyles, c);
            SetOptionValues(c, unit);
        }
        #endregion Constructors
        #region Fields

        /// <summary>
        /// The component last passed to SetOptionValues. The reset button and the value-change
        /// handler apply edits to this component.
        /// </summary>
        private FTComponent _component;
        /// <summary>
        /// Passed to ApplyValuesTo on value changes so that a backup can be taken and
        /// head-component transforms can reach circ.Components. The reset path passes null instead.
        /// </summary>
        private readonly FTCircuit _circuit;
        private readonly Action _updatePreview;
        /// <summary>
        /// Starts at 1.0 but the constructor always overwrites it. It is handed to the hatching
        /// conversion in both directions, in SetHatching and in ApplyHatching.
        /// </summary>
        private readonly double _basicUnitScale = 1.0;
        private readonly Action<bool> _lockDialog;
        /// <summary>
        /// Values captured in normalised pixels by SetPositionAndSize for single-primitive lines,
        /// rectangles and ellipses. UpdatePositionAndSize compares the page fields with them to
        /// detect edits. For a line they hold the start and end points rather than a size; for
        /// other types they keep earlier values, starting at 0.
        /// </summary>
        double old_left_cx, old_top_cy, old_width, old_height;
        #endregion

        #region Methods

        /// <summary>
        /// Declares the page layout as a builder tree and stores its XML in SymbolDetailsXmlNode.
        /// Cells are tied to options by identifier strings, formed from an option's Ident plus
        /// suffixes such as .Label, .Value or .Unit. VisibleWith names the option whose visibility
        /// a cell follows. If an exception occurs, SymbolDetailsXmlNode is left as it was.
        /// </summary>
        private void CreatePageXml(
            List<PageBuilder.Style> pageStyles,
            FTComponent c)
        {
            try
            {
                int default_spacing = 3;
                var page = new PageBuilder.Page(Ident);
                page.DisplayName = DisplayName;
                page.Details = SymbolDetails;
                // The grid is 11 × 3 = 33 columns wide. Text boxes and unit cells take 3 columns
                // each, and the title spacers take 2 × 3 + 1 = 7 columns.
                page.Columns = 11 * default_spacing;

                if (pageStyles != null)
                {
                    foreach (var style in pageStyles)
                    {
                        page.AddStyle(style);
                    }
                }

                page.Body.Text = DisplayName;
                page.Body.Style.Ident = "header";

                string LabelPosition = "~LabelPosition";
                string LabelLeft = "~LabelLeft";
                string LabelTop = "~LabelTop";
                string LabelSize = "~LabelSize";
                string LabelWidth = "~LabelWidth";
                string LabelHeight = "~LabelHeight";
                // Labels default to rectangle wording. An ellipse shows centre and radius labels,
                // and a line shows start and end point coordinates in the same four fields.
                if (c.Type == FTObject.ObjectType.Ellipse)
                {
                    LabelLeft = "~LabelCircleCenter cx";
                    LabelTop = "~LabelCircleCenter cy";
                    LabelWidth = "~LabelRadius rx";
                    LabelHeight = "~LabelRadius ry";
                }
                if (c.Type == FTObject.ObjectType.Line)
                {
                    LabelPosition = "~LineStartPoint";
                    LabelLeft = "x";
                    LabelTop = "y";
                    LabelSize = "~LineEndPoint";
                    LabelWidth = "x";
                    LabelHeight = "y";
                    // For a line these fields carry end point coordinates rather than sizes, so
                    // their minimum is set to zero here.
                    WidthRx.MinValue.Value = 0.0;
                    HeightRy.MinValue.Value = 0.0;
                }

                var group = page.Body.AddGroup();
                group.Style.Margin.All = 0;
                group.Style.Padding.All = 0;
                {
                    var titleRow = group.AddRow();
                    titleRow.Style.Ident = "sub-header";
                    var positionTitle = titleRow.AddLabel(LeftCx.Ident + ".Title", LabelPosition);
                    positionTitle.Style.Margin.All = 0;
                    positionTitle.VisibleWith = LeftCx.Ident;
                    titleRow.AddSpacing(WidthRx.Ident + ".TitleSpacing", 2 * default_spacing + 1);
                    var sizeTitle = titleRow.AddLabel(WidthRx.Ident + ".Title", LabelSize);
                    sizeTitle.Style.Margin.All = 0;
                    sizeTitle.VisibleWith = WidthRx.Ident;
                    titleRow.AddSpacing(StartAng.Ident + ".TitleSpacing", 2 * default_spacing + 1);
                    var arcTitle = titleRow.AddLabel(StartAng.Ident + ".Title", "~MathArc");
                    arcTitle.Style.Margin.All = 0;
                    arcTitle.VisibleWith = StartAng.Ident;
                    {
                        // The first field row holds the x values and the arc start angle. The next
                        // row mirrors it with the y values and the arc end angle, so the cells
                        // line up in columns.
                        var headerRow = group.AddRow();
                        headerRow.AddLabel(LeftCx.Ident + ".Label", LabelLeft).VisibleWith = LeftCx.Ident;
                        headerRow.AddTextBox(LeftCx.Ident + ".Value", default_spacing);
                        headerRow.AddUnit(LeftCx.Ident + ".Unit", default_spacing);
                        headerRow.AddSpacing(WidthRx.Ident + ".Spacing", 1);
                        headerRow.AddLabel(WidthRx.Ident + ".Label", LabelWidth, default_spacing)
                            .VisibleWith = WidthRx.Ident;
                        headerRow.AddTextBox(WidthRx.Ident + ".Value", default_spacing);
                        headerRow.AddUnit(WidthRx.Ident + ".Unit", default_spacing);
                        headerRow.AddSpacing(StartAng.Ident + ".Spacing", 1);
                        headerRow.AddLabel(StartAng.Ident + ".Label",
                            "~ArcStartingAngle").VisibleWith = StartAng.Ident;
                        // The angle text boxes use the bare Ident with no .Value suffix, unlike
                        // the measure options, and they show a degrees label instead of a unit
                        // cell.
                        headerRow.AddTextBox(StartAng.Ident, default_spacing);
                        headerRow.AddLabel(StartAng.Ident + ".UnitLabel",
                            "~AngularDegrees");
                    }
                    {
                        var dataRow = group.AddRow();
                        dataRow.AddLabel(TopCy.Ident + ".Label", LabelTop)
                            .VisibleWith = LeftCx.Ident;
                        dataRow.AddTextBox(TopCy.Ident + ".Value", default_spacing);
                        dataRow.AddUnit(TopCy.Ident + ".Unit", default_spacing);
                        dataRow.AddSpacing(HeightRy.Ident + ".Spacing", 1);
                        dataRow.AddLabel(HeightRy.Ident + ".Label", LabelHeight)
                            .VisibleWith = WidthRx.Ident;
                        dataRow.AddTextBox(HeightRy.Ident + ".Value", default_spacing);
                        dataRow.AddUnit(HeightRy.Ident + ".Unit", default_spacing);
                        dataRow.AddSpacing(EndAng.Ident + ".Spacing", 1);
                        dataRow.AddLabel(EndAng.Ident + ".Label", "~ArcEndingAngle")
                            .VisibleWith = StartAng.Ident;
                        dataRow.AddTextBox(EndAng.Ident, default_spacing);
                        dataRow.AddLabel(EndAng.Ident + ".UnitLabel", "~AngularDegrees");
                    }
                    {
                        var group2 = page.Body.AddGroup("~LabelScale / ~LabelRotation",
                            "sub-header");
                        group2.Style.Margin.All = 0;
                        group.Style.Padding.All = 0;
                        {
                            var headerRow = group2.AddRow();
                            headerRow.AddLabel(ScaleY.Ident + ".LabelScale",
                                "~LabelScale").VisibleWith = LeftCx.Ident;
                            // A line gets only one scale text box, bound to ScaleX, with no axis
                            // labels. Other shapes get 'x' and 'y' labels and a separate ScaleY
                            // box that follows WidthRx's visibility.
                            if (c.Type != FTObject.ObjectType.Line)
                            {
                                headerRow.AddLabel(ScaleX.Ident + ".Label", "'x'",
                                        default_spacing)
                                    .Style.ContentAlignment = ContentAlignment.MiddleRight;
                            }
                            
                            headerRow.AddTextBox(ScaleX.Ident, default_spacing);
                            
                            if (c.Type != FTObject.ObjectType.Line)
                            {
                                headerRow.AddLabel(ScaleY.Ident + ".Label", "'y'")
                                    .Style.ContentAlignment = ContentAlignment.MiddleRight;
                                headerRow.AddTextBox(ScaleY.Ident, default_spacing)
                                    .VisibleWith = WidthRx.Ident;
                            }
                            
                            headerRow.AddSpacing(Rotation.Ident + ".Spacing",
                                default_spacing * 2 + 1);
                            headerRow.AddLabel(Rotation.Ident + ".Label", "~LabelRotation")
                                .VisibleWith = StartAng.Ident;
                            headerRow.AddTextBox(Rotation.Ident, default_spacing);
                            headerRow.AddLabel(Rotation.Ident + ".UnitLabel",
                                "~AngularDegrees");
                        }
                    }
                    {
                        var group3 = page.Body.AddGroup("~LabelColor / ~TitleHatching",
                            "sub-header");
                        group3.Style.Margin.All = 0;
                        group.Style.Padding.All = 0;
                        {
                            var header1Row = group3.AddRow();
                            // Plain shapes always carry their own colour, so they get a plain
                            // label. Other components get a checkbox that turns the colour
                            // override on or off. In both cases the label follows Color's
                            // visibility.
                            if (c.Type == FTObject.ObjectType.Line ||
                                c.Type == FTObject.ObjectType.Rectangle ||
                                c.Type == FTObject.ObjectType.Ellipse ||
                                c.Type == FTObject.ObjectType.Polyline)
                            {
                                var label = header1Row.AddLabel(Color.Ident + ".Label",
                                    "~LabelColor");
                                label.Enabled = OverrideColor.Ident;
                                label.VisibleWith = Color.Ident;
                                label.Style.Ident = "";
                            }
                            else
                            {
                                var cell = header1Row.AddCheckBox(OverrideColor.Ident,
                                    "~DoOverrideColor");
                                cell.VisibleWith = Color.Ident;
                                cell.Style.Ident = "";
                            }

                            // This header row holds the fill, hatching and fill-mode captions. The
                            // matching controls sit in the next row in the same order, with the
                            // same spacer identifiers.
                            var checkboxFillArea =
                                header1Row.AddCheckBox(FillArea.Ident, "~FillAreaWithColor");
                            checkboxFillArea.VisibleWith = FillArea.Ident;
                            checkboxFillArea.Style.Ident = "";

                            header1Row.AddSpacing(Hatching.Ident + ".Spacing", 1);
                            var checkboxHatching = header1Row.AddCheckBox(Hatching.Ident,
                                "~TitleHatching");
                            checkboxHatching.VisibleWith = Hatching.Ident;
                            checkboxHatching.Style.Ident = "";
                            header1Row.AddSpacing(EllipseFillMode.Ident + ".Spacing", 1);
                            header1Row.AddLabel(EllipseFillMode.Ident + ".Label",
                                    "~TitleFillMode")
                                .Style.Ident = "";
                        }

                        {
                            ////////////////////////////////////////////////////////////////
                            // First line of the assigned controls
                            var dataRow = group3.AddRow();
                            dataRow.Style.Margin.Top = -5;
                            dataRow.Style.Margin.Bottom = -4;
                            dataRow.Style.Padding.Top = 0;
                            dataRow.Style.Padding.Bottom = 0;

                            // The colour pickers come from the project's row extensions. The
                            // outline picker is enabled through OverrideColor and the fill picker
                            // through FillArea, and each follows its own option's visibility.
                            var lineColorControl = Controls.OptionsPageBuilder
                                .RowExtensions.AddColor(dataRow, Color.Ident);
                            lineColorControl.VisibleWith = Color.Ident;
                            lineColorControl.Enabled = OverrideColor.Ident;
                            var colorControl = Controls.OptionsPageBuilder
                                .RowExtensions.AddColor(dataRow, FillColor.Ident);
                            colorControl.VisibleWith = FillArea.Ident;
                            colorControl.Enabled = FillArea.Ident;
                            dataRow.AddSpacing(Hatching.Ident + ".Spacing", 1);
                            var cellHatching = Controls.OptionsPageBuilder
                                .RowExtensions.AddHatching(dataRow, HatchingSettings.Ident);
                            cellHatching.VisibleWith = Hatching.Ident;
                            cellHatching.Enabled = Hatching.Ident;
                            dataRow.AddSpacing(EllipseFillMode.Ident + ".Spacing", 1);
                            // EllipseFillMode is shown as a two-button radio group laid out left
                            // to right. OptionCellCreated later sizes both buttons and gives each
                            // one its image.
                            var checkFillMode = dataRow.AddRadioButtons(EllipseFillMode.Ident);
                            checkFillMode.FlowDirection = PageBuilder.Cells.RadioGroup.FlowDirectionType
                                .LeftToRight;
                        }
                        {
                            ////////////////////////////////////////////////////////////////
                            // Scale & Rotate Hatching
                            var dataRow = group3.AddRow();
                            // Two zero-width spacers are bound through VisibleWith to Color and
                            // FillArea ahead of the TransformHatching checkbox. That checkbox is
                            // enabled and shown only together with Hatching.
                            dataRow
                                .AddSpacing(TransformHatching.Ident + ".Spacing", 0)
                                .VisibleWith = Color.Ident;
                            dataRow
                                .AddSpacing(TransformHatching.Ident + ".Spacing", 0)
                                .VisibleWith = FillArea.Ident;
                            dataRow.AddSpacing(TransformHatching.Ident + ".Spacing", 1);
                            var checkboxScaleRotateHatching = dataRow.AddCheckBox(
                                TransformHatching.Ident,
                                "~OptionScaleAndRotateHatching");
                            checkboxScaleRotateHatching.Enabled = Hatching.Ident;
                            checkboxScaleRotateHatching.VisibleWith = Hatching.Ident;
                        }
                    }
                    {
                        var group3 = page.Body.AddGroup("~LabelLineStyle", "sub-header");
                        group3.Style.Margin.All = 0;
                        group.Style.Padding.All = 0;
                        {
                            var row = group3.AddRow();
                            row.AddLabel(LineStyle.Ident + ".Label", "~LabelLineStyle")
                                .VisibleWith = LineStyle.Ident;
                            Controls.OptionsPageBuilder.RowExtensions.AddLineStyle(row,
                                LineStyle.Ident);
                            row.AddSpacing(LineStartCap.Ident + ".Spacing", 1);
                            row.AddLabel(LineStartCap.Ident + ".Label", "~LabelLineStartCap")
                                .VisibleWith = LineStartCap.Ident;
                            var myControl22 =
                                Controls.OptionsPageBuilder.RowExtensions.AddLineCap(row,
                                LineStartCap.Ident);
                            // Reverse is set only on the start cap picker. The end cap picker in
                            // the next row keeps its default orientation.
                            myControl22.Reverse = true;
                        }

                        {
                            var row = group3.AddRow();
                            row.AddLabel(LineWidth.Ident + ".Label", "~LabelLineWidth")
                                .VisibleWith = LineStyle.Ident;
                            Controls.OptionsPageBuilder.RowExtensions.AddLineWidth(row,
                                LineWidth.Ident);
                            row.AddSpacing(LineEndCap.Ident + ".Spacing", 1);
                            row.AddLabel(LineEndCap.Ident + ".Label", "~LabelLineEndCap")
                                .VisibleWith = LineStartCap.Ident;
                            Controls.OptionsPageBuilder.RowExtensions.AddLineCap(row,
                                LineEndCap.Ident);
                        }
                    }
                    {
                        var group3 = page.Body.AddGroup("~DrawingOrder",
                            "sub-header");
                        var row = group3.AddRow();
                        // The radio group spans 33 / 2 + 1 = 17 columns and the reset button 33 /
                        // 2 = 16, which together fill the 33-column row. OptionClicked recognises
                        // the button by its Internal.Reset identifier.
                        var wideRadioButtons = row.AddRadioButtons(ZLocationBG.Ident, page.Columns / 2 + 1);
                        wideRadioButtons.FlowDirection = PageBuilder.Cells.RadioGroup.FlowDirectionType.LeftToRight;
                        var resetBtn = row.AddButton("Internal.Reset", "~ButtonReset", page.Columns / 2);
                        resetBtn.Style.ContentAlignment = ContentAlignment.MiddleRight;
                    }

                    // Serialises the whole builder tree and stores it as the page description.
                    SymbolDetailsXmlNode = page.CreateXmlNode(false);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Loads the component into the options and records it for later apply calls.
        /// ResetVisibility must run first: it hides most options, and each later Set method shows
        /// only those that fit the component's type and primitive count. Passing a null or empty
        /// unit keeps the measure options in their current unit.
        /// </summary>
        public void SetOptionValues(FTComponent c, string unit)
        {
            _component = c;
            ResetVisibility(c);
            SetScaleAndRotation(c);
            SetPositionAndSize(c, unit);
            SetColor(c);
            SetFillColor(c);
            SetHatching(c);
            SetEllipseArcAndFillMode(c);
            SetOutlineStyle(c);
            SetOutlineCaps(c);
            SetZLocation(c);
        }

        /// <summary>
        /// Writes every option back into the component, and the order matters. Scale and rotation
        /// are written before UpdatePositionAndSize, hatch lines are removed before the ellipse
        /// primitive is rebuilt, and ApplyHatching recreates them later. The first step that
        /// changes geometry backs up the circuit, when there is one, and sets backupDone, so later
        /// steps and callers sharing the flag skip the backup.
        /// </summary>
        public void ApplyValuesTo(FTComponent c, FTCircuit circ, ref bool backupDone)
        {
            ApplyScaleAndRotation(c);
            RemoveHatchLines(c);
            ApplyEllipseArc(c);
            UpdatePositionAndSize(c, circ, ref backupDone);
            ApplyColor(c);
            ApplyFillColor(c);
            ApplyHatching(c);
            ApplyEllipseFillMode(c);
            ApplySetOutlineStyle(c);
            ApplyOutlineCaps(c);
            ApplyZLocation(c);
        }

        private void ResetVisibility(FTComponent c)
        {
            // Only OverrideColor and Color stay visible here. The others are hidden and switched
            // back on by the Set methods when the type and a single primitive allow it. Position,
            // scale and rotation visibility are not touched.
            WidthRx.Visible = false;
            HeightRy.Visible = false;
            StartAng.Visible = false;
            EndAng.Visible = false;
            OverrideColor.Visible = true;
            Color.Visible = true;
            FillArea.Visible = false;
            FillColor.Visible = false;
            Hatching.Visible = false;
            HatchingSettings.Visible = false;
            TransformHatching.Visible = false;
            EllipseFillMode.Visible = false;
            LineStyle.Visible = false;
            LineWidth.Visible = false;
            LineStartCap.Visible = false;
            LineEndCap.Visible = false;
            ZLocationBG.Visible = false;
        }

        private void SetScaleAndRotation(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            // StructElement components show their block scale and all others their external scale.
            // Rotation comes from the same field in both cases.
            if ((c.Type == FTObject.ObjectType.StructElement))
            {
                ScaleX.Value = c.GraphProps.block_scale_x;
                ScaleY.Value = c.GraphProps.block_scale_y;
            }
            else
            {
                ScaleX.Value = c.GraphProps.ext_scale_x;
                ScaleY.Value = c.GraphProps.ext_scale_y;
            }

            Rotation.Value = c.GraphProps.rotation;
        }

        /// <summary>
        /// For non-block components, scale and rotation are written straight from the page. Block
        /// components are handled later, in UpdatePositionAndSize, where their scale is compared
        /// with the block scale.
        /// </summary>
        private void ApplyScaleAndRotation(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            if ((c.Type == FTObject.ObjectType.StructElement))
            {
                // do not change these values in case of blocks
                return;
            }

            c.GraphProps.ext_scale_x = ScaleX.Value;
            c.GraphProps.ext_scale_y = ScaleY.Value;
            c.GraphProps.rotation = Rotation.Value;
        }

        /// <summary>
        /// Fills the four measure options from normalised pixels. Origin and extent are loaded
        /// first as a generic bounding box. For a line, rectangle or ellipse with exactly one
        /// primitive, they are replaced by primitive-based values and the old_* fields are
        /// recorded; only then are width and height made visible.
        /// </summary>
        private void SetPositionAndSize(FTComponent c, string unit)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                // A null or empty unit, or "M", leaves each option in its current unit. Any other
                // unit is assigned to both the value and the default, so later resets use it too.
                if (!string.IsNullOrEmpty(unit) && unit != "M")
                {
                    LeftCx.Value.Unit = LeftCx.DefaultValue.Unit = unit;
                    TopCy.Value.Unit = TopCy.DefaultValue.Unit = unit;
                    WidthRx.Value.Unit = WidthRx.DefaultValue.Unit = unit;
                    HeightRy.Value.Unit = HeightRy.DefaultValue.Unit = unit;
                }

                // These are the generic values: origin as left and top, extent as width and
                // height, each converted to the option's unit.
                SetMeasureFromNormPixel(LeftCx, c.GraphProps.origin.X);
                SetMeasureFromNormPixel(TopCy, c.GraphProps.origin.Y);
                SetMeasureFromNormPixel(WidthRx, c.GraphProps.extent.Width);
                SetMeasureFromNormPixel(HeightRy, c.GraphProps.extent.Height);

                if (c.Type == FTObject.ObjectType.Line ||
                    c.Type == FTObject.ObjectType.Rectangle ||
                    c.Type == FTObject.ObjectType.Ellipse)
                {
                    // Layers[0] is read directly. If it cannot be read, the catch below leaves the
                    // generic values in place.
                    var prims = c.GraphProps.Layers[0].prims;
                    if (prims != null && c.GraphProps.Layers[0].get_prim_count == 1)
                    {
                        if (c.Type == FTObject.ObjectType.Rectangle)
                        {
                            // Rectangle size comes from the primitive's w and h rather than from
                            // the component extent, and the position stays at the component
                            // origin.
                            SetMeasureFromNormPixel(WidthRx, old_width = prims[0].w);
                            SetMeasureFromNormPixel(HeightRy, old_height = prims[0].h);
                        }

                        if (c.Type == FTObject.ObjectType.Ellipse)
                        {
                            // The ellipse centre is the middle of the component box plus the
                            // primitive's centre offset. Example: origin x 100, extent width 40
                            // and x1 −2 give a centre x of 100 + 20 − 2 = 118.
                            SetMeasureFromNormPixel(LeftCx,
                                c.GraphProps.origin.X + c.GraphProps.extent.Width / 2.0 + prims[0].x1);
                            SetMeasureFromNormPixel(TopCy,
                                c.GraphProps.origin.Y + c.GraphProps.extent.Height / 2.0 + prims[0].y1);
                            SetMeasureFromNormPixel(WidthRx, old_width = prims[0].r1);
                            SetMeasureFromNormPixel(HeightRy, old_height = prims[0].ry);
                        }

                        if (c.Type == FTObject.ObjectType.Line)
                        {
                            // The line primitive lies along its local x axis with length w,
                            // centred on the middle of the component box. Each end point is that
                            // centre plus the offset ±w/2 rotated by the component rotation.
                            // rotate_x_or_y is called with 1 for the x part and 0 for the y part.
                            var cxy = c.GraphProps.origin.X + c.GraphProps.extent.Width / 2.0;
                            var cyy = c.GraphProps.origin.Y + c.GraphProps.extent.Height / 2.0;
                            var leftx = cxy + FTObject.rotate_x_or_y(1, c.GraphProps.rotation,
                                -prims[0].w / 2.0, 0);
                            var lefty = cyy + FTObject.rotate_x_or_y(0, c.GraphProps.rotation,
                                -prims[0].w / 2.0, 0);
                            var rightx = cxy + FTObject.rotate_x_or_y(1, c.GraphProps.rotation,
                                prims[0].w / 2.0, 0);
                            var righty = cyy + FTObject.rotate_x_or_y(0, c.GraphProps.rotation,
                                prims[0].w / 2.0, 0);

                            // The start point goes to LeftCx and TopCy and the end point to
                            // WidthRx and HeightRy, and all four are remembered for change
                            // detection.
                            SetMeasureFromNormPixel(LeftCx, old_left_cx = leftx);
                            SetMeasureFromNormPixel(TopCy, old_top_cy = lefty);
                            SetMeasureFromNormPixel(WidthRx, old_width = rightx);
                            SetMeasureFromNormPixel(HeightRy, old_height = righty);
                        }
                        WidthRx.Visible = true;
                        HeightRy.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Rebuilds the ellipse primitive from the page values. Equal radii, by FTCompare.EQ, produce
        /// a circle. An arc is produced only when the angles are not both zero and differ from each
        /// other; otherwise a full circle or ellipse is built. The old primitive is removed and the
        /// new one added to layer 0, and the end caps are reset to none.
        /// </summary>
        private void ApplyEllipseArc(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            if (c.Type != FTObject.ObjectType.Ellipse)
            {
                return;
            }
            try
            {
                var prims = c.GraphProps.Layers[0].prims;
                var startAngle = StartAng.Value;
                var endAngle = EndAng.Value;
                // If either page radius differs from the stored one, both new radii are written
                // into the old primitive and used to build the new one. Otherwise the stored radii
                // are kept unchanged.
                var oldwidth = prims[0].r1;
                var oldheight = prims[0].ry;

                var width = oldwidth;
                var height = oldheight;
                var newWidth = GetMeasureAsNormPixel(WidthRx);
                var newHeight = GetMeasureAsNormPixel(HeightRy);
                // Mode 0, shown as Pie, becomes the pie flag for every shape built below.
                bool pieMode = EllipseFillMode.Value == 0;

                if (!FTCompare.EQ(oldwidth, newWidth) ||
                    !FTCompare.EQ(oldheight, newHeight))
                {
                    prims[0].r1 = width = newWidth;
                    prims[0].ry = height = newHeight;
                }

                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim;
                prim = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();

                // Example: start 0 and end 90 build an arc. Start 45 and end 45, or both 0, fall
                // through to a full circle or ellipse.
                if (startAngle != 0 || endAngle != 0)
                {
                    if (startAngle != endAngle)
                    {
                        // Equal radii build a circular arc from the single radius. Otherwise an
                        // elliptic arc keeps the old primitive's angle. Both arcs take their
                        // centre, thickness, colours and style from the old primitive.
                        if (FTCompare.EQ(width, height))
                        {
                            prim.AddArc(new PointD(prims[0].x1, prims[0].y1), width,
                                startAngle, endAngle, prims[0].thickness, prims[0].color,
                                prims[0].fill_color, prims[0].style, GalriVia.LineEndCap.CAP_NONE, GalriVia.LineEndCap.CAP_NONE,
                                pieMode);
                        }
                        else
                        {
                            prim.AddEllipseArc(new PointD(prims[0].x1, prims[0].y1), width,
                                height, startAngle, endAngle, prims[0].angle,
                                prims[0].thickness, prims[0].color, prims[0].fill_color,
                                prims[0].style, GalriVia.LineEndCap.CAP_NONE, GalriVia.LineEndCap.CAP_NONE, pieMode);
                        }

                        c.GraphProps.Layers[0].RemovePrim(prims[0]);
                        c.GraphProps.AddPrims(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { prim }, 0);

                        prims[0].start = startAngle;
                        prims[0].end = endAngle;
                        return;
                    }
                }

                // The full shape follows the same rule: equal radii give a circle of that radius,
                // otherwise an ellipse that keeps the old angle.
                if (FTCompare.EQ(width, height))
                {
                    prim.AddCircle(new PointD(prims[0].x1, prims[0].y1), width,
                        prims[0].thickness, prims[0].color, prims[0].fill_color,
                        prims[0].style, pieMode);
                }
                else
                {
                    prim.AddEllipse(new PointD(prims[0].x1, prims[0].y1), width,
                        height, prims[0].angle, prims[0].thickness,
                        prims[0].color, prims[0].fill_color,
                        prims[0].style, pieMode);
                }

                c.GraphProps.Layers[0].RemovePrim(prims[0]);
                c.GraphProps.AddPrims(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { prim }, 0);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Applies the position, size, scale and rotation fields to the component. Line and
        /// rectangle geometry is rebuilt only when the page differs from the old_* values, and the
        /// ellipse box is recomputed from its primitive. The component is then moved by the
        /// difference between the target origin and its current origin, and rotation or scale
        /// changes pass through the head component. Finally the fields are reloaded so the page
        /// shows the stored result.
        /// </summary>
        private void UpdatePositionAndSize(FTComponent c, FTCircuit circ, ref bool backupDone)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                var new_ext_scale_x = ScaleX.Value;
                var new_ext_scale_y = ScaleY.Value;
                var newAngle = Rotation.Value;
                double x = GetMeasureAsNormPixel(LeftCx);
                double y = GetMeasureAsNormPixel(TopCy);
                double width = GetMeasureAsNormPixel(WidthRx);
                double height = GetMeasureAsNormPixel(HeightRy);
                // A connected component is transformed through the component returned by _f399d_.
                // Otherwise c itself receives the transform.
                var headComponent = c;
                if (c.AnyConnections)
                {
                    headComponent = c._f399d_();
                }

                // Changes are measured against the component's stored values. Example: a stored
                // scale of 2 and a page value of 3 give a factor of 1.5, which later multiplies
                // the head component's scale. StructElement components are measured against their
                // block scale instead.
                var rotationDiff = newAngle - c.GraphProps.rotation;
                var scaleFactorX = new_ext_scale_x / c.GraphProps.ext_scale_x;
                var scaleFactorY = new_ext_scale_y / c.GraphProps.ext_scale_y;
                if ((c.Type == FTObject.ObjectType.StructElement))
                {
                    scaleFactorX = new_ext_scale_x / c.GraphProps.block_scale_x;
                    scaleFactorY = new_ext_scale_y / c.GraphProps.block_scale_y;
                }

                // change marks an edited size or, for a line, an edited end or start point. Each
                // is compared with the old_* values using FTCompare.EQ.
                var change = false;
                if (!FTCompare.EQ(old_width, width) ||
                    !FTCompare.EQ(old_height, height))
                {
                    change = true;
                }
                
                if (c.Type == FTObject.ObjectType.Line)
                {
                    if (!FTCompare.EQ(old_left_cx, x) ||
                        !FTCompare.EQ(old_top_cy, y))
                    {
                        change = true;
                    }
                }

                if (change)
                {
                    // The first geometry change backs up the circuit once and sets backupDone, so
                    // later branches sharing the flag skip the backup. With a null circuit only
                    // the flag is set.
                    if (!backupDone)
                    {
                        if (circ != null)
                        {
                            circ.Backup();
                        }

                        backupDone = true;
                    }

                    if (c.Type == FTObject.ObjectType.Rectangle)
                    {
                        try
                        {
                            var old_prims = c.GraphProps.Layers[0].prims;
                            if (!FTCompare.EQ(old_width, width) ||
                                !FTCompare.EQ(old_height, height))
                            {
                                // The rectangle keeps its centre. Example: width 20 changed to 30
                                // moves x1 by (20 − 30) / 2 = −5, so each side grows by half the
                                // difference. The component extent then takes the new size.
                                old_prims[0].x1 += ((old_prims[0].w - width)) / 2;
                                old_prims[0].y1 += ((old_prims[0].h - height)) / 2;
                                old_prims[0].w = width;
                                old_prims[0].h = height;
                            }
                            c.GraphProps.extent = new SizeD(width, height);
                        }
                        catch
                        {

                        }
                    }
                    else if (c.Type == FTObject.ObjectType.Line)
                    {
                        // width and height hold the end point of the line
                        double center_x = (x + width) / 2d;
                        double center_y = (y + height) / 2d;
                        // Worked example: start (0,0) and end (30,40) give centre (15,20), length
                        // 50, and Atan2(−40, 30) ≈ −53.13°, moved into range as about 306.87°. The
                        // y difference is negated, so an end point with a smaller y than the start
                        // gives an angle between 0 and 180.
                        double dx = width - x;
                        double dy = height - y;
                        double len = Math.Sqrt(dx * dx + dy * dy);
                        double angle = Math.Atan2(-dy, dx) / Math.PI * 180d;
                        if (angle < 0d)
                        {
                            angle += 360d;
                        }

                        // The primitive is re-laid from −len/2 to +len/2, keeping any width the
                        // box had beyond the primitive. Example: len 50 with a box 4 wider than w
                        // gives a 54-wide extent, and x becomes the centre minus 27, so the box
                        // stays centred on the midpoint. The resulting x and y are the target
                        // origin for the move below.
                        var line_prims = c.GraphProps.Layers[0].prims;
                        double extra_width = c.GraphProps.extent.Width - line_prims[0].w;
                        x = center_x - len / 2d - extra_width / 2d;
                        y = center_y - c.GraphProps.extent.Height / 2d;
                        c.GraphProps.rotation = angle;
                        line_prims[0].x1 = -len / 2d;
                        line_prims[0].x2 = len / 2d;
                        c.GraphProps.extent = new SizeD(len + extra_width, c.GraphProps.extent.Height);
                    }
                }

                if (c.Type == FTObject.ObjectType.Ellipse)
                {
                    // The ellipse is re-centred in its own coordinates. The offset is cleared, the
                    // real extent is measured with fill counted when FillArea or Hatching is on,
                    // and the offset is set to the negated extent centre so the measured centre
                    // lands on the local origin.
                    var prims = c.GraphProps.Layers[0].prims;
                    if (prims != null && c.GraphProps.Layers[0].get_prim_count == 1)
                    {
                        prims[0].x1 = 0;
                        prims[0].y1 = 0;
                        var old_extent = prims[0].GetRealExtent(0, 1, 1,
                            FillArea.Value || Hatching.Value);
                        var old_center = old_extent.Center;
                        var offsetX = -old_center.X;
                        old_center = old_extent.Center;
                        var offsetY = -old_center.Y;
                        prims[0].x1 = offsetX;
                        prims[0].y1 = offsetY;
                        // The extent comparison through _f3bf1_ only decides whether a backup is
                        // taken; the new extent is assigned either way.
                        if (!FTCompare._f3bf1_(c.GraphProps.extent,
                                new SizeD(old_extent.Width,
                                    old_extent.Height)))
                        {
                            if (!backupDone)
                            {
                                if (circ != null)
                                {
                                    circ.Backup();
                                }

                                backupDone = true;
                            }
                        }

                        c.GraphProps.extent = new SizeD(old_extent.Width, old_extent.Height);
                        // When c has a group parent, the layer list of the component returned by
                        // _f399d_ is refreshed after the extent change.
                        if (c.GroupParent != null)
                        {
                            c._f399d_().RefreshLayerList();
                        }

                        // Converts the centre held in the page fields into a component origin,
                        // which is the inverse of SetPositionAndSize. Example: centre x 118,
                        // extent width 40 and offset −2 give x = 118 − (20 − 2) = 100.
                        x -= old_extent.Width / 2 + offsetX;
                        y -= old_extent.Height / 2 + offsetY;
                    }
                }

                // A line's move is triggered by comparing x and y with the stored start point,
                // while other components compare with their current origin. In both branches the
                // offset is the target minus the current origin, applied to both the graphics and
                // the component.
                if (c.Type == FTObject.ObjectType.Line)
                {
                    if (!FTCompare.EQ(old_left_cx, x) ||
                        !FTCompare.EQ(old_top_cy, y))
                    {
                        if (!backupDone)
                        {
                            if (circ != null)
                            {
                                circ.Backup();
                            }

                            backupDone = true;
                        }

                        double x_diff = x - c.GraphProps.origin.X;
                        double y_diff = y - c.GraphProps.origin.Y;

                        c.GraphProps.Move(x_diff, y_diff);
                        c.Move(x_diff, y_diff);
                    }
                }
                else
                {
                if (!FTCompare.EQ(c.GraphProps.origin.X, x) ||
                    !FTCompare.EQ(c.GraphProps.origin.Y, y))
                    {
                        if (!backupDone)
                        {
                            if (circ != null)
                            {
                                circ.Backup();
                            }

                            backupDone = true;
                        }

                        double x_diff = x - c.GraphProps.origin.X;
                        double y_diff = y - c.GraphProps.origin.Y;

                        c.GraphProps.Move(x_diff, y_diff);
                        c.Move(x_diff, y_diff);
                    }
                    // Rotation and scale are pushed only when they differ from a no-op within
                    // FTCompare.IsNearly, and only with a circuit, because the transform needs
                    // circ.Components. A head with group members goes through UpdatePositionSel. A
                    // single component is transformed about its box centre.
                    if (!FTCompare.IsNearly(rotationDiff, 0f) ||
                        !FTCompare.IsNearly(scaleFactorX, 1f) ||
                        !FTCompare.IsNearly(scaleFactorY, 1f))
                    {
                        if (!backupDone)
                        {
                            if (circ != null)
                            {
                                circ.Backup();
                            }

                            backupDone = true;
                        }

                        if (headComponent != null && circ != null)
                        {
                            headComponent.GraphProps.rotation += rotationDiff;
                            headComponent.GraphProps.ext_scale_x *= scaleFactorX;
                            headComponent.GraphProps.ext_scale_y *= scaleFactorY;
                            if (headComponent.group_members != null && headComponent.group_members.Count > 0)
                            {
                                headComponent.UpdatePositionSel(scaleFactorX, scaleFactorY, rotationDiff, circ.Components);
                            }
                            else
                            {
                                // center of rotation 'cause all components are rotated around rotation center
                                double fRotX = headComponent.GraphProps.origin.X +
                                               headComponent.GraphProps.extent.Width / 2;
                                double fRotY = headComponent.GraphProps.origin.Y +
                                               headComponent.GraphProps.extent.Height / 2;
                                headComponent.UpdateComponentTransform(scaleFactorX, scaleFactorY, rotationDiff,
                                    fRotX, fRotY, circ.Components);
                            }

                            // A StructElement head refreshes its layer list after the transform.
                            if ((headComponent.Type == FTObject.ObjectType.StructElement))
                            {
                                headComponent.RefreshLayerList();
                            }
                        }
                    }
                }

                // Reloads the fields from the updated component. The null unit keeps the units the
                // user chose.
                SetPositionAndSize(c, null);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// A transparent component colour means no override: the checkbox is cleared and black is
        /// shown. For the four plain shape types with one primitive, the primitive colour is shown
        /// when the component has no colour of its own.
        /// </summary>
        private void SetColor(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                if (FTCompare.SameColor(c.GraphProps.color, System.Drawing.Color.Transparent))
                {
                    OverrideColor.Value = false;
                    Color.Value = System.Drawing.Color.Black;
                }
                else
                {
                    OverrideColor.Value = true;
                    Color.Value = c.GraphProps.color;
                }
                
                if (c.Type == FTObject.ObjectType.Line ||
                    c.Type == FTObject.ObjectType.Rectangle ||
                    c.Type == FTObject.ObjectType.Ellipse ||
                    c.Type == FTObject.ObjectType.Polyline)
                {
                    var prims = c.GraphProps?.Layers[0]?.prims;
                    if (prims != null && c.GraphProps.Layers[0].get_prim_count == 1)
                    {
                        if (FTCompare.SameColor(c.GraphProps.color, System.Drawing.Color.Transparent))
                        {
                            // override color enabled and color set from prim color
                            Color.Value = prims[0].color;
                        }
                        // Plain shapes always carry their own colour, so the override is forced on
                        // and its checkbox hidden. OptionClicked reads this hidden state to choose
                        // how to reset the colour.
                        OverrideColor.Value = true;
                        OverrideColor.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Plain shapes keep their colour on the first primitive: the component colour is cleared
        /// to transparent and the page colour is written to the primitive. Other components store
        /// the colour on the component, or transparent when the override is off, which SetColor
        /// reads back as no override.
        /// </summary>
        private void ApplyColor(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                if (c.Type == FTObject.ObjectType.Line ||
                    c.Type == FTObject.ObjectType.Rectangle ||
                    c.Type == FTObject.ObjectType.Ellipse ||
                    c.Type == FTObject.ObjectType.Polyline)
                {
                    var prims = c.GraphProps?.Layers[0]?.prims;
                    if (prims != null)
                    {
                        c.GraphProps.color = System.Drawing.Color.Transparent;
                        prims[0].color = Color.Value;
                    }
                }
                else
                {
                    if (OverrideColor.Value)
                    {
                        c.GraphProps.color = Color.Value;
                    }
                    else
                    {
                        c.GraphProps.color = System.Drawing.Color.Transparent;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fill applies to rectangles, ellipses and polylines, not lines. A non-transparent fill
        /// colour means filling is on. When filling is off, the picker is preset with the outline
        /// colour, or black if that is transparent, so switching fill on shows that colour.
        /// </summary>
        private void SetFillColor(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                if (c.Type == FTObject.ObjectType.Rectangle ||
                    c.Type == FTObject.ObjectType.Ellipse ||
                    c.Type == FTObject.ObjectType.Polyline)
                {
                    var prims = c.GraphProps?.Layers[0]?.prims;
                    if (prims != null && c.GraphProps.Layers[0].get_prim_count == 1)
                    {
                        if (!FTCompare.SameColor(prims[0].fill_color,
                                System.Drawing.Color.Transparent))
                        {
                            FillArea.Value = true;
                            FillColor.Value = prims[0].fill_color;
                        }
                        else
                        {
                            FillArea.Value = false;
                            if (!FTCompare.SameColor(prims[0].color,
                                    System.Drawing.Color.Transparent))
                            {
                                FillColor.Value = prims[0].color;
                            }
                            else
                            {
                                FillColor.Value = System.Drawing.Color.Black;
                            }
                        }

                        FillArea.Visible = true;
                        FillColor.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fill off is stored as a transparent fill colour, the same value SetFillColor reads back
        /// as off.
        /// </summary>
        private void ApplyFillColor(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                if (c.Type == FTObject.ObjectType.Rectangle ||
                    c.Type == FTObject.ObjectType.Ellipse ||
                    c.Type == FTObject.ObjectType.Polyline)
                {
                    var prims = c.GraphProps?.Layers[0]?.prims;
                    if (prims != null)
                    {
                        if (FillArea.Value)
                        {
                            prims[0].fill_color = FillColor.Value;
                        }
                        else
                        {
                            prims[0].fill_color = System.Drawing.Color.Transparent;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Hatching options are shown only for rectangles, ellipses and polylines with a single
        /// primitive; with any other count the method returns before they are made visible. The
        /// checkbox reflects whether layer 0 has a Hatching object.
        /// </summary>
        private void SetHatching(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                if (c.Type == FTObject.ObjectType.Rectangle ||
                    c.Type == FTObject.ObjectType.Ellipse ||
                    c.Type == FTObject.ObjectType.Polyline)
                {
                    var prims = c.GraphProps?.Layers[0]?.prims;
                    if (prims == null || c.GraphProps.Layers[0].get_prim_count != 1)
                    {
                        return;
                    }

                    if (c.GraphProps.Layers != null && c.GraphProps.Layers.Length > 0 &&
                        c.GraphProps.Layers[0].Hatching != null)
                    {
                        Hatching.Value = true;
                        // TransformHatching is on when either _f1247_ or _f1248_ is false, and off
                        // only when both are true.
                        TransformHatching.Value =
                            !c.GraphProps.Layers[0].Hatching._f1247_ ||
                            !c.GraphProps.Layers[0].Hatching._f1248_;
                        // The stored hatching is converted into control settings using
                        // _basicUnitScale. ApplyHatching passes the same scale back.
                        HatchingSettings.Value = c.GraphProps.Layers[0].Hatching.CreateHatchingParameters(_basicUnitScale);
                    }
                    else
                    {
                        Hatching.Value = false;
                    }

                    Hatching.Visible = true;
                    HatchingSettings.Visible = true;
                    TransformHatching.Visible = true;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// With hatching on, _f37c6_ receives the settings, the component's current scale and
        /// rotation, mode 0 as its pie flag, and TransformHatching for both of its transform
        /// arguments. With hatching off, the Hatching object is cleared and the hatch lines are
        /// removed.
        /// </summary>
        private void ApplyHatching(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                if (c.Type == FTObject.ObjectType.Rectangle ||
                    c.Type == FTObject.ObjectType.Ellipse ||
                    c.Type == FTObject.ObjectType.Polyline)
                {
                    var prims = c.GraphProps?.Layers[0]?.prims;
                    if (prims != null)
                    {
                        if (Hatching.Value)
                        {
                            c.GraphProps.Layers[0]._f37c6_(HatchingSettings.Value,
                                c.GraphProps.ext_scale_x, c.GraphProps.ext_scale_y, c.GraphProps.rotation, _basicUnitScale, EllipseFillMode.Value == 0,
                                TransformHatching.Value,
                                TransformHatching.Value);
                        }
                        else
                        {
                            c.GraphProps.Layers[0].Hatching = null;
                            c.GraphProps.Layers[0].RemoveHatchLines();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Arc angles and fill mode are read from a single ellipse primitive. A true _f36d6_ maps
        /// to mode 1, which is shown as Sector.
        /// </summary>
        private void SetEllipseArcAndFillMode(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                if (c.Type == FTObject.ObjectType.Ellipse)
                {
                    var prims = c.GraphProps?.Layers[0]?.prims;
                    if (prims != null && c.GraphProps.Layers[0].get_prim_count == 1)
                    {
                        StartAng.Value = prims[0].start;
                        EndAng.Value = prims[0].end;
                        EllipseFillMode.Value = prims[0]._f36d6_ ? 1 : 0;
                        StartAng.Visible = true;
                        EndAng.Visible = true;
                        EllipseFillMode.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Inverse of the load: mode 1 sets _f36d6_ true and mode 0 sets it false.
        /// </summary>
        private void ApplyEllipseFillMode(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                if (c.Type == FTObject.ObjectType.Ellipse)
                {
                    var prims = c.GraphProps?.Layers[0]?.prims;
                    if (prims != null)
                    {
                        prims[0]._f36d6_ = EllipseFillMode.Value == 1;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Style and thickness are loaded for the four plain types, and only from a single
        /// primitive.
        /// </summary>
        private void SetOutlineStyle(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                if (c.Type == FTObject.ObjectType.Line ||
                    c.Type == FTObject.ObjectType.Rectangle ||
                    c.Type == FTObject.ObjectType.Ellipse ||
                    c.Type == FTObject.ObjectType.Polyline)
                {
                    var prims = c.GraphProps?.Layers[0]?.prims;
                    if (prims != null && c.GraphProps.Layers[0].get_prim_count == 1)
                    {
                        LineStyle.Value = prims[0].style;
                        LineWidth.Value = prims[0].thickness;
                        LineStyle.Visible = true;
                        LineWidth.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void ApplySetOutlineStyle(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                if (c.Type == FTObject.ObjectType.Line ||
                    c.Type == FTObject.ObjectType.Rectangle ||
                    c.Type == FTObject.ObjectType.Ellipse || c.Type == FTObject.ObjectType.Polyline)
                {
                    var prims = c.GraphProps?.Layers[0]?.prims;
                    if (prims != null)
                    {
                        prims[0].style = LineStyle.Value;
                        prims[0].thickness = LineWidth.Value;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Caps apply to lines, ellipses and polylines but not rectangles. ApplyOutlineCaps uses
        /// the same type list.
        /// </summary>
        private void SetOutlineCaps(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                if (c.Type == FTObject.ObjectType.Line ||
                    c.Type == FTObject.ObjectType.Ellipse ||
                    c.Type == FTObject.ObjectType.Polyline)
                {
                    var prims = c.GraphProps?.Layers[0]?.prims;
                    if (prims != null && c.GraphProps.Layers[0].get_prim_count == 1)
                    {
                        LineStartCap.Value = prims[0].start_cap;
                        LineEndCap.Value = prims[0].end_cap;
                        LineStartCap.Visible = true;
                        LineEndCap.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void ApplyOutlineCaps(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                if (c.Type == FTObject.ObjectType.Line ||
                    c.Type == FTObject.ObjectType.Ellipse ||
                    c.Type == FTObject.ObjectType.Polyline)
                {
                    var prims = c.GraphProps?.Layers[0]?.prims;
                    if (prims != null)
                    {
                        prims[0].start_cap = LineStartCap.Value;
                        prims[0].end_cap = LineEndCap.Value;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Drawing order applies to bitmaps, texts and the four plain shape types. The value is
        /// true only for the Background location, so Foreground and any other location both load as
        /// false.
        /// </summary>
        private void SetZLocation(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                if (c.Type == FTObject.ObjectType.Bitmap ||
                    c.Type == FTObject.ObjectType.Rectangle ||
                    c.Type == FTObject.ObjectType.Ellipse ||
                    c.Type == FTObject.ObjectType.Line ||
                    c.Type == FTObject.ObjectType.Polyline ||
                    c.Type == FTObject.ObjectType.Text)
                {
                    ZLocationBG.Value = c.GraphProps.zLocation ==
                                            FTComponent.ComponentGraphics.ZLocation.Background;
                    ZLocationBG.Visible = true;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// A visible radio writes Background or Foreground. When it is hidden, the component is set
        /// to the Symbols location.
        /// </summary>
        private void ApplyZLocation(FTComponent c)
        {
            if (c == null || c.GraphProps == null)
            {
                return;
            }

            try
            {
                if (c.Type == FTObject.ObjectType.Bitmap ||
                    c.Type == FTObject.ObjectType.Rectangle ||
                    c.Type == FTObject.ObjectType.Ellipse ||
                    c.Type == FTObject.ObjectType.Line ||
                    c.Type == FTObject.ObjectType.Polyline ||
                    c.Type == FTObject.ObjectType.Text)
                {
                    if (ZLocationBG.Visible)
                    {
                        c.GraphProps.zLocation = ZLocationBG.Value
                            ? FTComponent.ComponentGraphics.ZLocation.Background
                            : FTComponent.ComponentGraphics.ZLocation.Foreground;
                    }
                    else
                    {
                        c.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Symbols;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Clears existing hatch lines on layer 0 ahead of the ellipse rebuild. ApplyHatching
        /// recreates them later when hatching is on.
        /// </summary>
        private void RemoveHatchLines(FTComponent c)
        {
            if (c.Type == FTObject.ObjectType.Rectangle || c.Type == FTObject.ObjectType.Ellipse ||
                     c.Type == FTObject.ObjectType.Polyline)
            {
                try
                {
                    c.GraphProps.Layers[0].RemoveHatchLines();
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Converts a normalised-pixel value into the option's current unit and stores it in the
        /// option value. On failure the option keeps its old value.
        /// </summary>
        private void SetMeasureFromNormPixel(
            FluidTools_Options.MeasureOption option,
            double valueInNormPixel)
        {
            try
            {
                var value = FTConvert.PixelTo(valueInNormPixel,
                    FTConvert.GetFTUnitLength(option.Value.Unit));

                // Trims floating-point noise: 12.3450000000001 differs from its 3-decimal rounding
                // by 1e-13, below 1e-12, so it is stored as Math.Round(value, 10) = 12.345. Values
                // that are not that close are kept exactly.
                if (Math.Abs(value - Math.Round(value, 3)) < 1e-12)
                {
                    value = Math.Round(value, 10);
                }

                option.Value.Value = value;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Inverse of SetMeasureFromNormPixel: converts the option value from its own unit to
        /// normalised pixels, and returns 0.0 if the conversion throws.
        /// </summary>
        private double GetMeasureAsNormPixel(
            FluidTools_Options.MeasureOption option)
        {
            try
            {
                return FTConvert.Value2PX(option.Value.Value,
                    FTConvert.GetFTUnitLength(option.Value.Unit));
            }
            catch (Exception ex)
            {
            }

            return 0.0;
        }

        /// <summary>
        /// Unit converter given to the four measure options. It checks unit names against
        /// FTConvert's length units and converts between them.
        /// </summary>
        private class LengthUnitConverter : ValdeVan.FluidTools.Config.Base.UnitConverter
        {
            public string[] SupportedUnits() { return ValidUnits(); }

            public bool IsValidUnit(
                string unit)
            {
                if (string.IsNullOrEmpty(unit))
                {
                    return false;
                }

                // Names are trimmed and lower-cased for this check only. Convert still passes the
                // names to GetFTUnitLength as given.
                return FTConvert.IsUnitLength(unit.Trim().ToLowerInvariant());
            }

            public string[] ValidUnits()
            {
                return FTConvert.GetUnitLengthList();
            }

            /// <summary>
            /// If either unit is empty or not a known length unit, the value passes through
            /// unchanged instead of raising an error.
            /// </summary>
            public double Convert(double value, string sourceUnit, string targetUnit)
            {
                if (!IsValidUnit(sourceUnit))
                {
                    return value;
                }

                if (!IsValidUnit(targetUnit))
                {
                    return value;
                }

                return FTConvert.Value2Value(value,
                    FTConvert.GetFTUnitLength(sourceUnit),
                    FTConvert.GetFTUnitLength(targetUnit));
            }
        }


        /// <summary>
        /// Finishes cells as they are created. The fill-mode radio buttons get a size and an image
        /// each, and the colour and hatching controls forward the bool from their activate callback
        /// to _lockDialog.
        /// </summary>
        public override void OptionCellCreated(object sender, ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs)
        {
            base.OptionCellCreated(sender, eventArgs);
            if (eventArgs.Ident == EllipseFillMode.Ident)
            {
                // Only a RadioButtonCell receives the images. Any other cell type with this
                // identifier is left as built.
                var radioButtonCell = sender as BrineVio.RadioButtonCell;
                if (radioButtonCell != null)
                {
                    // Set the button size for "Pie" and "Sector".
                    radioButtonCell.SetButtonSizeForValue("0", new System.Drawing.Size(48, 25));
                    radioButtonCell.AssignImageToValue("0", Controls.Properties.Resources.fill_mode_pie, true);
                    radioButtonCell.SetButtonSizeForValue("1", new System.Drawing.Size(48, 25));
                    radioButtonCell.AssignImageToValue("1", Controls.Properties.Resources.fill_mode_sector, true);
                }
            }

            if (sender is LineCtrlCell lineCell)
            {
                lineCell.CellControl.ActivateCallBack =
                    new LineCtrls.ActivateCallBackDelegate(_lockDialog.Invoke);
            }

            if (sender is HatchingCtrlCell hatchCell)
            {
                hatchCell.CellControl.ActivateCallBack =
                    new FTHatchingControl.ActivateCallBackDelegate(_lockDialog.Invoke);
            }
        }

        /// <summary>
        /// Reset restores the defaults for scale, rotation, fill, hatching, arc, fill mode and line
        /// settings, but not position, size or drawing order. It then refreshes the view and
        /// applies the values with a null circuit, so no backup is taken and no head-component
        /// transform runs, and finally refreshes the preview.
        /// </summary>
        public override void OptionClicked(object sender, ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs)
        {
            base.OptionClicked(sender, eventArgs);
            if (eventArgs.Ident == "Internal.Reset")
            {
                ScaleX.Reset();
                ScaleY.Reset();
                Rotation.Reset();
                FillColor.Reset();
                // A hidden override checkbox marks a primitive shape, which always has its own
                // colour. Other components return to no colour override.
                if (!OverrideColor.Visible)
                {
                     Color.Value = System.Drawing.Color.Black;
                }
                else
                {
                    Color.Value = System.Drawing.Color.Transparent;
                    OverrideColor.Value = false;
                }

                FillArea.Reset();
                Hatching.Reset();
                EllipseFillMode.Reset();
                StartAng.Reset();
                EndAng.Reset();
                LineWidth.Reset();
                LineStyle.Reset();
                LineStartCap.Reset();
                LineEndCap.Reset();
                eventArgs.OptionPage.UpdateOptionsView();
                var useless1 = false;
                ApplyValuesTo(_component, null, ref useless1);
                _updatePreview?.Invoke();
            }
        }

        /// <summary>
        /// Runs after every option edit. While fill is off, a new Color is copied to FillColor, so
        /// the fill picker follows the outline colour. Line fields are reconciled next, then the
        /// whole page is applied with the dialog's circuit. A fresh false flag is passed each time,
        /// so every geometry edit may back up the circuit again.
        /// </summary>
        public override void AfterOptionValueChanged(object sender, ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs)
        {
            base.AfterOptionValueChanged(sender, eventArgs);
            if (eventArgs.Option.Ident == Color.Ident)
            {
                if (!FillArea.Value)
                {
                    FillColor.Value = Color.Value;
                    eventArgs.OptionPage.UpdateOptionsView(FillColor.Ident);
                }
            }

            HandleCADLineChange(eventArgs);
            bool useless = false;
            ApplyValuesTo(_component, _circuit, ref useless);
            _updatePreview?.Invoke();
        }

        /// <summary>
        /// Keeps a line's end points and rotation consistent during editing. Both branches change
        /// only page options and refresh their cells. The component itself changes afterwards, in
        /// ApplyValuesTo.
        /// </summary>
        private void HandleCADLineChange(ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs)
        {
            if (_component == null)
            {
                return;
            }

            if (_component.Type != FTObject.ObjectType.Line)
            {
                return;
            }

            try
            {
                double left_x = GetMeasureAsNormPixel(LeftCx);
                double top_y = GetMeasureAsNormPixel(TopCy);
                double right_x = GetMeasureAsNormPixel(WidthRx);
                double bottom_y = GetMeasureAsNormPixel(HeightRy);
                // Length difference in x and y coordinates.
                double dx = right_x - left_x;
                double dy = bottom_y - top_y;

                // A rotation edit keeps the line's midpoint and length and recomputes both ends at
                // the new angle. Example: ends (0,0) and (10,0) give midpoint (5,0) and length 10.
                // The new ends are the midpoint plus and minus the 5-unit half-length rotated by
                // the new angle.
                if (eventArgs.Option.Ident == Rotation.Ident)
                {
                    // When angle changed, calculate and update both end points.
                    double cx = (left_x + right_x) / 2, cy = (top_y + bottom_y) / 2;
                    double len = Math.Sqrt(dx * dx + dy * dy);
                    double angle = Rotation.Value;
                    double left_x2 = cx + FTObject.rotate_x_or_y(1, angle, -len / 2, 0);
                    double left_y2 = cy + FTObject.rotate_x_or_y(0, angle, -len / 2, 0);
                    double right_x2 = cx + FTObject.rotate_x_or_y(1, angle, len / 2, 0);
                    double right_y2 = cy + FTObject.rotate_x_or_y(0, angle, len / 2, 0);

                    SetMeasureFromNormPixel(LeftCx, left_x2);
                    SetMeasureFromNormPixel(TopCy, left_y2);
                    SetMeasureFromNormPixel(WidthRx, right_x2);
                    SetMeasureFromNormPixel(HeightRy, right_y2);
                    eventArgs.OptionPage?.UpdateOptionsView(LeftCx.Ident);
                    eventArgs.OptionPage?.UpdateOptionsView(TopCy.Ident);
                    eventArgs.OptionPage?.UpdateOptionsView(WidthRx.Ident);
                    eventArgs.OptionPage?.UpdateOptionsView(HeightRy.Ident);
                }

                // An end point edit recomputes the rotation from the ends, with the y difference
                // negated and the result moved into 0 to 360. Example: dx 10 and dy 10 give
                // Atan2(−10, 10) = −45°, stored as 315°. Likewise dx 0 and dy −5 give 90°.
                if (eventArgs.Option.Ident == LeftCx.Ident ||
                    eventArgs.Option.Ident == TopCy.Ident ||
                    eventArgs.Option.Ident == WidthRx.Ident ||
                    eventArgs.Option.Ident == HeightRy.Ident)
                {
                    // When left, top, right or bottom changed, calculate and update Rotation.
                    var angleRadian = Math.Atan2(-dy, dx);
                    var angleDegree = angleRadian / Math.PI * 180d;

                    if (angleDegree < 0)
                    {
                        angleDegree += 360;
                    }

                    Rotation.Value = angleDegree;
                    eventArgs.OptionPage?.UpdateOptionsView(Rotation.Ident);
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion Methods
    }
}
