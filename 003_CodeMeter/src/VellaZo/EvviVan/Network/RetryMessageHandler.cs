/*
 * Resends a request through the inner handler until it gets a success or a 407
 * proxy-authentication response, or until MaxRetriesOnError attempts are used up, pausing
 * RetryDelayInMilliseconds between attempts. Each failed response body is read to the end before
 * the next attempt, and the last response is returned to the caller whether or not it succeeded.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace VellaZo.EvviVan.Network
{
    /// <summary>
    /// This is a <see cref="DelegatingHandler"/> implementation that makes the request again if the
    /// system fails to respond with a successful response.
    /// </summary>
    public class RetryMessageHandler : DelegatingHandler
    {
        private int _retriesOnError = 3;
        /// <summary>
        /// The maximum numebr of times to retry the operation. The default is 3.
        /// </summary>
        public int MaxRetriesOnError
        {
            get
            {
                return this._retriesOnError;
            }
            set
            {
                // Negative values are clamped to 0; with 0 the loop body never runs and SendAsync
                // returns null without sending anything.
                this._retriesOnError = (value >= 0) ? value : 0;
            }
        }

        private int _retryDelayInMilliseconds = 500;
        /// <summary>
        /// The amount of time in milliseconds to wait after each attemp. Default is 500 ms.
        /// </summary>
        public int RetryDelayInMilliseconds
        {
            get
            {
                return this._retryDelayInMilliseconds;
            }
            set
            {
                this._retryDelayInMilliseconds = (value >= 0) ? value : 0;
            }
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            HttpResponseMessage response = null;
            HttpResponseMessage lastErrorResponse = null;

            int retryCount = 0;
            while (retryCount < this.MaxRetriesOnError)
            {
                response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                // A 407 is returned at once, like a success, rather than retried; every other
                // non-2xx code leads to another attempt.
                if (response.IsSuccessStatusCode || response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                {
                    break;
                }
                try
                {
                    if (response.Content != null)
                    {
                        // Reads the error body into memory; if that throws, the previous error
                        // response, when there is one, is used for the trace and the return value
                        // instead.
                        await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    }
                    lastErrorResponse = response;
                }
                catch 
                {
                    if (lastErrorResponse != null)
                    {
                        response = lastErrorResponse;
                    }
                }

                retryCount++;
                Trace.WriteLine(String.Format("{0}. request to {1} failed. Got {2} {3}",
                                              retryCount,
                                              response.RequestMessage.RequestUri,
                                              (int)response.StatusCode,
                                              response.ReasonPhrase));

                // No delay follows the last attempt: with the defaults of 3 and 500, attempts 1
                // and 2 are each followed by 500 ms, and attempt 3 returns immediately.
                if (retryCount < this.MaxRetriesOnError)
                {
                    // Cancellation during the wait ends the loop with an exception instead of a
                    // response.
                    await Task.Delay(this.RetryDelayInMilliseconds, cancellationToken).ConfigureAwait(false);
                }
            }
            return response;
        }
    }
}
