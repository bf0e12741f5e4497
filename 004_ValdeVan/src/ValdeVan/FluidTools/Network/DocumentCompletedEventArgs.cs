/*
 * Event data carrying the URL of a page that finished loading.
 */
using System;

namespace ValdeVan.FluidTools.Network
{
	public class DocumentCompletedEventArgs : EventArgs
	{
		public string Url { get; }
		public DocumentCompletedEventArgs(string url)
		{
			Url = url;
		}
	}
}
