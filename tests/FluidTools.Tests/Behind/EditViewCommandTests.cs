using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using GalriVia;
using Xunit;

namespace FluidTools.Tests.Behind
{
    // The Edit and View pages by their ribbon clicks on the example drawing (three components, two lines): clipboard,
    // undo and redo, rotate, mirror and align, group and macro, zoom and the view toggles; each change is checked in
    // the drawing and, where the drawing keeps it, in the saved file.
    public class EditViewCommandTests
    {
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "EditViewCommandTests");
        static readonly string Drawing = Path.Combine(Folder, "valve-circuit.circ");

        /// <summary>Runs the job on the opened example drawing; whatever the job ends in, the drawing is closed unsaved
        /// afterwards, so that closing the main window asks nothing.</summary>
        static void Run(Action<MainFrame, DrawingView> job, string settings = null)
        {
            BehindLicence.RunIn(settings, new Job { Steps = job }.Go);
        }

        // (the job crosses into the program's application domain)
        [Serializable]
        class Job
        {
            public Action<MainFrame, DrawingView> Steps;

            public void Go(MainFrame f)
            {
                DrawingView pg = Open(f);
                try
                {
                    Steps(f, pg);
                }
                finally
                {
                    // its own question (save the changes?) is answered No
                    pg.Close();
                    BehindLicence.WaitFor(() => pg.IsDisposed);
                }
            }
        }

        static DrawingView Open(MainFrame f)
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            Directory.CreateDirectory(Folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_ValdeVan/examples/valve-circuit.circ"), Drawing);
            bool created;
            DrawingView pg = f.OpenDocument(Drawing, out created);
            // room for the page's drawing area on the screen, so that a press lands in it
            f.Bounds = Screen.PrimaryScreen.WorkingArea;
            pg.WindowState = FormWindowState.Normal;
            pg.Bounds = pg.Parent.ClientRectangle;
            BehindLicence.WaitFor(() => false, 300);
            BehindLicence.Click(f, "barButtonItemZoomShowAll");
            return pg;
        }

