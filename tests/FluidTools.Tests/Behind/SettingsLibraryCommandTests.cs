using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Controls.OptionsDialog;
using Xunit;

namespace FluidTools.Tests.Behind
{
    /// <summary>
    /// The settings, ribbon, library, window, help and catalogue commands, each by its ribbon click behind the licence
    /// check. The program keeps its options and ribbon layout in files under the user's settings folder: the tests keep
    /// it in a folder of their own, which outlives one start so that a second start reads it again.
    /// </summary>
    public class SettingsLibraryCommandTests
    {
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "settings-library-tests");
        static readonly string Config = Path.Combine(Dir, "config");

        /// <summary>A copy of the example valve circuit (opening a drawing writes a lock file beside it).</summary>
        static string Valve()
        {
            string copy = Path.Combine(Path.GetTempPath(), "settings-library-valve.circ");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_ValdeVan/examples/valve-circuit.circ"), copy, true);
            return copy;
        }

        /// <summary>Leaves a question to its default answer (No) and then cancels the dialog that asked it.</summary>
        static bool Cancel(Form asking)
        {
            if (asking != null)
                asking.BeginInvoke(new Action(() => asking.DialogResult = DialogResult.Cancel));
            return false;
        }

        static bool Press(Form dlg, string button)
        {
            IButtonControl b = button == null ? dlg.AcceptButton : (Button)dlg.Controls.Find(button, true).First();
            dlg.BeginInvoke(new Action(() => b.PerformClick()));
            return true;
        }

        /// <summary>Waits until the start has loaded the libraries (its progress box is closed).</summary>
        static void Ready(MainFrame f)
        {
            Assert.True(BehindLicence.WaitFor(() => f.libraryWindow._f1351_().Length > 0 && !Application.OpenForms.Cast<Form>().Any(o => o.Modal), 30000));
        }

        static void Isolated(params Action<MainFrame>[] starts)
        {
            if (Directory.Exists(Dir))
                Directory.Delete(Dir, true);
            Directory.CreateDirectory(Config);
            foreach (Action<MainFrame> start in starts)
                BehindLicence.RunIn(Dir, start, features: true);
        }

        static FTProject Active(MainFrame f) { return f.libraryWindow.GetSelectedLibrary(); }

