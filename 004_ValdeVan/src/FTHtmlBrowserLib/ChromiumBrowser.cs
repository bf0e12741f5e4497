using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace FTHtmlBrowserLib
{
    /// <summary>A link is about to be followed; set Cancel to stop the navigation.</summary>
    public class NavigatingEventArgs : EventArgs
    {
        public NavigatingEventArgs(string url) { URL = url; }
        public string URL { get; }
        public bool Cancel { get; set; }
    }

    /// <summary>The page asks for its context menu; set Cancel to suppress it.</summary>
    public class ContextMenuEventArgs : EventArgs
    {
        public ContextMenuEventArgs(int x, int y) { X = x; Y = y; }
        public int X { get; }
        public int Y { get; }
        public bool Cancel { get; set; }
    }

    /// <summary>A page (frame) has finished loading.</summary>
    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(string url, bool success) { Url = url; IsSuccess = success; }
        public string Url { get; }
        /// <summary>The same address under the name the drawing window reads.</summary>
        public string URL => Url;
        public bool IsSuccess { get; }
    }

    /// <summary>
    /// The area a page reserves for an embedded circuit changed. This browser embeds no circuits,
    /// so the event is never raised; CircuitFileName names the circuit of the area.
    /// </summary>
    public class ReservedAreaChangedEventArgs : EventArgs
    {
        public ReservedAreaChangedEventArgs(string circuitFileName) { CircuitFileName = circuitFileName; }
        public string CircuitFileName { get; }
    }

    /// <summary>
    /// The program's HTML browser control (help books, didactics pages, the product configurator),
    /// built on the Chromium engine of WebView2. Calls made before the engine is ready are kept
    /// and run once it is. Needs the WebView2 runtime of the machine.
    /// </summary>
    public class ChromiumBrowser : WebView2
    {
        private readonly List<Action<CoreWebView2>> pending = new List<Action<CoreWebView2>>();
        private Action<string, string> postDataSink;
        private bool initializing;

        /// <summary>Creates the browser control (null when it cannot be created).</summary>
        public static ChromiumBrowser CreateBrowserControl()
        {
            try
            {
                // without the WebView2 runtime (Mono: no Edge runtime, no user32 painting) the control cannot be created
                CoreWebView2Environment.GetAvailableBrowserVersionString();
                return new ChromiumBrowser();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The browser runs outside a FluidSIM drawing (help window): no circuit areas.</summary>
        public bool OutsideFluidSIM { get; set; }

        public event EventHandler<NavigatingEventArgs> Navigating;
        public event EventHandler<ContextMenuEventArgs> ContextMenuRequest;
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
#pragma warning disable 67
        public event EventHandler<ReservedAreaChangedEventArgs> ReservedAreaChanged;
#pragma warning restore 67

        public ChromiumBrowser()
        {
            CoreWebView2InitializationCompleted += OnCoreReady;
            NavigationCompleted += (s, e) =>
                FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(Source?.ToString(), e.IsSuccess));
        }

        /// <summary>The zoom factor (1.0 = 100 %). The timeout is kept for callers; the value is read at once.</summary>
        public double GetZoomFactor(TimeSpan timeout) => ZoomFactor;

        /// <summary>Sets the zoom factor, limited to 0.25 .. 5.</summary>
        public void SetZoomFactor(double zoom)
        {
            ZoomFactor = Math.Max(0.25, Math.Min(5.0, zoom));
        }

        /// <summary>
        /// Shows an HTML text. Relative links of the text resolve against <paramref name="url"/>
        /// (a base element is put in front of the text).
        /// </summary>
        public void LoadHTML(string html, string url)
        {
            string text = html ?? string.Empty;
            if (!string.IsNullOrEmpty(url))
            {
                string baseUrl = url;
                if (!baseUrl.Contains("://"))
                {
                    baseUrl = new Uri(Path.GetFullPath(url)).AbsoluteUri;
                }
                text = "<base href=\"" + baseUrl.Replace("\"", "%22") + "\">" + text;
            }
            Run(core => core.NavigateToString(text));
        }

        /// <summary>Opens an address (web address or file path).</summary>
        public void LoadUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return;
            string target = url.Contains("://") ? url : new Uri(Path.GetFullPath(url)).AbsoluteUri;
            Run(core => core.Navigate(target));
        }

        /// <summary>Opens an address with a POST request carrying <paramref name="postData"/>.</summary>
        public void LoadUrlWithPostData(string url, byte[] postData, string contentType)
        {
            Run(core =>
            {
                var content = new MemoryStream(postData ?? new byte[0]);
                string headers = "Content-Type: " + (string.IsNullOrEmpty(contentType) ? "application/x-www-form-urlencoded" : contentType);
                CoreWebView2WebResourceRequest request = core.Environment.CreateWebResourceRequest(url, "POST", content, headers);
                core.NavigateWithWebResourceRequest(request);
            });
        }

        /// <summary>
        /// Hands every POST the page sends to <paramref name="sink"/> (address, body as text).
        /// </summary>
        public void InterceptPostData(Action<string, string> sink)
        {
            postDataSink = sink;
            Run(core => core.AddWebResourceRequestedFilter("*", CoreWebView2WebResourceContext.All));
        }

        private void Run(Action<CoreWebView2> action)
        {
            if (CoreWebView2 != null)
            {
                action(CoreWebView2);
                return;
            }
            pending.Add(action);
            if (!initializing)
            {
                initializing = true;
                _ = EnsureCoreWebView2Async();
            }
        }

        private void OnCoreReady(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess || CoreWebView2 == null)
                return;
            CoreWebView2.NavigationStarting += (s, args) =>
            {
                var navigating = new NavigatingEventArgs(args.Uri);
                Navigating?.Invoke(this, navigating);
                if (navigating.Cancel)
                    args.Cancel = true;
            };
            CoreWebView2.ContextMenuRequested += (s, args) =>
            {
                var menu = new ContextMenuEventArgs(args.Location.X, args.Location.Y);
                ContextMenuRequest?.Invoke(this, menu);
                if (menu.Cancel)
                    args.Handled = true;
            };
            CoreWebView2.WebResourceRequested += (s, args) =>
            {
                if (postDataSink == null || !string.Equals(args.Request.Method, "POST", StringComparison.OrdinalIgnoreCase))
                    return;
                string body = string.Empty;
                try
                {
                    if (args.Request.Content != null)
                    {
                        using (var reader = new StreamReader(args.Request.Content, Encoding.UTF8))
                            body = reader.ReadToEnd();
                    }
                }
                catch (Exception)
                {
                }
                postDataSink(args.Request.Uri, body);
            };
            var actions = pending.ToArray();
            pending.Clear();
            foreach (var action in actions)
                action(CoreWebView2);
        }
    }
}
