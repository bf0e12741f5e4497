/*
 * Limits each request passed to the inner handler to Timeout by linking a timer-based token with
 * the caller's token. Expiry of that timer is reported as TimeoutException instead of a
 * cancellation.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace VellaZo.EvviVan.Network
{
    /// <summary>
    /// An implementation of <see cref="DelegatingHandler"/> that handles timeout 
    /// on a <see cref="HttpRequestMessage"/>.
    /// </summary>
    public class TimeoutMessageHandler : DelegatingHandler
    {
        /// <summary>
        /// Gets or sets the timeout in <see cref="TimeSpan"/>.
        /// </summary>
        public TimeSpan Timeout { get; set; }

        protected async override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            using (var timeoutTokenSource = new CancellationTokenSource(this.Timeout))
            {
                using (var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutTokenSource.Token))
                {
                    try
                    {
                        // Awaiting inside the using blocks keeps both token sources alive until
                        // the inner handler finishes.
                        return await base.SendAsync(request, linkedTokenSource.Token).ConfigureAwait(false);
                    }
                    catch (OperationCanceledException) when (timeoutTokenSource.IsCancellationRequested)
                    {
                        // Only the timer's cancellation is translated; if the caller's own token
                        // fired and the timer did not, the OperationCanceledException propagates
                        // unchanged.
                        throw new TimeoutException();
                    }
                }
            }
        }
    }
}
