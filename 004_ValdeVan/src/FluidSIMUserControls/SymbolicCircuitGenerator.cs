/*
 * Builds an XML symbol for a switch with up to 3 inputs and 6 outputs per input, using the
 * CircFileFormatter helpers under the alias EasySymbolGenerator. Callers set the public properties
 * and EnabledOutputs, then createCircuit rebuilds the whole document from scratch. PrepareXML
 * resets doc, rootGraphicalSection and the layer dictionary, and CreateBasicSymbol creates the
 * symbol element that every layer hangs under. The Create...XML methods then add named layers of
 * lines, connectors and text, each shifted with SetReferencePoint. SaveSymbolicCircuit and
 * getSymbolGraphicsSection call createCircuit first, so they reflect the current properties.
 */
using System;
using System.Xml;
using System.Drawing;
using CreateCircFile;
using EasySymbolGenerator = CreateCircFile.CircFileFormatter;
using PenType = CreateCircFile.CircLineStyle;
using System.Collections.Generic;
using System.Linq;

namespace FluidSIMUserControls
{
    public class SymbolicCircuitGenerator
    {
        /// <summary>
        /// These are the dimensions of EnabledOutputs and the 1-based limits the enabled-state
        /// accessors check. The drawing loops index that array with InputCount and OutputsPerInput,
        /// so those must stay within 3 and 6.
        /// </summary>
        public const int TABS_PER_INPUT = 3;
        public const int TABS_PER_OUTPUT = 6;
        /// <summary>
        /// Grid step for the drawing; neighbouring outputs lie 2 * 6 = 12 units apart.
        /// </summary>
        public const double TABS_PER_PICTURE_OBJ = 6d;

        //Structure for 3/6 valves
        XmlDocument doc;
        /// <summary>
        /// The symbol element returned by AddSymbol. It is null until CreateBasicSymbol runs, and
        /// AddSymbolLayer adds no layer while it is null.
        /// </summary>
        XmlElement rootGraphicalSection;

        //Dictionary which holds the symbol layers
        Dictionary<String, XmlElement> symbolLayerDictionary = new Dictionary<string, XmlElement>();

        public int OutputsPerInput { get; set; }
        public int InputCount { get; set; }
        public bool BasicSymbol { get; set; }
        public int Position { get; set; }
        public bool LeakOppressionValve { get; set; }
        public PushPullStyle PushPullStyle { get; set; }
        public bool HasHighPressureNotch { get; set; }
        /// <summary>
        /// Indexed [input - 1, output - 1]; only the first InputCount rows and OutputsPerInput
        /// columns are drawn.
        /// </summary>
        public bool[,] EnabledOutputs { get; set; }

        //Drawing measurements
        double PATH_MARKER_SIZE = 7.5;
        double NOTCH_SIZE = 3;
        double SWITCHING_PATH_MARKER_OFFSET = 9;
        double PART_LENGTH = 1.5;

        public SymbolicCircuitGenerator()
        {
            // Defaults give one input with two outputs, all outputs disabled, position 1, and no
            // leak valve, actuator style or notch.
            EnabledOutputs = new bool[TABS_PER_INPUT, TABS_PER_OUTPUT];
            OutputsPerInput = 2;
            InputCount = 1;
            BasicSymbol = false;
            Position = 1;
            LeakOppressionValve = false;
            PushPullStyle = PushPullStyle.None;
            HasHighPressureNotch = false;
        }

        /// <summary>
        /// Creates xml symbolic circuit
        /// </summary>
        public void createCircuit()
        {
            // Order matters: the layer methods need the rootGraphicalSection created here. Layers
            // are added in the order called, with Positions only for the leak valve.
            PrepareXML();

            CreateBasicSymbol();

            if (LeakOppressionValve)
            {
                CreateSignalPositionsXML();
            }
            CreateTabXML();
            CreateOutputXML();
            CreateInputXML();
            CreateFrameXML();
        }

