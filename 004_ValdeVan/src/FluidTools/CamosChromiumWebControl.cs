/*
 * Hosts a Chromium browser so a dialog can load a page with posted data and receive XML that the
 * page posts back. After the first frame load, request bodies are intercepted, and a matching post
 * is decoded and handed to CloseParentDialog.
 */
using ValdeVan.FluidTools.Network;
using FTHtmlBrowserLib;
using System;
using System.Windows.Forms;

namespace FluidTools
{
    class CamosChromiumWebControl: ICamosWebControl
    {
        ChromiumBrowser webBrowser;

        bool postDataInceptionInitialized;
        public Control Control { get { return webBrowser; } }

        public string HookUrl { get; set; }
        public Action<string> CloseParentDialog { get; set; }

        public event EventHandler<DocumentCompletedEventArgs> DocumentCompleted;

        public CamosChromiumWebControl()
        {
            // When this returns null, no handlers are attached and Control returns null.
            webBrowser = ChromiumBrowser.CreateBrowserControl();
            if (webBrowser != null)
            {
                webBrowser.Navigating += WebBrowser_Navigating;
                webBrowser.FrameLoadEnd += WebBrowser_FrameLoadEnd;
            }
        }

        private void WebBrowser_Navigating(object sender, NavigatingEventArgs e)
        {
        }

        private void WebBrowser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            // The flag makes the sink register only once, on the first frame load rather than on
            // every frame.
            if (postDataInceptionInitialized == false)
            {
                webBrowser.InterceptPostData(PostDataSink);
                postDataInceptionInitialized = true;
            }
        }

        public void Navigate(string url, byte[] postData, string contentType)
        {
            webBrowser.LoadUrlWithPostData(url, postData, contentType);
        }

        void PostDataSink(string url, string requestBody)
        {
            // With HookUrl "done", both ".../done" and ".../done/" match.
            if (url.EndsWith("/" + HookUrl) ||
                url.EndsWith("/" + HookUrl + "/"))
            {
                if (string.IsNullOrWhiteSpace(requestBody) == false &&
                    requestBody.StartsWith("contentxml="))
                {
                    // URL-decode raw post data into valid XML.
                    string xml = requestBody.Substring(11);
                    // '+' must become a space before unescaping; after that, "+" could only come
                    // from a decoded "%2B".
                    xml = xml.Replace('+', ' ');
                    xml = Uri.UnescapeDataString(xml);
                    // Decodes twice, so "%253C" becomes "%3C" and then "<".
                    xml = Uri.UnescapeDataString(xml);

                    // Requires CloseParentDialog to be assigned before a matching post arrives.
                    CloseParentDialog(xml);
                }
            }
        }
    }
}
