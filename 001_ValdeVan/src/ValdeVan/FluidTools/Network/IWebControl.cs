using System;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.Network
{
	/// <summary>
	/// Interface for a WebBrowser derrivate that supports WebBrowserMarquee.
	/// </summary>
	public interface IWebControl
	{
		/// <summary>
		/// Exposes the underlying Windows Forms control so that it can be placed on a form.
		/// </summary>
		Control Control { get; }

		void Navigate( string url, byte[] postData, string contentType );

		/// <summary>
		/// Uses DocumentCompletedEventArgs, not the WebBrowser event-args type.
		/// </summary>
		event EventHandler<DocumentCompletedEventArgs> DocumentCompleted;
	}

	public interface ICamosWebControl : IWebControl
	{
		string HookUrl { get; set; } // separate url that can be called to pass information to CAMOS

		Action<string> CloseParentDialog { get; set; } // method that can be called to close the form containing this control
	}
}