        // Library page: a new library is created as a file and opens as a tab; a library of the program's data is
        // added, renamed, sorted, saved, locked and unlocked, and closed; a symbol folder opens as a tab.
        [Fact]
        public void LibrariesAreCreatedAddedRenamedSortedSavedLockedAndClosed()
        {
            Isolated(f =>
            {
                Ready(f);
                string lib = Path.Combine(Dir, "hyd.lib"), created = Path.Combine(Dir, "new.lib");
                File.WriteAllText(lib, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../004_ValdeVan/data/sym/hyd.lib"))
                    .Replace("<section type=\"circuits\" name=\"Hydraulics\" />", "<section type=\"circuits\" name=\"Valves\" /><section type=\"circuits\" name=\"Accumulators\" />"));
                BehindLicence.Answer = dlg => BehindLicence.FileDialog(dlg, created);
                BehindLicence.Click(f, "barButtonItemCreateNewLibrary");
                Assert.True(BehindLicence.WaitFor(() => Active(f)?.file_name == created), "the new library opens as a tab");
                Assert.True(File.Exists(created));
                // the same name again: the save dialog asks before it replaces the library; No keeps it
                BehindLicence.Answer = dlg => BehindLicence.FileDialog(dlg, created) || Cancel(dlg.Owner);
                BehindLicence.Click(f, "barButtonItemCreateNewLibrary");
                BehindLicence.WaitFor(() => !Application.OpenForms.Cast<Form>().Any(o => o.Modal));
                Assert.Contains(BehindLicence.Dialogs, d => d.Contains(created) && d.Contains("already exists"));
                Assert.Single(f.libraryWindow._f1351_(), p => p.file_name == created);
                BehindLicence.Answer = dlg => BehindLicence.FileDialog(dlg, lib);
                BehindLicence.Click(f, "barButtonItemAddExistingLibrary");
                Assert.True(BehindLicence.WaitFor(() => Active(f)?.file_name == lib), "the library opens as a tab");
                Assert.Equal(2, f.libraryWindow._f1351_().Count(p => p.file_name == lib || p.file_name == created));
                BehindLicence.Answer = dlg =>
                {
                    TextBox name = dlg.Controls.OfType<TextBox>().FirstOrDefault();
                    if (name == null)
                        return false;
                    name.Text = "Fluid power";
                    return Press(dlg, null);
                };
                BehindLicence.Click(f, "barButtonItemRenameLibrary");
                Assert.True(BehindLicence.WaitFor(() => Active(f).circuit_tree.text == "Fluid power"), "the library is renamed");
                BehindLicence.Click(f, "barButtonItemSortLibraryByAlphabet");
                Assert.Equal(new[] { "Accumulators", "Valves" }, Active(f).circuit_tree.TreeNodes.Select(n => n.text).ToArray());
                BehindLicence.Answer = dlg => { dlg.DialogResult = DialogResult.Yes; return true; };
                BehindLicence.Click(f, "barButtonItemSaveLibrary");
                Assert.Contains(BehindLicence.Dialogs, d => d.Contains("~QuestionSaveChanges"));
                string saved = BehindLicence.Text(lib);
                Assert.Contains("Fluid power", saved);
                Assert.True(saved.IndexOf("Accumulators") < saved.IndexOf("Valves"), "the sorted library is saved");
                BehindLicence.Click(f, "barButtonItemUnlockLibrary");
                Assert.True(Active(f)._f14_, "the library is locked");
                GalriVia.Options.FTOptions.OpenCommonLibraryWarning.Value = true;
                BehindLicence.Click(f, "barButtonItemEditLibrary");
                Assert.False(Active(f)._f14_, "the library is editable again");
                BehindLicence.Click(f, "barButtonItemCloseActiveLibrary");
                Assert.DoesNotContain(f.libraryWindow._f1351_(), p => p.file_name == lib);
                BehindLicence.Answer = dlg =>
                {
                    ((FolderBrowserDialog)BehindLicence.Field(dlg, "owner")).SelectedPath = Path.Combine(Dir, "config");
                    dlg.DialogResult = DialogResult.OK;
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemAddSymbolFolder");
                Assert.True(BehindLicence.WaitFor(() => Active(f)?.file_name == Path.Combine(Dir, "config")), "the symbol folder opens as a tab");
            });
        }

        // Windows page: a second window of the drawing, the windows tiled side by side, one above the other and
        // overlapping; the overview window shown and hidden again.
        [Fact]
        public void TheDrawingWindowsAreArrangedSideBySideAboveEachOtherAndOverlapping()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                bool created;
                DrawingView first = f.OpenDocument(Valve(), out created);
                BehindLicence.Click(f, "barButtonItemNewWindow");
                DrawingView second = f.MdiChildren.OfType<DrawingView>().Single(w => w != first && w._fdac_ == first._fdac_);
                BehindLicence.Click(f, "barButtonItemWindowsVertical");
                Assert.True(first.Top == second.Top && first.Left != second.Left && first.Width < f.ClientSize.Width / 2 + 10, "side by side");
                BehindLicence.Click(f, "barButtonItemWindowsHorizontal");
                Assert.True(first.Left == second.Left && first.Top != second.Top && first.Width > f.ClientSize.Width / 2, "one above the other");
                BehindLicence.Click(f, "barButtonItemWindowsOverlapping");
                Assert.True(first.Left != second.Left && first.Top != second.Top && Math.Abs(first.Left - second.Left) == Math.Abs(first.Top - second.Top), "overlapping");
                BehindLicence.Click(f, "barButtonItemOverviewWindow");
                Assert.Contains(f.OwnedForms, o => o is NavigationPane && o.Visible);
                BehindLicence.Click(f, "barButtonItemOverviewWindow");
                Assert.DoesNotContain(f.OwnedForms, o => o is NavigationPane && o.Visible);
            });
        }

        // Help: the about box and the version history show the program's version; the help window opens without a
        // browser engine (the plain browser's path), the update check ends in the code's message that the server
        // cannot be reached, and the licence wizard opens and refuses.
        [Fact]
        public void TheAboutBoxShowsTheVersion()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                string texts = null;
                BehindLicence.Answer = dlg =>
                {
                    texts = string.Join("\n", dlg.Controls.Cast<Control>().Select(c => c.Text));
                    dlg.DialogResult = DialogResult.OK;
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemHelpInfo");
                Assert.True(BehindLicence.WaitFor(() => texts != null));
                Assert.Contains(typeof(MainFrame).Assembly.GetName().Version.ToString(), texts);
                Assert.Contains(MainFrame.AppName, texts);
                Form help = null;
                BehindLicence.Answer = dlg => (help = dlg) is BrowserWindow.ChromiumWnd;
                BehindLicence.Click(f, "barButtonItemHelpContent");
                Assert.True(BehindLicence.WaitFor(() => help != null, 10000) && !BehindLicence.WaitFor(() => help.IsDisposed, 1000), "the help window stays open");
                help.Invoke(new Action(help.Close));
                BehindLicence.Answer = dlg => { dlg.DialogResult = DialogResult.Cancel; return true; };
                BehindLicence.Click(f, "barButtonItemHelpVersionHistory");
                Assert.Contains(BehindLicence.Dialogs, d => d.EndsWith("WebMessageBox") && d.Contains(typeof(MainFrame).Assembly.GetName().Version.ToString()));
                BehindLicence.Answer = null;
                BehindLicence.Click(f, "barButtonItemHelpSearchForUpdates");
                Assert.True(BehindLicence.WaitFor(() => BehindLicence.Dialogs.Any(d => d.Contains("~MessageNoInternetConnectionAvailable")), 20000), string.Join(" | ", BehindLicence.Dialogs));
                // the licence wizard refuses a ticket (the licence server cannot be reached); leaving it asks first
                Form wizard = null;
                BehindLicence.Answer = dlg =>
                {
                    string text = BehindLicence.Field(dlg, "msgbox_text") as string ?? "";
                    if (dlg is VellaZo.WizardFrame)
                    {
                        wizard = dlg;
                        dlg.BeginInvoke(new Action(() =>
                        {
                            for (int i = 1; i <= 5; i++)
                                dlg.Controls.Find("ticket" + i + "_tb", true)[0].Text = "ABCDE";
                            dlg.Controls.Find("nextButton", true).Cast<Button>().First(b => b.Visible).PerformClick();
                        }));
                    }
                    else if (text.Contains("license server"))
                        wizard.BeginInvoke(new Action(wizard.Close));
                    else if (text.Contains("exit"))
                        dlg.DialogResult = DialogResult.Yes;
                    return dlg == wizard || text.Contains("exit");
                };
                BehindLicence.Click(f, "barButtonItemManageLicenses");
                Assert.Contains(BehindLicence.Dialogs, d => d.Contains("Cannot access the license server"));
            });
        }

        // Help: Help index and Help search open the help file at its index and at its search (SharedResources.OpenHelp
        // with -1 and -2). Mono's viewer has nothing for these (its Help.ShowHelp with a navigator does nothing) and
        // OpenHelp leaves no other trace, so the test sees the ribbon click reach the menu item and that the menu item's
        // handler is the main window's call.
        [Fact]
        public void HelpIndexAndHelpSearchReachTheHelpCall()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                object click = typeof(ToolStripItem).GetField("ClickEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                foreach (string item in new[] { "HelpIndex", "HelpSearch" })
                {
                    ToolStripItem menu = (ToolStripItem)BehindLicence.Field(f, "MenuItem" + item);
                    Delegate handler = ((System.ComponentModel.EventHandlerList)BehindLicence.Field(menu, "Events"))[click];
                    Assert.Equal(new[] { "MenuItem" + item + "_Click" }, handler?.GetInvocationList().Select(d => d.Method.Name));
                    bool reached = false;
                    menu.Click += (s, e) => reached = true;
                    BehindLicence.Click(f, "barButtonItem" + item);
                    Assert.True(reached, item);
                }
            });
        }

        // Catalogue: a shopping basket file (the list a basket is saved as) is read and its parts go into the drawing;
        // the offline basket shows the code's instruction, the online basket ends in the failure of its web service.
        [Fact]
        public void ThePartsOfABasketFileAreInsertedIntoTheDrawing()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                string basket = Path.Combine(Path.GetTempPath(), "settings-library-basket.xml");
                File.WriteAllText(basket, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<parts name=\"basket\">\n  <part part-no=\"152887\" type=\"HE-3-1/4-QS-8\" designation=\"V1\" description=\"Shut-off valve\" quantity=\"2\"/>\n</parts>\n");
                bool created;
                FTCircuit circuit = f.OpenDocument(Valve(), out created)._fdac_;
                BehindLicence.Answer = dlg => BehindLicence.FileDialog(dlg, basket) || (dlg is ProductListPartSelectDialog && Press(dlg, "ButtonOK"));
                BehindLicence.Click(f, "barButtonItemInsertFromFile");
                Assert.True(BehindLicence.WaitFor(() => circuit.Components.Count == 5), "two parts inserted");
                Assert.Equal(2, circuit.Components.Cast<FTComponent>().Count(c => c.ToString().Contains("HE-3-1/4-QS-8")));
                BehindLicence.Answer = dlg =>
                {
                    if (BehindLicence.Field(dlg, "msgbox_text") != null)
                        return false;
                    dlg.DialogResult = DialogResult.Cancel;
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemInsertFromZalleviaCartOffline");
                Assert.Contains(BehindLicence.Dialogs, d => d.Contains("~InstructionOnlineShoppingCartWorkaround"));
                BehindLicence.Click(f, "barButtonItemInsertFromCart");
                Assert.True(BehindLicence.WaitFor(() => BehindLicence.Dialogs.Any(d => d.StartsWith("Failed to get reader")), 20000), "the web service cannot be reached");
                Assert.Equal(5, circuit.Components.Count);
            });
        }

        /// <summary>In the part picker: the part of that number chosen with its symbol (its preview ticked) and added to the selection.</summary>
        static void Choose(Form picker, string partno)
        {
            DataGridView grid = (DataGridView)BehindLicence.Field(picker, "dataGridViewResults");
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells.Cast<DataGridViewCell>().Any(c => (c.Value as string) == partno)).Cells[0];
            object preview = null;
            BehindLicence.WaitFor(() => (preview = BehindLicence.Field(picker, "symbol_preview")) != null && ((IDictionary)BehindLicence.Field(preview, "checkBoxSymbols")).Count > 0);
            foreach (CheckBox symbol in ((IDictionary)BehindLicence.Field(preview, "checkBoxSymbols")).Keys)
                symbol.Checked = true;
            ((Button)BehindLicence.Field(picker, "buttonAdd")).PerformClick();
        }

        /// <summary>The part numbers the part picker lists.</summary>
        static string[] Listed(Form picker)
        {
            return ((DataGridView)BehindLicence.Field(picker, "dataGridViewResults")).Rows.Cast<DataGridViewRow>().Select(r => ((XMLInOut.PartWithSymbols)r.Tag).DkiDbStruct.partno).ToArray();
        }

        // Catalogue: Insert from catalogue lists the parts of the product catalogue beside the program (db/xdki_DE.db);
        // the chosen part comes in with its symbol (of the shipped library), part number and description and is saved
        // with the drawing. A typed search that matches nothing leaves the list empty.
        [Fact]
        public void TheCatalogueListsItsPartsAndTheChosenOneIsInsertedWithItsPartNumber()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                bool created;
                FTCircuit circuit = f.OpenDocument(Valve(), out created)._fdac_;
                string[] listed = null, searched = null;
                BehindLicence.Answer = dlg =>
                {
                    if (!(dlg is InsertFromDkiDlg))
                        return false;
                    dlg.BeginInvoke(new Action(() =>
                    {
                        listed = Listed(dlg);
                        Choose(dlg, "100003");
                        ((TextBox)BehindLicence.Field(dlg, "textBoxSearch")).Text = "no such part";
                        BehindLicence.WaitFor(() => Listed(dlg).Length == 0);
                        searched = Listed(dlg);
                        ((InsertFromDkiDlg)dlg).ButtonOK.PerformClick();
                    }));
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemInsertFromZalleviaCatalogue");
                Assert.True(BehindLicence.WaitFor(() => circuit.Components.Count == 4), "the part is inserted");
                Assert.Equal(new[] { "100001", "100002", "100003" }, listed);
                Assert.Empty(searched);
                FTComponent part = circuit.Components.Cast<FTComponent>().Last();
                Assert.Equal("100003", part.DKI.part_nr);
                Assert.Equal("Pneu.Actuator.CylinderSA_SR", part._f34d1_.MoName);
                string saved = Path.Combine(Path.GetTempPath(), "settings-library-catalogue.circ");
                BehindLicence.Answer = dlg => BehindLicence.FileDialog(dlg, saved);
                BehindLicence.Click(f, "barButtonItemSaveAs");
                Assert.True(BehindLicence.WaitFor(() => File.Exists(saved)));
                Assert.Contains("\"100003\"", BehindLicence.Text(saved));
                Assert.Contains("Zylinder, einfachwirkend, Kolben 20 mm, Hub 100 mm", BehindLicence.Text(saved));
            }, true);
        }

        // Catalogue: a chosen part without a symbol and without a type comes in as a text label that shows the display
        // attribute of the settings (ident code 2), which the part has, not its part number.
        [Fact]
        public void APartWithoutSymbolIsLabelledWithTheChosenAttributeItHas()
        {
            BehindLicence.Run(f =>
            {
                bool created;
                FTCircuit circuit = f.OpenDocument(Valve(), out created)._fdac_;
                int before = circuit.Components.Count;
                XMLInOut.DkiDbStruct part = new XMLInOut.DkiDbStruct { partno = "300001", ident2 = "ID-2" };
                typeof(MainFrame).GetMethod("_f1ea8_", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f,
                    new object[] { f._f1aa9_._f22fb_, new System.Collections.Generic.List<XMLInOut.DkiDbStruct> { part }, false });
                FTComponent label = circuit.Components.Cast<FTComponent>().Skip(before).Single(c => c.GraphProps.text_box != null);
                Assert.EndsWith("." + FTConst.DKIIdentCode2, label.GraphProps.text_box.LinkNames[0]);
            });
        }

        // Catalogue: Custom product database makes a database of the user's own products (a new file, a product line, its
        // symbol assigned from the library); after OK, Insert from user database lists the product and inserts it. With
        // a part of the catalogue beside it, the page's parts list lists both.
        [Fact]
        public void AProductOfTheUsersDatabaseIsInsertedAndListedBesideACataloguePart()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                string db = Path.Combine(Path.GetTempPath(), "settings-library-products.xmldb");
                foreach (string ext in new[] { ".xmldb", ".lib", ".db" })
                    File.Delete(Path.ChangeExtension(db, ext));
                bool created;
                DrawingView pg = f.OpenDocument(Valve(), out created);
                f.Bounds = Screen.PrimaryScreen.WorkingArea;
                pg.WindowState = FormWindowState.Normal;
                pg.Bounds = pg.Parent.ClientRectangle;
                FTCircuit circuit = pg._fdac_;
                BehindLicence.Answer = dlg =>
                {
                    if (BehindLicence.FileDialog(dlg, db))
                        return true;
                    if (dlg is ManageDataBase.SymbolSearchDialog)
                    {
                        ListBox symbols = (ListBox)BehindLicence.Field(dlg, "ListBoxSymbols");
                        symbols.SelectedItem = symbols.Items.Cast<object>().First(s => s.ToString().StartsWith("ShutOffValve"));
                        return Press(dlg, "ButtonOK");
                    }
                    if (!(dlg is ManageDataBase.ManageProductDataBase))
                        return false;
                    dlg.BeginInvoke(new Action(() =>
                    {
                        ((Button)BehindLicence.Field(dlg, "buttonNew")).PerformClick();
                        DataGridView grid = (DataGridView)BehindLicence.Field(dlg, "dataGridViewProducts");
                        System.Data.DataTable products = ((System.Data.DataSet)grid.DataSource).Tables["~Products"];
                        products.Rows.Add(products.NewRow().ItemArray.Select((v, i) => products.Columns[i].ColumnName == "~DKIPartNumber" ? "200001" : "").ToArray());
                        grid.Rows[0].Selected = true;
                        ((Button)BehindLicence.Field(dlg, "buttonAssignSymbol")).PerformClick();
                        ((ManageDataBase.ManageProductDataBase)dlg).ButtonOK.PerformClick();
                    }));
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemCustomProductDatabase");
                Assert.True(BehindLicence.WaitFor(() => File.Exists(db) && File.ReadAllText(db).Contains("ShutOffValve")), "the product and its symbol are saved");
                ToolStripItem userDatabase = ((ToolStripMenuItem)BehindLicence.Field(f, "MenuItemInsertFromCustomDB")).DropDownItems.Cast<ToolStripItem>().Single();
                Assert.Equal(db, userDatabase.Tag);
                var listed = new System.Collections.Generic.List<string[]>();
                BehindLicence.Answer = dlg =>
                {
                    if (!(dlg is InsertFromDkiDlg))
                        return false;
                    dlg.BeginInvoke(new Action(() =>
                    {
                        listed.Add(Listed(dlg));
                        Choose(dlg, listed.Count == 1 ? "100002" : "200001");
                        ((InsertFromDkiDlg)dlg).ButtonOK.PerformClick();
                    }));
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemInsertFromZalleviaCatalogue");
                Assert.True(BehindLicence.WaitFor(() => circuit.Components.Count == 4), "the catalogue part is inserted");
                userDatabase.PerformClick();
                Assert.True(BehindLicence.WaitFor(() => circuit.Components.Count == 5), "the user's product is inserted");
                Assert.Equal(new[] { "200001" }, listed[1]);
                string[] parts = circuit.Components.Cast<FTComponent>().Skip(3).Select(c => c.DKI.part_nr + " " + c._f34d1_.MoName).ToArray();
                Assert.Equal(new[] { "100002 Pneu.Valve.ShutOffValve", "200001 Pneu.Valve.ShutOffValve" }, parts);
                string template = GalriVia.Options.SystemOptionsBase.ListTemplates.Value.AllNodes.Select(n => n.Data).OfType<ValdeVan.FluidTools.Config.Base.Templates.TemplateSubFile>().Select(t => t.FileName).First();
                BehindLicence.Answer = dlg =>
                {
                    if (dlg is ValdeVan.FluidTools.Config.Controls.Templates.TemplateManagementDialog templates)
                        templates.FileName = template;
                    else if (dlg.GetType().Name != "FlexListPropertiesDialog")
                        return false;
                    dlg.DialogResult = DialogResult.OK;
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemInsertPartsList");
                ListExportCommandTests.Press(pg, 20, 20);
                string[] rows = ListExportCommandTests.Generated(circuit);
                Assert.Subset(rows.ToHashSet(), circuit.Components.Cast<FTComponent>().Skip(3).Take(2).Select(c => c.designation).ToHashSet());
            }, true);
        }

        // Translation tables (Manage page): the database dialog on the translation tables; a new table takes the words of
        // the active page.
        [Fact]
        public void TranslationTablesOpenTheirDialogAndTakeTheWordsOfThePage()
        {
            BehindLicence.Run(f =>
            {
                Ready(f);
                string table = Path.Combine(Path.GetTempPath(), "settings-library-words.xmltt");
                File.Delete(table);
                bool created;
                f.OpenDocument(Valve(), out created);
                string title = null;
                BehindLicence.Answer = dlg =>
                {
                    if (BehindLicence.FileDialog(dlg, table))
                        return true;
                    if (!(dlg is ManageDataBase.ManageProductDataBase))
                        return false;
                    title = dlg.Text;
                    dlg.BeginInvoke(new Action(() =>
                    {
                        ((Button)BehindLicence.Field(dlg, "buttonNew")).PerformClick();
                        ((Button)BehindLicence.Field(dlg, "buttonExtractTextsFromPage")).PerformClick();
                        ((ManageDataBase.ManageProductDataBase)dlg).ButtonOK.PerformClick();
                    }));
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemTranslationTables");
                Assert.Equal("~TitleManageTranslationTables", title);
                Assert.True(BehindLicence.WaitFor(() => File.Exists(table) && File.ReadAllText(table).Contains(">Valve circuit<")), "the page's words are saved in the table");
            }, true);
        }

        // Settings: the options dialog edits a copy of the options; OK writes it back (and into the settings file),
        // and the dialog opened again shows the changed value under the option's name.
        [Fact]
        public void TheOptionsDialogWritesBackOnOkAndShowsTheChangeWhenOpenedAgain()
        {
            Isolated(f =>
            {
                Ready(f);
                Assert.True(GalriVia.Options.FTOptions.CompressFiles.Value);
                BehindLicence.Answer = dlg =>
                {
                    if (!(dlg is OptionsDialog options))
                        return false;
                    ((BoolOption)options.Options["CompressFiles"]).Value = false;
                    return Press(dlg, "buttonOK");
                };
                BehindLicence.Click(f, "barButtonItemSettings");
                Assert.True(BehindLicence.WaitFor(() => !GalriVia.Options.FTOptions.CompressFiles.Value), "OK writes the option back");
                string settings = File.ReadAllText(Path.Combine(GlobalOptionsHandling.SettingsFolder, GlobalOptionsHandling.SettingsFileName));
                Assert.Contains("CompressFiles", settings);
                bool? shown = null;
                string labels = null;
                Func<Control, System.Collections.Generic.IEnumerable<Control>> all = null;
                all = c => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(all(k)));
                BehindLicence.Answer = dlg =>
                {
                    if (!(dlg is OptionsDialog options))
                        return false;
                    shown = ((BoolOption)options.Options["CompressFiles"]).Value;
                    labels = string.Join("|", all(dlg).OfType<CheckBox>().Select(c => c.Text));
                    dlg.DialogResult = DialogResult.Cancel;
                    return true;
                };
                BehindLicence.Click(f, "barButtonItemSettings");
                Assert.True(BehindLicence.WaitFor(() => shown != null));
                Assert.False(shown.Value);
                Assert.Contains("|CompressFiles|", labels); // a yes/no option shows its name, not its value
            });
        }

        // Home > restore default settings: a changed option (protect connector texts, set by its toggle) goes back to its
        // default, in the options and in the main window's settings and check mark, and the next start keeps the default.
        [Fact]
        public void RestoreDefaultSettingsSetsAChangedOptionBackAndTheNextStartKeepsIt()
        {
            Isolated(f =>
            {
                Ready(f);
                BehindLicence.Click(f, "barCheckItemProtectConnectorDesignations");
                Assert.True(f._f1aa9_._f257f_, "the option is changed");
                BehindLicence.Click(f, "barButtonItemReturnToDefaultSettings");
                Assert.False(f._f1aa9_._f257f_ || GalriVia.Options.FTOptions.ProtectConnectorTexts.Value);
                Assert.False(f._f1a54_.GetRibbonElement("barCheckItemProtectConnectorDesignations").Checked);
            }, f =>
            {
                Ready(f);
                Assert.False(f._f1aa9_._f257f_ || GalriVia.Options.FTOptions.ProtectConnectorTexts.Value);
            });
        }

        // CustomizeRibbon: a page removed in the ribbon editor is gone from the ribbon at once, the layout is saved,
        // and the next start of the program reads it again.
        [Fact]
        public void ARibbonPageRemovedInTheRibbonEditorStaysRemovedAtTheNextStart()
        {
            Isolated(f =>
            {
                Ready(f);
                Assert.Contains(BehindLicence.Ribbon(f).Pages, p => p.Name == "ribbonPageElectricalContact");
                BehindLicence.Answer = dlg =>
                {
                    if (!(dlg is RenlaRix.RibbonAndStatusBarCustomizationForm))
                        return false;
                    TreeView tree = (TreeView)BehindLicence.Field(dlg, "treeViewCurrent");
                    tree.SelectedNode = tree.Nodes.Cast<TreeNode>().First(n => ((System.Xml.XmlElement)n.Tag).GetAttribute("ident") == "ribbonPageElectricalContact");
                    ((Button)BehindLicence.Field(dlg, "buttonDelete")).PerformClick();
                    return Press(dlg, "buttonOK");
                };
                BehindLicence.Click(f, "barButtonItemCustomizeRibbon");
                Assert.True(BehindLicence.WaitFor(() => !BehindLicence.Ribbon(f).Pages.Any(p => p.Name == "ribbonPageElectricalContact")));
                Assert.Contains(BehindLicence.Ribbon(f).Pages, p => p.Name == "ribbonPageHelp");
                Assert.True(File.Exists(MainFrame.menuconfigname));
            }, f =>
            {
                Ready(f);
                Assert.Contains(BehindLicence.Ribbon(f).Pages, p => p.Name == "ribbonPageHelp");
                Assert.DoesNotContain(BehindLicence.Ribbon(f).Pages, p => p.Name == "ribbonPageElectricalContact");
            });
        }
    }
}
