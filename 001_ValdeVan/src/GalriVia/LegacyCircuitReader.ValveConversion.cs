/*
 * Converts a legacy directional valve component into the configurable valve form, using a template
 * valve (templateWV) as the reference for geometry and parts. ConvertDirectionalValve works out
 * the pin count from the MoName suffix. It then moves and rescales the working-port connectors on
 * each graphic layer, shifting connected components and line ends by the same amounts so links
 * stay attached. Next it reads the pilot, spring, supply, dominance, body and actuation slots and
 * maps each actuation code to a template component name. AssignActuationConnector moves the
 * matching connectors into their named layers at template positions. The collected flags and
 * template parts then go to RebuildValveSymbol, and the symbol name and type are set last.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
namespace GalriVia
{
    public partial class LegacyCircuitReader
    {
        /// <summary>
        /// Rewrites comp in place. circ_comps is the circuit's component list, used to find
        /// components attached to the working ports and passed on to RebuildValveSymbol. The steps
        /// must run in order: the geometry pass fills the visible-connector map that the actuation
        /// steps later draw from.
        /// </summary>
        private static void ConvertDirectionalValve(FTComponent comp, FTComponent templateWV, FTCircuit.ComponentList<FTComponent> circ_comps)
        {
            // The empty catch ends the conversion silently at the first exception. Anything
            // changed before that point, such as moved connectors or a renamed layer, stays as it
            // was left.
            try
            {
                // val holds the pin count decoded from the MoName suffix, for example
                // "...FourPins" gives 4. If no suffix matches, val stays 0, the template layer
                // searched below becomes "CON0", and no body table is chosen.
                int val = 0;
                string moName = comp._f34d1_.MoName;
                // The suffixes are checked in order with EndsWith, and none is a suffix of
                // another, so at most one branch can match.
                if (moName.EndsWith("TwoPins"))
                {
                    val = 2;
                }
                else if (moName.EndsWith("ThreePins"))
                {
                    val = 3;
                }
                else if (moName.EndsWith("FourPins"))
                {
                    val = 4;
                }
                else if (moName.EndsWith("FivePins"))
                {
                    val = 5;
                }
                else if (moName.EndsWith("SixPins"))
                {
                    val = 6;
                }
                else if (moName.EndsWith("SevenPins"))
                {
                    val = 7;
                }
                else if (moName.EndsWith("EightPins"))
                {
                    val = 8;
                }
                else if (moName.EndsWith("NinePins"))
                {
                    val = 9;
                }
                else if (moName.EndsWith("TenPins"))
                {
                    val = 10;
                }
                int positionCount = 0;
                int resetPosition = 0;
                // For components whose _f358e_ is exactly "PVWM_DXF", VALUECLASS is overwritten
                // with a fixed two-entry value before it is read, so these components always count
                // two positions.
                if (comp._f358e_ != null && comp._f358e_ == "PVWM_DXF")
                {
                    comp.SetSlot("VALUECLASS", "(1\tC3P-S) (2\tC3C-S)");
                }
                // VALUECLASS is read once here and reused later to pick valve bodies. A null slot
                // leaves positionCount at 0 and skips body selection entirely.
                string text = comp.GetSlot("VALUECLASS");
                if (text != null)
                {
                    // Splitting on the characters '(', ' ' and ')' with empty entries removed
                    // turns each parenthesised entry into one element. For example "(1\tC3P-S)
                    // (2\tC3C-S)" gives "1\tC3P-S" and "2\tC3C-S", a count of 2. The tab is not a
                    // split character, so index and name stay together.
                    string[] array = text.Split("( )".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (array != null && array.Length != 0)
                    {
                        positionCount = array.Length;
                    }
                }
                // Reads the second character of POS_RESET as a digit, so "(2" gives 2. A non-digit
                // there makes TryParse set resetPosition to 0, and a string shorter than two
                // characters leaves it at 0.
                string text2 = comp.GetSlot("POS_RESET");
                if (text2 != null && text2.Length > 1)
                {
                    int.TryParse(text2.Substring(1, 1), out resetPosition);
                }
                // dictionary maps each visible connector's identifier to the connector, for
                // AssignActuationConnector to use later. dictionary2 records every fluid
                // connector's center before anything moves, so each port's displacement can be
                // measured afterwards.
                Dictionary<string, FTConnector> dictionary = new Dictionary<string, FTConnector>();
                Dictionary<FTConnector, PointD> dictionary2 = new Dictionary<FTConnector, PointD>();
                // num becomes the smallest X among the template's pneumatic or hydraulic
                // connectors on layer "CON"+val. The large starting value acts as a sentinel. If
                // the template has no such layer or connectors, num stays 1E+06.
                double num = 1E+06;
                foreach (FTComponent.ComponentGraphics.LayerInfo templateLayer in templateWV.GraphProps.Layers)
                {
                    if (templateLayer.name == "CON" + val.ToString() && templateLayer.LayerConnectors != null)
                    {
                        FTConnector[] templateConnectors = templateLayer.LayerConnectors;
                        foreach (FTConnector templateConnector in templateConnectors)
                        {
                            if (templateConnector.ConnectionType == FTObject.SymbolType.Pneumatic || templateConnector.ConnectionType == FTObject.SymbolType.Hydraulic)
                            {
                                if (templateConnector.GraphProps._f3a8a_.X < num)
                                {
                                    num = templateConnector.GraphProps._f3a8a_.X;
                                }
                            }
                        }
                        // Only the first template layer with the matching name is used; the loop
                        // stops there.
                        break;
                    }
                }
                // Each layer of comp is processed on its own: its working ports are collected and
                // its minimum X and Y are tracked per layer.
                foreach (FTComponent.ComponentGraphics.LayerInfo layer in comp.GraphProps.Layers)
                {
                    if (layer.LayerConnectors != null)
                    {
                        List<FTConnector> list = new List<FTConnector>();
                        double num2 = 1E+06;
                        double num3 = 1E+06;
                        FTConnector[] layerConnectors = layer.LayerConnectors;
                        foreach (FTConnector connector in layerConnectors)
                        {
                            // Connectors with an empty identifier are skipped completely. They are
                            // not registered, not measured and not kept on the layer.
                            if (string.IsNullOrEmpty(connector._f2e1f_))
                            {
                                continue;
                            }
                            if (connector.GraphProps.visible)
                            {
                                // Dictionary.Add throws on a duplicate identifier, which ends the
                                // whole conversion through the outer catch.
                                dictionary.Add(connector._f2e1f_, connector);
                            }
                            if (connector.ConnectionType == FTObject.SymbolType.Pneumatic || connector.ConnectionType == FTObject.SymbolType.Hydraulic)
                            {
                                dictionary2.Add(connector, connector.Center);
                                // Fluid connectors whose identifier starts with "C" count as
                                // working ports. The layer holding them is renamed to match the
                                // template layer name, and num2 tracks the smallest X among them.
                                if (connector._f2e1f_.StartsWith("C"))
                                {
                                    layer.name = "CON" + val.ToString();
                                    list.Add(connector);
                                    if (connector.GraphProps._f3a8a_.X < num2)
                                    {
                                        num2 = connector.GraphProps._f3a8a_.X;
                                    }
                                    if (connector.GraphProps._f3a8a_.Y < num3)
                                    {
                                        num3 = connector.GraphProps._f3a8a_.Y;
                                    }
                                }
                            }
                        }
                        // A layer with no working ports loses its whole connector array. Its
                        // visible connectors are still reachable through dictionary, so the
                        // actuation steps below can attach them to other layers.
                        if (list.Count > 0)
                        {
                            Dictionary<FTConnector, FTComponent> dictionary3 = new Dictionary<FTConnector, FTComponent>();
                            foreach (FTConnector item in list)
                            {
                                // The component returned by _f3ab0_ for each port is stored, so it
                                // can be shifted by the same amount as the port. Ports with no
                                // such component are left out of dictionary3.
                                FTComponent value = item._f3ab0_(circ_comps);
                                if (value != null)
                                {
                                    dictionary3.Add(item, value);
                                }
                            }
                            // The center of the first port is captured before the shift. It is
                            // used to move the origin back so the first port stays where it was.
                            double x = list[0].Center.X;
                            double y = list[0].Center.Y;
                            comp.GraphProps.extent.Width = 36.0;
                            comp.GraphProps.extent.Height = 48.0;
                            foreach (FTConnector item2 in list)
                            {
                                // X is shifted so the leftmost port lines up with the template's
                                // leftmost port. For example, a template minimum of 0 and a
                                // component minimum of 6 move every port left by 6. Y is scaled by
                                // 4/3, so Y = -18 becomes -24, which matches the 48-unit height
                                // set just above instead of a 36-unit one.
                                item2.GraphProps._f3a8a_.X += num - num2;
                                item2.GraphProps._f3a8a_.Y *= 4f / 3f;
                            }
                            // The origin moves by the first port's center displacement with the
                            // sign reversed. For example, if that center went from X = 10 to X =
                            // 14, origin.X changes by -4.
                            comp.GraphProps.origin.X += 0.0 - list[0].Center.X + x;
                            comp.GraphProps.origin.Y += 0.0 - list[0].Center.Y + y;
                            // Adds a further 6-unit nudge whose axis depends on the rotation, as
                            // matched by FTCompare._f3bf1_, and whose sign comes from _f248_ or
                            // _f247_. Math.Sign gives 0 for a zero value, which means no nudge.
                            // Any rotation other than 90, 180 or 270 takes the last branch.
                            if (FTCompare._f3bf1_(comp.GraphProps.rotation, 90f))
                            {
                                comp.GraphProps.origin.X -= 6 * Math.Sign(comp.GraphProps._f248_);
                            }
                            else if (FTCompare._f3bf1_(comp.GraphProps.rotation, 180f))
                            {
                                comp.GraphProps.origin.Y += 6 * Math.Sign(comp.GraphProps._f247_);
                            }
                            else if (FTCompare._f3bf1_(comp.GraphProps.rotation, 270f))
                            {
                                comp.GraphProps.origin.X += 6 * Math.Sign(comp.GraphProps._f248_);
                            }
                            else
                            {
                                comp.GraphProps.origin.Y -= 6 * Math.Sign(comp.GraphProps._f247_);
                            }
                            // For each port, dx and dy are its original center minus its current
                            // one. Offsetting by their negatives moves attached components and
                            // line ends by exactly the port's movement. For example, a port that
                            // went from (10,20) to (14,26) gives dx = -4 and dy = -6, so
                            // everything attached moves by (+4,+6).
                            foreach (FTConnector item3 in list)
                            {
                                PointD pointD = dictionary2[item3];
                                double dx = pointD.X - item3.Center.X;
                                pointD = dictionary2[item3];
                                double dy = pointD.Y - item3.Center.Y;
                                if (dictionary3.ContainsKey(item3))
                                {
                                    dictionary3[item3].GraphProps.origin.Offset(0.0 - dx, 0.0 - dy);
                                }
                                // Line ends are adjusted only when the port has both a connection
                                // and a line.
                                if (item3.connection != null && item3.line != null)
                                {
                                    item3.AdjustLineEnds(item3, 0.0 - dx, 0.0 - dy);
                                }
                            }
                            // The layer keeps only its working ports. Any other connectors it held
                            // stay reachable only through dictionary.
                            layer.LayerConnectors = list.ToArray();
                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive frame = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
                            // Both values are set to 1 here, so the frame is always one position
                            // wide. The rectangle works out to x = -18*1+6 = -12, y = -24, width
                            // 36 and height 48, matching the extent set above.
                            resetPosition = positionCount = 1;
                            frame._f36e0_(new RectangleD((float)(-18 * resetPosition + 6), -24.0, (float)(36 * positionCount), 48.0), 0.0, Color.Black, Color.Transparent, LineStyle.STY_STDLINE);
                            // The frame replaces the layer's primitives, given as a one-element
                            // array.
                            layer._f37e4_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { frame });
                        }
                        else
                        {
                            layer.LayerConnectors = null;
                        }
                    }
                }
                // dictionary4 is the name-to-component lookup built from the template. Body names
                // and actuation names are matched against its keys below.
                Dictionary<string, FTComponent> dictionary4 = SetupTemplateComps(templateWV);
                // The fifteen flags are passed to RebuildValveSymbol by position, so their order
                // must match its parameter list. Each starts false and is set only by the slot
                // test that names it.
                bool flag = false;
                bool flag2 = false;
                bool flag3 = false;
                bool flag4 = false;
                bool flag5 = false;
                bool flag6 = false;
                bool flag7 = false;
                bool flag8 = false;
                bool flag9 = false;
                bool flag10 = false;
                bool flag11 = false;
                bool flag12 = false;
                bool flag13 = false;
                bool flag14 = false;
                bool flag15 = false;
                FTComponent manualLeft = null;
                FTComponent manualRight = null;
                FTComponent electricLeft = null;
                FTComponent electricRight = null;
                FTComponent mechanicalLeft = null;
                FTComponent mechanicalRight = null;
                FTComponent body1 = null;
                FTComponent body2 = null;
                FTComponent body3 = null;
                FTComponent body4 = null;
                // The comparisons are exact and case-sensitive: pilot and external supply slots
                // must equal "T", spring slots must equal "TRUE".
                if (comp.GetSlot("PILOT_L") == "T")
                {
                    flag = true;
                }
                if (comp.GetSlot("PILOT_R") == "T")
                {
                    flag2 = true;
                }
                if (comp.GetSlot("PNEU_SPRING_L") == "TRUE")
                {
                    flag3 = true;
                }
                if (comp.GetSlot("PNEU_SPRING_R") == "TRUE")
                {
                    flag4 = true;
                }
                if (comp.GetSlot("EXT_L") == "T")
                {
                    flag5 = true;
                    FTComponent.ComponentGraphics.LayerInfo supplyLeftLayer = comp.GraphProps._f3646_("EXTSUPL");
                    // Moves the visible connector "SEL" into the EXTSUPL layer at the position of
                    // the same-named connector in the template's EXTSUPL component, if both exist.
                    AssignActuationConnector("SEL", "EXTSUPL", dictionary, dictionary4, supplyLeftLayer);
                }
                if (comp.GetSlot("EXT_R") == "T")
                {
                    flag6 = true;
                    FTComponent.ComponentGraphics.LayerInfo supplyRightLayer = comp.GraphProps._f3646_("EXTSUPR");
                    AssignActuationConnector("SER", "EXTSUPR", dictionary, dictionary4, supplyRightLayer);
                }
                // flag7 is set for any non-empty DOMINANT value other than "1". flag8 is set only
                // for "2" and flag9 only for "0.5", so "2" sets both flag7 and flag8. An empty or
                // missing slot leaves all three false.
                string text3 = comp.GetSlot("DOMINANT");
                if (!string.IsNullOrEmpty(text3))
                {
                    if (text3 != "1")
                    {
                        flag7 = true;
                    }
                    if (text3 == "2")
                    {
                        flag8 = true;
                    }
                    if (text3 == "0.5")
                    {
                        flag9 = true;
                    }
                }
                // flag10 and flag11 come from _f34d1_._f395d_ queried with "springL" and
                // "springR", separately from the pneumatic spring slots above.
                if (comp._f34d1_._f395d_("springL"))
                {
                    flag10 = true;
                }
                if (comp._f34d1_._f395d_("springR"))
                {
                    flag11 = true;
                }
                if (text != null)
                {
                    Dictionary<string, string> dictionary5 = null;
                    // Only pin counts 2, 3, 4, 5, 6 and 8 have a body table. For 7, 9, 10 or 0 the
                    // table stays null and all four body parts stay null.
                    if (val == 2)
                    {
                        dictionary5 = v2bodies;
                    }
                    if (val == 3)
                    {
                        dictionary5 = v3bodies;
                    }
                    if (val == 4)
                    {
                        dictionary5 = v4bodies;
                    }
                    if (val == 5)
                    {
                        dictionary5 = v5bodies;
                    }
                    if (val == 6)
                    {
                        dictionary5 = v6bodies;
                    }
                    if (val == 8)
                    {
                        dictionary5 = v8bodies;
                    }
                    if (dictionary5 != null)
                    {
                        string[] array2 = text.Split("( )".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (array2 != null && array2.Length != 0)
                        {
                            string[] array3 = array2;
                            foreach (string body in array3)
                            {
                                // Each entry is split on its tab, and the part after the tab is
                                // the body code. For example "1\tC3P-S" gives "C3P-S", which is
                                // looked up in the table to get a template key.
                                string[] array4 = body.Split('\t');
                                if (array4 != null && array4.Length > 1 && dictionary5.ContainsKey(array4[1]))
                                {
                                    string key = dictionary5[array4[1]];
                                    if (dictionary4.ContainsKey(key))
                                    {
                                        // Matching bodies fill body1 to body4 in VALUECLASS order.
                                        // Entries after the fourth match, and codes missing from
                                        // either table, are ignored.
                                        if (body1 == null)
                                        {
                                            body1 = dictionary4[key];
                                        }
                                        else if (body2 == null)
                                        {
                                            body2 = dictionary4[key];
                                        }
                                        else if (body3 == null)
                                        {
                                            body3 = dictionary4[key];
                                        }
                                        else if (body4 == null)
                                        {
                                            body4 = dictionary4[key];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                string text4 = comp.GetSlot("ACTUATION_L_MA");
                if (!string.IsNullOrEmpty(text4))
                {
                    // A code that matches no branch is kept unchanged and used directly as the
                    // template key, so a code that is already a template name still resolves.
                    string text5 = text4;
                    if (!(text4 == "AL_MA1"))
                    {
                        if (!(text4 == "AL_MA2F"))
                        {
                            if (!(text4 == "AL_MA3"))
                            {
                                if (!(text4 == "AL_MA4F"))
                                {
                                    if (!(text4 == "AL_MA5"))
                                    {
                                        if (!(text4 == "AL_MA6F"))
                                        {
                                            if (!(text4 == "AL_MA7"))
                                            {
                                                if (text4 == "AL_MA8F")
                                                {
                                                    text5 = "AMANL8";
                                                }
                                            }
                                            else
                                            {
                                                text5 = "AMANL7";
                                            }
                                        }
                                        else
                                        {
                                            text5 = "AMANL6";
                                        }
                                    }
                                    else
                                    {
                                        text5 = "AMANL5";
                                    }
                                }
                                else
                                {
                                    text5 = "AMANL4";
                                }
                            }
                            else
                            {
                                text5 = "AMANL3";
                            }
                        }
                        else
                        {
                            text5 = "AMANL2";
                        }
                    }
                    else
                    {
                        text5 = "AMANL1";
                    }
                    // Manual actuators only select a template part. No connector is moved into a
                    // layer for them.
                    if (text5 != null && dictionary4.ContainsKey(text5))
                    {
                        manualLeft = dictionary4[text5];
                    }
                }
                // Same mapping as the left manual actuator, with the AR_ codes giving AMANR names.
                string text6 = comp.GetSlot("ACTUATION_R_MA");
                if (!string.IsNullOrEmpty(text6))
                {
                    string text7 = text6;
                    if (!(text6 == "AR_MA1"))
                    {
                        if (!(text6 == "AR_MA2F"))
                        {
                            if (!(text6 == "AR_MA3"))
                            {
                                if (!(text6 == "AR_MA4F"))
                                {
                                    if (!(text6 == "AR_MA5"))
                                    {
                                        if (!(text6 == "AR_MA6F"))
                                        {
                                            if (!(text6 == "AR_MA7"))
                                            {
                                                if (text6 == "AR_MA8F")
                                                {
                                                    text7 = "AMANR8";
                                                }
                                            }
                                            else
                                            {
                                                text7 = "AMANR7";
                                            }
                                        }
                                        else
                                        {
                                            text7 = "AMANR6";
                                        }
                                    }
                                    else
                                    {
                                        text7 = "AMANR5";
                                    }
                                }
                                else
                                {
                                    text7 = "AMANR4";
                                }
                            }
                            else
                            {
                                text7 = "AMANR3";
                            }
                        }
                        else
                        {
                            text7 = "AMANR2";
                        }
                    }
                    else
                    {
                        text7 = "AMANR1";
                    }
                    if (text7 != null && dictionary4.ContainsKey(text7))
                    {
                        manualRight = dictionary4[text7];
                    }
                }
                string text8 = comp.GetSlot("ACTUATION_L_ME");
                if (!string.IsNullOrEmpty(text8))
                {
                    string text9 = text8;
                    // AL_ME3 and AL_ME3B map to the separate template names AMECHL3a and AMECHL3b.
                    // Every other listed code maps to the matching AMECHL number.
                    if (!(text8 == "AL_ME1"))
                    {
                        if (!(text8 == "AL_ME2"))
                        {
                            if (!(text8 == "AL_ME3"))
                            {
                                if (!(text8 == "AL_ME3B"))
                                {
                                    if (!(text8 == "AL_ME4"))
                                    {
                                        if (text8 == "AL_ME5")
                                        {
                                            text9 = "AMECHL5";
                                        }
                                    }
                                    else
                                    {
                                        text9 = "AMECHL4";
                                    }
                                }
                                else
                                {
                                    text9 = "AMECHL3b";
                                }
                            }
                            else
                            {
                                text9 = "AMECHL3a";
                            }
                        }
                        else
                        {
                            text9 = "AMECHL2";
                        }
                    }
                    else
                    {
                        text9 = "AMECHL1";
                    }
                    // When the template has the mapped part, the visible connector "ML" is moved
                    // into the layer of the same name, at the template connector's position.
                    if (text9 != null && dictionary4.ContainsKey(text9))
                    {
                        mechanicalLeft = dictionary4[text9];
                        FTComponent.ComponentGraphics.LayerInfo mechanicalLeftLayer = comp.GraphProps._f3646_(text9);
                        AssignActuationConnector("ML", text9, dictionary, dictionary4, mechanicalLeftLayer);
                    }
                }
                // Mirrors the left mechanical mapping, using AMECHR names and the connector "MR".
                string text10 = comp.GetSlot("ACTUATION_R_ME");
                if (!string.IsNullOrEmpty(text10))
                {
                    string text11 = text10;
                    if (!(text10 == "AR_ME1"))
                    {
                        if (!(text10 == "AR_ME2"))
                        {
                            if (!(text10 == "AR_ME3"))
                            {
                                if (!(text10 == "AR_ME3B"))
                                {
                                    if (!(text10 == "AR_ME4"))
                                    {
                                        if (text10 == "AR_ME5")
                                        {
                                            text11 = "AMECHR5";
                                        }
                                    }
                                    else
                                    {
                                        text11 = "AMECHR4";
                                    }
                                }
                                else
                                {
                                    text11 = "AMECHR3b";
                                }
                            }
                            else
                            {
                                text11 = "AMECHR3a";
                            }
                        }
                        else
                        {
                            text11 = "AMECHR2";
                        }
                    }
                    else
                    {
                        text11 = "AMECHR1";
                    }
                    if (text11 != null && dictionary4.ContainsKey(text11))
                    {
                        mechanicalRight = dictionary4[text11];
                        FTComponent.ComponentGraphics.LayerInfo mechanicalRightLayer = comp.GraphProps._f3646_(text11);
                        AssignActuationConnector("MR", text11, dictionary, dictionary4, mechanicalRightLayer);
                    }
                }
                string text12 = comp.GetSlot("ACTUATION_L_EL_PN");
                if (!string.IsNullOrEmpty(text12))
                {
                    string text13 = text12;
                    // Maps left electric or pneumatic codes to solenoid, pneumatic, combined or
                    // hydraulic template names. The suffix H selects the hydraulic variants.
                    if (!(text12 == "AL_PE1"))
                    {
                        if (!(text12 == "AL_PE2"))
                        {
                            if (!(text12 == "AL_PE12"))
                            {
                                if (!(text12 == "AL_PE2H"))
                                {
                                    if (text12 == "AL_PE12H")
                                    {
                                        text13 = "AHYDEML";
                                    }
                                }
                                else
                                {
                                    text13 = "AHYDL";
                                }
                            }
                            else
                            {
                                text13 = "APNEUEML";
                            }
                        }
                        else
                        {
                            text13 = "APNEUL";
                        }
                    }
                    else
                    {
                        text13 = "AEML";
                    }
                    if (text13 != null && dictionary4.ContainsKey(text13))
                    {
                        electricLeft = dictionary4[text13];
                        FTComponent.ComponentGraphics.LayerInfo electricLeftLayer = comp.GraphProps._f3646_(text13);
                        // Two connectors go into the same layer. "PL" keeps its name, while "EL"
                        // is positioned from the template's "Y1" connector and, if it is an
                        // electric label, renamed to "Y1".
                        AssignActuationConnector("PL", text13, dictionary, dictionary4, electricLeftLayer);
                        AssignActuationConnector("EL", "Y1", text13, dictionary, dictionary4, electricLeftLayer);
                    }
                }
                string text14 = comp.GetSlot("ACTUATION_R_EL_PN");
                if (!string.IsNullOrEmpty(text14))
                {
                    string text15 = text14;
                    if (!(text14 == "AR_PE1"))
                    {
                        if (!(text14 == "AR_PE2"))
                        {
                            if (!(text14 == "AR_PE12"))
                            {
                                if (!(text14 == "AR_PE2H"))
                                {
                                    if (text14 == "AR_PE12H")
                                    {
                                        text15 = "AHYDEMR";
                                    }
                                }
                                else
                                {
                                    text15 = "AHYDR";
                                }
                            }
                            else
                            {
                                text15 = "APNEUEMR";
                            }
                        }
                        else
                        {
                            text15 = "APNEUR";
                        }
                    }
                    else
                    {
                        text15 = "AEMR";
                    }
                    if (text15 != null && dictionary4.ContainsKey(text15))
                    {
                        electricRight = dictionary4[text15];
                        FTComponent.ComponentGraphics.LayerInfo electricRightLayer = comp.GraphProps._f3646_(text15);
                        // Right-hand counterpart: "PR" keeps its name, and "ER" is positioned from
                        // the template's "Y2" connector and renamed to "Y2" when it is an electric
                        // label.
                        AssignActuationConnector("PR", text15, dictionary, dictionary4, electricRightLayer);
                        AssignActuationConnector("ER", "Y2", text15, dictionary, dictionary4, electricRightLayer);
                    }
                }
                // Exactly one reset flag is set when POS_RESET exists. "(2", "(3" and "(4" pick
                // flags 13 to 15, and any other value, "(1" included, sets flag12. A missing slot
                // sets none.
                string text16 = comp.GetSlot("POS_RESET");
                if (text16 != null)
                {
                    if (text16.StartsWith("(2"))
                    {
                        flag13 = true;
                    }
                    else if (text16.StartsWith("(3"))
                    {
                        flag14 = true;
                    }
                    else if (text16.StartsWith("(4"))
                    {
                        flag15 = true;
                    }
                    else
                    {
                        flag12 = true;
                    }
                }
                // Called only after every connector has been placed and every template part
                // chosen. The four fixed false arguments sit between the spring flags and the
                // reset flags.
                comp.RebuildValveSymbol(circ_comps, val, true, flag, flag2, flag3, flag4, flag5, flag6, flag7, flag8, flag9, flag10, flag11, false, false, false, false, flag12, flag13, flag14, flag15, manualLeft, manualRight, electricLeft, electricRight, mechanicalLeft, mechanicalRight, body1, body2, body3, body4);
                comp.DKI.sym_name = "CONFDV";
                // The symbol data object is created on demand, so the type tag below can always be
                // written.
                if (comp._f3a3c_ == null)
                {
                    comp._f3a3c_ = new FTComponent.SymbolData();
                }
                comp._f3a3c_._f52a_ = "directional-valve";
            }
            catch
            {
            }
        }
        /// <summary>
        /// Looks up the visible connector con_name from the map built during the geometry pass; if
        /// it is absent, nothing happens. Otherwise the connector is added to layer, and its
        /// position is taken from the connector new_con_name in the template component
        /// tpl_layer_name, when both exist. An electric label connector also gets coil-target label
        /// data and is renamed to new_con_name. The map stays keyed by the old name, and any
        /// exception is swallowed.
        /// </summary>
        private static void AssignActuationConnector(string con_name, string new_con_name, string tpl_layer_name, Dictionary<string, FTConnector> connectors, Dictionary<string, FTComponent> layer_components, FTComponent.ComponentGraphics.LayerInfo layer)
        {
            try
            {
                if (!connectors.ContainsKey(con_name))
                {
                    return;
                }
                FTConnector connector = connectors[con_name];
                layer.AddConnector(connector);
                if (layer_components.ContainsKey(tpl_layer_name))
                {
                    FTConnector templateConnector = layer_components[tpl_layer_name].FindConnectorByIdent(new_con_name);
                    if (templateConnector != null)
                    {
                        // Takes the template connector's _f3a8a_ value, the same member the
                        // geometry pass adjusts for working ports.
                        connector.GraphProps._f3a8a_ = templateConnector.GraphProps._f3a8a_;
                    }
                    if (connector.ConnectionType == FTObject.SymbolType.ElectricLabel)
                    {
                        if (connector._f3a98_ == null)
                        {
                            connector._f3a98_ = new FTConnector.ConnectorLabelInfo();
                        }
                        connector._f3a98_._f13f0_ = "solenoid-valve-coil-target";
                        connector._f3a98_.description = "~ElectricValveActuation";
                        // _f3a7e_ is true only for the left coil connector "EL". For "ER" and any
                        // other name it is false.
                        connector._f3a98_._f3a7e_ = con_name == "EL";
                        // The rename happens after the template lookup, so the lookup always uses
                        // the new name.
                        connector._f2e1f_ = new_con_name;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Overload for connectors that keep their identifier, for example "ML" is matched against
        /// "ML" in the template component.
        /// </summary>
        private static void AssignActuationConnector(string con_name, string tpl_layer_name, Dictionary<string, FTConnector> connectors, Dictionary<string, FTComponent> layer_components, FTComponent.ComponentGraphics.LayerInfo layer)
        {
            AssignActuationConnector(con_name, con_name, tpl_layer_name, connectors, layer_components, layer);
        }
    }
}
