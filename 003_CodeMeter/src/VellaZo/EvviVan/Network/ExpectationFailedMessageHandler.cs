/*
 * Retries a request once without the Expect: 100-continue header when the server answers 417
 * Expectation Failed, whether that comes back as a response status or as an HttpRequestException
 * wrapping a WebException. The flag and the protocol version are fields of the handler. Once they
 * are set, they apply to every later request sent through the same instance, not only to the
 * retried one.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace VellaZo.EvviVan.Network
{
    public class ExpectationFailedMessageHandler : DelegatingHandler
    {
        bool expectationFailed;
        Version serverProtocolVersion;

        public ExpectationFailedMessageHandler()
        { }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Counts passes. The loop condition stops after the second pass, so a request is sent
            // at most twice.
            int infiniteLoopGuard = 0;
            HttpResponseMessage response;
            bool retry;

            do
            {
                retry = false;
                infiniteLoopGuard++;

                if (expectationFailed)
                {
                    // Set on the retry and on all later requests: drops the 100-continue
                    // expectation and uses the version the server answered with.
                    request.Headers.ExpectContinue = false;
                    request.Version = serverProtocolVersion;
                }

                try
                {
                    response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                    if (response.StatusCode == HttpStatusCode.ExpectationFailed)
                    {
                        if (response.Content != null)
                        {
                            // Reads the 417 body in full before the same request is sent again.
                            await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        }

                        // Only the first 417 triggers a retry. Once the flag is set, a later 417
                        // response is returned to the caller as it is.
                        if (!expectationFailed)
                        {
                            expectationFailed = true;
                            serverProtocolVersion = response.Version;
                            retry = true;
                        }
                    }

                    if (!retry)
                    {
                        return response;
                    }
                }
                catch (HttpRequestException ex) when (IsExpectationFailedException(ex))
                {
                    if (!expectationFailed)
                    {
                        expectationFailed = true;
                        retry = true;
                        // In a do-while, continue jumps to the loop condition, which passes here
                        // because the guard is still 1.
                        continue;
                    }

                    throw;
                }
            }
            while (retry && infiniteLoopGuard < 2);

            throw new WebException("Failed to get a response from server.", WebExceptionStatus.ConnectFailure);
        }

        private bool IsExpectationFailedException(HttpRequestException ex)
        {
            if (ex != null && ex.InnerException != null)
            {
                if (ex.InnerException is WebException webException &&
                    webException.Status == WebExceptionStatus.ProtocolError)
                {
                    if (webException.Response is HttpWebResponse httpResponse &&
                        httpResponse.StatusCode == HttpStatusCode.ExpectationFailed)
                    {
                        // The exception filter runs this before the catch body, so the server's
                        // version is stored here as a side effect.
                        serverProtocolVersion = httpResponse.ProtocolVersion;
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
