using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FluidTools;
using Xunit;

namespace FluidTools.Tests.Start
{
    public class MainFrameStartTests
    {
        // Starts the main window as Program.Main does, in its own application domain, so that the start's background
        // work and settings stay out of the other tests. The licence runtime's stand-in refuses, so the start builds the
        // ribbon, asks for a licence in the licence administration dialog and closes on Cancel. The closing saves the
        // settings (in a settings folder of the test's own): the side panels keep the widths they had.
        [Fact]
        public void WithoutALicenceTheStartBuildsTheRibbonThenClosesWhenTheLicenceDialogIsCancelled()
        {
            string home = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
            string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            AppDomain domain = AppDomain.CreateDomain("start", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(Start);
                Assert.True((bool)domain.GetData("licenceAsked"));
                Assert.Contains("ribbonPageStart", (string[])domain.GetData("pages"));
                Assert.True((bool)domain.GetData("closed"));
                Assert.Equal(180, (int)domain.GetData("rightWidth"));
            }
            finally
            {
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
                try { Directory.Delete(home, true); } catch { }
            }
        }

        static void Start()
        {
            MainFrame f = new MainFrame(new string[0]);
            f.show_splash_screen = false;
            bool licenceAsked = false;
            string[] pages = null;
            Timer t = new Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                foreach (Form o in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (o is TeldevelWebAdminDlg)
                    {
                        licenceAsked = true;
                        pages = (f._f1a54_?.Ribbon as DevExpress.XtraBars.Ribbon.RibbonControl)?.Pages.Select(p => p.Name).ToArray();
                        o.DialogResult = DialogResult.Cancel;
                    }
                    else if (o != f && o.Modal)
                        o.DialogResult = DialogResult.OK; // the note that the font helper is not the shipped one
                }
            };
            t.Start();
            Application.Run(f);
            t.Stop();
            AppDomain.CurrentDomain.SetData("licenceAsked", licenceAsked);
            AppDomain.CurrentDomain.SetData("pages", pages);
            AppDomain.CurrentDomain.SetData("closed", f.IsDisposed);
            AppDomain.CurrentDomain.SetData("rightWidth", GalriVia.Options.FTOptions.RightDockWidth.Value);
        }
    }
}
