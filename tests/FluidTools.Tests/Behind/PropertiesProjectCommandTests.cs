using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalriVia;
using Xunit;

namespace FluidTools.Tests.Behind
{
    /// <summary>
    /// The properties, page and project commands (Start, Page and Project pages of the ribbon), each by its click behind
    /// the licence check, on the example two-page project (a copy: opening writes lock files beside it).
    /// </summary>
    public class PropertiesProjectCommandTests
    {
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "PropertiesProjectCommandTests");

        static string Project()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            Directory.CreateDirectory(Folder);
            foreach (string name in new[] { "valve-circuit.circ", "lamp-circuit.circ", "two-pages.prj" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_ValdeVan/examples", name), Path.Combine(Folder, name));
            return Path.Combine(Folder, "two-pages.prj");
        }

        /// <summary>Waits until the project given at the start is open, its first page in the active window.</summary>
        static void Ready(MainFrame f)
        {
            Assert.True(BehindLicence.WaitFor(() => f._f1a5f_ != null && f._f1aca_ != null && !Application.OpenForms.Cast<Form>().Any(o => o.Modal), 30000), "the project opens");
        }

        static FTComponent Component(MainFrame f, string designation)
        {
            return f._f1aca_._fdac_.Components.Cast<FTComponent>().First(c => c.designation == designation);
        }

        static T Find<T>(Form dlg, string name) where T : Control
        {
            return (T)dlg.Controls.Find(name, true).First();
        }

        static bool Press(Form dlg, string button)
        {
            IButtonControl b = button == null ? dlg.AcceptButton : dlg.Controls.Find(button, true).OfType<IButtonControl>().FirstOrDefault();
            if (b != null)
                dlg.BeginInvoke(new Action(() => b.PerformClick()));
            return b != null;
        }

        /// <summary>A saved file's text, unpacked where the program wrote it compressed.</summary>
        static string Saved(string name) { return BehindLicence.Text(Path.Combine(Folder, name)); }

        static string Message(Form dlg)
        {
            return BehindLicence.Field(dlg, "msgbox_text") as string;
        }

        /// <summary>Opens the selected component's properties by the ribbon and answers its dialog with the designation and the button.</summary>
        static void Properties(MainFrame f, FTComponent comp, string designation, string button, DialogResult question = DialogResult.No)
        {
            comp.SelectObject();
            BehindLicence.Answer = dlg =>
            {
                if (Message(dlg) != null)
                {
                    dlg.DialogResult = question;
                    return true;
                }
                if (dlg.GetType().Name != "ObjectPropertiesDialog")
                    return false;
                Find<TextBox>(dlg, "_f9e1_").Text = designation;
                return Press(dlg, button);
            };
            BehindLicence.Click(f, "barButtonItemObjectProperties");
            Assert.True(BehindLicence.WaitFor(() => !Application.OpenForms.Cast<Form>().Any(o => o.Modal)));
        }

        // Start > object properties: the component's dialog opens with its designation; OK writes a changed designation
        // back into the drawing and, saved, into its file; Cancel leaves it; a designation another component has is
        // asked about, and No keeps the old one.
        [Fact]
        public void ComponentPropertiesOkWritesTheDesignationCancelLeavesIt()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                FTComponent valve = Component(f, "1V1");
                Properties(f, valve, "1V7", "ButtonOK");
                Assert.Equal("1V7", valve.designation);
                Properties(f, valve, "1V8", "ButtonCancel");
                Assert.Equal("1V7", valve.designation);
                Properties(f, valve, "1A1", "ButtonOK");
                Assert.Contains(BehindLicence.Dialogs, d => d.Contains("~QuestionAcceptDuplicatedIdentificationLabel"));
                Assert.Equal("1V7", valve.designation);
                Assert.Equal(3, BehindLicence.Dialogs.Count(d => d.EndsWith("ObjectPropertiesDialog") && d.Contains("~TitleObjectProperties")));
                BehindLicence.Answer = null;
                BehindLicence.Click(f, "barButtonItemSave");
                Assert.True(BehindLicence.WaitFor(() => Saved("valve-circuit.circ").Contains("1V7")), "the saved page has the new designation");
            }, true, Project());
        }

        // Page > circuit size opens the page's properties on the paper size; a user size given there is the page's
        // size after OK, and in the saved file. Page > properties opens the same dialog; OK with an empty description
        // gives the dialog's message and applies nothing, Cancel leaves the page as it was. (A size of 0 is checked by
        // no code of the dialog.)
        [Fact]
        public void PageSizeIsAppliedByOkAndLeftByCancel()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                FTCircuit circ = f._f1aca_._fdac_;
                string tab = null;
                BehindLicence.Answer = dlg =>
                {
                    tab = Find<TabControl>(dlg, "_f2a77_").SelectedTab.Name;
                    Find<RadioButton>(dlg, "_f2a7b_").Checked = true;
                    Find<TextBox>(dlg, "_f1890_").Text = "500";
                    Find<TextBox>(dlg, "_f188f_").Text = "300";
                    return Press(dlg, "ButtonOK");
                };
                BehindLicence.Click(f, "barButtonItemPageCircuitSize");
                Assert.True(BehindLicence.WaitFor(() => circ._f26b1_._f1da9_ == 500 && circ._f26b1_._f34b3_ == 300), "the page is 500 x 300");
                Assert.Equal("_f2a7a_", tab);
                Form page = null;
                BehindLicence.Answer = dlg =>
                {
                    if (Message(dlg) != null)
                    {
                        Press(page, "ButtonCancel");
                        return false;
                    }
                    page = dlg;
                    tab = Find<TabControl>(dlg, "_f2a77_").SelectedTab.Name;
                    Find<TabControl>(dlg, "_f2a77_").SelectedTab = (TabPage)dlg.Controls.Find("_f2a7a_", true)[0];
                    Find<TextBox>(dlg, "_f1890_").Text = "100";
                    Find<TextBox>(dlg, "_f413_").Text = "";
                    return Press(dlg, "ButtonOK");
                };
                BehindLicence.Click(f, "barButtonItemPageProperties");
                BehindLicence.WaitFor(() => !Application.OpenForms.Cast<Form>().Any(o => o.Modal));
                Assert.Equal("_f2a78_", tab);
                Assert.Contains(BehindLicence.Dialogs, d => d.Contains("~MessageDescriptionExistsEnterNewDescription"));
                Assert.Equal(500, circ._f26b1_._f1da9_);
                BehindLicence.Answer = null;
                BehindLicence.Click(f, "barButtonItemSave");
                Assert.True(BehindLicence.WaitFor(() => Saved("valve-circuit.circ").Contains("\"500\"") && Saved("valve-circuit.circ").Contains("\"300\"")), "the saved page has the size");
            }, true, Project());
        }

        // Page > properties, attributes tab: the action button of the page's own attribute deletes its row, and OK leaves
        // the attribute out of the page; the greyed inherit boxes take no click (the own attribute stays the page's, the
        // project's stays inherited).
        [Fact]
        public void PageAttributeIsDeletedByItsActionButton()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                FTCircuit circ = f._f1aca_._fdac_;
                circ.UserAttributes = new System.Collections.Generic.List<FTComponent.ComponentAttribute> { new FTComponent.ComponentAttribute("Customer", "ACME", ""), new FTComponent.ComponentAttribute("Tmp", "x", "") };
                f._f1a5f_.circuit_tree.UserAttributes = new System.Collections.Generic.List<FTComponent.ComponentAttribute> { new FTComponent.ComponentAttribute("Site", "Hall 2", "") };
                string[] shown = null;
                BehindLicence.Answer = dlg =>
                {
                    Find<TabControl>(dlg, "_f2a77_").SelectedTab = (TabPage)dlg.Controls.Find("_f2a78_", true)[0];
                    DataGridView grid = Find<DataGridView>(dlg, "_f2a72_");
                    Func<string, int> row = name => grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == name).Index;
                    foreach (string name in new[] { "Customer", "Site", "Customer", "Site" })
                        ClickCell(grid, 3, row(name));
                    ClickCell(grid, 2, row("Tmp"));
                    shown = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value + "=" + r.Cells[3].Value).ToArray();
                    return Press(dlg, "ButtonOK");
                };
                BehindLicence.Click(f, "barButtonItemPageProperties");
                Assert.True(BehindLicence.WaitFor(() => !Application.OpenForms.Cast<Form>().Any(o => o.Modal)));
                Assert.Equal(new[] { "Customer=", "Site=True" }, shown);
                Assert.Equal(new[] { "Customer" }, circ.UserAttributes.Where(a => !a.inherited).Select(a => a.name));
            }, true, Project());
        }

        /// <summary>A click of the mouse on a grid's cell, as the grid gets it (down, up, click).</summary>
        static void ClickCell(DataGridView grid, int column, int row)
        {
            System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            foreach (string name in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                grid.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(MouseEventArgs) }, null)
                    .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0) });
            BehindLicence.WaitFor(() => false, 100);
        }

        // Page > drawing frame and Project > drawing frame open the properties of the page and of the project on their
        // drawing frame page; Page > language and Project > language on their language page. The page's layers tab
        // shows whether it inherits the project's layers.
        [Fact]
        public void DrawingFrameAndLanguageOpenOnTheirPages()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<bool> inherits = new System.Collections.Generic.List<bool>();
                BehindLicence.Answer = dlg =>
                {
                    seen.Add(dlg.Text + " " + Find<TabControl>(dlg, "_f2a77_").SelectedTab.Name);
                    inherits.Add(Find<CheckBox>(dlg, "_f2ab4_").Checked);
                    dlg.DialogResult = DialogResult.Cancel;
                    return true;
                };
                foreach (string item in new[] { "barButtonItemPageDrawingFrame", "barButtonItemProjectDrawingFrame", "barButtonItemPageLanguage", "barButtonItemProjectLanguage" })
                    BehindLicence.Click(f, item);
                Assert.Equal(new[] { "~MenuItemCircuitPage _f2a9d_", "~TitleProject _f2a9d_", "~MenuItemCircuitPage _f2519_", "~TitleProject _f2519_" }, seen);
                Assert.True(inherits[0], "the page's layers tab shows that the page inherits the project's layers (no inherit=\"false\" in its file)");
            }, true, Project());
        }

        // Page > check circuit: a page without faults gives the code's message; a designation two components have, and
        // objects outside the drawing area, are listed as findings, and OK keeps their marks (the duplicate's on both
        // components).
        [Fact]
        public void CheckCircuitListsItsFindings()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                BehindLicence.Click(f, "barButtonItemPageCheckCircuit");
                Assert.Contains(BehindLicence.Dialogs, d => d.Contains("~MessageNoDrawingWarning"));
                FTComponent valve = Component(f, "1V1"), cylinder = Component(f, "1A1");
                Properties(f, valve, "1A1", "ButtonOK", DialogResult.Yes);
                Assert.Equal("1A1", valve.designation);
                FTCircuit circ = f._f1aca_._fdac_;
                circ._f26b1_._f1da9_ = circ._f26b1_._f34b3_ = 5;
                string[] listed = null;
                BehindLicence.Answer = dlg =>
                {
                    CheckedListBox list = dlg.Controls.OfType<CheckedListBox>().FirstOrDefault();
                    if (list == null)
                        return false;
                    listed = list.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                    return Press(dlg, null);
                };
                BehindLicence.Click(f, "barButtonItemPageCheckCircuit");
                Assert.True(listed != null, string.Join("|", BehindLicence.Dialogs));
                Assert.Contains("~MessageDrawingWarningDuplicatedIdentificationLabels (2)", listed);
                Assert.Contains(listed, l => l.StartsWith("~MessageDrawingWarningObjectsOutsideDrawingArea"));
                Assert.True(BehindLicence.WaitFor(() => !Application.OpenForms.Cast<Form>().Any(o => o.Modal)));
                foreach (FTComponent c in new[] { valve, cylinder })
                    Assert.True(c.GraphProps._f352d_(FTComponent.ComponentGraphics.SpecialState.DoubleIds), c.designation + " is marked a duplicate");
                Assert.Contains(circ.Components.Cast<FTComponent>(), c => c.GraphProps._f352d_(FTComponent.ComponentGraphics.SpecialState.Outside));
            }, true, Project());
        }

        // Project > renumber pages: the pages are numbered by the rule of the dialog (prefix, start number).
        [Fact]
        public void RenumberPagesOfTheProject()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                BehindLicence.Answer = dlg =>
                {
                    if (dlg.GetType().Name != "PageNumberingDialog")
                        return false;
                    dlg.Controls.OfType<TextBox>().First().Text = "P";
                    dlg.Controls.OfType<NumericUpDown>().First().Value = 5;
                    return Press(dlg, null);
                };
                BehindLicence.Click(f, "barButtonItemProjectRenumberPages");
                Assert.True(BehindLicence.WaitFor(() => f._f1a5f_.circuit_tree.Cast<FTCircuit>().Select(c => c._f2e30_).SequenceEqual(new[] { "P5", "P6" })), "the pages are P5 and P6");
            }, true, Project());
        }

        // Project > add file (the classic menu's Project menu; the ribbon has no such item): the drawing chosen in the
        // file dialog becomes a page of the project with its description; a cancelled file dialog adds nothing.
        [Fact]
        public void AddFileTakesAnExistingDrawingIntoTheProject()
        {
            string project = Project();
            File.WriteAllText(Path.Combine(Folder, "extra.circ"), File.ReadAllText(Path.Combine(Folder, "valve-circuit.circ")).Replace("name=\"Valve circuit\"", "name=\"Extra page\""));
            BehindLicence.Run(f =>
            {
                Ready(f);
                string extra = Path.Combine(Folder, "extra.circ");
                ToolStripMenuItem add = (ToolStripMenuItem)BehindLicence.Field(f, "MenuItemAddFile");
                BehindLicence.Answer = dlg => { dlg.DialogResult = DialogResult.Cancel; return true; };
                add.PerformClick();
                Assert.Equal(2, f._f1a5f_.circuit_tree.Cast<FTCircuit>().Count());
                BehindLicence.Answer = dlg => BehindLicence.FileDialog(dlg, extra);
                add.PerformClick();
                Assert.True(BehindLicence.WaitFor(() => f._f1a5f_.circuit_tree.Cast<FTCircuit>().Count() == 3), string.Join("|", BehindLicence.Dialogs));
                FTCircuit page = f._f1a5f_.circuit_tree.Cast<FTCircuit>().Last();
                Assert.Equal(extra, page.file_name);
                Assert.Equal("Extra page", page.description);
                Assert.True(f._f1a5f_._f2f49_, "the project is marked changed");
            }, true, project);
        }

        // Project > properties: the project's dialog opens with the project's values (its designation format the user's
        // defaults, which the project inherits); a description changed there is the project's after OK.
        [Fact]
        public void ProjectPropertiesOpenWithTheValuesAndOkAppliesThem()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                string shown = null;
                BehindLicence.Answer = dlg =>
                {
                    if (Message(dlg) != null)
                        return false;
                    shown = Find<TextBox>(dlg, "_f413_").Text;
                    Find<TextBox>(dlg, "_f413_").Text = "Renamed project";
                    return Press(dlg, "ButtonOK");
                };
                BehindLicence.Click(f, "barButtonItemProjectProperties");
                Assert.True(BehindLicence.WaitFor(() => f._f1a5f_.circuit_tree.text == "Renamed project"), string.Join("|", BehindLicence.Dialogs));
                Assert.Equal("Two-page project", shown);
            }, true, Project());
        }

        // Project > manage fixed position numbers (the menu item the ribbon's button performs; the ribbon shows the button
        // only where the licence grants the feature, which the program's own licence answer does not here), and the
        // project window's own command for them, open their dialog with the project's settings; OK applies the use of
        // fixed position numbers chosen there to the project, and the next opening shows it.
        [Fact]
        public void FixedPositionNumbersFromTheMenuAndTheProjectWindow()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                ToolStripMenuItem item = (ToolStripMenuItem)typeof(ProjectForm).GetField("menuItemManagePositionNumbers", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f._f1a93_);
                System.Collections.Generic.List<bool> shown = new System.Collections.Generic.List<bool>();
                BehindLicence.Answer = dlg =>
                {
                    CheckBox use = Find<CheckBox>(dlg, "checkBoxUseStaticPositionNumbers");
                    shown.Add(use.Checked);
                    use.Checked = true;
                    return Press(dlg, "buttonOK");
                };
                ((ToolStripMenuItem)BehindLicence.Field(f, "MenuItemManageFixedPosNo")).PerformClick();
                Assert.True(f._f1a5f_.StaticPosNo != null && f._f1a5f_.StaticPosNo.EvaluatePosNo, string.Join("|", BehindLicence.Dialogs));
                item.PerformClick();
                Assert.Equal(new[] { false, true }, shown);
            }, true, Project());
        }

        // Project > cross references: the management of the project's cross references opens.
        [Fact]
        public void CrossReferencesAreManaged()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                BehindLicence.Answer = dlg =>
                {
                    dlg.DialogResult = DialogResult.Cancel;
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemProjectManageCrossReferences");
                Assert.Contains(BehindLicence.Dialogs, d => d.EndsWith("ManageCrossReferences"));
            }, true, Project());
        }

        // Page > drawing levels and Project > drawing levels open the properties of the page and of the project on their
        // drawing layers tab; a layer hidden there (the page no longer taking its project's layers) is hidden in the
        // page's or the project's layers after OK, and the other's stay as they were.
        [Fact]
        public void DrawingLevelsOpenOnTheLayersTabAndOkAppliesThem()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                FTCircuit circ = f._f1aca_._fdac_;
                FTTreeNode root = f._f1a5f_.circuit_tree;
                System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
                int layer = 2;
                BehindLicence.Answer = dlg =>
                {
                    seen.Add(dlg.Text + " " + Find<TabControl>(dlg, "_f2a77_").SelectedTab.Name);
                    Find<CheckBox>(dlg, "_f2ab4_").Checked = false;
                    Find<Control>(dlg, "_f19ba_").Controls.OfType<DataGridView>().First().Rows[layer].Cells["LayerVisible"].Value = false;
                    return Press(dlg, "ButtonOK");
                };
                BehindLicence.Click(f, "barButtonItemPageDrawingLevels");
                Assert.True(BehindLicence.WaitFor(() => circ.DrawingLayers.Layers[2] != null && !circ.DrawingLayers.Layers[2].visible), string.Join("|", BehindLicence.Dialogs));
                Assert.False(circ.DrawingLayers.useLayerColors, "the page has layers of its own");
                layer = 3;
                BehindLicence.Click(f, "barButtonItemProjectDrawingLevels");
                Assert.True(BehindLicence.WaitFor(() => root.DrawingLayers.Layers[3] != null && !root.DrawingLayers.Layers[3].visible), string.Join("|", BehindLicence.Dialogs));
                Assert.Equal(new[] { "~MenuItemCircuitPage _f2574_", "~TitleProject _f2574_" }, seen);
                Assert.True(circ.DrawingLayers.Layers[3] == null || circ.DrawingLayers.Layers[3].visible, "the page's layer 3 is as it was");
                Assert.True(root.DrawingLayers.Layers[2] == null || root.DrawingLayers.Layers[2].visible, "the project's layer 2 is as it was");
            }, true, Project());
        }

        /// <summary>Answers renumbering: its settings dialog (object types unticked first: Next is refused) and each step, taken as proposed.</summary>
        static bool Renumber(Form dlg, System.Collections.Generic.List<string> steps)
        {
            if (dlg is RenumberDesignationsForm)
            {
                Find<CheckBox>(dlg, "checkBoxComponents").Checked = Find<CheckBox>(dlg, "checkBoxLines").Checked = false;
                steps.Add("next " + Find<Button>(dlg, "ButtonNext").Enabled);
                Find<CheckBox>(dlg, "checkBoxComponents").Checked = true;
                return Press(dlg, "ButtonNext");
            }
            if (!(dlg is RenumberStepDialog))
                return false;
            // the same window shows each step: each showing is answered
            Func<bool> step = () =>
            {
                steps.Add(dlg.Controls.OfType<Label>().ElementAt(2).Text + " > " + dlg.Controls.OfType<TextBox>().First().Text);
                return Press(dlg, null);
            };
            dlg.VisibleChanged += (s, e) => { if (dlg.Visible) step(); };
            return step();
        }

        // Page > renumber designations: its settings dialog (which refuses to go on without an object type), then each
        // component of the page in turn with its proposed designation, which OK gives it; Project > renumber
        // designations: one settings dialog for the project, then the components of both pages in turn (the project's
        // hidden page of virtual objects left out).
        [Fact]
        public void RenumberDesignationsOfThePageAndOfTheProject()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                System.Collections.Generic.List<string> steps = new System.Collections.Generic.List<string>();
                BehindLicence.Answer = dlg => Renumber(dlg, steps);
                BehindLicence.Click(f, "barButtonItemPageRenumberDesignations");
                Assert.True(BehindLicence.WaitFor(() => !Application.OpenForms.Cast<Form>().Any(o => o.Modal)));
                Assert.Equal(new[] { "next False", "1V1 > V1", "0Z1 > Z1", "1A1 > A1" }, steps);
                Assert.Equal(new[] { "A1", "V1", "Z1" }, f._f1aca_._fdac_.Components.Cast<FTComponent>().Select(c => c.designation).OrderBy(d => d));
                steps.Clear();
                FTCircuit hidden = f._f1a5f_._f43b6_(true);
                BehindLicence.Click(f, "barButtonItemProjectRenumberDesignations");
                Assert.True(BehindLicence.WaitFor(() => !Application.OpenForms.Cast<Form>().Any(o => o.Modal)));
                Assert.Equal(new[] { "next False", "V1 > V1", "Z1 > Z1", "A1 > A1", "1G1 > G1", "1S1 > S1", "1H1 > H1" }, steps);
                Assert.Equal(new[] { "G1", "H1", "S1" }, f._f1a5f_.GetAllCircuits()[1].Components.Cast<FTComponent>().Select(c => c.designation).OrderBy(d => d));
                Assert.Equal(2, BehindLicence.Dialogs.Count(d => d.EndsWith("RenumberDesignationsForm")));
                Assert.DoesNotContain(Application.OpenForms.OfType<DrawingView>(), w => w._fdac_ == hidden);
            }, true, Project());
        }

        // Page > manage terminal lists: the page's terminal strips (none); a new strip made there (an empty designation
        // is refused) is in the manager's list and offered by the terminal diagram. Project > manage cables: the
        // project's cables; a new cable made there is offered by the cable lists.
        [Fact]
        public void TerminalStripsAndCablesMadeInTheirManagersAreListed()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                FTCircuit circ = f._f1aca_._fdac_;
                FTProject prj = f._f1a5f_;
                System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
                string designation = "X5";
                BehindLicence.Answer = dlg =>
                {
                    if (dlg is ManageTerminalStrips)
                    {
                        // its grid is filled when the window is activated (no window manager activates it here)
                        dlg.BeginInvoke(new Action(() =>
                        {
                            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { EventArgs.Empty });
                            seen.Add(dlg.Text + " " + Find<DataGridView>(dlg, "_f16b4_").Rows.Count);
                            ((ToolStrip)dlg.Controls.Find("toolStrip2", true)[0]).Items["toolStripButtonNewTermStrip"].PerformClick();
                            seen.Add(string.Join(",", Find<DataGridView>(dlg, "_f16b4_").Rows.Cast<DataGridViewRow>().Select(r => ((string)r.Cells[0].Value).TrimStart('-'))));
                            Find<Button>(dlg, "ButtonOK").PerformClick();
                        }));
                        return true;
                    }
                    if (!(dlg is DlgDesignation5))
                        return false;
                    Button ok = dlg.Controls.OfType<Button>().First();
                    dlg.Controls.OfType<TextBox>().First().Text = "";
                    ok.PerformClick();
                    seen.Add(dlg.DialogResult + " " + dlg.Controls.OfType<Label>().First(l => l.ForeColor == System.Drawing.Color.Red).Text);
                    dlg.Controls.OfType<TextBox>().First().Text = designation;
                    dlg.Controls.OfType<NumericUpDown>().First().Value = 3;
                    dlg.BeginInvoke(new Action(() => ok.PerformClick()));
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemPageManageTerminalLists");
                Assert.True(BehindLicence.WaitFor(() => !Application.OpenForms.OfType<ManageTerminalStrips>().Any()));
                System.Collections.Generic.List<string> strips = new System.Collections.Generic.List<string>();
                FTCircuit.GetTerminalStripDesignations(prj, circ, "", -1, strips);
                designation = "W7";
                BehindLicence.Click(f, "barButtonItemProjectManageCable");
                Assert.True(BehindLicence.WaitFor(() => !Application.OpenForms.OfType<ManageTerminalStrips>().Any()));
                System.Collections.Generic.List<string> cables = new System.Collections.Generic.List<string>();
                FTCircuit.GetUniqueTerminalStripDesignations(prj, circ, "", cables);
                Assert.Equal(new[] { "~MenuItemManageTerminalStrips: 1  Valve circuit 0", "None ~MessageDesignationAlreadyExists", "X5",
                    "~MenuItemManageCables: Two-page project 0", "None ~MessageDesignationAlreadyExists", "W7" }, seen);
                // (with or without the sign of the electric designating system: a new cable's designation gets it when the
                // program next updates the designations, not at a fixed point)
                Assert.Contains(strips, d => d.TrimStart('-') == "X5");
                Assert.Contains(cables, d => d.TrimStart('-') == "W7");
            }, true, Project());
        }

        // Page > manage terminal lists: a strip's label typed as another row's label and declined at the question goes
        // back to the stored one, so OK leaves both strips their own labels.
        [Fact]
        public void ADeclinedDuplicateTerminalStripLabelIsNotSaved()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                FTCircuit circ = f._f1aca_._fdac_;
                string designation = "X5";
                BehindLicence.Answer = dlg =>
                {
                    if (dlg is ManageTerminalStrips)
                    {
                        dlg.BeginInvoke(new Action(() =>
                        {
                            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { EventArgs.Empty });
                            ToolStripItem add = ((ToolStrip)dlg.Controls.Find("toolStrip2", true)[0]).Items["toolStripButtonNewTermStrip"];
                            add.PerformClick();
                            designation = "X6";
                            add.PerformClick();
                            DataGridViewRow[] rows = Find<DataGridView>(dlg, "_f16b4_").Rows.Cast<DataGridViewRow>().ToArray();
                            rows.First(r => ((string)r.Cells[0].Value).TrimStart('-') == "X6").Cells[0].Value = rows.First(r => ((string)r.Cells[0].Value).TrimStart('-') == "X5").Cells[0].Value;
                            Find<Button>(dlg, "ButtonOK").PerformClick();
                        }));
                        return true;
                    }
                    if (!(dlg is DlgDesignation5))
                        return false;
                    dlg.Controls.OfType<TextBox>().First().Text = designation;
                    Button ok = dlg.Controls.OfType<Button>().First();
                    dlg.BeginInvoke(new Action(() => ok.PerformClick()));
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemPageManageTerminalLists");
                Assert.True(BehindLicence.WaitFor(() => !Application.OpenForms.OfType<ManageTerminalStrips>().Any()));
                Assert.Contains(BehindLicence.Dialogs, d => d.EndsWith("~QuestionAcceptDuplicatedIdentificationLabel"));
                Assert.Equal(new[] { "X5", "X6" }, circ.Components.Cast<FTComponent>().Where(c => c.ClassType == FTObject.ObjectType.TerminalStrip)
                    .Select(c => c.designation.TrimStart('-')).OrderBy(d => d));
            }, true, Project());
        }

        // Start > object properties of a potential marker that shares its target link with another (two potentials
        // inserted, linked as the dialog links them): a new identifier asks whether to rename the other one too; Cancel
        // there leaves the other's identifier and no page of the project locked.
        [Fact]
        public void CancellingTheRenameOfConnectedPotentialsLeavesNoPageLocked()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                DrawingView pg = f._f1aca_;
                f.Bounds = Screen.PrimaryScreen.WorkingArea;
                pg.WindowState = FormWindowState.Normal;
                pg.Bounds = pg.Parent.ClientRectangle;
                BehindLicence.WaitFor(() => false, 300);
                pg.Zoom(1.0, false);
                FTCircuit circ = pg._fdac_;
                int before = circ.Components.Count;
                BehindLicence.Answer = d => { d.DialogResult = Message(d) != null ? DialogResult.Yes : DialogResult.OK; return true; };
                BehindLicence.Click(f, "barButtonItemInsertPotential");
                DrawCommandTests.At(pg, 300, 400);
                BehindLicence.Click(f, "barButtonItemInsertPotential");
                DrawCommandTests.At(pg, 400, 400);
                FTComponent[] markers = circ.Components.Cast<FTComponent>().Skip(before).Where(c => c.ClassType == FTObject.ObjectType.TriConnector).ToArray();
                Assert.Equal(2, markers.Length);
                foreach (FTComponent m in markers)
                    m.SetAttribute(FTConst.AttrTarget, "<?>", "potential-link");
                string id = markers[1].GetAttributeValue(FTConst.AttrIdentifier);
                circ.DeselectAll();
                markers[0].SelectObject();
                BehindLicence.Answer = d =>
                {
                    if (Message(d) != null)
                        d.DialogResult = DialogResult.Cancel;
                    else if (d is EDrawPotential dlg)
                        dlg.BeginInvoke(new Action(() =>
                        {
                            ((TextBox)BehindLicence.Field(dlg, "textBoxID")).Text = "P9";
                            dlg.ButtonOK.PerformClick();
                        }));
                    else
                        return false;
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemObjectProperties");
                Assert.True(BehindLicence.WaitFor(() => !Application.OpenForms.Cast<Form>().Any(o => o.Modal)));
                Assert.Contains(BehindLicence.Dialogs, d => d.Contains("~QuestionRenameConnected"));
                Assert.Equal(id, markers[1].GetAttributeValue(FTConst.AttrIdentifier));
                Assert.All(f._f1a5f_.circuit_tree.Cast<FTCircuit>(), c => Assert.False(c._f2f45_, c.description + " is locked"));
            }, true, Project());
        }

        // Library > secondary reference designations: the user's designations of the symbols; one given there is the
        // symbol's designation after OK.
        [Fact]
        public void SecondaryReferenceDesignationsAreTheSymbolsAfterOk()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                string shown = null;
                BehindLicence.Answer = dlg =>
                {
                    DataGridViewRow row = dlg.Controls.OfType<DataGridView>().FirstOrDefault()?.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells[0].Value == "cylinder");
                    if (!(dlg is ManageReferenceDesignationsDlg) || row == null)
                        return false;
                    shown = (string)row.Cells[1].Value;
                    row.Cells[2].Value = "QZ";
                    return Press(dlg, null);
                };
                // the symbol specification shipped beside the program is empty: one symbol with its designation
                SharedResources.SymbolSpecification["cylinder"] = new SymbolSpec { name = "cylinder", designation = "MM", _designation_1 = "MM" };
                BehindLicence.Click(f, "barCheckItemManageReferenceDesignation");
                Assert.True(shown == "MM", string.Join("|", BehindLicence.Dialogs));
                Assert.Equal("QZ", SharedResources.SymbolSpecification["cylinder"].designation);
                Assert.Equal("QZ", GalriVia.Options.FTOptions.CustomDesignations.Value["cylinder"]);
            }, true, Project());
        }
    }
}
