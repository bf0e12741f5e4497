using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;

namespace ValdeVan.FluidTools.Network
{
	/// <summary>
	/// After a 417 reply, sends the request once more with Expect: 100-continue off and the
	/// server's HTTP version. The flag lives on the instance, so later requests through this
	/// handler use those settings from their first send.
	/// </summary>
	public class ExpectationFailedMessageHandler : DelegatingHandler
	{
		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
            const Int32 maxLoopGuard = 1;   // this is the maximum number of automatic retries we allow
            var infiniteLoopGuard = 0;      // we retry at most 'maxLoopGuard' times
                                            
            HttpResponseMessage response;   // the response message we will output

            Boolean retry;                  // set this to true to retry the SendAsync
            do  // until true
            {
                retry = false;          // assume to be done unless otherwise

                infiniteLoopGuard++;    // increase our loop counter
                                        // 'infiniteLoopGuard' is always greater than 0 (due to initial value and the above statement) 

                if (expectationFailed)
				{
					request.Headers.ExpectContinue = false;
					// E.g. a 417 answered over HTTP/1.0 makes following requests go out as
					// HTTP/1.0.
					request.Version = serverProtocolVersion;
				}

				try
				{
					// Let the base class send the request and get the response
					response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                                        
                    // And check for 417, Expectation Failed
                    if (response != null && response.StatusCode == HttpStatusCode.ExpectationFailed)
                    {
                        if(response.Content != null){
                            // The 417 body is read to the end before the request is sent again.
                            await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        }
                        
                        // Only the first 417 seen by this instance causes a resend; later ones are
                        // returned to the caller.
                        if(!expectationFailed){              // never been here before (flag not yet set)
                            expectationFailed = true;        // flag it, next round will apply other rules
                            serverProtocolVersion = response.Version;
                            retry = true;               // retry (from the top)
                        }
                    }

                    // did our checks of 'response' yield a 'retry == true'?
                    if(!retry){
                        return response;    // success!, done with the request, output the response
                    }
                                
                }
				catch (HttpRequestException exception) when (IsExpectationFailedException(exception))
				{
                    if (!expectationFailed)              // first time?
                    {
                        expectationFailed = true;        // flag it, next round will apply other rules
                        retry = true;                    // retry (from the top)
                        // Goes to the loop condition with retry set. With maxLoopGuard 1 the
                        // counter is 1 here and 1 < 2, so exactly one more send follows.
                        continue;                        // request another iteration of the while loop
                    }
                    throw;  // rethrow whatever came before this catch
                }
            }
            while(retry && infiniteLoopGuard < (maxLoopGuard + 1));    // setup for our next iteration of the 'do while'

            // This exception type is consistent with what the HttpClient class would throw.
            throw new WebException("Failed to get a response from server.", WebExceptionStatus.ConnectFailure);
        } // SendAsync


		private Boolean IsExpectationFailedException(HttpRequestException ex)
		{
			if (ex != null && ex.InnerException != null)
			{
				if (ex.InnerException is WebException webEx && webEx.Status == WebExceptionStatus.ProtocolError)
				{
					if (webEx.Response is HttpWebResponse httpResponse && httpResponse.StatusCode == HttpStatusCode.ExpectationFailed)
					{
						// Also stores the version used for the resend.
						serverProtocolVersion = httpResponse.ProtocolVersion;
                        return true;
                    }
                }
            }
			return false;
		}


		private Boolean expectationFailed;
		private Version serverProtocolVersion;
    }
}
