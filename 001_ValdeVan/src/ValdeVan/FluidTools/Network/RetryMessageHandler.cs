/*
 * Adds retries to an HttpClient handler pipeline: each request is sent up to MaxRequestAttempts
 * times, stopping early on success or on a status that a retry cannot change (400, 401, 403, 404,
 * 407). Between attempts SendAsync waits for the delay from GetRetryDelayMilliseconds, which uses
 * a Retry-After header when one is present and otherwise backs off exponentially from
 * DefaultRetryDelayInMilliseconds. The first attempt sends the caller's request, and later
 * attempts send copies built by CloneHttpRequestMessageAsync that are disposed after use.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;


namespace ValdeVan.FluidTools.Network
{
    public class RetryMessageHandler : DelegatingHandler
    {
        /// <summary>
        /// Negative values are clamped to 0; with 0 attempts the loop never runs and SendAsync
        /// returns null.
        /// </summary>
        private int _maxAttemptsOnError = 3;
        public int MaxRequestAttempts
        {
            get { return _maxAttemptsOnError; }
            set { _maxAttemptsOnError = value >= 0 ? value : 0; }
        }

        /// <summary>
        /// Base delay for the exponential backoff, and the fallback when Retry-After gives a date
        /// already in the past; negative values are clamped to 0.
        /// </summary>
        private int _retryDelayInMilliseconds = 500;
        public int DefaultRetryDelayInMilliseconds
        {
            get { return _retryDelayInMilliseconds; }
            set { _retryDelayInMilliseconds = value >= 0 ? value : 0; }
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            HttpResponseMessage response = null;
            // Holds the latest retryable error response so that a later exception can still return
            // it instead of throwing.
            HttpResponseMessage lastErrorResponse = null;

            var requestCount = 0;
            while (requestCount < MaxRequestAttempts)
            {
                // HttpClient refuses to send the same HttpRequestMessage twice, so every retry
                // sends a fresh copy of the original.
                var requestToSend = requestCount == 0 ? request : await CloneHttpRequestMessageAsync(request).ConfigureAwait(false);

                try
                {
                    response = await base.SendAsync(requestToSend, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                    if (response.IsSuccessStatusCode || response.StatusCode == System.Net.HttpStatusCode.Unauthorized || response.StatusCode == System.Net.HttpStatusCode.Forbidden ||
                        response.StatusCode == System.Net.HttpStatusCode.BadRequest || response.StatusCode == System.Net.HttpStatusCode.NotFound ||
                        response.StatusCode == System.Net.HttpStatusCode.ProxyAuthenticationRequired)
                    {
                        break;
                    }
                    else
                    {
                        // Buffers the error body so the response stays readable if it ends up
                        // being returned after the loop.
                        if (response.Content != null)
                        {
                            await response.Content.ReadAsByteArrayAsync().ConfigureAwait(continueOnCapturedContext: false);
                        }
                        lastErrorResponse = response;
                    }
                }
                catch (Exception)
                {
                    // An exception after an earlier error response yields that response; with no
                    // earlier error, the exception is swallowed and the request retried unless
                    // this was the last attempt.
                    if (lastErrorResponse != null)
                    {
                        response = lastErrorResponse;
                    }
                    else if (requestCount + 1 >= MaxRequestAttempts)
                    {
                        throw;
                    }
                }
                finally
                {
                    // Only clones are disposed, because the original request belongs to the
                    // caller.
                    if (requestCount > 0 && requestToSend != null)
                    {
                        requestToSend.Dispose();
                    }
                }

                if (requestCount < MaxRequestAttempts)
                {
                    // A cancelled token ends the wait by throwing, which also ends the retries.
                    await Task.Delay(GetRetryDelayMilliseconds(response, requestCount), cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                }
                requestCount++;
            }

            return response;
        }

        private async Task<HttpRequestMessage> CloneHttpRequestMessageAsync(HttpRequestMessage request)
        {
            // Headers are added without validation so values the original accepted are not
            // rejected; properties are copied by reference.
            var clone = new HttpRequestMessage(request.Method, request.RequestUri) { Version = request.Version };

            foreach (var header in request.Headers)
            {
                clone.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            foreach (var prop in request.Properties)
            {
                clone.Properties.Add(prop.Key, prop.Value);
            }

            if (request.Content != null)
            {
                // The body is read fully into memory and wrapped in a ByteArrayContent so each
                // copy can be sent; content headers such as Content-Type must be copied separately
                // because the new content starts without them.
                var requestContent = await request.Content.ReadAsByteArrayAsync().ConfigureAwait(continueOnCapturedContext: false);
                clone.Content = new ByteArrayContent(requestContent);
                foreach (var h in request.Content.Headers)
                {
                    clone.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }

            return clone;
        }

        private int GetRetryDelayMilliseconds(HttpResponseMessage response, int retryCount)
        {
            try
            {
                if (response != null && response.Headers.RetryAfter != null)
                {
                    if (response.Headers.RetryAfter.Delta.HasValue)
                    {
                        // A relative Retry-After takes precedence, e.g. 120 seconds gives 120000
                        // ms whatever the retry count.
                        return (int)response.Headers.RetryAfter.Delta.Value.TotalMilliseconds;
                    }
                    else if (response.Headers.RetryAfter.Date.HasValue)
                    {
                        var delayTimeSpan = (response.Headers.RetryAfter.Date.Value - DateTimeOffset.UtcNow);
                        var delay = (int)delayTimeSpan.TotalMilliseconds;
                        if (delay > 0)
                        {
                            return delay;
                        }
                        else
                        {
                            return DefaultRetryDelayInMilliseconds;
                        }
                    }
                }
            }
            catch
            {
            }

            // Exponential backoff from the zero-based attempt index: with 500 ms, attempts 0 and 1
            // wait 500, attempt 2 waits 1000 and attempt 3 waits 2000. Any exception while reading
            // Retry-After falls through to here.
            return DefaultRetryDelayInMilliseconds * (1 << Math.Max(retryCount - 1, 0));
        }
    }
}
