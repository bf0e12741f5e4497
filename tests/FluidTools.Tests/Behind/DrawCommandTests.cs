using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalriVia;
using Xunit;

namespace FluidTools.Tests.Behind
{
    /// <summary>
    /// The Insert page's drawing commands behind the licence check, on a copy of the example valve circuit: each by its
    /// ribbon click and then presses, moves and releases in the drawing window (DrawingView), as a user draws; what lands in
    /// the drawing is checked in the model and in the saved file.
    /// </summary>
    public class DrawCommandTests
    {
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "DrawCommandTests");
        static readonly string Drawing = Path.Combine(Folder, "valve-circuit.circ");

        // a symbol file of the library folder the tests open: an air supply with one pneumatic connector
        const string Supply = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<fluidtools2 creator=\"FluidTools\">\n"
            + "  <section type=\"symbol-graphics\">\n    <symbol ident=\"s\" width=\"30\" height=\"30\">\n      <symbol-layer ident=\"default\">\n"
            + "        <circle cx=\"0\" cy=\"0\" r=\"10\"/>\n        <line x1=\"0\" y1=\"-15\" x2=\"0\" y2=\"-10\"/>\n"
            + "        <connector type=\"pneumatic\" ident=\"1\" cx=\"0\" cy=\"-15\" r=\"5\"/>\n      </symbol-layer>\n    </symbol>\n  </section>\n"
            + "  <section type=\"circuit-objects\">\n    <component ident=\"O1\" x1=\"0\" y1=\"0\" width=\"30\" height=\"30\" object-ref=\"Pneu.Supply.AirSupply\" symbol-ref=\"s\">\n"
            + "      <dki-data>\n        <designation value=\"0Z5\"/>\n      </dki-data>\n    </component>\n  </section>\n</fluidtools2>\n";

        static DrawingView Open(MainFrame f)
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            Directory.CreateDirectory(Path.Combine(Folder, "lib", "Supply"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_ValdeVan/examples/valve-circuit.circ"), Drawing);
            File.WriteAllText(Path.Combine(Folder, "lib", "Supply", "supply.circ"), Supply);
            bool created;
            DrawingView pg = f.OpenDocument(Drawing, out created);
            f.Bounds = Screen.PrimaryScreen.WorkingArea;
            pg.WindowState = FormWindowState.Normal;
            pg.Bounds = pg.Parent.ClientRectangle;
            BehindLicence.WaitFor(() => false, 300);
            pg.Zoom(1.0, false);
            BehindLicence.Answer = Answer;
            return pg;
        }

        static string file;     // what an open file dialog is answered with

        // The dialogs the commands open: OK with their defaults, the terminal strip X1, questions Yes.
        static bool Answer(Form dlg)
        {
            if (BehindLicence.FileDialog(dlg, file))
                return true;
            if (dlg is DefineConnectionDialog d)
                dlg.BeginInvoke(new Action(() => d.ButtonOK.PerformClick()));
            else if (dlg is Terminalauswahldialog)
            {
                dlg.Controls.OfType<ComboBox>().First().Text = "X1";
                dlg.DialogResult = DialogResult.OK;
            }
            else if (dlg is ManageDataBase.FindCtrlSymbol s)
            {
                s.result = Library(Application.OpenForms.OfType<MainFrame>().First());
                dlg.DialogResult = DialogResult.OK;
            }
            else
                dlg.DialogResult = BehindLicence.Field(dlg, "msgbox_text") != null ? DialogResult.Yes : DialogResult.OK;
            return true;
        }

        internal static void Mouse(DrawingView pg, string name, double x, double y, MouseButtons b = MouseButtons.Left)
        {
            On(pg._fe0c_, name, new Point((int)(x * pg.GetZoom()) + pg._fe61_.X, (int)(y * pg.GetZoom()) + pg._fe61_.Y), b);
        }

        static void On(Control c, string name, Point p, MouseButtons b = MouseButtons.Left)
        {
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { new MouseEventArgs(b, 1, p.X, p.Y, 0) });
        }

