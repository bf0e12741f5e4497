using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.FluidTools.FlexList.Adapter;
using ValdeVan.FluidTools.Config.Base.Templates;
using Xunit;

namespace FluidTools.Tests.Behind
{
    // Lists and tables, export, import and printing by their ribbon clicks (Insert and File pages) on the example drawing.
    public class ListExportCommandTests
    {
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "ListExportCommandTests");
        // what the dialogs of a job are answered with: the list template, the export format, the file to open
        static string template, format, openFile;
        static bool project;    // the export dialog exports the project's pages (all checked, TIFF as one multi-page file)

        static DrawingView Open(MainFrame f, string name = "valve-circuit.circ")
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            Directory.CreateDirectory(Folder);
            string file = Path.Combine(Folder, name);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_ValdeVan/examples", name), file);
            bool created;
            DrawingView pg = f.OpenDocument(file, out created);
            // room for the page's drawing area on the screen, so that a press lands in it
            f.Bounds = Screen.PrimaryScreen.WorkingArea;
            pg.WindowState = FormWindowState.Normal;
            pg.Bounds = pg.Parent.ClientRectangle;
            BehindLicence.WaitFor(() => false, 300);
            BehindLicence.Answer = Answer;
            return pg;
        }

        // a user's press and release in the page's drawing area
        internal static void Press(DrawingView pg, int x, int y)
        {
            foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pg._fe0c_, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            BehindLicence.WaitFor(() => false, 300);
        }

        // presses and releases at each point in turn (drawing units), the pointer moved there first
        static void At(DrawingView pg, params double[] xy)
        {
            for (int i = 0; i < xy.Length; i += 2)
                foreach (string name in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pg._fe0c_, new object[] { new MouseEventArgs(name == "OnMouseMove" ? MouseButtons.None : MouseButtons.Left, 1,
                        (int)(xy[i] * pg.GetZoom()) + pg._fe61_.X, (int)(xy[i + 1] * pg.GetZoom()) + pg._fe61_.Y, 0) });
            BehindLicence.WaitFor(() => false, 300);
        }

        static void Click(Form dlg, string button)
        {
            dlg.BeginInvoke(new Action(() => dlg.Controls.Find(button, true).OfType<Button>().Concat(dlg.Controls.OfType<Button>().Where(b => b.Text == button)).First().PerformClick()));
        }

        static bool Answer(Form dlg)
        {
            switch (dlg.GetType().Name)
            {
                case "TemplateManagementDialog":
                    ((ValdeVan.FluidTools.Config.Controls.Templates.TemplateManagementDialog)dlg).FileName = template;
                    dlg.DialogResult = DialogResult.OK;
                    return true;
                case "InsertTableDialog":
                    ((NumericUpDown)dlg.Controls.Find("numericColumns", true)[0]).Value = 3;
                    ((NumericUpDown)dlg.Controls.Find("numericRows", true)[0]).Value = 2;
                    dlg.DialogResult = DialogResult.OK;
                    return true;
                case "Terminalauswahldialog":
                    dlg.Controls.OfType<ComboBox>().First().Text = "X1";
                    dlg.DialogResult = DialogResult.OK;
                    return true;
                case "ElectricalTerminalDialog":
                    dlg.BeginInvoke(new Action(() =>
                    {
                        ((Button)dlg.Controls.Find("_f12c6_", true)[0]).PerformClick();
                        ((Button)dlg.Controls.Find("ButtonOK", true)[0]).PerformClick();
                    }));
                    return true;
                case "CableSymbolDialog":
                    dlg.BeginInvoke(new Action(() =>
                    {
                        ((RadioButton)dlg.Controls.Find("radioButtonCable", true)[0]).Checked = true;
                        ((Button)dlg.Controls.Find("buttonNewCable", true)[0]).PerformClick();
                        ((Button)dlg.Controls.Find("ButtonOK", true)[0]).PerformClick();
                    }));
                    return true;
                case "DlgDesignation5":
                    dlg.Controls.OfType<TextBox>().First().Text = "X1";
                    dlg.Controls.OfType<NumericUpDown>().First().Value = 3;
                    dlg.BeginInvoke(new Action(() => dlg.Controls.OfType<Button>().First().PerformClick()));
                    return true;
                case "FlexListPropertiesDialog":
                case "EditTableDialog":
                case "ImportDXFDlg":
                    dlg.DialogResult = DialogResult.OK;
                    return true;
                case "TablePropertiesDialog":
                    // its settings are read when the window is activated (no window manager activates it here)
                    dlg.BeginInvoke(new Action(() => typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { EventArgs.Empty })));
                    Click(dlg, "ButtonOK");
                    return true;
                case "ExportForm":
                    ((RadioButton)dlg.Controls.Find("radioButton_" + format, true)[0]).Checked = true;
                    if (project)
                    {
                        ((CheckBox)dlg.Controls.Find("checkBox_exportProject", true)[0]).Checked = true;
                        ((CheckBox)dlg.Controls.Find("checkBox_multiPageTiff", true)[0]).Checked = true;
                        ((Button)dlg.Controls.Find("buttonSelectAll", true)[0]).PerformClick();
                    }
                    Click(dlg, "ButtonOK");
                    return true;
                case "DialogForm":
                    if (dlg.Text == "Open")
                        dlg.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = openFile;
                    Click(dlg, dlg.Text == "Open" ? "Open" : "Save");
                    return true;
            }
            return dlg.GetType().Name == "CancellableProgressDialog";
        }

        // The texts of the components the code generates for the page's lists and tables (as for print and export).
        internal static string[] Generated(FTCircuit circ)
        {
            bool changed;
            return FTCircuit.RunGenerationSteps(circ.Clone(false, false, false), circ, null, null, out changed, null, null, null, 8.0, null, new FlexListAdapterFactory())
                .Cast<FTComponent>().Where(c => c.ClassType == FTObject.ObjectType.Text).Select(c => string.Join("", c.GraphProps.text_box.TextLines)).ToArray();
        }

        // Insert > parts list: the standard template the template dialog offers (shipped beside the program), a press in
        // the page places the list; its rows are the drawing's components (FlexList engine), and a renamed component
        // shows after the code's refresh.
        [Fact]
        public void PartsListLandsInThePageWithTheComponentsAsRows()
        {
            BehindLicence.Run(f =>
            {
                DrawingView pg = Open(f);
                Assert.True(BehindLicence.WaitFor(() => (template = GalriVia.Options.SystemOptionsBase.ListTemplates.Value.AllNodes.Select(n => n.Data)
                    .OfType<TemplateSubFile>().Select(t => t.FileName).FirstOrDefault()) != null));
                BehindLicence.Click(f, "barButtonItemInsertPartsList");
                Press(pg, 20, 20);
                FTComponent list = pg._fdac_.Components.Cast<FTComponent>().Single(c => c.ClassType == FTObject.ObjectType.Table);
                Assert.NotNull(list.GraphProps.text_box.FlexList);
                Assert.Contains("~TitleListProperties: FlexListPropertiesDialog", BehindLicence.Dialogs);
                Assert.Subset(Generated(pg._fdac_).ToHashSet(), new[] { "1A1", "1V1", "0Z1" }.ToHashSet());
                pg._fdac_.Components.Cast<FTComponent>().First(c => c.designation == "1V1").designation = "1V9";
                Assert.Contains("1V9", Generated(pg._fdac_));
                Assert.DoesNotContain("1V1", Generated(pg._fdac_));
            });
        }

        // Insert > tube list: the drawing's tubes that carry a designation and are marked for the lists are its rows
        // (the list's template beside the program), each with the components at its two ends.
        [Fact]
        public void TubeListLandsInThePageWithTheDesignatedTubesAsRows()
        {
            BehindLicence.Run(f =>
            {
                DrawingView pg = Open(f);
                int n = 0;
                foreach (FTConnector con in pg._fdac_.Components.Cast<FTComponent>().SelectMany(c => c.GetAllConnectors()).Where(c => c.line != null))
                {
                    con.line.designation = "T" + ++n;
                    con.line.display_in_tube_or_wiring_lists = true;
                }
                BehindLicence.Click(f, "barButtonItemInsertTubeList");
                Press(pg, 20, 20);
                Assert.Contains("~MenuItemDrawPneumaticTubeList: TablePropertiesDialog", BehindLicence.Dialogs);
                string rows = string.Join("|", Generated(pg._fdac_));
                Assert.Contains("|1|T2|.1|0Z1|.1|1V1|2|T1|.1|1V1|.1|1A1", rows);
            });
        }

        // Insert > terminal diagram on the lamp circuit with terminals: Insert > terminal pressed onto the line from 1G1 to
        // 1S1, in its properties a new terminal strip X1 (three places); Insert > terminals of X1 pressed onto the line from
        // 1H1 to 1G1. The diagram of X1 (the strip its dialog offers) has a row a terminal, with the components at its sides.
        [Fact]
        public void TerminalDiagramHasTheStripsTerminalsAsRows()
        {
            BehindLicence.Run(f =>
            {
                DrawingView pg = Open(f, "lamp-circuit.circ");
                pg.Zoom(1.0, false);
                BehindLicence.Click(f, "barButtonItemInsertTerminal");
                At(pg, 90, 60);
                BehindLicence.Click(f, "ribbonButtonInsertMulitpleTerminals");
                At(pg, 120, 140);
                BehindLicence.Click(f, "barButtonItemInsertTerminalDiagram");
                At(pg, 300, 20);
                Assert.Contains("~TitleTerminalAssignmentDiagramProperties: TablePropertiesDialog", BehindLicence.Dialogs);
                string[] rows = Generated(pg._fdac_);
                Assert.Subset(rows.ToHashSet(), new[] { "X1", "1G1", "1S1", "1H1" }.ToHashSet());
                Assert.DoesNotContain("#", rows);
            });
        }

        // Insert > cable drawn across the lamp circuit's lines 1S1-1H1 and 1H1-1G1, pressed to select it; in its
        // properties the connection is a cable, a new cable X1 of three wires (the dialog gives the symbol its wires).
        // The cable list has X1's row (its wires, those used, the components at their ends), the wiring list a row a wire.
        [Fact]
        public void CableAndWiringListsHaveTheCablesRows()
        {
            BehindLicence.Run(f =>
            {
                DrawingView pg = Open(f, "lamp-circuit.circ");
                pg.Zoom(1.0, false);
                BehindLicence.Click(f, "barButtonItemInsertCable");
                At(pg, 200, 40, 200, 160);
                At(pg, 200, 100);
                BehindLicence.Click(f, "barButtonItemObjectProperties");
                BehindLicence.Click(f, "barButtonItemInsertCableList");
                At(pg, 300, 200);
                BehindLicence.Click(f, "barButtonItemInsertWiringList");
                At(pg, 300, 20);
                Assert.Contains("~ElectricCableSymbol: CableSymbolDialog", BehindLicence.Dialogs);
                string rows = string.Join("|", Generated(pg._fdac_));
                Assert.Contains("|X1|3|2|1S1|1H1|1G1|", rows);
                Assert.Contains("|1|2|.1|1G1|.2|1H1|2|1|.1|1S1|.2|1H1", rows);
            });
        }

        // Insert > table: the size given in the insert dialog, a press in the page places the table with its cells.
        [Fact]
        public void TableLandsInThePageWithTheChosenSize()
        {
            BehindLicence.Run(f =>
            {
                DrawingView pg = Open(f);
                BehindLicence.Click(f, "barButtonItemInsertTable");
                Press(pg, 60, 20);
                FTComponent table = pg._fdac_.Components.Cast<FTComponent>().Single(c => c.ClassType == FTObject.ObjectType.Table);
                Assert.Equal(3, table.GraphProps.text_box.TableLink.table.Columns.Count);
                Assert.Equal(2, table.GraphProps.text_box.TableLink.table.Rows.Count);
                Assert.Equal(6, Generated(pg._fdac_).Length);
            });
        }

        // Insert > edit list (and the other toggles, here scaling): a click on the ribbon's check item turns the mode on,
        // the next one off, and the check item shows the mode.
        [Fact]
        public void EditListAndScaleToggleOnAndOff()
        {
            BehindLicence.Run(f =>
            {
                Open(f);
                foreach (bool on in new[] { true, false })
                {
                    BehindLicence.Click(f, "barCheckItemEditList");
                    BehindLicence.Click(f, "barCheckItemAllowScale");
                    Assert.Equal(new[] { on, on, on, on }, new[] { f._f1a9b_, f._f1a54_.GetRibbonElement("barCheckItemEditList").Checked,
                        f._f1a98_, f._f1a54_.GetRibbonElement("barCheckItemAllowScale").Checked });
                }
            });
        }

        // File > export, size in pixels: a resolution of 0 typed into its box is taken without an error.
        [Fact]
        public void ExportDialogTakesAZeroResolutionInPixelMode()
        {
            BehindLicence.Run(f =>
            {
                Open(f);
                Exception typed = null;
                bool answered = false, focused = false;
                BehindLicence.Answer = dlg =>
                {
                    if (dlg.GetType().Name != "ExportForm")
                        return false;
                    ((RadioButton)dlg.Controls.Find("radioButton_checkPixel", true)[0]).Checked = true;
                    TextBox resolution = (TextBox)dlg.Controls.Find("textBoxResolution", true)[0];
                    resolution.Focus();
                    focused = resolution.Focused;
                    try { resolution.Text = "0"; } catch (Exception ex) { typed = ex; }
                    dlg.DialogResult = DialogResult.Cancel;
                    return answered = true;
                };
                BehindLicence.Click(f, "barButtonItemFileExport");
                Assert.True(BehindLicence.WaitFor(() => answered));
                Assert.True(focused);
                Assert.Null(typed);
            });
        }

        // File > export with no drawing does nothing; with the drawing a PNG of the page is written, the same file the
        // command-line converter writes for the drawing.
        [Fact]
        public void ExportOfThePageWritesWhatTheConverterWrites()
        {
            BehindLicence.Run(f =>
            {
                BehindLicence.Click(f, "barButtonItemFileExport");
                Assert.DoesNotContain(BehindLicence.Dialogs, d => !d.Contains("corrupted"));
                Open(f);
                format = "png";
                BehindLicence.Click(f, "barButtonItemFileExport");
                Assert.True(BehindLicence.WaitFor(() => File.Exists(Path.Combine(Folder, "valve-circuit.png"))));
            });
            byte[] png = File.ReadAllBytes(Path.Combine(Folder, "valve-circuit.png"));
            File.Delete(Path.Combine(Folder, "valve-circuit.png"));
            Convert("valve-circuit.circ", "PNG");
            Assert.Equal(png, File.ReadAllBytes(Path.Combine(Folder, "valve-circuit.png")));
        }

        // The command-line converter on a file of the folder, in an application domain of its own.
        static void Convert(string file, string format)
        {
            AppDomain converter = AppDomain.CreateDomain("converter", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                converter.SetData("args", new[] { "-in=" + Path.Combine(Folder, file), "-format=" + format });
                converter.DoCallBack(Convert);
            }
            finally
            {
                AppDomain.Unload(converter);
            }
        }

        static void Convert()
        {
            string message, bin = AppDomain.CurrentDomain.BaseDirectory;
            Assert.True(VeldeVio.Exporter.Run((string[])AppDomain.CurrentDomain.GetData("args"), Path.Combine(bin, "db/lang.db"), Path.Combine(bin, "bin/compat.kb"), "FluidDraw Professional", "7.0.0.0", out message), message);
        }

        // the dialog's format, the converter's format, the files written
        static readonly string[][] ProjectExports = { new[] { "pdf", "PDF", "two-pages.pdf" }, new[] { "tif", "MTIFF", "two-pages.tif" },
            new[] { "png", "PNG", "two-pages.png", "two-pages_2.png" } };

        // File > export of the open project, its pages checked in the export dialog, one export after the other: PDF
        // puts both pages into one file, TIFF (multi-page) into one TIFF, PNG writes a file a page; each as the
        // command-line converter writes them for the project (the PDF with as many pages).
        [Fact]
        public void ExportOfTheProjectWritesWhatTheConverterWrites()
        {
            BehindLicence.Run(f =>
            {
                BehindLicence.Answer = Answer;
                project = true;
                foreach (string[] job in ProjectExports)
                {
                    format = job[0];
                    BehindLicence.Click(f, "barButtonItemFileExport");
                    Assert.True(BehindLicence.WaitFor(() => job.Skip(2).All(n => File.Exists(Path.Combine(Folder, n)))
                        && !Application.OpenForms.OfType<ValdeVan.Common.Controls.CancellableProgressDialog>().Any(), 60000), format);
                }
            }, false, Project());
            Assert.Empty(Directory.GetFiles(Folder, "*.tmp"));
            foreach (string[] job in ProjectExports)
            {
                string[] files = job.Skip(2).ToArray();
                byte[][] written = files.Select(n => File.ReadAllBytes(Path.Combine(Folder, n))).ToArray();
                foreach (string n in files)
                    File.Delete(Path.Combine(Folder, n));
                Convert("two-pages.prj", job[1]);
                byte[][] converted = files.Select(n => File.ReadAllBytes(Path.Combine(Folder, n))).ToArray();
                if (job[0] == "pdf")
                {
                    Assert.Equal(2, Pages(written[0]));
                    Assert.Equal(Pages(converted[0]), Pages(written[0]));
                }
                else
                    Assert.Equal(converted, written);
            }
        }

        // The example project in the test's folder.
        static string Project()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            Directory.CreateDirectory(Folder);
            foreach (string name in new[] { "two-pages.prj", "valve-circuit.circ", "lamp-circuit.circ" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_ValdeVan/examples", name), Path.Combine(Folder, name));
            return Path.Combine(Folder, "two-pages.prj");
        }

        // File > save as symbol library on the open project: the library named in the save dialog holds the project's
        // pages with their symbols, and on the code's question the library window opens it.
        [Fact]
        public void SaveAsSymbolLibraryOpensTheProjectsSymbolsInTheLibraryWindow()
        {
            BehindLicence.Run(f =>
            {
                string lib = Path.Combine(Folder, "symbols.lib");
                BehindLicence.Answer = dlg =>
                {
                    if (BehindLicence.Dialogs.Last().EndsWith("~QuestionAddNewLibraryToLibraryWindow"))
                        dlg.DialogResult = DialogResult.Yes;
                    else if (dlg.GetType().Name != "DialogForm")
                        return Answer(dlg);
                    else
                    {
                        dlg.Controls.OfType<ComboBox>().First(c => c.Text.EndsWith(".lib")).Text = lib;
                        Click(dlg, "Save");
                    }
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemSaveAsSymbolLibrary");
                Assert.True(BehindLicence.WaitFor(() => f.libraryWindow.GetSelectedLibrary()?.file_name == lib));
                Assert.Equal(new[] { "0Z1", "1A1", "1G1", "1H1", "1S1", "1V1" }, f.libraryWindow.GetSelectedLibrary().GetAllCircuits()
                    .SelectMany(c => c.Components.Cast<FTComponent>()).Select(c => c.designation).OrderBy(d => d));
            }, false, Project());
        }

        // The number of a PDF's pages (their content streams).
        static int Pages(byte[] pdf)
        {
            return System.Text.RegularExpressions.Regex.Matches(System.Text.Encoding.GetEncoding(28591).GetString(pdf), @"/Contents \d+ 0 R").Count;
        }

        // File > import DXF: the DXF the export wrote comes in as a page with its graphics; a file that is not DXF ends in
        // the code's message.
        [Fact]
        public void DxfImportBringsTheExportedDrawingInAsGraphics()
        {
            BehindLicence.Run(f =>
            {
                DrawingView pg = Open(f);
                format = "dxf";
                BehindLicence.Click(f, "barButtonItemFileExport");
                openFile = Path.Combine(Folder, "valve-circuit.dxf");
                Assert.True(BehindLicence.WaitFor(() => File.Exists(openFile)));
                BehindLicence.Click(f, "barButtonItemImportDXF");
                Assert.NotSame(pg, f._f1aca_);
                Assert.Equal(openFile, f._f1aca_._fdac_.file_name);
                Assert.True(f._f1aca_._fdac_.Components.Count >= 4, "the three symbols and the lines");
                File.WriteAllText(openFile = Path.Combine(Folder, "notes.txt"), "no drawing");
                BehindLicence.Click(f, "barButtonItemImportDXF");
                Assert.True(BehindLicence.WaitFor(() => BehindLicence.Dialogs.Any(d => d.Contains("~MessageFailedToLoadFile"))));
            });
        }

        // File > page setup, print preview and print: on a machine with a printer the preview shows the page; without one
        // (as here) the commands end on their own check, with no dialog and no error.
        [Fact]
        public void PrintPreviewShowsThePageOrEndsWithoutAPrinter()
        {
            BehindLicence.Run(f =>
            {
                Open(f);
                BehindLicence.Answer = dlg => { if (dlg is PrintPreviewDialog) dlg.DialogResult = DialogResult.Cancel; return dlg is PrintPreviewDialog; };
                BehindLicence.Click(f, "barButtonItemFilePrintPreview");
                bool printer = System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0;
                Assert.Equal(printer, BehindLicence.Dialogs.Any(d => d.EndsWith("PrintPreviewDialog")));
                if (!printer)
                {
                    BehindLicence.Click(f, "barButtonItemFilePrintPageSetup");
                    BehindLicence.Click(f, "barButtonItemPrint");
                    Assert.DoesNotContain(BehindLicence.Dialogs, d => !d.Contains("corrupted"));
                }
            });
        }
    }
}
