using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.Network
{
    /// <summary>
    /// Represents the .NET windows web control (based on MSHTML aka IE browser control).
    /// </summary>
    internal class IeWebControl : IWebControl
    {
        private WebBrowser webBrowser;

        /// <summary>
        /// The only URL this control will show itself; every other navigation is cancelled.
        /// </summary>
        private string explicitUrl;

        public event EventHandler<DocumentCompletedEventArgs> DocumentCompleted;

        public Control Control => this.webBrowser;

        public IeWebControl()
        {
            this.webBrowser = new WebBrowser
            {
                ScriptErrorsSuppressed = true,
                AllowWebBrowserDrop = false
            };

            this.webBrowser.Navigating += this.WebBrowser_Navigating;
            this.webBrowser.DocumentCompleted += this.WebBrowser_DocumentCompleted;
        }

        private void WebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // An explicit URL was set to navigate to. If the URL changes (e.g. due to HTTP redirects), we want to catch this here.
            // It could be that the required URL cannot be loaded due to unsupported (older) encryption...
            // In this case, we'll open up an external browser window with the given URL.
            //
            // If this is not the case, we'll navigate directly to the URL. The flow is blocked by design (loading status is acitve!)
            if (e.Url.AbsoluteUri != this.explicitUrl)
            {
                // Redirects and link clicks are cancelled here, which leaves the embedded page in
                // its loading state.
                e.Cancel = true;

                // Only http and https targets are passed on to the system's default browser; other
                // schemes are just dropped.
                if (e.Url.AbsoluteUri.StartsWith("http"))
                {
                    Process.Start(e.Url.AbsoluteUri);
                }
            }
        }

        private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.DocumentCompleted?.Invoke(sender, new DocumentCompletedEventArgs(e.Url.AbsoluteUri));
        }

        public void Navigate(string url, byte[] postData, string contentType)
        {
            // This must be set before Navigate, because the Navigating event fires during the call
            // and compares against this value.
            this.explicitUrl = Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri.AbsoluteUri : url;

            if (postData == null)
            {
                this.webBrowser.Navigate(url);
            }
            else
            {
                // Extra headers are only sent along with a POST body; a plain GET uses the
                // overload that takes the URL alone.
                var headers = $"Content-Type: {contentType}";
                this.webBrowser.Navigate(url, null, postData, headers);
            }
        }
    }
}
