using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FluidTools;
using GalriVia;
using Xunit;

namespace FluidTools.Tests.Behind
{
    /// <summary>
    /// The File page's commands (new, open, save, save as, save all, close, new project and page, exit), each by its
    /// ribbon click behind the licence check, on copies of the examples; the tests answer the file dialogs and the save
    /// questions.
    /// </summary>
    public class FileCommandTests
    {
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "FileCommandTests");

        /// <summary>A fresh folder with copies of the examples.</summary>
        static void Examples()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            Directory.CreateDirectory(Folder);
            string examples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_ValdeVan/examples");
            foreach (string file in Directory.GetFiles(examples))
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
        }

        // what the dialogs of a job are answered with: the file to open or save, the answer to the save question
        static string file;
        static DialogResult reply;

        static bool Answer(Form dlg)
        {
            if (BehindLicence.FileDialog(dlg, file))
                return true;
            if (dlg is dlgSaveChanges)
            {
                Button b = reply == DialogResult.Yes ? ((dlgSaveChanges)dlg).ButtonOK : ((dlgSaveChanges)dlg).ButtonDiscard;
                dlg.BeginInvoke(new Action(() => b.PerformClick()));
                return true;
            }
            if (dlg.GetType().Name == "ProjectNodePropertiesDialog" || BehindLicence.Field(dlg, "msgbox_text") != null && (BehindLicence.Field(dlg, "msgbox_text") as string).Contains("~QuestionSaveChanges"))
                dlg.DialogResult = dlg.GetType().Name == "ProjectNodePropertiesDialog" ? DialogResult.Cancel : reply;
            return dlg.DialogResult != DialogResult.None;
        }

        static void Click(MainFrame f, string item, string path = null, DialogResult answer = DialogResult.None)
        {
            file = path == null ? null : Path.Combine(Folder, path);
            reply = answer;
            BehindLicence.Answer = Answer;
            BehindLicence.Click(f, item);
            BehindLicence.WaitFor(() => !Application.OpenForms.Cast<Form>().Any(o => o.Modal));
        }

        /// <summary>The example drawing opened by its ribbon click, with a component renamed as a user's change.</summary>
        static FTCircuit OpenChanged(MainFrame f, string path, string designation)
        {
            Click(f, "barButtonItemOpen", path);
            FTCircuit circ = f._f1aca_._fdac_;
            Assert.Equal(Path.Combine(Folder, path), circ.file_name);
            Rename(circ, designation);
            return circ;
        }

        /// <summary>A change: the component renamed, and the drawing marked changed as the recorded edit step marks it (FTCircuit._f3009_).</summary>
        static void Rename(FTCircuit circ, string designation)
        {
            circ.Components.Cast<FTComponent>().First(c => c.designation == designation).designation += "9";
            circ._f2f49_ = true;
        }

        /// <summary>Exit, discarding what is left unsaved (the save question at the end offers no cancel without a licence).</summary>
        static void Exit(MainFrame f) { Click(f, "barButtonItemExit", null, DialogResult.No); }

        /// <summary>A written file's text (the program writes drawings compressed).</summary>
        static string Text(string path) { return BehindLicence.Text(Path.Combine(Folder, path)); }

        // File > new: with no project a new, empty drawing in its own window; new project: the project file that the
        // save dialog names, shown in the project window with its first page; new page: one more page in it.
        [Fact]
        public void NewMakesADrawingAProjectWithItsFirstPageAndAPage()
        {
            Examples();
            BehindLicence.Run(f =>
            {
                Click(f, "barButtonItemNew");
                Assert.Single(f.DrawingViews);
                Assert.Empty(f._f1aca_._fdac_.Components);
                Assert.Empty(f.Projects);
                Click(f, "ribbonButtonFileNewProject", "new.fdprj");
                FTProject prj = f.Projects.Single();
                Assert.Equal(Path.Combine(Folder, "new.fdprj"), prj.file_name);
                Assert.True(File.Exists(prj.file_name));
                Assert.Single(prj.GetAllCircuits());
                Assert.True(f._f1a93_.Visible, "the project window shows");
                Click(f, "ribbonButtonFileNewPage");
                Assert.Equal(2, prj.GetAllCircuits().Length);
                Assert.Contains(BehindLicence.Dialogs, d => d.EndsWith("ProjectNodePropertiesDialog"));
                Exit(f);
            });
        }

        // File > open: a drawing opens with its components and lines; a project opens in the project window and a
        // double-click on a page there opens the page; a file that is not a drawing ends in the code's message.
        [Fact]
        public void OpenShowsADrawingAProjectAndItsPageAndRefusesOtherFiles()
        {
            Examples();
            File.WriteAllText(Path.Combine(Folder, "notes.circ"), "no drawing");
            BehindLicence.Run(f =>
            {
                Click(f, "barButtonItemOpen", "valve-circuit.circ");
                FTCircuit circ = f._f1aca_._fdac_;
                Assert.Equal(3, circ.Components.Count);
                Assert.Equal(4, circ.Components.Cast<FTComponent>().SelectMany(c => c.GetAllConnectors()).Count(c => c.connection != null));
                Click(f, "barButtonItemFileCloseFile");
                Assert.Empty(f.DrawingViews);
                Click(f, "barButtonItemOpen", "two-pages.prj");
                FTProject prj = f.Projects.Single();
                Assert.Equal(2, prj.GetAllCircuits().Length);
                TreeViewEx2 tree = AllControls(f._f1a93_).OfType<TreeViewEx2>().First();
                TreeNode page = AllNodes(tree.Nodes).First(n => n.Tag == prj.GetAllCircuits()[1]);
                Assert.Equal(new[] { "Two-page project", "1  Valve circuit", "2  Lamp circuit" }, AllNodes(tree.Nodes).Select(n => n.Text));
                tree.SelectedNode = page;
                typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(page, MouseButtons.Left, 2, 0, 0) });
                Assert.Same(prj.GetAllCircuits()[1], f._f1aca_._fdac_);
                int windows = f.DrawingViews.Count;
                Click(f, "barButtonItemOpen", "notes.circ");
                Assert.Equal(windows, f.DrawingViews.Count);
                Assert.Contains(BehindLicence.Dialogs, d => d.Contains("notes.circ") && d.Contains("~MessageFailedToLoadFile"));
                Exit(f);
            });
        }

        static System.Collections.Generic.IEnumerable<Control> AllControls(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));
        }

        static System.Collections.Generic.IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));
        }

        // File > save writes the change into the drawing's file, save as into the file the dialog names; both open again
        // with the change, and the command-line converter reads them. A folder that cannot be written gives the code's message.
        [Fact]
        public void SaveAndSaveAsWriteTheChangeThatOpensAgain()
        {
            Examples();
            BehindLicence.Run(f =>
            {
                OpenChanged(f, "valve-circuit.circ", "1V1");
                Click(f, "barButtonItemSave");
                Assert.False(f._f1aca_._fdac_._f2f49_);
                OpenChanged(f, "valve-circuit.circ", "1A1");
                Click(f, "barButtonItemSaveAs", "copy.circ");
                Assert.Equal(Path.Combine(Folder, "copy.circ"), f._f1aca_._fdac_.file_name);
                Click(f, "barButtonItemFileCloseFile");
                Click(f, "barButtonItemOpen", "copy.circ");
                Assert.Contains(f._f1aca_._fdac_.Components.Cast<FTComponent>(), c => c.designation == "1A19");
                Assert.Contains(f._f1aca_._fdac_.Components.Cast<FTComponent>(), c => c.designation == "1V19");
                Click(f, "barButtonItemSaveAs", "/proc/copy.circ");
                Assert.Contains(BehindLicence.Dialogs, d => d.Contains("~MessageFailedToSaveFile"));
                Exit(f);
            });
            Assert.Contains("1V19", Text("valve-circuit.circ"));
            Assert.DoesNotContain("1A19", Text("valve-circuit.circ"));
            AppDomain converter = AppDomain.CreateDomain("converter", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                converter.DoCallBack(Convert);
            }
            finally
            {
                AppDomain.Unload(converter);
            }
            // the converter draws the written drawing as it draws the example (it shows no designations)
            Assert.Equal(Text("example.svg"), Text("copy.svg"));
        }

        static void Convert()
        {
            string message, bin = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(bin, "../../../../001_ValdeVan/examples/valve-circuit.circ"), Path.Combine(Folder, "example.circ"));
            foreach (string name in new[] { "copy.circ", "example.circ" })
                Assert.True(VeldeVio.Exporter.Run(new[] { "-in=" + Path.Combine(Folder, name), "-format=SVG" }, Path.Combine(bin, "db/lang.db"), Path.Combine(bin, "bin/compat.kb"), "FluidDraw Professional", "7.0.0.0", out message), message);
        }

        // File > save all writes every changed drawing, and a project whose page list changed (a new page).
        [Fact]
        public void SaveAllWritesEveryChangedDrawing()
        {
            Examples();
            BehindLicence.Run(f =>
            {
                OpenChanged(f, "valve-circuit.circ", "1V1");
                OpenChanged(f, "lamp-circuit.circ", "1S1");
                Click(f, "barButtonItemSaveAll");
                Assert.DoesNotContain(f.DrawingViews, w => w._fdac_._f2f49_);
                Click(f, "barButtonItemFileCloseFile");
                Click(f, "barButtonItemFileCloseFile");
                Click(f, "barButtonItemOpen", "two-pages.prj");
                Click(f, "ribbonButtonFileNewPage");
                Click(f, "barButtonItemSaveAll");
                Exit(f);
            });
            Assert.Contains("1V19", Text("valve-circuit.circ"));
            Assert.Contains("1S19", Text("lamp-circuit.circ"));
            Assert.Contains("count=\"3\"", Text("two-pages.prj"));
        }

        // The automatic exports on save (the custom options' AutoSaveTiff and AutoSavePdf keys): with the PDF of the whole
        // project asked for and the TIFF of the first page alone, saving the project writes the project's PDF.
        [Fact]
        public void SaveAllWritesTheProjectsAutomaticPdf()
        {
            Examples();
            BehindLicence.Run(f =>
            {
                string custom = (string)typeof(MainFrame).GetProperty("RegKeyCustomOptions", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Path.Combine(custom, "AutoSaveTiff")).SetValue("SaveProject", "False");
                Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Path.Combine(custom, "AutoSavePdf")).SetValue("SaveProject", "True");
                Click(f, "barButtonItemOpen", "two-pages.prj");
                Click(f, "ribbonButtonFileNewPage");
                Click(f, "barButtonItemSaveAll");
                Exit(f);
            });
            Assert.True(File.Exists(Path.Combine(Folder, "two-pages.pdf")));
        }

        // File > close of a changed drawing asks to save it: Cancel keeps it open, No closes it unsaved, Yes saves it.
        [Fact]
        public void CloseFileAsksToSaveTheChangedDrawing()
        {
            Examples();
            BehindLicence.Run(f =>
            {
                OpenChanged(f, "valve-circuit.circ", "1V1");
                Click(f, "barButtonItemFileCloseFile", null, DialogResult.Cancel);
                Assert.Single(f.DrawingViews);
                Click(f, "barButtonItemFileCloseFile", null, DialogResult.No);
                Assert.Empty(f.DrawingViews);
                Assert.DoesNotContain("1V19", Text("valve-circuit.circ"));
                OpenChanged(f, "valve-circuit.circ", "1V1");
                Click(f, "barButtonItemFileCloseFile", null, DialogResult.Yes);
                Assert.Empty(f.DrawingViews);
                Assert.Equal(3, BehindLicence.Dialogs.Count(d => d.Contains("~QuestionSaveChanges")));
                Exit(f);
            });
            Assert.Contains("1V19", Text("valve-circuit.circ"));
        }

        // Home > close all windows closes every drawing window, each asking to save its changed drawing as File > close
        // does: Cancel keeps the changed one open (the others close), Yes saves it.
        [Fact]
        public void CloseAllWindowsClosesEveryDrawingAskingToSaveAChangedOne()
        {
            Examples();
            BehindLicence.Run(f =>
            {
                FTCircuit valve = OpenChanged(f, "valve-circuit.circ", "1V1");
                Click(f, "barButtonItemOpen", "lamp-circuit.circ");
                Assert.Equal(2, f.DrawingViews.Count);
                Click(f, "barButtonItemWindowsCloseAll", null, DialogResult.Cancel);
                Assert.Same(valve, f.DrawingViews.Single()._fdac_);
                Click(f, "barButtonItemWindowsCloseAll", null, DialogResult.Yes);
                Assert.Empty(f.DrawingViews);
                Assert.Equal(2, BehindLicence.Dialogs.Count(d => d.Contains("~QuestionSaveChanges")));
                Exit(f);
            });
            Assert.Contains("1V19", Text("valve-circuit.circ"));
        }

        // File > close project with a changed page lists it to save: discarding closes the project unsaved, its tab
        // leaves the project window and the main window goes on (New opens a drawing); saving writes the page; Exit
        // with a changed drawing asks the same before the program ends.
        [Fact]
        public void CloseProjectAndExitAskToSaveChangedPages()
        {
            Examples();
            BehindLicence.Run(f =>
            {
                Click(f, "barButtonItemOpen", "two-pages.prj");
                Rename(f._f1a5f_.GetAllCircuits()[1], "1H1");
                Click(f, "barButtonItemFileCloseProject", null, DialogResult.No);
                Assert.Empty(f.Projects);
                Assert.Equal(0, ((TabControl)BehindLicence.Field(f._f1a93_, "tabControlProjects")).TabCount);
                Assert.False(f._f1a93_.Visible, "the project window hides");
                Click(f, "barButtonItemNew");
                Assert.Empty(f._f1aca_._fdac_.Components);
                Click(f, "barButtonItemFileCloseFile");
                Click(f, "barButtonItemOpen", "two-pages.prj");
                Rename(f._f1a5f_.GetAllCircuits()[0], "1V1");
                Click(f, "barButtonItemFileCloseProject", null, DialogResult.Yes);
                Assert.Empty(f.Projects);
                Assert.Equal(2, BehindLicence.Dialogs.Count(d => d.EndsWith("dlgSaveChanges")));
                OpenChanged(f, "lamp-circuit.circ", "1S1");
                Click(f, "barButtonItemExit", null, DialogResult.Yes);
                Assert.True(f.IsDisposed);
            });
            Assert.Contains("1V19", Text("valve-circuit.circ"));
            Assert.DoesNotContain("1H19", Text("lamp-circuit.circ"));
            Assert.Contains("1S19", Text("lamp-circuit.circ"));
        }
    }
}
