/*
 * Wraps the WinForms WebBrowser so it only shows the page requested through Navigate. Any other
 * http link goes to the system's default handler, and finished page loads are forwarded as
 * DocumentCompleted events.
 */
using System;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.Network
{
	internal class IeWebControl : IWebControl
	{
		public event EventHandler<DocumentCompletedEventArgs> DocumentCompleted;

		public Control Control => webBrowser;

		private WebBrowser	webBrowser;

		private string		explicitUrl;

		public IeWebControl()
		{
			webBrowser = new WebBrowser
			{
				ScriptErrorsSuppressed = true,
				AllowWebBrowserDrop = false
			};

			webBrowser.Navigating += WebBrowser_Navigating;
			webBrowser.DocumentCompleted += WebBrowser_DocumentCompleted;
		}

		private void WebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			// Any navigation other than the requested URL is cancelled; http and https targets are
			// opened with Process.Start instead.
			if (e.Url.AbsoluteUri != explicitUrl)
			{
				e.Cancel = true;

				if (e.Url.AbsoluteUri.StartsWith("http"))
				{
					System.Diagnostics.Process.Start(e.Url.AbsoluteUri);
				}
			}
		}

		private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			DocumentCompleted?.Invoke(sender, new DocumentCompletedEventArgs(e.Url.AbsoluteUri));
		}

		public void Navigate(string url, byte[] postData, string contentType)
		{
			explicitUrl = Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri.AbsoluteUri : url;

			if (postData == null)
			{
				webBrowser.Navigate(url);
			}
			else
			{
				var headers = "Content-Type: " + contentType;
				
				webBrowser.Navigate(url, null, postData, headers);
			}
		}
	}
}
