using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriVia
{
    #region Structures //######################################################

    #region Structures
    /// <summary>
    /// Holds either a single axis with a value reader or an axis pair with a wheel reader; the
    /// unused member is -1 or null.
    /// </summary>
    internal struct ControllerAxisParameters // user parameters
    {
        public int controllerNumber;
        public int axis1;     // 1. Axis
        public int axis2;     // 2. Axis
        public GetVal getVal; // Read function of the controller
        public GetWheel getWheel; // Read function of the controller

        public ControllerAxisParameters(int controllerNumber, int axis1, GetVal getVal)
        {
            this.controllerNumber = controllerNumber;
            this.axis1 = axis1;
            this.getVal = getVal;
            // -1 marks that no second axis is used.
            this.axis2 = -1;
            this.getWheel = null;
        }

        public ControllerAxisParameters(int controllerNumber, int axis1, int axis2, GetWheel getWheel)
        {
            this.controllerNumber = controllerNumber;
            this.axis1 = axis1;
            this.axis2 = axis2;
            this.getVal = null;
            this.getWheel = getWheel;
        }
    }

    #endregion
    #endregion //##############################################################

    public class Hatching
    {
        #region Properties //######################################################

        /// <summary>
        /// The maximum number of allowed iterations during calculation, default = 1000
        /// </summary>
        public int MaxIterations { get; set; }

        /// <summary>The iteration cap under the name FTTriangulate uses (it doubles it for difficult outlines).</summary>
        public int m_GenerateMaximum { get { return MaxIterations; } set { MaxIterations = value; } }

        /// <summary>
        /// if too much line segments in a row are not located inside the symbol, iterating will be stopped, default = 5
        /// </summary>
        public int MaxClearRows { get; set; }

        /// <summary>
        /// the search pattern for finding the hatching layer
        /// </summary>
        public string HatchingLayerIdent { get; set; }
        #endregion //##############################################################


        public Hatching()
        {
            MaxIterations = 1000;
            MaxClearRows = 5;
            HatchingLayerIdent = "default";
        }

        /// <summary>
        /// Creates the hatching for the supplied symbol according to the defined line angle (degrees) and line spacing
        /// </summary>
        /// <param name="xmlString">string containing the properties of the symbol as XML</param>
        /// <param name="degrees">the angel in which the hatching structures are inclined in degrees</param>
        /// <param name="spacing">the spacing between each hatching structure</param>
        /// <param name="connectEndPointsViaCenter">
        ///     if this flag is set, all arc and ellipse shapes will connect their enpoint via the center;
        ///     only relevant STANDALONE arc and ellipse arc shapes without other shapes
        /// </param>
        /// <returns>an array containing the individual hatching lines or an empty array if it was not possible or something went wrong</returns>
        public LineD[] CreateHatching(
            string xmlString,
            double degrees,
            double spacing,
            bool connectEndPointsViaCenter)
        {
            // Any failure yields an empty array instead of an exception.
            try
            {
                LineD[] hatching = new LineD[0];
                // A spacing of zero or less would make every line coincide, so it returns an empty
                // result at once.
                if (spacing <= 0.0)
                    return hatching;

                HatchingSymbol symbol = new HatchingSymbol();
                List<FTHatchingShape> hatchingLineSegments = this.CreateHatching(xmlString, degrees, spacing, connectEndPointsViaCenter, ref symbol);

                hatching = this.CreateLineDOutput(hatchingLineSegments);
                return hatching;
            }
            catch (Exception)
            {
            }
            return new LineD[0];
        }

        /// <summary>
        /// Creates the hatching for the supplied symbol according to the defined line angle (degrees) and line spacing
        /// </summary>
        /// <param name="xmlString">string containing the properties of the symbol as XML</param>
        /// <param name="degrees">the angel in which the hatching structures are inclined in degrees</param>
        /// <param name="spacing">the spacing between each hatching structure</param>
        /// <param name="connectEndPointsViaCenter">
        ///     if this flag is set, all arc and ellipse shapes will connect their enpoint via the center;
        ///     only relevant STANDALONE arc and ellipse arc shapes without other shapes
        /// </param>
        /// <param name="outrefSymbol">return container for the symbol which has been used to create the shapes, only filled if not null</param>
        /// <param name="outrefHatching">return container for the created hatching geometries, only filled if not null</param>
        /// <returns>an array of strings containing the individual shapes as XML or an empty array if it was not possible or something went wrong</returns>
        public string[] CreateHatching(
            string xmlString,
            double degrees,
            double spacing,
            bool connectEndPointsViaCenter,
            ref HatchingSymbol outrefSymbol,
            ref List<FTHatchingShape> outrefHatching)
        {
            string[] hatching = new string[0];
            if (spacing <= 0.0)
            {
                return hatching;
            }

            try
            {
                HatchingSymbol symbol = new HatchingSymbol();
                List<FTHatchingShape> hatchingLineSegments = this.CreateHatching(xmlString, degrees, spacing, connectEndPointsViaCenter, ref symbol);

                hatching = this.CreateXmlOutput(hatchingLineSegments);

                // The ref containers are only replaced when the caller passed a non-null object
                // in.
                if (outrefSymbol != null)
                    outrefSymbol = symbol;
                if (outrefHatching != null)
                    outrefHatching = hatchingLineSegments;
            }
            catch (Exception)
            {
            }
            return hatching;
        }

        /// <summary>
        /// Creates the shapes used for the hatching for the supplied symbol according to the defined line angle (degrees) and line spacing
        /// </summary>
        /// <param name="xmlString">string containing the properties of the symbol as XML</param>
        /// <param name="degrees">the angel in which the hatching structures are inclined in degrees</param>
        /// <param name="spacing">the spacing between each hatching structure</param>
        /// <param name="connectEndPointsViaCenter">
        ///     if this flag is set, all arc and ellipse shapes will connect their enpoint via the center;
        ///     only relevant STANDALONE arc and ellipse arc shapes without other shapes
        /// </param>
        /// <param name="outrefSymbol">return container for the symbol which has been used to create the shapes, only filled if not null</param>
        /// <returns>a list of line segments which must be a new hatching</returns>
        public List<FTHatchingShape> CreateHatching(
            string xmlString,
            double degrees,
            double spacing,
            bool connectEndPointsViaCenter,
            ref HatchingSymbol outrefSymbol)
        {
            // Returns an empty list when parsing or calculation fails.
            List<FTHatchingShape> hatching = new List<FTHatchingShape>();
            try
            {
                HatchingSymbol symbol = this.ParseXmlInput(xmlString, connectEndPointsViaCenter);
                PointD startPoint = this.DefineStartPoint(symbol);
                hatching = this.CalculateHatching(symbol, startPoint, degrees, spacing);

                if (outrefSymbol != null)
                    outrefSymbol = symbol;
            }
            catch (Exception)
            {
            }
            return hatching;
        }

        /// <summary>
        /// Creates the shapes used for the hatching for the supplied symbol according to the defined line angle (degrees) and line spacing
        /// </summary>
        /// <param name="symbol">the symbol for which the hatching shall be created</param>
        /// <param name="degrees">the angel in which the hatching structures are inclined in degrees</param>
        /// <param name="spacing">the spacing between each hatching structure</param>
        /// <returns>a list of line segments which must be a new hatching</returns>
        public List<FTHatchingShape> CreateHatching(
            HatchingSymbol symbol,
            double degrees,
            double spacing)
        {
            List<FTHatchingShape> hatching = new List<FTHatchingShape>();
            try
            {
                PointD startPoint = this.DefineStartPoint(symbol);
                hatching = this.CalculateHatching(symbol, startPoint, degrees, spacing);
            }
            catch (Exception)
            {
            }
            return hatching;
        }

        private HatchingSymbol ParseXmlInput(
            string xmlString,
            bool connectEndPointsViaCenter)
        {
            HatchingSymbol symbol = new HatchingSymbol();
            if (xmlString == null)
                return symbol;
            try
            {
                System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                xmlDocument.LoadXml(xmlString);

                // Shapes from every symbol-layer whose ident matches HatchingLayerIdent are merged
                // into one outline; shapes of unknown type are ignored.
                System.Xml.XmlNodeList symbolList = xmlDocument.SelectNodes("//symbol-layer");

                if (symbolList.Count > 0)
                {
                    foreach (System.Xml.XmlNode symbolNode in symbolList)
                    {
                        if (this.SymbolPassesHatchingFilter(symbolNode))
                        {
                            foreach (System.Xml.XmlNode shapeNode in symbolNode.ChildNodes)
                            {
                                switch (shapeNode.LocalName)
                                {
                                    case "line":
                                        symbol.Outline.Add(new FTHatchingLineSegment(shapeNode));
                                        break;
                                    case "rect":
                                        symbol.Outline.Add(new FTHatchingRectangle(shapeNode));
                                        break;
                                    case "circle":
                                        symbol.Outline.Add(new FTHatchingCircle(shapeNode));
                                        break;
                                    case "arc":
                                        symbol.Outline.Add(new FTHatchingArc(shapeNode));
                                        break;
                                    case "ellipse":
                                        symbol.Outline.Add(new FTHatchingEllipse(shapeNode));
                                        break;
                                    case "ellipse-arc":
                                        symbol.Outline.Add(new FTHatchingEllipseArc(shapeNode));
                                        break;
                                    case "polyline":
                                        symbol.Outline.Add(new FTHatchingPolyline(shapeNode));
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }

                    // special handling of additional shapes
                    // if there is more than one shape, the connectEndPointsViaCenter flag is ignored for all shapes
                    if (symbol.Outline.Count > 1)
                    {
                        foreach (FTHatchingShape shape in symbol.Outline)
                        {
                            if (shape is FTHatchingArc)
                                (shape as FTHatchingArc).CloseShape = false;
                            if (shape is FTHatchingEllipseArc)
                                (shape as FTHatchingEllipseArc).CloseShape = false;
                            if (shape is FTHatchingPolyline)
                                (shape as FTHatchingPolyline).CloseShape = false;
                        }
                    }
                    // if it is only one arc or ellipse arc, its end point connection flag is set by the parameter
                    else
                    {
                        foreach (FTHatchingShape shape in symbol.Outline)
                        {
                            if (shape is FTHatchingArc)
                                (shape as FTHatchingArc).ConnectEndPointsViaCenter = connectEndPointsViaCenter;
                            if (shape is FTHatchingEllipseArc)
                                (shape as FTHatchingEllipseArc).ConnectEndPointsViaCenter = connectEndPointsViaCenter;
                        }
                    }
                }

                // rotation and scaling
                System.Xml.XmlNode componentNode = xmlDocument.SelectSingleNode("//component");
                if (componentNode != null)
                {
                    double value;
                    if (FTHatchingShape.GetAttributeValue(componentNode, "rotation", out value))
                        symbol.Rotation = value; 
                    if (FTHatchingShape.GetAttributeValue(componentNode, "scale-x", out value))
                        symbol.ScaleX = value;
                    if (FTHatchingShape.GetAttributeValue(componentNode, "scale-y", out value))
                        symbol.ScaleY = value;
                }
            }
            catch (Exception)
            {
            }
            return symbol;
        }

        private bool SymbolPassesHatchingFilter(System.Xml.XmlNode node)
        {
            try
            {
                // The ident match ignores case, and a layer without children is skipped.
                if (node.HasChildNodes &&
                    node.Attributes != null &&
                    node.Attributes["ident"] != null &&
                    String.Equals(node.Attributes["ident"].Value, HatchingLayerIdent, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// The hatching starts at the first shape's start point; an empty outline gives the default
        /// point, and no hatch lines result.
        /// </summary>
        private PointD DefineStartPoint(HatchingSymbol symbol)
        {
            try
            {
                if (symbol == null || symbol.Outline.Count == 0)
                    return new PointD();
                return symbol.Outline[0].GetStartPoint();
            }
            catch (Exception)
            {
            }
            return new PointD();
        }

        private List<FTHatchingShape> CalculateHatching(
            HatchingSymbol symbol, 
            PointD startPoint, 
            double degrees,
            double spacing)
        {
            List<FTHatchingShape> hatching = new List<FTHatchingShape>();
            try
            {
                int step = 0;
                bool toRight = true;
                int nrClearRow = 0;
                int nrAbsoluteMax = 0;

                // Lines are walked outward from the start point first to one side, then to the
                // other, and MaxIterations caps the total over both sides.
                for (; nrAbsoluteMax < this.MaxIterations; nrAbsoluteMax++)
                {
                    FTHatchingLine line = this.CreateLine(startPoint, degrees, spacing, step, toRight, symbol.Rotation, symbol.ScaleX, symbol.ScaleY);

                    List<PointD> intersecs = new List<PointD>();
                    foreach (FTHatchingShape shape in symbol.Outline)
                    {
                        shape.CalculateIntersectionPoints(line, intersecs);
                    }

                    // Intersections closer than 1E-3 are merged, so a line passing through a
                    // shared vertex of two shapes does not count it twice and break the
                    // inside/outside alternation.
                    FTHatchingShape.EraseDuplicates(intersecs, 1E-3);

                    // intersections found, create line segments ----------------------------------------------------------
                    if (intersecs.Count > 1)
                    {
                        // Sorting orders the points along the line so that neighbouring entries
                        // bound one span.
                        PointDComparer sorter = new PointDComparer(5);
                        intersecs.Sort(sorter);

                        // Consecutive sorted intersections form candidate segments; only those
                        // whose midpoint lies inside the outline are kept, so gaps between
                        // separate outline parts are skipped.
                        for (int i = 0; i < intersecs.Count - 1; i++)
                        {
                            PointD centerPoint = new PointD(
                                (intersecs[i].X + intersecs[i + 1].X) / 2,
                                (intersecs[i].Y + intersecs[i + 1].Y) / 2);

                            if (this.IsPointInsideSymbol(symbol.Outline, centerPoint))
                            {
                                hatching.Add(new FTHatchingLineSegment(intersecs[i], intersecs[i + 1]));
                            }
                        }

                        nrClearRow = 0;
                    }
                    // no intersections found, increase nrClearRow --------------------------------------------------------
                    else if (intersecs.Count == 0)
                    {
                        nrClearRow++;
                    }

                    // handle nrClearRow-------------------------------------------------------------------------------------
                    if (nrClearRow > this.MaxClearRows)
                    {
                        // reset coordinate-system --> left
                        if (toRight)
                        {
                            toRight = false;
                            // Step restarts at 1, not 0, because the line through the start point
                            // itself was already produced by the first side.
                            step = 1;
                            nrClearRow = 0;
                        }
                        // already the second direction, so break / stop
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        step++;
                    }
                }
            }
            catch (Exception)
            {
            }
            return hatching;
        }

        private FTHatchingLine CreateLine(
            PointD startPoint,
            double degrees,
            double spacing,
            int step,
            bool toRight,
            double outlineRotation,
            double outlineScaleX,
            double outlineScaleY)
        {
            // The symbol rotation is subtracted so the hatch keeps the requested drawing angle
            // after the symbol is rotated; e.g. 45 degrees on a symbol rotated by 30 gives a 15
            // degree line in symbol space.
            FTHatchingLine line = new FTHatchingLine(startPoint, degrees-outlineRotation);
            // scale the direction vector by the outline scaling and normalize it
            PointD directionVector = new PointD(line.Direction.X / outlineScaleX, line.Direction.Y / outlineScaleY);
            directionVector.Normalize();
            line.Direction = directionVector;

            PointD offsetVector;
            offsetVector = new PointD();

            // The two branches give opposite normals, so step n on the left side mirrors step n on
            // the right side of the start point.
            if (toRight)
            {
                offsetVector.X = -1.0 * line.Direction.Y;
                offsetVector.Y = line.Direction.X;
            }
            else
            {
                offsetVector.X = line.Direction.Y;
                offsetVector.Y = -1.0 * line.Direction.X;
            }
            // Length is the spacing along the direction normal to the rotated hatch direction;
            // dividing by the absolute scale afterwards maps it into the unscaled symbol space, so
            // with scale 2 and spacing 5 the reference point moves by 2.5 in symbol units.
            offsetVector.Scale(step * spacing / offsetVector.Length);

            offsetVector.X /= Math.Abs(outlineScaleX);
            offsetVector.Y /= Math.Abs(outlineScaleY);

            PointD newRefPoint = new PointD(startPoint.X + offsetVector.X, startPoint.Y + offsetVector.Y);
            line.RefPoint = newRefPoint;
            return line;
        }

        private bool IsPointInsideSymbol(
            List<FTHatchingShape> symbol,
            PointD point)
        {
            if (symbol == null || symbol.Count == 0)
                return false;
            try
            {
                bool computeRes = false;
                int computeIters = 0;
                System.Random random = new System.Random();

                // If any shape reports unlimited intersections (the test ray runs along an edge),
                // the test is retried with a random angle below 60 degrees; after three failed
                // tries the point counts as outside.
                for (; !computeRes && computeIters < 3; computeIters++)
                {
                    computeRes = true;

                    // create new polar line
                    FTHatchingLine pointLine;
                    if (computeIters == 0)
                        pointLine = new FTHatchingLine(point, 0.0);
                    else
                        pointLine = new FTHatchingLine(point, random.NextDouble() * 60);

                    List<PointD> intersecs = new List<PointD>();
                    foreach (FTHatchingShape shape in symbol)
                    {
                        if (shape.CalculateIntersectionPoints(pointLine, intersecs) == IntersectionResult.UnlimitedIntersections)
                        {
                            computeRes = false;
                        }
                    }

                    // Only intersections at or right of the point are counted, which makes the
                    // full line act as a ray; an odd count means inside.
                    int nrSegmentIntersecs = 0;
                    foreach (PointD intersec in intersecs)
                    {
                        if (intersec.X >= point.X)
                            nrSegmentIntersecs++;
                    }

                    // the point is inside if the number of intersections in the ray-casting direction is odd
                    if (computeRes)
                    {
                        return nrSegmentIntersecs % 2 != 0;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        private string[] CreateXmlOutput(List<FTHatchingShape> hatching)
        {
            // The array is sized before conversion, so if conversion throws part way, the
            // remaining entries stay null.
            string[] hatchingStrings = new string[hatching.Count];
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                List<System.Xml.XmlElement> linesAsXml = new List<System.Xml.XmlElement>();

                foreach (FTHatchingShape shape in hatching)
                {
                    linesAsXml.Add(shape.ToXmlElement(doc));
                }

                for (int i = 0; i < linesAsXml.Count; i++)
                {
                    hatchingStrings[i] = linesAsXml[i].OuterXml;
                }
            }
            catch (Exception)
            {
            }

            return hatchingStrings;
        }

        private LineD[] CreateLineDOutput(List<FTHatchingShape> hatching)
        {
            LineD[] lines = new LineD[0];
            try
            {
                List<LineD> linesD = new List<LineD>();

                foreach (FTHatchingShape shape in hatching)
                {
                    FTHatchingLineSegment lineSegment = shape as FTHatchingLineSegment;
                    if (lineSegment != null)
                    {
                        // Y is negated for the LineD output, flipping the vertical axis of the
                        // hatch coordinates; the XML output keeps the original sign.
                        linesD.Add(new LineD(lineSegment.A.X, lineSegment.A.Y*-1.0, lineSegment.B.X, lineSegment.B.Y*-1.0));
                    }
                }
                lines = linesD.ToArray();
            }
            catch (Exception)
            {
            }

            return lines;
        }
    }

    #region Internal use only below here #####################################

    /// <summary>
    /// Rotation is in degrees and is subtracted from the hatch angle; scales default to 1 so an
    /// absent component leaves the geometry unchanged.
    /// </summary>
    public class HatchingSymbol
    {
        public double Rotation { get; set; }
        public List<FTHatchingShape> Outline { get; set; } = new List<FTHatchingShape>();
        public double ScaleX { get; set; } = 1.0;
        public double ScaleY { get; set; } = 1.0;
    }

    public class HatchingParameters
    {
        public System.Drawing.Color LineColor { get; set; }
        public System.Drawing.Color LineColor2 { get; set; }
        public LineStyle LineStyle { get; set; }
        public LineStyle LineStyle2 { get; set; }
        public double LineWidth { get; set; }
        public double LineWidth2 { get; set; }
        public double Angle { get; set; }
        public double Angle2 { get; set; }
        public double Spacing { get; set; }
        public double Spacing2 { get; set; }
        public string SpacingUnit { get; set; }
        public string SpacingUnit2 { get; set; }
        public bool CrossHatching { get; set; }

        // The names under which ComponentGraphics.TextBoxAndLayer.cs and FTComponent.LayerHitTest.cs use the second-line
        // settings (in declaration order; the first line keeps its readable names).
        [System.Xml.Serialization.XmlIgnore] public LineStyle _f3ed0_ { get { return LineStyle2; } set { LineStyle2 = value; } }
        [System.Xml.Serialization.XmlIgnore] public double _f3ed1_ { get { return LineWidth; } set { LineWidth = value; } }
        [System.Xml.Serialization.XmlIgnore] public double _f3ed2_ { get { return LineWidth2; } set { LineWidth2 = value; } }
        [System.Xml.Serialization.XmlIgnore] public double _f3ed3_ { get { return Angle2; } set { Angle2 = value; } }
        [System.Xml.Serialization.XmlIgnore] public double _f3ed4_ { get { return Spacing2; } set { Spacing2 = value; } }
        [System.Xml.Serialization.XmlIgnore] public string _f3ed5_ { get { return SpacingUnit; } set { SpacingUnit = value; } }
        [System.Xml.Serialization.XmlIgnore] public string _f3ed6_ { get { return SpacingUnit2; } set { SpacingUnit2 = value; } }
        [System.Xml.Serialization.XmlIgnore] public bool _f3ed7_ { get { return CrossHatching; } set { CrossHatching = value; } }
        // The names 004's hatching dialog (FTHatchingControl/HatchingDialog.cs) uses for the same settings.
        [System.Xml.Serialization.XmlIgnore] public double LineThickness { get { return LineWidth; } set { LineWidth = value; } }
        [System.Xml.Serialization.XmlIgnore] public double LineThickness2 { get { return LineWidth2; } set { LineWidth2 = value; } }
        [System.Xml.Serialization.XmlIgnore] public string Unit { get { return SpacingUnit; } set { SpacingUnit = value; } }
        [System.Xml.Serialization.XmlIgnore] public string Unit2 { get { return SpacingUnit2; } set { SpacingUnit2 = value; } }
        [System.Xml.Serialization.XmlIgnore] public bool UseSecondHatching { get { return CrossHatching; } set { CrossHatching = value; } }
        public double SpacingInPixels { get { return SpacingScaled; } }
        public double Spacing2InPixels { get { return Spacing2Scaled; } }

        public HatchingParameters()
        {
            this.LineColor = System.Drawing.Color.Black;
            this.LineColor2 = System.Drawing.Color.Black;
            this.LineStyle = LineStyle.STY_STDLINE;
            this.LineStyle2 = LineStyle.STY_STDLINE;
            this.LineWidth = SharedResources.default_line_width;
            this.LineWidth2 = SharedResources.default_line_width;
            this.Angle = 45.0;
            this.Angle2 = -45.0;
            this.Spacing = 5.0;
            this.Spacing2 = 5.0;
            this.SpacingUnit = FTConvert.GetUnitLengthStr(FTUnitLength.Unit_mm);
            this.SpacingUnit2 = FTConvert.GetUnitLengthStr(FTUnitLength.Unit_mm);
            this.CrossHatching = false;
        }

        public HatchingParameters Clone()
        {
            // Shallow copy; all members are values, strings or enums, so the copy is independent.
            return (HatchingParameters)this.MemberwiseClone();
        }

        /// <summary>
        /// Spacing is converted to millimetres and multiplied by 4; e.g. 5 mm gives 20.
        /// </summary>
        public double SpacingScaled { get { return ((FTConvert.UnitLengthToMM(this.Spacing, FTConvert.GetFTUnitLength(this.SpacingUnit)))) * 4.0; } }
        public double Spacing2Scaled { get { return ((FTConvert.UnitLengthToMM(this.Spacing2, FTConvert.GetFTUnitLength(this.SpacingUnit2)))) * 4.0; } }
    }

    #endregion
}
