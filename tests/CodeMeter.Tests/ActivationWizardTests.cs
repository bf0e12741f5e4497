using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CmApi;
using VellaZo;
using Xunit;

namespace CodeMeter.Tests
{
    /// <summary>
    /// Drives the activation wizard through its own pages against the licence runtime's stand-in, which
    /// runs but holds no licence and no container. Message boxes are read and answered with Yes.
    /// </summary>
    public class ActivationWizardTests
    {
        [Fact]
        public void FreeLicenceStepsThroughThePagesToTheActivationAttempt()
        {
            Ui.Run(() =>
            {
                WizardFrame frame = OpenWizard();
                // What the welcome page hands on once the ticket lookup has answered.
                AggregatedLicenses free = Licence(JsonLicense.Action.Activate, null);
                ShowLicenses(free, t => t.nonActivatedLicenses.Add(free));

                ClickAction(WizardFrame.licensesPage, 0);
                // One licence: the number page skips itself to the location page.
                Ui.PumpUntil(() => WizardFrame.localOrLanPage.Visible);
                Click(WizardFrame.localOrLanPage, "nextButton");
                Ui.PumpUntil(() => WizardFrame.actOrDonglePage.Visible);
                Ui.Pump(1000);
                // The runtime lists no dongle, so only the software container can be chosen.
                Assert.False(Find<RadioButton>(WizardFrame.actOrDonglePage, "dongleLicenseRadioButton").Enabled);
                Click(WizardFrame.actOrDonglePage, "nextButton");
                Ui.PumpUntil(() => WizardFrame.activationPage.Visible);

                Click(WizardFrame.activationPage, "nextButton");
                Ui.PumpUntil(() => Ui.Messages.Count > 0);
                // The runtime holds no software container, and no licence service hands out an empty one.
                Assert.Equal(WizardFrame.GetTranslation("~CannotDownloadEmptyCodemeterContainer"), Ui.Messages[0]);
                frame.Dispose();
            });
        }

        [Fact]
        public void LicenceUpdateEndsInTheRuntimesRefusal()
        {
            Ui.Run(() =>
            {
                WizardFrame frame = OpenWizard();
                AggregatedLicenses update = Licence(JsonLicense.Action.Replace, "130-1234567");
                ShowLicenses(update, t => t.replacementLicenses.Add(update));
                Ui.PumpUntil(() => Find<Label>(WizardFrame.licensesPage, "licencensesInfoLabel").Text == WizardFrame.GetTranslation("~LicenseUpdateAvailableButNotAccessible"));

                // The licence's container on this computer, as the licences page hands it on.
                WizardFrame.currentLicense = update;
                WizardFrame.currentServer = null;
                WizardFrame.numOfChosenLics = update.LicenseCount;
                WizardFrame.currentContainer = new WizardFrame.CmContainer(update.container, new WizardFrame.Server());
                WizardFrame.licensesPage.Hide();
                WizardFrame.activationPage.Show();
                Ui.Messages.Clear();
                Click(WizardFrame.activationPage, "nextButton");
                Ui.PumpUntil(() => Ui.Messages.Count > 0);
                Assert.Equal(WizardFrame.GetTranslation("~CannotGetCodemeterContainerRac"), Ui.Messages[0]);
                frame.Dispose();
            });
        }

        [Fact]
        public void TheTicketLookupSendsNoTicketInPlainTextWhenEncryptingFails()
        {
            System.Net.Http.HttpRequestMessage sent = null;
            var handler = new VellaZo.EvviVan.Network.EncryptionMessageHandler(t => throw new InvalidOperationException("no key"), t => t, new[] { "tid" })
            {
                InnerHandler = new Recorder(r => sent = r)
            };
            var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, "http://localhost/x?tid=secret");

            Assert.Throws<InvalidOperationException>(() => new System.Net.Http.HttpMessageInvoker(handler).SendAsync(request, CancellationToken.None).GetAwaiter().GetResult());
            Assert.Null(sent);
        }

