using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using GalriVia;

namespace FluidTools.Tests
{
    /// <summary>
    /// Starts the drawing program's main window as Program.Main does, behind its licence check: in an application domain
    /// of its own, with settings of its own (an empty registry and settings folder), the test sets the program's own "licence found"
    /// flag SharedResources._f33ba_ and, where asked, answers the licence questions of single features yes
    /// (SharedResources.LicenseRuntime). Nothing of the project sets either. The job runs on the window's thread once the
    /// window shows; the dialogs that open meanwhile go to <see cref="Answer"/>, else they are closed (No for a question,
    /// Cancel for a dialog) and recorded in <see cref="Dialogs"/>. Then the window is closed, discarding what the job left
    /// unsaved (the save list's Discard).
    /// </summary>
    public static class BehindLicence
    {
        /// <summary>Answers a dialog of the job (set DialogResult, fill fields, ...); returns false to leave it to the default.</summary>
        public static Func<Form, bool> Answer;

        /// <summary>Every dialog and message box that opened, as "title: text" (a message box's text, a dialog's type).</summary>
        public static readonly List<string> Dialogs = new List<string>();

        public static void Run(Action<MainFrame> job, bool features = false, params string[] args)
        {
            RunIn(null, job, features, args);
        }

        /// <summary>As Run, with the settings (registry and settings folder) kept in the given folder, so that a later
        /// start in the same folder reads what an earlier one wrote; null: settings of its own, removed afterwards.</summary>
        public static void RunIn(string settings, Action<MainFrame> job, bool features = false, params string[] args)
        {
            string home = settings ?? Path.Combine(Path.GetTempPath(), "behind-licence-" + Guid.NewGuid().ToString("N"));
            string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, "config"));
            AppDomain domain = AppDomain.CreateDomain("behind-licence", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("registry", Path.Combine(home, "registry"));
                domain.SetData("job", job);
                domain.SetData("features", features);
                domain.SetData("args", args);
                domain.DoCallBack(Start);
                string error = (string)domain.GetData("error");
                if (error != null)
                    throw new Xunit.Sdk.XunitException(error);
            }
            finally
            {
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
                if (settings == null)
                    try { Directory.Delete(home, true); } catch { }
            }
        }

        static void Start()
        {
            AppDomain self = AppDomain.CurrentDomain;
            typeof(Microsoft.Win32.Registry).Assembly.GetType("Microsoft.Win32.KeyHandler")
                .GetField("user_store", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, self.GetData("registry"));
            // the program finds its data from its bin folder (pic.kb) when started there
            Directory.SetCurrentDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin"));
            SharedResources._f33ba_ = true;
            if ((bool)self.GetData("features"))
                SharedResources.LicenseRuntime = Yes;
            Action<MainFrame> job = (Action<MainFrame>)self.GetData("job");
            string error = null;
            MainFrame f = new MainFrame((string[])self.GetData("args"));
            f.show_splash_screen = false;
            Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();
            DateTime until = DateTime.Now.AddSeconds(120);
            Timer dialogs = new Timer { Interval = 100 };
            dialogs.Tick += (s, e) =>
            {
                foreach (Form o in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (o == f || !o.Modal)
                        continue;
                    string text = o.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(o) as string;
                    if (!seen.ContainsKey(o))
                    {
                        seen[o] = DateTime.Now;
                        Dialogs.Add(o.Text + ": " + (text ?? o.GetType().Name));
                        if (Answer != null && Answer(o))
                            continue;
                        if (text != null)
                            o.DialogResult = DialogResult.No;
                    }
                    // a dialog nobody answers (not a progress box that closes itself) is cancelled after a while
                    else if (text == null && o.DialogResult == DialogResult.None && DateTime.Now - seen[o] > TimeSpan.FromSeconds(10))
                        o.DialogResult = DialogResult.Cancel;
                }
                if (DateTime.Now > until)
                {
                    error = error ?? "the job did not end within 120 s; dialogs: " + string.Join(" | ", Dialogs);
                    until = DateTime.MaxValue;
                    Application.Exit();
                }
            };
            f.Shown += (s, e) => f.BeginInvoke(new Action(() =>
            {
                try
                {
                    job(f);
                }
                catch (Exception ex)
                {
                    error = ex.ToString();
                }
                Answer = Discard;
                // the clipboard is given up: its owner, a window of this domain, answers no later domain's question what it holds
                Clipboard.Clear();
                if (!f.IsDisposed)
                    f.Close();
            }));
            dialogs.Start();
            try
            {
                Application.Run(f);
            }
            catch (Exception ex)
            {
                error = error ?? ex.ToString();
            }
            dialogs.Stop();
            // a dialog that its caller shows and leaves undisposed is disposed here: Mono's finalizer of a form fails
            foreach (Form o in seen.Keys)
                if (!o.IsDisposed)
                    o.Dispose();
            self.SetData("error", error);
        }

        static bool Yes(SharedResources._f3363_ feature) { return true; }

        static bool Discard(Form dlg)
        {
            dlgSaveChanges save = dlg as dlgSaveChanges;
            if (save != null)
                save.BeginInvoke(new Action(() => save.ButtonDiscard.PerformClick()));
            return save != null;
        }

        /// <summary>Runs the window's messages for the given time, or until the condition holds.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                // once the windows are closed, the request to end the message loop must stay for Application.Run
                if (DateTime.Now > until || Application.OpenForms.Count == 0)
                    return condition();
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>An object's field (or property) of any visibility, looked up through its base types; null where none.</summary>
        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null)
                    return fi.GetValue(o);
                PropertyInfo pi = t.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (pi != null)
                    return pi.GetValue(o);
            }
            return null;
        }

        /// <summary>Types a path into an open or save file dialog and presses its Open/Save button; false for another dialog.</summary>
        public static bool FileDialog(Form dlg, string path)
        {
            object owner = Field(dlg, "owner");
            if (!(owner is FileDialog))
                return false;
            ((ComboBox)Field(owner, "fileNameComboBox")).Text = path;
            Button button = (Button)Field(owner, "openSaveButton");
            dlg.BeginInvoke(new Action(() => button.PerformClick()));
            return true;
        }

        /// <summary>A file's text, unpacked where the program wrote it compressed.</summary>
        public static string Text(string file)
        {
            byte[] data = File.ReadAllBytes(file);
            if (data[0] != 0x1f || data[1] != 0x8b)
                return System.Text.Encoding.UTF8.GetString(data);
            using (var zip = new System.IO.Compression.GZipStream(new MemoryStream(data), System.IO.Compression.CompressionMode.Decompress))
            using (var reader = new StreamReader(zip))
                return reader.ReadToEnd();
        }

        /// <summary>The main window's ribbon.</summary>
        public static RibbonControl Ribbon(MainFrame f)
        {
            return (RibbonControl)f._f1a54_.Ribbon;
        }

        /// <summary>Clicks the ribbon item of that name as a user does (the click reaches the item's ItemClick), then runs the messages it queued.</summary>
        public static void Click(MainFrame f, string item)
        {
            BarItem bar = Ribbon(f).Items.Cast<BarItem>().First(i => i.Name == item);
            typeof(BarItem).GetMethod("PerformClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bar, new object[] { bar.Links.FirstOrDefault() });
            WaitFor(() => false, 300);
        }
    }
}