        // a user's press, drag or release in the page's drawing area
        static void Mouse(DrawingView pg, string name, double x, double y)
        {
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pg._fe0c_,
                new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)x, (int)y, 0) });
        }

        static void Press(DrawingView pg, double x, double y)
        {
            Mouse(pg, "OnMouseDown", x, y);
            Mouse(pg, "OnMouseUp", x, y);
            BehindLicence.WaitFor(() => false, 300);
        }

        // a press on the middle of a component, from the drawing's units to the drawing area's pixels
        static void PressOn(DrawingView pg, FTComponent c)
        {
            double z = pg._fdb4_();
            Press(pg, (c.GraphProps.origin.X + c.GraphProps.extent.Width / 2) * z + pg._fe61_.X, (c.GraphProps.origin.Y + c.GraphProps.extent.Height / 2) * z + pg._fe61_.Y);
        }

        static FTComponent[] Components(DrawingView pg)
        {
            return pg._fdac_.Components.Cast<FTComponent>().Where(c => c.ClassType == FTObject.ObjectType.Component).ToArray();
        }

        static string[] Designations(DrawingView pg)
        {
            return Components(pg).Select(c => c.designation).OrderBy(d => d).ToArray();
        }

        static FTComponent Component(DrawingView pg, string designation)
        {
            return Components(pg).Single(c => c.designation == designation);
        }

        /// <summary>File > save, and the saved drawing's text (the program writes it compressed).</summary>
        static string Saved(MainFrame f)
        {
            BehindLicence.Click(f, "barButtonItemSave");
            return BehindLicence.Text(Drawing);
        }

        /// <summary>A value chosen in one of the ribbon's edit items (the zoom bar, the drawing layers drop-down), as the ribbon hands it on.</summary>
        static void Edit(MainFrame f, string item, object value)
        {
            typeof(MainFrame).GetMethod("RenlaRix_Clicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f._f1a54_, new RenlaRix.RibbonEventArgs(item, value.ToString(), value) });
            BehindLicence.WaitFor(() => false, 300);
        }

        static bool Enabled(MainFrame f, string item)
        {
            return f._f1a54_.GetRibbonElement(item).Enabled;
        }

        static string[] Questions()
        {
            return BehindLicence.Dialogs.Where(d => !d.Contains("corrupted")).ToArray();
        }

        // Copy and paste (the pasted objects follow the mouse until a press drops them), undo and redo of the paste, delete
        // and its undo, cut and paste back; with nothing copied Paste, and with nothing done Undo, change nothing and ask nothing.
        [Fact]
        public void ClipboardCommandsWithUndoAndRedo()
        {
            Run((f, pg) =>
            {
                string[] three = { "0Z1", "1A1", "1V1" }, six = { "0Z1", "0Z1_2", "1A1", "1A1_2", "1V1", "1V1_2" };
                Assert.False(Enabled(f, "barButtonItemUndo"));
                BehindLicence.Click(f, "barButtonItemUndo");
                BehindLicence.Click(f, "barButtonItemPaste");
                Press(pg, 5, 5);
                Assert.Equal(three, Designations(pg));
                Assert.Empty(Questions());

                BehindLicence.Click(f, "barButtonItemSelectAll");
                BehindLicence.Click(f, "barButtonItemCopy");
                BehindLicence.Click(f, "barButtonItemPaste");
                Press(pg, 20, 20);
                Assert.Equal(six, Designations(pg));
                Assert.True(Enabled(f, "barButtonItemUndo"));
                BehindLicence.Click(f, "barButtonItemUndo");
                Assert.Equal(three, Designations(pg));
                Assert.True(Enabled(f, "barButtonItemRedo"));
                BehindLicence.Click(f, "barButtonItemRedo");
                Assert.Equal(six, Designations(pg));

                BehindLicence.Click(f, "barButtonItemSelectAll");
                BehindLicence.Click(f, "barButtonItemDelete");
                Assert.Empty(Components(pg));
                BehindLicence.Click(f, "barButtonItemUndo");
                Assert.Equal(six, Designations(pg));
                BehindLicence.Click(f, "barButtonItemSelectAll");
                BehindLicence.Click(f, "barButtonItemCut");
                Assert.Empty(Components(pg));
                BehindLicence.Click(f, "barButtonItemPaste");
                Press(pg, 20, 20);
                Assert.Equal(six, Designations(pg));
                string saved = Saved(f);
                Assert.Contains("\"1V1_2\"", saved);
                Assert.Empty(Questions());
            });
        }

        // Paste with the main window away from the screen's corner: the pasted objects' top left lies under the pointer,
        // not as far off as the window's place on the screen.
        [Fact]
        public void PasteLandsUnderThePointerWhereverTheMainWindowStands()
        {
            Run((f, pg) =>
            {
                System.Drawing.Rectangle area = Screen.PrimaryScreen.WorkingArea;
                f.Bounds = new System.Drawing.Rectangle(area.X + 150, area.Y + 100, area.Width - 150, area.Height - 100);
                BehindLicence.WaitFor(() => false, 300);
                System.Drawing.Point at = new System.Drawing.Point(200, 150);
                Cursor.Position = pg._fe0c_.PointToScreen(at);
                BehindLicence.WaitFor(() => false, 300);
                BehindLicence.Click(f, "barButtonItemSelectAll");
                BehindLicence.Click(f, "barButtonItemCopy");
                int before = pg._fdac_.Components.Count;
                BehindLicence.Click(f, "barButtonItemPaste");
                FTComponent[] pasted = pg._fdac_.Components.Cast<FTComponent>().Skip(before).ToArray();
                Assert.NotEmpty(pasted);
                double z = pg._fdb4_();
                Assert.InRange(pasted.Min(c => c.GraphProps.GetRealRect().X), at.X / z - 1, at.X / z + 1);
                Assert.InRange(pasted.Min(c => c.GraphProps.GetRealRect().Y), at.Y / z - 1, at.Y / z + 1);
            });
        }

        // Rotate (counter-clockwise) and rotate right turn each selected component about itself, the mirror commands flip
        // them, align left brings their left edges together; with one object selected align changes nothing, and the
        // drawing layers drop-down puts it on the chosen layer.
        [Fact]
        public void RotateMirrorAndAlignChangeTheSelectedComponents()
        {
            Run((f, pg) =>
            {
                PressOn(pg, Component(pg, "1V1"));
                Assert.Equal(new[] { "1V1" }, pg._fdac_.GetSelectedComponents().Cast<FTComponent>().Select(c => c.designation));
                double[] lefts = Components(pg).Select(c => c.GraphProps.GetRealRect().X).ToArray();
                BehindLicence.Click(f, "barButtonItemAlignLeft");
                Assert.Equal(lefts, Components(pg).Select(c => c.GraphProps.GetRealRect().X));
                Assert.Empty(Questions());
                // the drawing layers drop-down moves the selected valve to layer 2 once the user agrees
                BehindLicence.Answer = dlg => { dlg.DialogResult = DialogResult.Yes; return true; };
                Edit(f, "barEditItemDrawingLayers", new MainFrame.LayerItem(2, ""));
                BehindLicence.Answer = null;
                Assert.Contains(Questions(), d => d.Contains("~QuestionAssignPropertiesToSelectedObjects"));
                Assert.Equal(2, Component(pg, "1V1").GraphProps.layer);
                BehindLicence.Dialogs.Clear();

                BehindLicence.Click(f, "barButtonItemSelectAll");
                BehindLicence.Click(f, "barButtonItemMirrorHorizontal");
                Assert.All(Components(pg), c => Assert.True(c.GraphProps._f247_ < 0 && c.GraphProps._f248_ > 0));
                BehindLicence.Click(f, "barButtonItemMirrorVertical");
                Assert.All(Components(pg), c => Assert.True(c.GraphProps._f247_ < 0 && c.GraphProps._f248_ < 0));
                BehindLicence.Click(f, "barButtonItemRotate");
                Assert.All(Components(pg), c => Assert.Equal(90, c.GraphProps.rotation));
                BehindLicence.Click(f, "barButtonItemRotateRight");
                Assert.All(Components(pg), c => Assert.Equal(0, c.GraphProps.rotation % 360));
                BehindLicence.Click(f, "barButtonItemRotate");
                BehindLicence.Click(f, "barButtonItemAlignLeft");
                Assert.Single(Components(pg).Select(c => Math.Round(c.GraphProps.GetRealRect().X, 3)).Distinct());
                string saved = Saved(f);
                Assert.Equal(3, saved.Split(new[] { "rotation=\"90\"" }, StringSplitOptions.None).Length - 1);
                Assert.Contains("layer-ref=\"2\"", saved);
                Assert.Empty(Questions());
            });
        }

        // The align and transform tool bar of the classic menu bar: its mirror buttons flip the selected components and
        // its rotate button turns them by 90 degrees, each one step of the undo history.
        [Fact]
        public void TheToolBarsRotateAndMirrorButtonsTurnAndFlipTheSelection()
        {
            Run((f, pg) =>
            {
                BehindLicence.Click(f, "barButtonItemSelectAll");
                ((ToolStripButton)BehindLicence.Field(f, "ToolStripButtonHMirror")).PerformClick();
                Assert.All(Components(pg), c => Assert.True(c.GraphProps._f247_ < 0 && c.GraphProps._f248_ > 0));
                ((ToolStripButton)BehindLicence.Field(f, "ToolStripButtonVMirror")).PerformClick();
                Assert.All(Components(pg), c => Assert.True(c.GraphProps._f247_ < 0 && c.GraphProps._f248_ < 0));
                ((ToolStripButton)BehindLicence.Field(f, "ToolStripButtonRotate")).PerformClick();
                Assert.All(Components(pg), c => Assert.Equal(90, c.GraphProps.rotation));
                BehindLicence.Click(f, "barButtonItemUndo");
                Assert.All(Components(pg), c => Assert.True(c.GraphProps.rotation == 0 && c.GraphProps._f248_ < 0));
                Assert.Empty(Questions());
            });
        }

        // Create group and create macro join the selected components under one group object, which the saved file keeps
        // as a group or a macro; delete group/macro dissolves it again.
        [Fact]
        public void GroupAndMacroJoinTheSelectionAndDissolve()
        {
            Run((f, pg) =>
            {
                foreach (string create in new[] { "barButtonItemCreateGroup", "barButtonItemCreateMacro" })
                {
                    BehindLicence.Click(f, "barButtonItemSelectAll");
                    BehindLicence.Click(f, create);
                    FTComponent group = pg._fdac_.Components.Cast<FTComponent>().Single(c => c.ClassType == FTObject.ObjectType.StructElement);
                    Assert.All(Components(pg), c => Assert.Same(group, c.GroupParent));
                    Assert.Contains(create.EndsWith("Group") ? "<group " : "<macro ", Saved(f));
                    BehindLicence.Click(f, "barButtonItemSelectAll");
                    BehindLicence.Click(f, "barButtonItemDeleteGroupMacro");
                    Assert.DoesNotContain(pg._fdac_.Components.Cast<FTComponent>(), c => c.ClassType == FTObject.ObjectType.StructElement);
                    Assert.All(Components(pg), c => Assert.Null(c.GroupParent));
                }
                Assert.Empty(Questions());
            });
        }

        /// <summary>
        /// A project of two copies of the example drawing opened by the ribbon's Open (the licence's features on): the
        /// components of the active page (or of both pages) are made sections of one object of the project's global page
        /// (as a valve terminal's sections are), and the active page's components, 0Z1 moved to the right by the given
        /// distance, are grouped and selected.
        /// </summary>
        static FTProject Sections(MainFrame f, bool both_pages, double move)
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            Directory.CreateDirectory(Folder);
            string examples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_ValdeVan/examples");
            File.Copy(Path.Combine(examples, "valve-circuit.circ"), Drawing);
            File.Copy(Path.Combine(examples, "valve-circuit.circ"), Path.Combine(Folder, "valve-circuit-2.circ"));
            File.WriteAllText(Path.Combine(Folder, "two-pages.prj"), File.ReadAllText(Path.Combine(examples, "two-pages.prj")).Replace("lamp-circuit", "valve-circuit-2"));
            BehindLicence.Answer = dlg => BehindLicence.FileDialog(dlg, Path.Combine(Folder, "two-pages.prj"));
            BehindLicence.Click(f, "barButtonItemOpen");
            BehindLicence.Answer = null;
            FTProject prj = f._f1a5f_;
            FTComponent terminal = new FTComponent(FTObject.ObjectType.Component) { designation = "VT1" };
            FTCircuit[] pages = prj.GetAllCircuits();
            prj._f43b6_(true).Components.Add(terminal);
            foreach (FTCircuit page in both_pages ? pages : new[] { f._f1aca_._fdac_ })
                foreach (FTComponent c in page.Components.Cast<FTComponent>().Where(c => c.ClassType == FTObject.ObjectType.Component))
                {
                    c._f34d7_._f39ce_ = true;
                    c._f34d7_._f14d8_ = terminal.ID;
                }
            Component(f._f1aca_, "0Z1").GraphProps.origin.Offset(move, 0);
            BehindLicence.Click(f, "barButtonItemSelectAll");
            BehindLicence.Click(f, "barButtonItemCreateGroup");
            BehindLicence.Click(f, "barButtonItemSelectAll");
            return prj;
        }

        /// <summary>Chooses the item of the drawing's context menu as a right click opens it; false where it is disabled.</summary>
        static bool ContextMenu(DrawingView pg, string item)
        {
            ContextMenuStrip menu = pg.ContextMenuStrip;
            menu.Show(pg._fe0c_, new System.Drawing.Point(10, 10));
            ToolStripItem mi = menu.Items.Find(item, false).Single();
            bool enabled = mi.Enabled;
            if (enabled)
                mi.PerformClick();
            menu.Close();
            BehindLicence.WaitFor(() => false, 300);
            return enabled;
        }

        // Split group of the drawing's context menu: a group of sections standing in two columns, the second beyond the
        // page's width, is distributed over the pages the dialog proposes: the second column moves to a new page.
        [Fact]
        public void SplitGroupMovesAColumnOfTheSectionsToANewPage()
        {
            BehindLicence.Run(f =>
            {
                FTProject prj = Sections(f, false, 1400);
                DrawingView pg = f._f1aca_;
                FTCircuit[] pages = prj.GetAllCircuits();
                BehindLicence.Answer = dlg =>
                {
                    DistributePagesDialog d = dlg as DistributePagesDialog;
                    if (d != null)
                        d.BeginInvoke(new Action(() => d.ButtonOK.PerformClick()));
                    return d != null;
                };
                Assert.True(ContextMenu(pg, "ContextMenuSplitGroup"));
                FTCircuit added = prj.GetAllCircuits().Except(pages).Single();
                Assert.Equal(new[] { "0Z1" }, added.Components.Cast<FTComponent>().Where(c => c.ClassType == FTObject.ObjectType.Component).Select(c => c.designation));
                Assert.Equal(2, Components(pg).Length);
            }, true);
        }

        // Combine group of the drawing's context menu: sections of one object on two pages that are no valve terminal's
        // modules end in the code's message that the terminal could not be put together again.
        [Fact]
        public void CombineGroupOfSectionsThatAreNoValveTerminalGivesTheCodesMessage()
        {
            BehindLicence.Run(f =>
            {
                Sections(f, true, 0);
                Assert.True(ContextMenu(f._f1aca_, "ContextMenuCombineGroup"));
                Assert.Contains(BehindLicence.Dialogs, d => d.Contains("~MessageValveTerminalCouldNotBeReconstructed"));
            }, true);
        }

        // Zoom in and out by a step, 100 %, the whole drawing, the last view, an area dragged after Zoom area, the zoom bar;
        // the View page's grid and rulers toggles.
        [Fact]
        public void ZoomCommandsAndViewToggles()
        {
            Run((f, pg) =>
            {
                double all = pg._fdb4_();
                RectangleD extent = pg._fdac_.GetRealExtent();
                Assert.InRange(extent.Right * all + pg._fe61_.X, 0, pg._fe0c_.ClientSize.Width);
                Assert.InRange(extent.Bottom * all + pg._fe61_.Y, 0, pg._fe0c_.ClientSize.Height);
                BehindLicence.Click(f, "barButtonItemZoomIn");
                Assert.Equal(all * 1.25, pg._fdb4_(), 6);
                BehindLicence.Click(f, "barButtonItemZoomOut");
                Assert.Equal(all, pg._fdb4_(), 6);
                BehindLicence.Click(f, "barButtonItemZoom100");
                Assert.Equal(1, pg._fdb4_(), 6);
                BehindLicence.Click(f, "barButtonItemZoomLastView");
                Assert.Equal(all, pg._fdb4_(), 6);

                // the area around the valve fills the drawing area
                FTComponent v = Component(pg, "1V1");
                BehindLicence.Click(f, "barButtonItemZoomArea");
                Mouse(pg, "OnMouseDown", v.GraphProps.origin.X * all + pg._fe61_.X, v.GraphProps.origin.Y * all + pg._fe61_.Y);
                Mouse(pg, "OnMouseMove", (v.GraphProps.origin.X + 40) * all + pg._fe61_.X, (v.GraphProps.origin.Y + 40) * all + pg._fe61_.Y);
                Mouse(pg, "OnMouseUp", (v.GraphProps.origin.X + 40) * all + pg._fe61_.X, (v.GraphProps.origin.Y + 40) * all + pg._fe61_.Y);
                BehindLicence.WaitFor(() => false, 300);
                double area = Math.Min(pg._fe0c_.ClientSize.Width, pg._fe0c_.ClientSize.Height) / 40.0;
                Assert.InRange(pg._fdb4_(), area * 0.9, area * 1.1);

                // the zoom bar's middle (100) is 100 %
                Edit(f, "barEditItemZoomBar", 100);
                Assert.Equal(1, pg._fdb4_(), 6);

                foreach (bool on in new[] { !pg._fe45_, pg._fe45_ })
                {
                    BehindLicence.Click(f, "barCheckItemShowGrid");
                    Assert.Equal(on, pg._fe45_);
                    Assert.Equal(on, f._f1a54_.GetRibbonElement("barCheckItemShowGrid").Checked);
                }
                bool rulers = pg._fe46_;
                BehindLicence.Click(f, "barCheckItemShowRulers");
                Assert.Equal(!rulers, pg._fe46_);
                Assert.Equal(!rulers, f._f1a54_.GetRibbonElement("barCheckItemShowRulers").Checked);
                Assert.Empty(Questions());
            });
        }

        static bool Checked(MainFrame f, string item)
        {
            return f._f1a54_.GetRibbonElement(item).Checked;
        }

        /// <summary>The valve dragged by (dx, dy) drawing units as a user drags it: how far it moved (the move is undone).</summary>
        static PointD DragValve(MainFrame f, DrawingView pg, double dx, double dy)
        {
            FTComponent v = Component(pg, "1V1");
            PointD from = v.GraphProps.origin;
            double z = pg._fdb4_(), x = (from.X + v.GraphProps.extent.Width / 2) * z + pg._fe61_.X, y = (from.Y + v.GraphProps.extent.Height / 2) * z + pg._fe61_.Y;
            Mouse(pg, "OnMouseDown", x, y);
            Mouse(pg, "OnMouseMove", x + dx * z / 2, y + dy * z / 2);
            Mouse(pg, "OnMouseMove", x + dx * z, y + dy * z);
            Mouse(pg, "OnMouseUp", x + dx * z, y + dy * z);
            BehindLicence.WaitFor(() => false, 300);
            PointD moved = new PointD(v.GraphProps.origin.X - from.X, v.GraphProps.origin.Y - from.Y);
            BehindLicence.Click(f, "barButtonItemUndo");
            return moved;
        }

        static readonly string[] Snaps = { "barCheckItemSnapToGrid", "barCheckItemSnapToEndpoint", "barCheckItemSnapToLineMiddle", "barCheckItemSnapToMiddlepoint", "barCheckItemSnapToCrossingPoint", "barCheckItemSnapToConnector" };

        // The toggles: page dividers (the Page page's item and the key D in a drawing), protect connector texts, the
        // two-character designation standard and the snap items of the Home page's Snap group each flip their setting and
        // its check mark and change what the drawing shows or does (the dividers, a new line's designation letter, a dragged
        // valve snapping to the grid); the next start keeps them. The Grafcet items set the page's label mode.
        [Fact]
        public void TogglesFlipTheirSettingShowTheirCheckMarkAndAreKeptAtTheNextStart()
        {
            string settings = Path.Combine(Path.GetTempPath(), "EditViewCommandTests-settings");
            if (Directory.Exists(settings))
                Directory.Delete(settings, true);
            Run((f, pg) =>
            {
                Panel dividers = (Panel)BehindLicence.Field(pg, "SplitterPanelH");
                Assert.True(pg._fe47_ && dividers.Visible && Checked(f, "barCheckItemShowPageDividers"));
                BehindLicence.Click(f, "barCheckItemShowPageDividers");
                Assert.False(pg._fe47_ || dividers.Visible || Checked(f, "barCheckItemShowPageDividers"));
                pg.FetchKeyPressEvent(pg, new KeyPressEventArgs('d'));
                Assert.True(pg._fe47_ && dividers.Visible && Checked(f, "barCheckItemShowPageDividers"));
                BehindLicence.Click(f, "barCheckItemShowPageDividers");

                Assert.False(f._f1aa9_._f257f_ || Checked(f, "barCheckItemProtectConnectorDesignations"));
                BehindLicence.Click(f, "barCheckItemProtectConnectorDesignations");
                Assert.True(f._f1aa9_._f257f_ && Checked(f, "barCheckItemProtectConnectorDesignations"));

                Assert.Equal("W", FTLine._f34d8_(FTObject.SymbolType.NA));
                BehindLicence.Click(f, "barCheckItemNewDesignationStandard");
                Assert.True(GalriVia.Options.FTOptions.ReferenceDesignationEN81346_2.Value && Checked(f, "barCheckItemNewDesignationStandard"));
                Assert.Equal("WP", FTLine._f34d8_(FTObject.SymbolType.NA));

                // off, the dragged valve moves as far as the pointer; with the grid it snaps to the grid
                Assert.All(Snaps, s => Assert.False(Checked(f, s)));
                PointD free = DragValve(f, pg, 13.3, 7.7);
                BehindLicence.Click(f, "barCheckItemSnapToGrid");
                Assert.True(f._f1aa9_._f230a_ && Checked(f, "barCheckItemSnapToGrid"));
                PointD snapped = DragValve(f, pg, 13.3, 7.7);
                Assert.NotEqual(free, snapped);
                foreach (string s in Snaps.Skip(1))
                    BehindLicence.Click(f, s);
                Assert.Equal(FTCircuit.SnapMode.Grid | FTCircuit.SnapMode.EndPoint | FTCircuit.SnapMode.MidPoint | FTCircuit.SnapMode.Center | FTCircuit.SnapMode.Intersection | FTCircuit.SnapMode.Connector, f._f1aa9_._f2309_);
                Assert.All(Snaps, s => Assert.True(Checked(f, s)));
                BehindLicence.Click(f, "barCheckItemSnapToEndpoint");
                Assert.False(f._f1aa9_._f230b_ || Checked(f, "barCheckItemSnapToEndpoint"));

                BehindLicence.Click(f, "barButtonItemGrafcetAlwaysFormular");
                Assert.Equal(FTCircuit._f2dbb_._e9e_, pg._fdac_._f2dbc_);
                BehindLicence.Click(f, "barButtonItemGrafcetDesignationIfAvailable");
                Assert.Equal(FTCircuit._f2dbb_.Description, pg._fdac_._f2dbc_);
                BehindLicence.Click(f, "barButtonItemGrafcetSingleElementOptions");
                Assert.Equal(FTCircuit._f2dbb_.Individual, pg._fdac_._f2dbc_);
                Assert.Empty(Questions());
            }, settings);
            Run((f, pg) =>
            {
                Assert.False(pg._fe47_ || ((Panel)BehindLicence.Field(pg, "SplitterPanelH")).Visible || Checked(f, "barCheckItemShowPageDividers"));
                Assert.True(f._f1aa9_._f257f_ && Checked(f, "barCheckItemProtectConnectorDesignations"));
                Assert.True(GalriVia.Options.FTOptions.ReferenceDesignationEN81346_2.Value && Checked(f, "barCheckItemNewDesignationStandard"));
                Assert.Equal(Snaps.Select(s => s != "barCheckItemSnapToEndpoint"), Snaps.Select(s => Checked(f, s)));
                Assert.Equal(FTCircuit.SnapMode.Grid | FTCircuit.SnapMode.MidPoint | FTCircuit.SnapMode.Center | FTCircuit.SnapMode.Intersection | FTCircuit.SnapMode.Connector, f._f1aa9_._f2309_);
            }, settings);
            Directory.Delete(settings, true);
        }
    }
}
