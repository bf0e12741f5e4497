using System;

namespace ValdeVan.FluidTools.Network
{
    /// <summary>
    /// Event  arguments for the web control's <c>DocumentComplete</c> event.
    /// </summary>
    public class DocumentCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Get the URL that the web control has browsed to.
        /// </summary>
        public string Url { get; }

        /// <summary>
        /// Constructor of the <see cref="DocumentCompletedEventArgs"/> class.
        /// </summary>
        /// <param name="url">The URL that the web control has browsed to.</param>
        public DocumentCompletedEventArgs(string url)
        {
            // Holds the absolute URI reported by the browser control at the time the document
            // completed.
            this.Url = url;
        }
    }
}