        #region "Outer Structures"
        void PrepareXML()
        {
            doc = new XmlDocument();

            // The old entries point into the previous document, so keeping them would make
            // AddSymbolLayer hand out elements of a discarded document.
            symbolLayerDictionary.Clear();
            rootGraphicalSection = null;
        }

        public bool SaveSymbolicCircuit(String filename)
        {
            this.createCircuit();
            if (doc == null) return false;
            // Only exceptions from writing the file become false; errors while building the
            // document reach the caller.
            try
            {
                doc.Save(filename);
            }
            catch (Exception) //Something went wrong while saving the file
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the XML declaration, the root element, a default properties section and the
        /// symbol-graphics section, then a 450 by 450 symbol whose element becomes
        /// rootGraphicalSection. It returns true, and createCircuit ignores the result.
        /// </summary>
        bool CreateBasicSymbol()
        {
            XmlElement element;

            EasySymbolGenerator.AddXMLDeclaration(doc);
            EasySymbolGenerator.AddRootElement(doc, "SwitchConfigurator", "0.1b", true, out element);

            XmlElement properties;
            EasySymbolGenerator.AddDefaultPropertiesSection(element, out properties);

            XmlElement graphics;
            EasySymbolGenerator.AddSymbolGraphicsSection(element, out graphics);

            String xmlString;
            EasySymbolGenerator.AddSymbol(graphics, 450, 450, out xmlString, out rootGraphicalSection);

            return true;
        }
        #endregion

        #region "Graphical Structures"
        /// <summary>
        /// Draws a dash-dot rectangle around the symbol, widened for inputs, outputs, leak valve
        /// and notch, then shifts it so its corner lies up and left of the origin.
        /// </summary>
        void CreateFrameXML()
        {
            String StrLayer = "Frame";
            XmlElement LayerGroup;
            if (!AddSymbolLayer(StrLayer, out LayerGroup)) return;

            //Unfortunately we need to work with absolute sizes
            double offsetShift = (int)this.PushPullStyle != 0 && !(LeakOppressionValve) && HasHighPressureNotch ? SymbolicCircuitGenerator.TABS_PER_OUTPUT / OutputsPerInput * SymbolicCircuitGenerator.TABS_PER_PICTURE_OBJ : 0;
            // offsetShift applies with an actuator style, a notch and no leak valve.
            // TABS_PER_OUTPUT / OutputsPerInput is integer division, so two outputs give 3 * 6 =
            // 18 and four give 1 * 6 = 6. lefShift adds 0.75 per output for an actuator style with
            // the leak valve, for example 1.5 for two outputs.
            double lefShift = (int)this.PushPullStyle != 0 && this.LeakOppressionValve ? OutputsPerInput * 0.125 * 6 : 0;
            // Width allows one 12-unit step per output of every leg, counting one extra leg for
            // the leak valve, plus one step, plus 12 between inputs. One input with two outputs
            // and no extras gives (1 * 2 + 1) * 12 = 36.
            double a = ((this.InputCount + (this.LeakOppressionValve != false ? 1 : 0)) * this.OutputsPerInput + 1) * 2 * SymbolicCircuitGenerator.TABS_PER_PICTURE_OBJ + (this.InputCount - 1) * 2 * TABS_PER_PICTURE_OBJ + offsetShift + lefShift;

            double b = 36;
            XmlElement unused;
            EasySymbolGenerator.AddRect(LayerGroup, 0, 0, a, b, 0, PenType.DashDot, Color.Black, Color.Black, out unused); //Location 0, 0) since we do our shift later

            // The shift is half a step more than the output fan, plus the same extra widths, so
            // any widening grows to the left; two outputs give c = -6 * 3 = -18.
            double c = -6 * (this.OutputsPerInput + 1) - offsetShift - lefShift;
            EasySymbolGenerator.SetReferencePoint(LayerGroup, c, -6); //Offset to the top left corner
        }

        void CreateInputXML()
        {
            String StrLayer = "Inputs";

            XmlElement LayerGroup;
            if (!AddSymbolLayer(StrLayer, out LayerGroup)) return;

            for (int I = 0; I < InputCount; I++)
            {
                // Inputs sit one output fan plus one step apart, X = I * (OutputsPerInput + 1) *
                // 12. For two outputs that is 0, 36 and 72, matching each input's first tab in
                // CreateTabXML.
                double X = I * OutputsPerInput * 2 * TABS_PER_PICTURE_OBJ + I * 2 * TABS_PER_PICTURE_OBJ;
                XmlElement LineElement;
                EasySymbolGenerator.AddLine(LayerGroup, X, 0, X, 3 * 6, 0, PenType.Solid, Color.Black, out LineElement);

                // Connector names are 1-based, IN1 up to IN3, placed at the top end of each lead.
                EasySymbolGenerator.AddConnector(LayerGroup, X, 0, 5, "electric", null, "right", "center", "IN" + (I + 1), out LineElement, out LineElement);
            }

            if (LeakOppressionValve)
            {
                // With the leak valve, leg 0 of the tabs is the extra leg, so the inputs move
                // right by one output fan, OutputsPerInput * 12.
                EasySymbolGenerator.SetReferencePoint(LayerGroup, OutputsPerInput * 2 * TABS_PER_PICTURE_OBJ, -18);
            }
            else
            {
                EasySymbolGenerator.SetReferencePoint(LayerGroup, 0, -18);
            }
        }

        void CreateOutputXML()
        {
            String StrLayer = "Outputs";

            XmlElement LayerGroup;
            if (!AddSymbolLayer(StrLayer, out LayerGroup)) return;

            for (int i = 0; i < InputCount; i++)
            {
                for (int j = 0; j < OutputsPerInput; j++)
                {
                    // The position is i * (OutputsPerInput + 1) * 12 + j * 12, so two inputs of
                    // two outputs give 0, 12, 36 and 48.
                    double startPosition = i * OutputsPerInput * 2 * TABS_PER_PICTURE_OBJ + j * 2 * TABS_PER_PICTURE_OBJ + i * 2 * TABS_PER_PICTURE_OBJ;
                    XmlElement LineElement;
                    if (EnabledOutputs[i, j]) //Draw bigger line if output is enabled
                    {
                        EasySymbolGenerator.AddLine(LayerGroup, startPosition, 1.5 * TABS_PER_PICTURE_OBJ / 6, startPosition, 4 * 6, 0, PenType.Solid, Color.Black, out LineElement);
                        //Add connector since we are currently in output mode for the input i
                        var tmp = "OUT" + (i + 1) + (j + 1);
                        // tmp concatenates left to right, so input 1, output 2 gives OUT12 rather
                        // than a sum. The connector sits at the line end, y 24.
                        EasySymbolGenerator.AddConnector(LayerGroup, startPosition, 4 * 6, 5, "electric", null, "center", "bottom", tmp, out LineElement, out LineElement);
                    }
                    else
                    {
                        // Disabled outputs get only a short stub ending at y 9 and no connector.
                        EasySymbolGenerator.AddLine(LayerGroup, startPosition, 1.5 * TABS_PER_PICTURE_OBJ / 6, startPosition, 9, 0, PenType.Solid, Color.Black, out LineElement);
                    }
                }
            }

            // The reference x is (OutputsPerInput + 1) * 6 with the leak valve, else
            // -(OutputsPerInput - 1) * 6; for two outputs that is 18 or -6.
            if (LeakOppressionValve)
            {
                EasySymbolGenerator.SetReferencePoint(LayerGroup, (OutputsPerInput + 1) * TABS_PER_PICTURE_OBJ, 18);
            }
            else
            {
                EasySymbolGenerator.SetReferencePoint(LayerGroup, (OutputsPerInput - 1) * (-1) * 6, 18);
            }
        }

        /// <summary>
        /// Called only for the leak valve. It draws one dotted line per position, fanning from x =
        /// OutputsPerInput * 12, and a number below each end, counting from 0 for BasicSymbol and
        /// from 1 otherwise.
        /// </summary>
        void CreateSignalPositionsXML()
        {
            String StrLayer = "Positions";

            XmlElement LayerGroup;
            if (!AddSymbolLayer(StrLayer, out LayerGroup)) return;

            int tmp = this.BasicSymbol ? 0 : 1;
            for (int I = 0; I < OutputsPerInput; I++)
            {
                // correction spreads the positions symmetrically in 12-unit steps: -6 and 6 for
                // two outputs, -12, 0 and 12 for three.
                double correction = (OutputsPerInput - 1) * (-1) * TABS_PER_PICTURE_OBJ + I * 2 * TABS_PER_PICTURE_OBJ;
                double X = 0;
                double X2 = 0;
                X = OutputsPerInput * 2 * TABS_PER_PICTURE_OBJ;
                X2 = X + correction;
                XmlElement LineElement;
                EasySymbolGenerator.AddLine(LayerGroup, X, 0, X2, 3 * 6, 0, PenType.Dot, Color.Black, out LineElement);

                EasySymbolGenerator.AddText(LayerGroup, (tmp++).ToString(), X2, 21, "Arial", 6, "center", "top", "", Color.Black, out LineElement);
            }
            // Shifting left by the same OutputsPerInput * 12 brings the fan's common point back to
            // x 0.
            EasySymbolGenerator.SetReferencePoint(LayerGroup, OutputsPerInput * (-2) * TABS_PER_PICTURE_OBJ, 0);
        }

        /// <summary>
        /// Builds one layer PosN per switch position. Each holds one slanted line per leg from y 0
        /// to y 18, a dotted line joining them at y 12, an optional notch and the actuator glyph.
        /// </summary>
        void CreateTabXML()
        {
            // Kept across all position layers as the smallest tab end x seen so far; it places the
            // leak-valve actuator.
            double minXTab = double.MaxValue; //First position of all tabs

            double height = 3 * TABS_PER_PICTURE_OBJ; //Height of the tab
            double minYTab = height * 2 / 3; //Start of the tab (canvas coordinate, start of vertical line)


            for (int I = 0; I < OutputsPerInput; I++)
            {
                double correction = (OutputsPerInput - 1) * (-1) * TABS_PER_PICTURE_OBJ + I * 2 * TABS_PER_PICTURE_OBJ;
                String StrLayer = "Pos" + (I + 1);

                XmlElement LayerGroup;
                // A failed layer ends the whole method, so later positions are not drawn either.
                if (!AddSymbolLayer(StrLayer, out LayerGroup)) return;

                double countA = 0;
                double countB = 0;

                // maxXTab collects the smallest end x (countB) in this layer. minX collects the
                // smallest start x, skipping the leak valve's extra leg 0.
                double maxXTab = double.MaxValue;//Minimal canvas coordinate (beginning) of the tab
                double minX = Double.MaxValue;
                int ctr = 0;
                // The leak valve adds one extra leg, so ctr runs from 0 to InputCount inclusive.
                while (LeakOppressionValve ? ctr <= InputCount : ctr < InputCount)
                {
                    // Without the leak valve, countA = ctr * (OutputsPerInput + 1) * 12, the input
                    // positions. With it, leg 0 starts at 0 and leg ctr at ctr * OutputsPerInput *
                    // 12 + (ctr - 1) * 12, for example 24 and 60 for two outputs, matching the
                    // shifted inputs.
                    double offset = 0;
                    if (LeakOppressionValve)
                    {
                        if (ctr >= 1)
                        {
                            offset = (ctr - 1) * 2 * TABS_PER_PICTURE_OBJ;
                        }
                    }
                    else
                    {
                        if (ctr >= 1)
                        {
                            offset = ctr * 2 * TABS_PER_PICTURE_OBJ;
                        }
                    }

                    countA = ctr * (OutputsPerInput * 2 * TABS_PER_PICTURE_OBJ) + offset;
                    // countB tilts the line's lower end by correction, so each position leans
                    // differently.
                    countB = countA + correction;

                    XmlElement LineElement;
                    EasySymbolGenerator.AddLine(LayerGroup, countA, 0, countB, height, 0, PenType.Solid, Color.Black, out LineElement);

                    if (maxXTab > countB)
                    {
                        maxXTab = countB;
                    }

                    if (minX > countA)
                    {
                        if (!LeakOppressionValve || ctr != 0)
                        {
                            minX = countA;
                        }
                    }

                    if (minXTab > maxXTab)
                    {
                        minXTab = maxXTab;
                    }

                    ctr++;
                }

                double LinePosOffset = 0;
                double minXTab2 = 0;
                // The first leg runs from x 0 at the top to maxXTab at y 18, so lineOffset is
                // where it crosses y 12. Adding countA, the last leg's start, gives that leg's
                // crossing. Two outputs at position 1 give maxXTab -6 and lineOffset -4.
                double lineOffset = maxXTab * 2.0 / 3;

                if (this.HasHighPressureNotch && (LeakOppressionValve || this.PushPullStyle != 0))
                {
                    // The notch is cut left of minX. Two outputs, no leak valve and position 1
                    // give minX 0, minXTab2 = -4 - 7.5 = -11.5 and LinePosOffset = -14.5, a V of
                    // width 3 dipping to y 15.
                    LinePosOffset = lineOffset + minX - this.PATH_MARKER_SIZE - this.NOTCH_SIZE;
                    minXTab2 = lineOffset + minX - this.PATH_MARKER_SIZE;

                    if (this.LeakOppressionValve)
                    {
                        XmlElement LineElement;
                        // With the leak valve, a further dotted line runs from the extra leg
                        // across to the notch.
                        EasySymbolGenerator.AddLine(LayerGroup, lineOffset, minYTab, LinePosOffset, minYTab, 0, PenType.Dot, Color.Black, out LineElement);
                    }

                    XmlElement LineElement2;
                    EasySymbolGenerator.AddLine(LayerGroup, minXTab2, minYTab, lineOffset + countA, minYTab, 0, PenType.Dot, Color.Black, out LineElement2);

                    XmlElement LineElement3;
                    EasySymbolGenerator.AddLine(LayerGroup, LinePosOffset, minYTab, LinePosOffset + 0.5 * this.NOTCH_SIZE, minYTab + 3, 0, PenType.Solid, Color.Black, out LineElement3);

                    XmlElement LineElement4;
                    EasySymbolGenerator.AddLine(LayerGroup, LinePosOffset + 0.5 * this.NOTCH_SIZE, minYTab + 3, minXTab2, minYTab, 0, PenType.Solid, Color.Black, out LineElement4);
                }
                else
                {
                    XmlElement LineElement5;
                    EasySymbolGenerator.AddLine(LayerGroup, lineOffset, minYTab, (lineOffset + countA), minYTab, 0, PenType.Dot, Color.Black, out LineElement5);
                }

                //Right angle marker
                PenType penType = PenType.Solid;
                Color penColor = Color.Black;
                double startPos;
                double stopPos;
                // startPos and stopPos bound the dotted actuator line, 9 units long at the notch
                // or the dotted line's start. With the leak valve it is tied to minXTab instead:
                // two outputs give -6 - (6 - 0) * 1.5 = -15 at position 1.
                if (LeakOppressionValve)
                {
                    startPos = minXTab - ((6 - I) * 0.25 * 6);
                    stopPos = lineOffset;
                }
                else if (this.HasHighPressureNotch)
                {
                    //Condition below -> A notch is present --> We do have a special case
                    startPos = LinePosOffset - SWITCHING_PATH_MARKER_OFFSET;
                    stopPos = LinePosOffset;
                }
                else
                {
                    startPos = lineOffset - SWITCHING_PATH_MARKER_OFFSET;
                    stopPos = lineOffset;
                }

                // The dotted actuator line is drawn only when the style's numeric value is
                // nonzero.
                if ((int)this.PushPullStyle != 0)
                {
                    XmlElement LineElement5;
                    EasySymbolGenerator.AddLine(LayerGroup, startPos, minYTab, stopPos, minYTab, 0, PenType.Dot, penColor, out LineElement5);
                }

                // Each glyph stands at startPos as a 6-unit vertical bar; Pedal instead draws a
                // slanted bar with a short stroke. Push adds PART_LENGTH arms to the right at both
                // ends, Pull to the left, and Twist top right and bottom left. Any other value
                // draws no glyph.
                switch (this.PushPullStyle)
                {
                    case PushPullStyle.Manual:
                        XmlElement LineElement2;
                        EasySymbolGenerator.AddLine(LayerGroup, startPos, minYTab - 3, startPos, minYTab + 3, 0, penType, penColor, out LineElement2);
                        break;

                    case PushPullStyle.Push:
                        XmlElement LineElementPPushGroup;
                        EasySymbolGenerator.AddLine(LayerGroup, startPos, minYTab - 3, startPos, minYTab + 3, 0, penType, penColor, out LineElementPPushGroup);

                        XmlElement LineElement1PPush;
                        EasySymbolGenerator.AddLine(LayerGroup, startPos + this.PART_LENGTH, minYTab - 3, startPos, minYTab - 3, 0, penType, penColor, out LineElement1PPush);

                        XmlElement LineElement2PPush;
                        EasySymbolGenerator.AddLine(LayerGroup, startPos + this.PART_LENGTH, minYTab + 3, startPos, minYTab + 3, 0, penType, penColor, out LineElement2PPush);
                        break;

                    case PushPullStyle.Pull:
                        XmlElement LineElementPPull;
                        EasySymbolGenerator.AddLine(LayerGroup, startPos, minYTab - 3, startPos, minYTab + 3, 0, penType, penColor, out LineElementPPull);

                        XmlElement LineElement1PPull;
                        EasySymbolGenerator.AddLine(LayerGroup, startPos - this.PART_LENGTH, minYTab - 3, startPos, minYTab - 3, 0, penType, penColor, out LineElement1PPull);

                        XmlElement LineElement2PPull;
                        EasySymbolGenerator.AddLine(LayerGroup, startPos - this.PART_LENGTH, minYTab + 3, startPos, minYTab + 3, 0, penType, penColor, out LineElement2PPull);
                        break;

                    case PushPullStyle.Twist:
                        XmlElement LineElement4;
                        EasySymbolGenerator.AddLine(LayerGroup, startPos, minYTab - 3, startPos, minYTab + 3, 0, penType, penColor, out LineElement4);

                        XmlElement LineElement5_1Twist;
                        EasySymbolGenerator.AddLine(LayerGroup, startPos + this.PART_LENGTH, minYTab - 3, startPos, minYTab - 3, 0, penType, penColor, out LineElement5_1Twist);

                        XmlElement LineElement5_2Twist;
                        EasySymbolGenerator.AddLine(LayerGroup, startPos - this.PART_LENGTH, minYTab + 3, startPos, minYTab + 3, 0, penType, penColor, out LineElement5_2Twist);
                        break;

                    case PushPullStyle.Pedal:
                        XmlElement LineElement6;
                        EasySymbolGenerator.AddLine(LayerGroup, startPos + this.PART_LENGTH, minYTab - 3, startPos - this.PART_LENGTH, minYTab + 3, 0, penType, penColor, out LineElement6);

                        XmlElement LineElement7;
                        EasySymbolGenerator.AddLine(LayerGroup, startPos - 2 * this.PART_LENGTH, minYTab + 1.5, startPos - this.PART_LENGTH, minYTab + 3, 0, penType, penColor, out LineElement7);
                        break;
                }

                //Only elements not of interest
                if ((I + 1) != Position)
                {
                    EasySymbolGenerator._SetHasOutlines(LayerGroup, false);
                }
            }
        }
        #endregion

        #region "Helper Method"

        /// <summary>
        /// Returns the recorded element for a known layer name, otherwise creates it under
        /// rootGraphicalSection and records it. It returns false, with layerGroup null, when no
        /// symbol exists yet, and false when the helper fails.
        /// </summary>
        bool AddSymbolLayer(string layer, out XmlElement layerGroup)
        {
            layerGroup = null;
            if (this.rootGraphicalSection == null) return false;

            if (symbolLayerDictionary.ContainsKey(layer)) //This layer is already in there, just change the values
            {
                layerGroup = symbolLayerDictionary[layer];
            }
            else //Since this layer is not already part of the document, we need to add a whole new layer
            {
                if (!EasySymbolGenerator.AddSymbolLayer(this.rootGraphicalSection, layer, out layerGroup))
                {
                    return false;
                }
                symbolLayerDictionary.Add(layer, layerGroup);
            }
            return true;
        }

        /// <summary>
        /// Takes a 1-based input and output. Out-of-range values return false and change nothing,
        /// whereas getOutputsEnabledState throws for them.
        /// </summary>
        public bool setOutputsEnabledState(int input, int output, bool isEnabled)
        {
            if (input < 1 || input > SymbolicCircuitGenerator.TABS_PER_INPUT || output < 1 || output > SymbolicCircuitGenerator.TABS_PER_OUTPUT) return false;
            EnabledOutputs[input - 1, output - 1] = isEnabled;
            return true;
        }

        public bool getOutputsEnabledState(int input, int output)
        {
            if (input < 1 || input > SymbolicCircuitGenerator.TABS_PER_INPUT)
            {
                throw new ArgumentOutOfRangeException("input", input, "The value must be between 1 and " + SymbolicCircuitGenerator.TABS_PER_INPUT);
            }
            if (output < 1 || output > SymbolicCircuitGenerator.TABS_PER_OUTPUT)
            {
                throw new ArgumentOutOfRangeException("output", output, "The value must be between 1 and " + SymbolicCircuitGenerator.TABS_PER_OUTPUT);
            }
            return EnabledOutputs[input - 1, output - 1];
        }

        /// <summary>
        /// Accepts only a 3 by 6 array and stores the reference itself, so later changes to the
        /// caller's array show up in the next build.
        /// </summary>
        public bool setOutputsEnabledState(bool[,] statusArr)
        {
            if (statusArr == null || statusArr.Rank != 2 || statusArr.GetUpperBound(0) + 1 != SymbolicCircuitGenerator.TABS_PER_INPUT || statusArr.GetUpperBound(1) + 1 != SymbolicCircuitGenerator.TABS_PER_OUTPUT) return false;
            EnabledOutputs = statusArr;
            return true;
        }

        /// <summary>
        /// Lists only enabled outputs in the drawn range. Position 1, one input, two outputs and
        /// EnabledOutputs[0, 1] set give (pos=1, n_in=1, n_out=2, open12=true).
        /// </summary>
        public string generateDebugString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("(");
            sb.Append("pos=" + Position + ", ");
            sb.Append("n_in=" + InputCount + ", ");
            sb.Append("n_out=" + OutputsPerInput);
            for (int i = 0; i < InputCount; i++)
            {
                for (int j = 0; j < OutputsPerInput; j++)
                {
                    if (EnabledOutputs[i, j])
                    {
                        sb.Append(", open" + (i + 1) + (j + 1) + "=true");
                    }
                }
            }
            sb.Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// Rebuilds the document and returns the outer XML of the first section element whose type
        /// attribute is symbol-graphics.
        /// </summary>
        public string getSymbolGraphicsSection()
        {
            this.createCircuit();
            return doc.SelectSingleNode("//section[@type='symbol-graphics']").OuterXml;
        }
        #endregion
    }
}
