/*
 * Holds the shared base of the drawing objects. Each object takes its ID from
 * SharedResources.NewObjectId when constructed, has a parent link that both JSON serializers skip,
 * and has a name and ObjectType written as XML attributes. The enums list object kinds and symbol
 * domains, and several names in them are aliases for one value. GetValueForPropertyString resolves
 * a user-attribute property text for an FTComponent or FTLine, first from the object's own
 * attributes and then through a device lookup by part number. The static helpers map multi-pin
 * symbol names to and from ObjectType and rotate points and rectangles about a center, and
 * ReferenceDictionary keeps per-key references as either one item or an id-to-text map.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Web.Script.Serialization;
using System.Text.Json.Serialization;

namespace GalriVia
{
    public abstract partial class FTObject
    {
        public long ID;

        // parent object, not serialized
        [ScriptIgnore, JsonIgnore]
        public FTObject parent;

        /// <summary>
        /// XmlSerializer writes this as an attribute of the object's element rather than as a child
        /// element, and the same holds for classtype below.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string name;
        [System.Xml.Serialization.XmlAttribute]
        public ObjectType classtype;

        /// <summary>
        /// Several names share one value, so Terminal, Parameter and _e165_ are equal. Comparisons
        /// cannot tell such aliases apart, and a switch may hold only one case label per value.
        /// </summary>
        public enum ObjectType
        {
            /// <summary>
            /// Values count up in declaration order from NA = 0, so Wire is 14, Cable 15, _e164_ 25
            /// and _e170_ 37. Inserting a member here shifts every later value.
            /// </summary>
            NA, Component, Line, Connector,
            MultiPin, Port, TerminalStrip, SubPlan, SubPlanEnd, LineEnd,
            Text, ReportCommon, ReportColumn, Macro,
            Wire, Cable, Cubicle, Enclosure, Bitmap, Note, Pane,
            Table, TableColumn, TaggedValue, Blockly,
            _e164_, _e165_, _e166_, _e167_, _e168_, _e169_, _e16a_, _e16b_, _e16c_, _e16d_, _e16e_, _e16f_, _e170_,
            // _ec8_ is named only by comparisons (FTCircuit.ComponentLinks.cs, FTCircuit.Drawing.cs, XMLInOut.ReadProjectAndClipboard.cs, XMLInOut_Export.cs:
            // a component whose text box carries parts-list settings); it stands after the others.
            _ec8_,
            /// <summary>
            /// Members assigned from earlier ones add no new values. _ec8_, declared right after
            /// _e170_, is the last distinct value, 38.
            /// </summary>
            Terminal = _e165_, StructElement = _e166_, CableBundle = _e16b_, Unspecified = NA,
            // FTComponent.SlotsAndGroups.cs tests "Parameter && _e165_ != null" and FTCircuit.TerminalsAndCables.cs "Harness && Harness != null":
            // the same pairing of type and field that FTCircuit.DesignChecks.cs and XMLInOut.ReadCircuit.cs write as _e165_ / _e16b_.
            Parameter = _e165_, Harness = _e16b_,
            // FTCircuit.AttributesAndGrafcet.cs CreateTriConComp makes its tri connectors as _e164_.
            TriConnector = _e164_, COMP_TRICON = _e164_,
            // DxfConverter/FTConnector/FTCircuit.17 make groups as _e166_.
            ComponentGroup = _e166_,
            // FTCircuit.SnapLineAndEditing.cs skips "Drawing" objects where its twin FTCircuit.SnapComponents.cs skips type 0; FTCircuit.Graph.cs Graph
            // handles "BINARY_SIGNAL" by the junction styles that FTComponent.ValveActuators.cs gives the _e164_ tri connectors.
            Drawing = NA, BINARY_SIGNAL = _e164_,
            // 004 DrawingView.MouseUp.cs makes its dimensions as _e16c_ (FTCircuits.cs updates their values).
            Dimension = _e16c_,
            // 004 DrawingView.Paint.cs treats a partner of this kind as no real object, as FTCircuit.SnapComponents.cs skips type 0 in its snap.
            Unknown = NA,
            // The CAD shapes FTCircuit.cs sorts into CADRectangles/CADEllipses/CADPolylines; a junction is a tri connector.
            Rectangle = _e167_, Polyline = _e168_, Ellipse = _e169_, Junction = _e164_
        };

        /// <summary>
        /// NA is 0 and the members count up to Unknown = 17 and _e1a9_ = 18. Unspecified, _fe06_
        /// and _e19d_ are all aliases of NA.
        /// </summary>
        public enum SymbolType {
            NA,
            Pneumatic,
            Hydraulic,
            Control,
            Electric,
            ElectricSinglePole,
            Digital,
            Grafcet,
            Mechanical,
            ElectricLabel,
            DigitalLabel,
            MechanicalLabel,
            PropElectricLabel,
            Rotational,
            RotationalLabel,
            ContactConnection,
            Mechanical1d,
            Unknown,
            // the fluidic domain (pneumatic or hydraulic), FTComponent.DesignationAndTerminals.cs
            _e1a9_,
            Unspecified = NA,
            // 004's "any domain" tests (DrawingView.PaintHelpers.cs, DrawingView.Tools.cs).
            _fe06_ = NA, _e19d_ = NA
        };

        /// <summary>
        /// Only Wire and Cable count as wires. A CableBundle or Harness object gives false.
        /// </summary>
        public bool IsWire
        {
            get
            {
                return (classtype == ObjectType.Wire || classtype == ObjectType.Cable);
            }
        }

        public FTObject()
        {
            // This runs for every subclass, so each object has its ID before any subclass
            // constructor body runs.
            ID = SharedResources.NewObjectId;
        }

        ~FTObject()
        {
        }

        /// <summary>
        /// Resolves a property text of the form "user-attribute[key]". It returns null for types
        /// other than FTComponent or FTLine, for texts that do not match, and when any step throws.
        /// </summary>
        public string GetValueForPropertyString(string lang, string text)
        {
            FTComponent comp = this as FTComponent;
            FTLine line = this as FTLine;

            if (comp == null && line == null)
            {
                return null;
            }

            try
            {
                // Empty entries are dropped, so "user-attribute[A]," still counts as one entry.
                // "a,b" gives two entries, and the method then returns null.
                string[] textArrayCVEXProp = text.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                if (textArrayCVEXProp.Length == 1)
                {
                    string strAFProp = textArrayCVEXProp[0];

                    // Text before the marker is ignored, so "x user-attribute[A]" is handled like
                    // "user-attribute[A]".
                    int iStartOfUAIndex = strAFProp.IndexOf("user-attribute[");

                    // The test accepts index 0, so a property that starts exactly with
                    // "user-attribute[" is matched as well.
                    if (iStartOfUAIndex >= 0)
                    {
                        // 15 is the length of "user-attribute[", so the rest starts right after
                        // the bracket. For "user-attribute[Color]" the remainder is "Color]".
                        strAFProp = strAFProp.Substring(iStartOfUAIndex + 15);
                        int iEndOfUAIndex = strAFProp.IndexOf(']');

                        // Requiring a position above 0 rejects an empty key such as
                        // "user-attribute[]" as well as a text with no closing bracket.
                        if (iEndOfUAIndex > 0)
                        {
                            // Takes everything before the first ']', which gives "Color" in the
                            // example above.
                            string eplanKeysInProperty = strAFProp.Substring(0, iEndOfUAIndex);

                            string eplanKeyInPropertyInforation = comp != null ? comp.eplanKeyInformation(eplanKeysInProperty) : line.eplanKeyInformation(eplanKeysInProperty);

                            // When the key is marked with the default-text keyword, the value
                            // comes from the object's own attributes and the device lookup below
                            // is skipped.
                            if (eplanKeyInPropertyInforation != null && eplanKeyInPropertyInforation == FTConst.DEFTEXT_KEYWORD)
                            {
                                return comp != null ? comp.GetAttributeValue(eplanKeysInProperty) : line.GetAttributeValue(eplanKeysInProperty);
                            }

                            // Otherwise the key is looked up among the standard device keywords. A
                            // result of NA ends the lookup, and the method returns null.
                            PDFlib_UDA_Reader.StandardDeviceIndex.DeviceMenuElementP aeProp = PDFlib_UDA_Reader.StandardDeviceIndex.GetDvMenuEntryForStandardKeyword(eplanKeysInProperty);

                            // The device data of the component or line. If it is missing, or its
                            // part number is empty, no device value is read.
                            var dkpdi = comp != null ? comp.DKI : line.DKI;

                            if (aeProp != PDFlib_UDA_Reader.StandardDeviceIndex.DeviceMenuElementP.NA && dkpdi != null)
                            {
                                string dev_nr = dkpdi.part_nr;

                                if (!string.IsNullOrEmpty(dev_nr))
                                {
                                    // The manufacturer and supplier read from the device data go
                                    // to the reader along with lang and the part number.
                                    string ets1 = dkpdi.GetAttributeValue(FTConst.DEVICE_COLUMN_MANUFACTURER);

                                    string ets2 = dkpdi.GetAttributeValue(FTConst.DEVICE_COLUMN_SUPPLIER);

                                    PDFlib_UDA_Reader UDAR = new PDFlib_UDA_Reader(lang, dev_nr, ets1, ets2);

                                    // Whatever the reader returns for the matched keyword is
                                    // returned unchanged, including null.
                                    return UDAR.getUDAValue(aeProp);
                                }
                            }

                        }
                    }
                }
            }
            catch
            {
            }

            // Reached for unsupported object types, non-matching texts and missing device data. It
            // is also reached after any exception caught above, including the one a null text
            // raises at Split.
            return null;
        }

        // returns the multi-pin symbol name for a multi-pin object of the given domain
        public static string GetEplanMultiPinName(GalriVia.FTObject.ObjectType objStructType, GalriVia.FTObject.SymbolType domain)
        {
            // Any object type other than MultiPin gives null whatever the domain.
            if(objStructType == ObjectType.MultiPin)
            {
                switch(domain)
                {
                    case SymbolType.Digital:               return "Digital.MultiPin";
                    case SymbolType.Electric:              return "ET.Interface.MultiPin";
                    // Single-pole electric shares the electric name, so the reverse mapping cannot
                    // tell which of the two domains was used.
                    case SymbolType.ElectricSinglePole:    return "ET.Interface.MultiPin";
                    case SymbolType.Pneumatic:             return "Pneu.Interface.MultiPin";
                    case SymbolType.Hydraulic:             return "Hyd.Interface.MultiPin";
                    // Only MechanicalLabel has a name here. Mechanical, Control, Rotational and
                    // the other unlisted domains fall through to null.
                    case SymbolType.MechanicalLabel:       return "Mech.Interface.MultiPin";
                    case SymbolType.Grafcet:               return "Grafcet.MultiPin";
                }
            }

            return null;
        }

        // returns the object type for a multi-pin symbol name
        public static ObjectType GetStructTypeUsingEplanMultiPinName(string name)
        {
            // Each of the six names produced above maps back to MultiPin. Any other string,
            // including null, gives Component.
            switch (name)
            {
                case "Digital.MultiPin":        return ObjectType.MultiPin;
                case "ET.Interface.MultiPin":   return ObjectType.MultiPin;
                case "Pneu.Interface.MultiPin": return ObjectType.MultiPin;
                case "Hyd.Interface.MultiPin":  return ObjectType.MultiPin;
                case "Mech.Interface.MultiPin": return ObjectType.MultiPin;
                case "Grafcet.MultiPin":        return ObjectType.MultiPin;
            }

            return ObjectType.Component;
        }

        //  ret.X =  (v.X * cos + v.Y * sin);
        //  ret.Y = -(v.X * sin - v.Y * cos);

        public static double RotX(int which, double rot, double x, double y)
        {
            // Scaling by 1000 and truncating lets near-exact quarter turns take the exact path.
            // For example, 90.0004 becomes 90000, while 89.9995 becomes 89999 and goes through
            // sine and cosine.
            int rot2 = (int)(rot * 1000);

            switch(rot2)
            {
                 // The exact cases avoid rounding in sine and cosine, so rot 90 maps (3, 4) to
                 // exactly (4, -3). -360 and 450 are not listed and use the general formula.
                 case    0:
                 case +360000:       return which == 1 ?  x :  y;

                 case  -90000:
                 case +270000:       return which == 1 ? -y :  x;

                 case  -180000:
                 case  +180000:      return which == 1 ? -x : -y;

                 case   -270000:
                 case   +90000:      return which == 1 ?  y : -x;
            }

            // rot is in degrees. With which == 1 the rotated x is returned, otherwise the rotated
            // y. For rot 45, (1, 0) becomes about (0.7071, -0.7071).
            double rad = rot * System.Math.PI / 180.0d;

            double sinz = System.Math.Sin(rad);

            double cosz = System.Math.Cos(rad);

            if(which == 1) 
            {
                return x * cosz + y * sinz;
            }

            return -x * sinz + y * cosz;
        }

        /// <summary>
        /// Rotates about the origin by combining one call for x with one call for y.
        /// </summary>
        public static PointD RotX( double rot, PointD p) 
        {
            return new PointD( RotX( 1, rot, p.X, p.Y), RotX( 0, rot, p.X, p.Y));
        }

        /// <summary>
        /// Shifts the point so that center_point is the origin, rotates it, and shifts it back, so
        /// the center itself stays fixed.
        /// </summary>
        public static PointD RotX( double rot, PointD p, PointD center_point) 
        {
            double tx = center_point.X;
            double ty = center_point.Y;

            double dx = p.X - tx;
            double dy = p.Y - ty;

            return new PointD( RotX( 1, rot, dx, dy) + tx, RotX( 0, rot, dx, dy) + ty);
        }

        public static PointD[] RotX( PointD[] srcPoints, PointD center_point, double rot) 
        {
            double tx = center_point.X;
            double ty = center_point.Y;

            // The result has one point per source point, in the same order, and srcPoints is left
            // unchanged.
            PointD[] rv = new PointD[srcPoints.Length];

            int ix = 0;
            
            foreach (PointD tt in srcPoints) 
            {
                double dx = tt.X - tx;
                double dy = tt.Y - ty;

                rv[ix++] = new PointD( RotX(1, rot, dx, dy) + tx, RotX(0, rot, dx, dy) + ty);
            }

            return rv;
        }

        /// <summary>
        /// Returns the four corners rotated about the center of center_rect, in the order (X, Y),
        /// (X, Y + Height), (X + Width, Y + Height), (X + Width, Y).
        /// </summary>
        public static PointD[] RotX( RectangleD rect, RectangleD center_rect, double rot) 
        {
            double cx = center_rect.X + center_rect.Width/2;
            double cy = center_rect.Y + center_rect.Height/2;

            double lx = rect.X - cx;
            double rx = lx + rect.Width;
            double ty = rect.Y - cy;
            double by = ty + rect.Height;

            return new PointD[] 
            { 
                new PointD(RotX(1, rot, lx, ty) + cx, RotX(0, rot, lx, ty) + cy), 
                new PointD(RotX(1, rot, lx, by) + cx, RotX(0, rot, lx, by) + cy), 
                new PointD(RotX(1, rot, rx, by) + cx, RotX(0, rot, rx, by) + cy), 
                new PointD(RotX(1, rot, rx, ty) + cx, RotX(0, rot, rx, ty) + cy)
            };
        }

        /// <summary>
        /// Rotates the rectangle about its own center.
        /// </summary>
        public static PointD[] RotX( RectangleD rect, double rot) 
        {
            return RotX( rect, rect, rot);
        }

        /// <summary>
        /// Uses the same corner order as the RectangleD overloads. Each coordinate is cast to int,
        /// which truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
        /// </summary>
        public static Point[] RotX( Rectangle rect, PointD c, double rot) 
        {
            double cx = c.X;
            double cy = c.Y;

            double lx = rect.X - cx;
            double rx = lx + rect.Width;
            double ty = rect.Y - cy;
            double by = ty + rect.Height;

            return new Point[] 
            { 
                new Point((int)(RotX(1, rot, lx, ty) + cx), (int)(RotX(0, rot, lx, ty) + cy)), 
                new Point((int)(RotX(1, rot, lx, by) + cx), (int)(RotX(0, rot, lx, by) + cy)), 
                new Point((int)(RotX(1, rot, rx, by) + cx), (int)(RotX(0, rot, rx, by) + cy)), 
                new Point((int)(RotX(1, rot, rx, ty) + cx), (int)(RotX(0, rot, rx, ty) + cy))
            };
        }

        public static PointD[] RotX(RectangleD rect, PointD c, double rot)
        {
            double cx = c.X;
            double cy = c.Y;

            double lx = rect.X - cx;
            double rx = lx + rect.Width;
            double ty = rect.Y - cy;
            double by = ty + rect.Height;

            return new PointD[]
            {
                new PointD(RotX(1, rot, lx, ty) + cx , RotX(0, rot, lx, ty) + cy),
                new PointD(RotX(1, rot, lx, by) + cx , RotX(0, rot, lx, by) + cy),
                new PointD(RotX(1, rot, rx, by) + cx , RotX(0, rot, rx, by) + cy),
                new PointD(RotX(1, rot, rx, ty) + cx , RotX(0, rot, rx, ty) + cy)
            };
        }

        /// <summary>
        /// The corners are rotated about c and then shifted by offset, because offset is added to
        /// the center only after the relative corner positions are taken.
        /// </summary>
        public static PointD[] RotX(RectangleD rect, double rot, PointD c, PointD offset)
        {
            double cx = c.X;
            double cy = c.Y;

            double lx = rect.X - cx;
            double rx = lx + rect.Width;
            double ty = rect.Y - cy;
            double by = ty + rect.Height;


            cx += offset.X;
            cy += offset.Y;

            return new PointD[]
            {
                new PointD(RotX(1, rot, lx, ty) + cx, RotX(0, rot, lx, ty) + cy),
                new PointD(RotX(1, rot, lx, by) + cx, RotX(0, rot, lx, by) + cy),
                new PointD(RotX(1, rot, rx, by) + cx, RotX(0, rot, rx, by) + cy),
                new PointD(RotX(1, rot, rx, ty) + cx, RotX(0, rot, rx, ty) + cy)
            };
        }

        public static Point[] RotX( Rectangle rect, Rectangle center_rect, double rot) 
        {
            // Width and Height are ints here, so the halves use integer division: a width of 5
            // puts the center 2 units from X, not 2.5.
            double cx = center_rect.X + center_rect.Width/2;
            double cy = center_rect.Y + center_rect.Height/2;

            return RotX( rect, new PointD( cx, cy), rot);
        }

        public static Point[] RotX( Rectangle rect, double rot) 
        {
            return RotX( rect, rect, rot);
        }

        // rotate a pair of points using the following equations
        //                  x2(+ cos) y1(+sin)
        //                 <------><------>
        //  ret.X =  (v.X * cos + v.Y * sin);
        //  ret.Y = -(v.X * sin - v.Y * cos);
        public static PointD[] RotX( PointD p1, PointD p2, double rot) 
        {
            // Rotates both points about their midpoint. For (0, 0) and (2, 0) at 90 degrees, the
            // midpoint is (1, 0) and the results are (1, 1) and (1, -1).
            return RotX( p1, p2, new PointD( (p1.X + p2.X)/2, (p1.Y + p2.Y)/2), rot);

        }

        /// <summary>
        /// Returns the two rotated points in argument order.
        /// </summary>
        public static PointD[] RotX( PointD p1, PointD p2, PointD center_point, double rot)
        {
            double tx = center_point.X;
            double ty = center_point.Y;

            double dx1 = p1.X - tx;
            double dx2 = p2.X - tx;
            double dy1 = p1.Y - ty;
            double dy2 = p2.Y - ty;

            return new PointD[] 
            { 
                new PointD(RotX(1, rot, dx1, dy1) + tx , RotX(0, rot, dx1, dy1) + ty), 
                new PointD(RotX(1, rot, dx2, dy2) + tx , RotX(0, rot, dx2, dy2) + ty)
            };
        }

        /// <summary>
        /// Pairs an object id with its text. ToString gives only the text, not the id.
        /// </summary>
        public struct ReferenceItem
        {
            public long id;
            public string text;

            public ReferenceItem(long id, string txt)
            {
                this.id = id;
                text = txt;
            }

            public override string ToString()
            {
                return text;
            }
        }

        /// <summary>
        /// A key holds either a single ReferenceItem or, once a second item arrives, a Dictionary from id
        /// to text; readers must handle both forms.
        /// </summary>
        public class ReferenceDictionary : Dictionary<string, object>
        {
            /// <summary>
            /// This overload is chosen for ReferenceItem arguments. A later item with an id already
            /// stored replaces that id's text, so (5, "A") followed by (5, "B") leaves 5 mapped to
            /// "B".
            /// </summary>
            public void Add(string key, ReferenceItem ri)
            {
                if (ContainsKey(key))
                {
                    Dictionary<long, string> values = base[key] as Dictionary<long, string>;

                    if (values != null)
                    {
                        // The third and later items go straight into the existing dictionary.
                        values[ri.id] = ri.text;
                        return;
                    }

                    object existing = base[key];

                    // The second item under a key turns the single ReferenceItem into a two-entry
                    // dictionary.
                    if (existing is ReferenceItem)
                    {
                        ReferenceItem first = (ReferenceItem)existing;
                        values = new Dictionary<long, string>(2);
                        values[first.id] = first.text;
                        values[ri.id] = ri.text;
                        base[key] = values;
                        return;
                    }
                }
                else
                {
                    // The first item under a key is stored as a bare ReferenceItem to avoid a dictionary
                    // per key.
                    base.Add(key, ri);
                }
            }

            /// <summary>
            /// Hides the base member but behaves the same, so the result does not depend on which
            /// reference type is used.
            /// </summary>
            public new bool ContainsKey(string key)
            {
                return base.ContainsKey(key);
            }

            /// <summary>
            /// Returns null for an unknown key; a single ReferenceItem is converted in place to a
            /// one-entry dictionary, so reading changes what is stored.
            /// </summary>
            public Dictionary<long, string> GetValue(string key)
            {
                // Returns the stored dictionary itself, so entries a caller adds or removes change
                // what later calls see.
                if (ContainsKey(key))
                {
                    Dictionary<long, string> values = base[key] as Dictionary<long, string>;

                    if (values != null)
                    {
                        return values;
                    }

                    object existing = base[key];

                    if (existing is ReferenceItem)
                    {
                        ReferenceItem first = (ReferenceItem)existing;
                        values = new Dictionary<long, string>(1);
                        values[first.id] = first.text;
                        base[key] = values;
                        return values;
                    }
                }

                // Also reached for a key whose value is in neither form, such as an object put in
                // through the base Add.
                return null;
            }
        }
    }
}
