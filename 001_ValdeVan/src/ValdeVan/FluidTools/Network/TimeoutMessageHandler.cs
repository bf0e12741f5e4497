/*
 * Puts a time limit on each request by linking the caller's token with one that cancels after
 * Timeout. Only a cancellation caused by that timer is rethrown as TimeoutException; the caller's
 * own cancellation passes through unchanged, and both token sources are disposed when the send
 * finishes.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;


namespace ValdeVan.FluidTools.Network
{
    public class TimeoutMessageHandler : DelegatingHandler
    {
        public TimeSpan Timeout { get; set; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            using (var timeoutTokenSource = new CancellationTokenSource(Timeout))
            {
                using (var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutTokenSource.Token))
                {
                    try
                    {
                        return await base.SendAsync(request, linkedTokenSource.Token).ConfigureAwait(false);
                    }
                    catch (OperationCanceledException) when (timeoutTokenSource.IsCancellationRequested)
                    {
                        throw new TimeoutException();
                    }
                }
            }
        }

    }
}
