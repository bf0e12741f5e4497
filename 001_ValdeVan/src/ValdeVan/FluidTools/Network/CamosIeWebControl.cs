/*
 * Hosts an IE-based WebBrowser that posts a request to a configurator page and then watches for
 * the page to navigate to, or finish loading at, an address ending in HookUrl. At that point
 * ExtractCamosResult searches the loaded frames and forms for an input holding URL-escaped XML.
 * The unescaped text, or an empty string when none is found, is handed to CloseParentDialog.
 * HookUrl and CloseParentDialog must both be set before navigation starts, since the handlers use
 * them without null checks.
 */
using System;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.Network
{
    /// <summary>
    /// Represents the .NET windows web control (based on MSHTML aka IE browser control).
    /// </summary>
    internal class CamosIeWebControl : ICamosWebControl, IWebControl
    {
        private WebBrowser webBrowser;

        public event EventHandler<DocumentCompletedEventArgs> DocumentCompleted;

        public Control Control => this.webBrowser;

        public string HookUrl { get; set; }

        public Action<string> CloseParentDialog { get; set; }

        public CamosIeWebControl()
        {
            // Script errors are suppressed, and dropping a file onto the control does not make the
            // browser navigate away from the hosted page.
            this.webBrowser = new WebBrowser
            {
                ScriptErrorsSuppressed = true,
                AllowWebBrowserDrop = false
            };

            this.webBrowser.Navigating += WebBrowser_Navigating;
            this.webBrowser.DocumentCompleted += WebBrowser_DocumentCompleted;
        }

        /// <summary>
        /// Navigating fires before the browser leaves the current page, so the result form is still
        /// loaded when ExtractCamosResult reads it.
        /// </summary>
        private void WebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            var url = e.Url.ToString();
            if (url.EndsWith(HookUrl) || url.EndsWith(HookUrl + "/"))
            {
                // Navigations whose URL contains "ZalleviaCSL" are let through unchanged, even
                // when they end in the hook address.
                if (!url.Contains("ZalleviaCSL"))
                {
                    var xml = ExtractCamosResult();

                    // Cancelling keeps the current page with its form loaded and stops the browser
                    // from requesting the hook address itself.
                    e.Cancel = true;
                    CloseParentDialog.Invoke(xml);
                }
            }
        }

        /// <summary>
        /// Covers the case where the hook page is actually loaded rather than cancelled. The dialog
        /// is then closed with whatever XML that document holds, which may be empty.
        /// </summary>
        private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            var url = e.Url.ToString();
            if (url.EndsWith(HookUrl) || url.EndsWith(HookUrl + "/"))
            {
                var xml = ExtractCamosResult();
                CloseParentDialog.Invoke(xml);
            }
        }

        public void Navigate(string url, byte[] postData, string contentType)
        {
            var headers = $"Content-Type: {contentType}";
            // Because postData is passed, the browser sends a POST with it as the body; the header
            // string carries only the content type.
            this.webBrowser.Navigate(url, null, postData, headers);
        }

        private string ExtractCamosResult()
        {
            // Without a frame collection the method returns at once, without looking at the
            // top-level forms below.
            if (webBrowser?.Document?.Window?.Frames == null)
            {
                return "";
            }

            foreach (HtmlWindow frame in webBrowser.Document.Window.Frames)
            {
                if (frame?.Document?.Forms != null && frame.Document.Forms.Count > 0)
                {
                    foreach (HtmlElement form in frame.Document.Forms)
                    {
                        // First pattern: a form named "cfp" that posts to exactly HookUrl, whose
                        // "xmlParam" input holds the result.
                        if (string.Equals(form.Name, "cfp", StringComparison.OrdinalIgnoreCase) &&
                            string.Equals(form.GetAttribute("method"), "POST", StringComparison.OrdinalIgnoreCase) &&
                            string.Equals(form.GetAttribute("action"), HookUrl, StringComparison.OrdinalIgnoreCase))
                        {
                            foreach (HtmlElement field in form.GetElementsByTagName("input"))
                            {
                                if (field.GetAttribute("name") == "xmlParam")
                                {
                                    var xml = Uri.UnescapeDataString(field.GetAttribute("value"));
                                    return xml;
                                }
                            }
                        }
                        if (string.Equals(form.GetAttribute("method"), "POST", StringComparison.OrdinalIgnoreCase))
                        {
                            if (string.Equals(form.GetAttribute("action"), "http://" + HookUrl, StringComparison.OrdinalIgnoreCase) ||
                                string.Equals(form.GetAttribute("action"), "http://" + HookUrl + "/", StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (HtmlElement field in form.GetElementsByTagName("input"))
                                {
                                    if (field.GetAttribute("name") == "contentxml")
                                    {
                                        var xml = Uri.UnescapeDataString(field.GetAttribute("value"));
                                        return xml;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Last fallback: a top-level form named "callForm" posting to HookUrl. Across all
            // three patterns the first match in document order wins.
            foreach (HtmlElement form in webBrowser.Document.Forms)
            {
                if (string.Equals(form.Name, "callForm", StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(form.GetAttribute("method"), "POST", StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(form.GetAttribute("action"), HookUrl, StringComparison.OrdinalIgnoreCase))
                {
                    foreach (HtmlElement field in form.GetElementsByTagName("input"))
                    {
                        if (field.GetAttribute("name") == "xmlParam")
                        {
                            var xml = Uri.UnescapeDataString(field.GetAttribute("value"));
                            return xml;
                        }
                    }
                }
            }

            // An empty string, not null, signals that no result was found.
            return "";
        }
    }
}