        /// <summary>Presses and releases at each point in turn (drawing units), the pointer moved there first.</summary>
        internal static void At(DrawingView pg, params double[] xy)
        {
            for (int i = 0; i < xy.Length; i += 2)
            {
                Mouse(pg, "OnMouseMove", xy[i], xy[i + 1], MouseButtons.None);
                Mouse(pg, "OnMouseDown", xy[i], xy[i + 1]);
                Mouse(pg, "OnMouseUp", xy[i], xy[i + 1]);
                BehindLicence.WaitFor(() => false, 100);
            }
        }

        /// <summary>A press at one point, the pointer moved with the button held, the release at the other.</summary>
        static void DragAt(DrawingView pg, double x1, double y1, double x2, double y2)
        {
            Mouse(pg, "OnMouseMove", x1, y1, MouseButtons.None);
            Mouse(pg, "OnMouseDown", x1, y1);
            Mouse(pg, "OnMouseMove", (x1 + x2) / 2, (y1 + y2) / 2);
            Mouse(pg, "OnMouseMove", x2, y2);
            Mouse(pg, "OnMouseUp", x2, y2);
            BehindLicence.WaitFor(() => false, 100);
        }

        /// <summary>The library folder of the test as the active library tab, its folder open.</summary>
        static FTCircuit Library(MainFrame f)
        {
            FTProject prj = f.libraryWindow.GetSelectedLibrary();
            if (prj == null || prj.file_name != Path.Combine(Folder, "lib"))
            {
                prj = f.libraryWindow.AddLibraryTab(Path.Combine(Folder, "lib"));
                prj.circuit_tree.TreeNodes[0]._f431d_ = false;
                f.libraryWindow.LayoutLibrary();
            }
            return prj.circuit_tree.TreeNodes[0].Circuits[0];
        }