        private class Recorder : System.Net.Http.HttpMessageHandler
        {
            private readonly Action<System.Net.Http.HttpRequestMessage> seen;
            public Recorder(Action<System.Net.Http.HttpRequestMessage> seen) { this.seen = seen; }
            protected override System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> SendAsync(System.Net.Http.HttpRequestMessage request, CancellationToken cancellationToken)
            {
                seen(request);
                return System.Threading.Tasks.Task.FromResult(new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.OK));
            }
        }

        private static WizardFrame OpenWizard()
        {
            Ui.Messages.Clear();
            WizardFrame frame = new WizardFrame();
            frame.Show();
            Ui.PumpUntil(() => WizardFrame.welcomePage != null && WizardFrame.welcomePage.Visible);
            Assert.Equal("Welcome", Find<Label>(WizardFrame.welcomePage, "headerLabel").Text);
            return frame;
        }

        private static void ShowLicenses(AggregatedLicenses licence, Action<AggregatedTickets> add)
        {
            AggregatedTickets tickets = new AggregatedTickets();
            add(tickets);
            WizardFrame.aggregatedTickets = tickets;
            WizardFrame.isNavigationDirNext = true;
            WizardFrame.licensesPage.Show();
            WizardFrame.welcomePage.Hide();
            Ui.PumpUntil(() => !Find<Label>(WizardFrame.licensesPage, "searchingServersLabel").Visible);
        }

        private static AggregatedLicenses Licence(JsonLicense.Action action, string container)
        {
            // The licence may go into a software container or onto a dongle.
            JsonCmContainerType[] types =
            {
                new JsonCmContainerType { id = 0, firmcode = 6000010, cmactid = "2000", name = "CmActLicense" },
                new JsonCmContainerType { id = 1, firmcode = 6000010, cmactid = "1000", name = "CmDongle" }
            };
            JsonLicense licence = new JsonLicense { id = 7, name = "Test licence", itemid = "item-7", actionmask = (uint)action, cmcontainertypeids = new uint[] { 0, 1 }, cmcontainer = container };
            return new AggregatedLicenses("AAAAA-BBBBB-CCCCC-DDDDD-EEEEE", licence, types);
        }

        private static void ClickAction(LicensesPage page, int row)
        {
            int column = page.licensesGridView.Columns["Column5"].Index;
            typeof(LicensesPage).GetMethod("licensesGridView_CellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(page, new object[] { page.licensesGridView, new DataGridViewCellMouseEventArgs(column, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
        }

        private static void Click(Control page, string button)
        {
            Find<Button>(page, button).PerformClick();
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// One thread with a message loop for all wizard tests; a timer reads every message box and answers it.
        /// </summary>
        private static class Ui
        {
            private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
            public static readonly List<string> Messages = new List<string>();

            static Ui()
            {
                Thread thread = new Thread(() =>
                {
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (s, e) => AnswerMessageBoxes();
                    timer.Start();
                    foreach (Action action in work.GetConsumingEnumerable())
                        action();
                });
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }

            public static void Run(Action action)
            {
                Exception error = null;
                using (ManualResetEventSlim done = new ManualResetEventSlim())
                {
                    work.Add(() =>
                    {
                        try { action(); }
                        catch (Exception e) { error = e; }
                        finally { done.Set(); }
                    });
                    done.Wait();
                }
                if (error != null)
                    ExceptionDispatchInfo.Capture(error).Throw();
            }

            private static void AnswerMessageBoxes()
            {
                foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text == null || form.DialogResult != DialogResult.None)
                        continue;
                    Messages.Add((string)text.GetValue(form));
                    form.DialogResult = DialogResult.Yes;
                }
            }

            public static void Pump(int milliseconds)
            {
                DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
                while (DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }

            public static void PumpUntil(Func<bool> condition)
            {
                DateTime end = DateTime.Now.AddSeconds(30);
                while (!condition())
                {
                    Assert.True(DateTime.Now < end, "the wizard did not get there within 30 s; messages: " + string.Join(" | ", Messages));
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }
        }
    }
}