        /// <summary>Drags the library's symbol from its tile into the drawing, dropped at the point (drawing units).</summary>
        static FTComponent DragSymbol(MainFrame f, DrawingView pg, double x, double y)
        {
            FTCircuit tile = Library(f);
            Control view = (Control)BehindLicence.Field(f.libraryWindow, "_f3cd_");
            Rectangle r = (Rectangle)typeof(LibraryWindow).GetMethod("ToScreen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f.libraryWindow, new object[] { tile.page_view.draw_rect });
            Point p = new Point((int)(x * pg.GetZoom()) + pg._fe61_.X, (int)(y * pg.GetZoom()) + pg._fe61_.Y);
            On(view, "OnMouseDown", new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
            On(view, "OnMouseMove", view.PointToClient(pg._fe0c_.PointToScreen(p)));
            On(pg._fe0c_, "OnMouseMove", p);
            On(pg._fe0c_, "OnMouseUp", p);
            pg._fe0c_.Capture = false;      // as the release of the button ends it
            BehindLicence.WaitFor(() => false, 100);
            return (FTComponent)pg._fdac_.Components[pg._fdac_.Components.Count - 1];
        }

        static FTConnector Con(FTComponent c) { return c.GetAllConnectors().Single(); }

        static FTComponent[] Added(FTCircuit c, int before) { return c.Components.Cast<FTComponent>().Skip(before).ToArray(); }

        /// <summary>Saves the drawing with the ribbon's save and returns the file's text (unpacked where it is compressed).</summary>
        static string Saved(MainFrame f)
        {
            BehindLicence.Click(f, "barButtonItemSave");
            return BehindLicence.Text(Drawing);
        }

        // Insert and connect: symbols dragged from the library window and inserted by Insert symbol land with their
        // symbol and designation; a connection line from the ribbon and one drawn by mouse join two connectors each; a
        // component moved by mouse drags its lines along. The saved file holds the components and connections.
        [Fact]
        public void SymbolsLandAndConnectionLinesJoinTheirConnectorsAndFollowAMovedComponent()
        {
            BehindLicence.Run(f =>
            {
                DrawingView pg = Open(f);
                FTCircuit c = pg._fdac_;
                FTComponent[] s = { DragSymbol(f, pg, 300, 200), DragSymbol(f, pg, 400, 200), DragSymbol(f, pg, 300, 300), DragSymbol(f, pg, 400, 300) };
                Assert.Equal(7, c.Components.Count);
                Assert.Equal(4, s.Select(k => k.designation).Distinct().Count(d => d.StartsWith("0Z5")));
                Assert.All(s, k => Assert.Equal("s", k.GraphProps.Layers[0]._f37e1_.Length > 0 ? "s" : ""));
                // an edit the undo history records may leave the page with copies of its objects: they are found by name
                Func<int, FTConnector> at = i => Con(c.Components.Cast<FTComponent>().Single(k => k.designation == s[i].designation));
                BehindLicence.Click(f, "ribbonButtonInsertConnectionLine");
                At(pg, at(0).Center.X, at(0).Center.Y, at(1).Center.X, at(1).Center.Y);
                Assert.Same(at(1), at(0).connection);
                DragAt(pg, at(2).Center.X, at(2).Center.Y, at(3).Center.X, at(3).Center.Y);
                Assert.Same(at(3), at(2).connection);
                // 1V1 (its centre at 110,130) moved 40 to the right: the lines to 1A1 and 0Z1 end at its moved connectors
                FTComponent valve = c.Components.Cast<FTComponent>().Single(k => k.designation == "1V1");
                DragAt(pg, 110, 130, 150, 130);
                Assert.Equal(130, valve.GraphProps.origin.X, 0);
                foreach (FTConnector con in valve.GetAllConnectors())
                {
                    FTLine line = con.line ?? con.connection.line;
                    FTConnector from = line.connector;
                    PointD end = line.Point(line.GraphProps.point.Count - 1);
                    PointD other = from == con ? con.connection.Center : con.Center;
                    Assert.Equal(other.X, from.Origin.X + 5 + end.X, 0);
                    Assert.Equal(other.Y, from.Origin.Y + 5 + end.Y, 0);
                }
                BehindLicence.Click(f, "barButtonItemInsertSymbol");
                Assert.Equal(8, c.Components.Count);
                string saved = Saved(f);
                Assert.Equal(6, saved.Split(new[] { "object-ref=\"Pneu.Supply.AirSupply\"" }, StringSplitOptions.None).Length - 1);
                Assert.Equal(4, saved.Split(new[] { "<connect " }, StringSplitOptions.None).Length - 1);
            });
        }

        // Texts and shapes: a text, a picture (a PNG written here), a line, a rectangle, a polyline, an ellipse, a circle
        // and the five measuring lines, each by its ribbon item and the presses its points take.
        [Fact]
        public void TextsPicturesShapesAndMeasuringLinesLandWhereThePressesPutThem()
        {
            BehindLicence.Run(f =>
            {
                DrawingView pg = Open(f);
                FTCircuit c = pg._fdac_;
                file = Path.Combine(Folder, "logo.png");
                using (Bitmap b = new Bitmap(40, 20))
                    b.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                var jobs = new[] {
                    new { item = "barButtonItemInsertText", pts = new double[] { 300, 50 }, type = FTObject.ObjectType.Text },
                    new { item = "barButtonItemInsertPicture", pts = new double[] { 400, 50 }, type = FTObject.ObjectType.Bitmap },
                    new { item = "barButtonItemDrawLine", pts = new double[] { 300, 100, 400, 150 }, type = FTObject.ObjectType._e16a_ },
                    new { item = "barButtonItemDrawRectangle", pts = new double[] { 300, 200, 400, 250 }, type = FTObject.ObjectType.Rectangle },
                    new { item = "barButtonItemDrawPolyline", pts = new double[] { 500, 100, 550, 120, 520, 180, 520, 180 }, type = FTObject.ObjectType.Polyline },
                    new { item = "barButtonItemDrawEllipse", pts = new double[] { 500, 250, 540, 250, 540, 270 }, type = FTObject.ObjectType.Ellipse },
                    new { item = "barButtonItemDrawCircle", pts = new double[] { 650, 100, 680, 100 }, type = FTObject.ObjectType.Ellipse },
                    new { item = "barButtonItemMeasuringHorizontal", pts = new double[] { 300, 400, 400, 400, 400, 420 }, type = FTObject.ObjectType.Dimension },
                    new { item = "barButtonItemMeasuringVertical", pts = new double[] { 450, 400, 450, 460, 470, 460 }, type = FTObject.ObjectType.Dimension },
                    new { item = "barButtonItemMeasuringAligned", pts = new double[] { 500, 400, 560, 440, 580, 460 }, type = FTObject.ObjectType.Dimension },
                    new { item = "barButtonItemMeasuringAngle", pts = new double[] { 600, 400, 660, 400, 600, 460, 640, 440 }, type = FTObject.ObjectType.Dimension },
                    new { item = "barButtonItemMeasuringFlag", pts = new double[] { 700, 400, 740, 360, 780, 360 }, type = FTObject.ObjectType.Dimension },
                };
                foreach (var job in jobs)
                {
                    int before = c.Components.Count;
                    BehindLicence.Click(f, job.item);
                    At(pg, job.pts);
                    FTComponent made = Added(c, before).First();
                    Assert.True(made.ClassType == job.type, job.item + ": " + made.ClassType);
                    Assert.InRange(made.GraphProps.origin.X, job.pts.Where((v, i) => i % 2 == 0).Min() - 80, job.pts.Where((v, i) => i % 2 == 0).Max());
                }
                FTComponent circle = c.Components.Cast<FTComponent>().Last(k => k.ClassType == FTObject.ObjectType.Ellipse);
                Assert.Equal(new[] { 620.0, 70, 60, 60 }, new[] { circle.GraphProps.origin.X, circle.GraphProps.origin.Y, circle.GraphProps.extent.Width, circle.GraphProps.extent.Height });
                string saved = Saved(f);
                Assert.Contains("logo.png", saved);
                Assert.Equal(5, saved.Split(new[] { "<dimension" }, StringSplitOptions.None).Length - 1);
                Assert.Contains("<ellipse", saved);
            });
        }

        // Terminals, a potential, a cable and connectors: a terminal, two terminals of strip X1, a cable between two
        // points, a potential; a connector defined on 1A1, then selected by area and deleted again.
        [Fact]
        public void TerminalsPotentialCableAndConnectorsAreInsertedAndAConnectorDeleted()
        {
            BehindLicence.Run(f =>
            {
                DrawingView pg = Open(f);
                FTCircuit c = pg._fdac_;
                int before = c.Components.Count;
                BehindLicence.Click(f, "barButtonItemInsertTerminal");
                At(pg, 400, 100);
                Assert.Equal(FTObject.ObjectType.Terminal, Added(c, before).Single().ClassType);
                before = c.Components.Count;
                BehindLicence.Click(f, "ribbonButtonInsertMulitpleTerminals");
                At(pg, 450, 100, 500, 100);
                FTComponent[] strip = Added(c, before).Where(k => k.ClassType == FTObject.ObjectType.Terminal).ToArray();
                Assert.Equal(2, strip.Length);
                Assert.All(strip, t => Assert.Equal("X1", t._e165_._f1080_));
                before = c.Components.Count;
                BehindLicence.Click(f, "barButtonItemInsertCable");
                At(pg, 300, 300, 400, 300);
                Assert.Contains(Added(c, before), k => k.ClassType == FTObject.ObjectType.Cable);
                before = c.Components.Count;
                BehindLicence.Click(f, "barButtonItemInsertPotential");
                At(pg, 300, 400);
                Assert.Contains(Added(c, before), k => k.ClassType == FTObject.ObjectType.TriConnector);
                FTComponent cylinder = c.Components.Cast<FTComponent>().Single(k => k.designation == "1A1");
                BehindLicence.Click(f, "barButtonItemDefineConnector");
                At(pg, 160, 55);
                FTConnector defined = cylinder.GetAllConnectors().Single(k => k.connection == null);
                Assert.Equal(2, cylinder.GetAllConnectors().Length);
                // an area from above the cylinder (a press on it would move it) around the new connector
                DragAt(pg, defined.Center.X - 10, 30, defined.Center.X + 10, defined.Center.Y + 10);
                Assert.Same(defined, c.GetSelectedConnectors().Single());
                BehindLicence.Click(f, "barButtonItemDeleteConnector");
                Assert.Single(cylinder.GetAllConnectors());
                Assert.Contains("X1", Saved(f));
            });
        }

        // The drawing's context menu deletes the selected connector too: a connector defined on 1A1 and selected by
        // area is gone once Delete connector of the menu that a right click opens is chosen, and Undo, enabled by it,
        // brings it back.
        [Fact]
        public void TheContextMenuDeletesTheSelectedConnector()
        {
            BehindLicence.Run(f =>
            {
                DrawingView pg = Open(f);
                FTComponent cylinder = pg._fdac_.Components.Cast<FTComponent>().Single(k => k.designation == "1A1");
                BehindLicence.Click(f, "barButtonItemDefineConnector");
                At(pg, 160, 55);
                FTConnector defined = cylinder.GetAllConnectors().Single(k => k.connection == null);
                DragAt(pg, defined.Center.X - 10, 30, defined.Center.X + 10, defined.Center.Y + 10);
                ContextMenuStrip menu = pg.ContextMenuStrip;
                menu.Show(pg._fe0c_, new Point(10, 10));
                ToolStripItem delete = menu.Items.Find("ContextMenuDeleteConnector", false).Single();
                Assert.True(delete.Enabled);
                delete.PerformClick();
                menu.Close();
                BehindLicence.WaitFor(() => false, 100);
                Assert.Single(cylinder.GetAllConnectors());
                Assert.True(f._f1a54_.GetRibbonElement("barButtonItemUndo").Enabled);
                BehindLicence.Click(f, "barButtonItemUndo");
                Assert.Equal(2, pg._fdac_.Components.Cast<FTComponent>().Single(k => k.designation == "1A1").GetAllConnectors().Length);
            });
        }

        // Line attributes: a selected connection line takes the style, width, colour and end chosen in the drop-downs
        // of the ribbon (after the code's question whether to apply them), and keeps them in the saved file.
        [Fact]
        public void TheLineDropDownsApplyToTheSelectedLine()
        {
            BehindLicence.Run(f =>
            {
                DrawingView pg = Open(f);
                FTCircuit c = pg._fdac_;
                FTLine line = c.Components.Cast<FTComponent>().Single(k => k.designation == "0Z1").GetAllConnectors().Single().line;
                At(pg, 110, 170);
                Assert.Same(line, c.GetSelectedLines().Single());
                Pick(f, "barEditItemLineStyle", BehindLicence.Field(f, "MenuItemPenStyleDash"));
                Pick(f, "barEditItemLineWidth", 9);
                Pick(f, "barEditItemLineColor", Color.Red);
                Pick(f, "barEditItemLineEnd", BehindLicence.Field(f, "toolStripLineEnd_Arrow1"));
                Assert.Equal(LineStyle.STY_DASH, line.GraphProps.style);
                Assert.Equal(SharedResources.thickness_list()[9], line.GraphProps.thickness);
                Assert.Equal(Color.Red.ToArgb(), line.GraphProps.color.ToArgb());
                Assert.Equal(LineEndCap.CAP_ARROW1, line.GraphProps._f3528_);
                Assert.Contains(BehindLicence.Dialogs, d => d.Contains("~QuestionAssignPropertiesToSelectedObjects"));
                Assert.Contains("color=\"#FFFF0000\" style=\"dash\" width=\"3\" end-cap=\"arrow1\"", Saved(f));
            });
        }

        // The connector style drop-down: each style picked is the one its gallery shows when the ribbon's galleries are
        // filled again, also past the separators of the style menu.
        [Fact]
        public void TheConnectorStyleDropDownShowsThePickedStyle()
        {
            BehindLicence.Run(f =>
            {
                Open(f);
                foreach (object style in ((ToolStripDropDownButton)BehindLicence.Field(f, "_f224e_")).DropDownItems.Cast<ToolStripItem>().Select(i => i.Tag).Where(t => t != null))
                {
                    Pick(f, "barEditItemTriCon", style);
                    f.UpdateRibbonControlGroup();
                    Assert.Equal(style, ((DevExpress.XtraBars.BarEditItem)f._f1a54_["barEditItemTriCon"].DevElement).EditValue);
                }
            });
        }

        // The format brush (the line group of the edit properties page): "set as default" takes the selected line's
        // properties of the groups ticked in its dialog (here its geometry: layer 2) for the next connection lines drawn;
        // the "apply" toggle switches the brush off, and a line drawn then keeps the page's layer.
        [Fact]
        public void TheFormatBrushGivesTheNextLinesTheSelectedLinesProperties()
        {
            BehindLicence.Run(f =>
            {
                DrawingView pg = Open(f);
                FTCircuit c = pg._fdac_;
                FTLine line = c.Components.Cast<FTComponent>().Single(k => k.designation == "0Z1").GetAllConnectors().Single().line;
                At(pg, 110, 170);
                typeof(MainFrame).GetMethod("RenlaRix_Clicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f._f1a54_, new RenlaRix.RibbonEventArgs("barEditItemDrawingLayers", "2", new MainFrame.LayerItem(2, "")) });
                Assert.Equal(2, line.GraphProps.layer);
                BehindLicence.Answer = dlg =>
                {
                    if (!(dlg is CompCtrls.LineFormatBrushDialog))
                        return Answer(dlg);
                    dlg.Controls[0].Controls.OfType<CheckBox>().Single(k => k.Text == "~LabelGeometry").Checked = true;
                    dlg.DialogResult = DialogResult.OK;
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemSetLineAttributesAsDefault");
                Assert.True(f._f1a54_.GetRibbonElement("barCheckItemApplyDefaultLineAttribs").Checked);
                BehindLicence.Answer = Answer;
                FTComponent[] s = { DragSymbol(f, pg, 300, 200), DragSymbol(f, pg, 400, 200), DragSymbol(f, pg, 300, 300), DragSymbol(f, pg, 400, 300) };
                // (found by name: an edit the undo history records may leave the page with copies of its objects)
                Func<int, FTConnector> at = i => Con(c.Components.Cast<FTComponent>().Single(k => k.designation == s[i].designation));
                BehindLicence.Click(f, "ribbonButtonInsertConnectionLine");
                At(pg, at(0).Center.X, at(0).Center.Y, at(1).Center.X, at(1).Center.Y);
                Assert.Same(at(1), at(0).connection);
                Assert.Equal(2, (at(0).line ?? at(1).line).GraphProps.layer);
                BehindLicence.Click(f, "barCheckItemApplyDefaultLineAttribs");
                Assert.False(f._f1a54_.GetRibbonElement("barCheckItemApplyDefaultLineAttribs").Checked);
                BehindLicence.Click(f, "ribbonButtonInsertConnectionLine");
                At(pg, at(2).Center.X, at(2).Center.Y, at(3).Center.X, at(3).Center.Y);
                Assert.Same(at(3), at(2).connection);
                Assert.NotEqual(2, (at(2).line ?? at(3).line).GraphProps.layer);
            });
        }

        // A value picked in a drop-down of the ribbon (its gallery's entry).
        static void Pick(MainFrame f, string item, object value)
        {
            ((DevExpress.XtraBars.BarEditItem)f._f1a54_[item].DevElement).EditValue = value;
            BehindLicence.WaitFor(() => false, 200);
        }

        // Harmless mistakes: Delete connector with no connector selected changes nothing; terminals pressed onto a
        // pneumatic connector give the code's message; Insert from file with a drawing instead of a parts list gives the
        // code's message that the file cannot be read.
        [Fact]
        public void HarmlessMistakesGiveTheCodesAnswers()
        {
            BehindLicence.Run(f =>
            {
                DrawingView pg = Open(f);
                FTCircuit c = pg._fdac_;
                int connectors = c.Components.Cast<FTComponent>().Sum(k => k.GetAllConnectors().Length);
                BehindLicence.Click(f, "barButtonItemDeleteConnector");
                Assert.Equal(connectors, c.Components.Cast<FTComponent>().Sum(k => k.GetAllConnectors().Length));
                BehindLicence.Answer = dlg => dlg is Terminalauswahldialog ? Answer(dlg) : false;
                BehindLicence.Click(f, "ribbonButtonInsertMulitpleTerminals");
                At(pg, 110, 190);
                Assert.True(BehindLicence.WaitFor(() => BehindLicence.Dialogs.Any(d => d.Contains("~MessagePlaceTerminalsOnElectricalLines"))));
                Assert.Equal(3, c.Components.Count);
                BehindLicence.Answer = Answer;
                file = Drawing;
                BehindLicence.Click(f, "barButtonItemInsertFromFile");
                Assert.True(BehindLicence.WaitFor(() => BehindLicence.Dialogs.Any(d => d.Contains("~MessageFailedToLoadFile"))));
                Assert.Equal(3, c.Components.Count);
            });
        }
    }
}
