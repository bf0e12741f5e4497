using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace VellaZo.EvviVan.Network
{
    /// <summary>
    /// Represents the result of an API call; this result is generic and returns
    /// the response object whose type is specified by the <typeparamref name="T"/>
    /// type argument.
    /// </summary>
    /// <typeparam name="T">Specifies the type of the response object which represents the response of an API call.</typeparam>
    public class ApiResult<T>
    {
        /// <summary>
        /// Specifies whether the API call was successful.
        /// </summary>
        public bool IsSuccess { get; set; } = false;

        /// <summary>
        /// API response data.
        /// </summary>
        public T Data { get; set; } = default;

        /// <summary>
        /// The URL which was called to invoke the API.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Human readable error message in case of an error.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Returns more detailed error information in HTML format, in case of an error.<br />
        /// Maybe null.
        /// </summary>
        public string ErrorResponseHtml { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiResult{T}"/> class.
        /// </summary>
        protected ApiResult()
        { }

        /// <summary>
        /// Creates a result object which indicates success and which contains the data
        /// which were returned by the API call.
        /// </summary>
        /// <param name="response">Specifies the response of an API call.</param>
        /// <returns>Returns the result object containing the API result data.</returns>
        public static ApiResult<T> CreateSuccessResult(T response)
        {
            // Url, ErrorMessage and ErrorResponseHtml stay null on success.
            return new ApiResult<T>() { IsSuccess = true, Data = response };
        }

        /// <summary>
        /// Creates an result object which indicates an error.
        /// </summary>
        /// <param name="serverResponse">Specifies the server response message which contains the error information.</param>
        public static async Task<ApiResult<T>> CreateErrorResult(HttpResponseMessage serverResponse)
        {
            // Empty defaults so that a failure part way through still yields a result holding
            // whatever was read so far.
            var url = string.Empty;
            var errorMessage = string.Empty;
            var errorHtmlResponse = string.Empty;
            try
            {
                url = serverResponse.RequestMessage.RequestUri.ToString();
                // Numeric status first, then the reason phrase if present, e.g. "502 Bad Gateway".
                errorMessage = ((int)serverResponse.StatusCode).ToString();
                if (!string.IsNullOrWhiteSpace(serverResponse.ReasonPhrase))
                    errorMessage += " " + serverResponse.ReasonPhrase;
                // A JSON body is read as a gateway error and appended on a new line, e.g. "502 Bad
                // Gateway\nApigee-Gateway-Error: <faultstring>". Its HTML part, if any, replaces
                // the empty default.
                if (string.Equals(serverResponse.Content.Headers?.ContentType?.MediaType, "application/json", StringComparison.OrdinalIgnoreCase))
                {
                    var json = await serverResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var (jsonMessage, html) = ExtractErrorMessageFrom(json);
                    errorMessage += "\n" + jsonMessage;
                    errorHtmlResponse = html;
                }
                // An HTML body is kept whole for display, not parsed.
                if (string.Equals(serverResponse.Content.Headers?.ContentType?.MediaType, "text/html", StringComparison.OrdinalIgnoreCase))
                    errorHtmlResponse = await serverResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Any exception while reading the response is only logged; the result still
                // reports failure with the fields filled so far.
                Trace.WriteLine("Exception in ApiResult<T>.CreateErrorResult(HttpResponseMessage): " + e.Message);
            }

            return new ApiResult<T>() { IsSuccess = false, Url = url, ErrorMessage = errorMessage, ErrorResponseHtml = errorHtmlResponse };
        }

        /// <summary>
        /// Creates an result object which indicates an error.
        /// </summary>
        /// <param name="message">Specifies the error message</param>
        /// <param name="html">Specifies an HTML formatted message.</param>
        /// <param name="url">Specifies the URL which was tried.</param>
        public static ApiResult<T> CreateErrorResult(string message, string html, string url)
        {
            return new ApiResult<T>() { IsSuccess = false, Url = url, ErrorMessage = message, ErrorResponseHtml = html };
        }

         /// <summary>
        /// Creates an result object which indicates an error.
        /// </summary>
        /// <param name="message">Specifies the error message</param>
        /// <param name="url">Specifies the URL which was tried.</param>
        public static ApiResult<T> CreateErrorResult(string message, string url)
        {
            // No HTML details are attached.
            return CreateErrorResult(message, null, url);
        }

        /// <summary>
        /// Creates an result object which indicates an error.
        /// </summary>
        /// <param name="message">Specifies the error message</param>
        public static ApiResult<T> CreateErrorResult(string message)
        {
            // No HTML details and no URL; use this for failures before any request was made.
            return CreateErrorResult(message, null, null);
        }

        /// <summary>
        /// Extracts error message and HTML formatted error description from the given Apigee JSON response.
        /// </summary>
        /// <param name="jsonContent">Specifies the JSON of an Apigee error response.</param>        
        private static (string message, string html) ExtractErrorMessageFrom(string jsonContent)
        {
            // A "fault" object takes precedence over Code and Message. Any exception while parsing
            // falls through to returning the raw JSON text as the message.
            try
            {
                var ser = new JavaScriptSerializer();
                var json = ser.Deserialize<ApigeeErrorResponse>(jsonContent);
                if (json != null && json.Fault != null)
                {
                    return ("Apigee-Gateway-Error: " + json.Fault.Faultstring, null);
                }
                else
                {
                    // The match is case-sensitive, so only a message starting with lowercase
                    // "<!doctype html>" is split off as HTML, leaving just the code in the
                    // message.
                    if (!string.IsNullOrWhiteSpace(json.Message) && json.Message.StartsWith("<!doctype html>"))
                        return ("Apigee-Gateway-Error: " + json.Code, json.Message);
                    else
                        return ("Apigee-Gateway-Error: " + json.Code + " " + json.Message, null);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in ApiResult<T>.ExtractErrorMessageFrom(string): " + e.Message);
            }

            // Reached only after an exception, so the caller still gets the unparsed body as the
            // message.
            return (jsonContent, null);
        }

        #region Helper Classes

        /// <summary>
        /// Represents the error response from an Apigee API gateway.
        /// </summary>
        public class ApigeeErrorResponse
        {
            /// <summary>
            /// Specifies the error code.
            /// </summary>
            public string Code { get; set; }

            /// <summary>
            /// Specifies the human readable error message.
            /// </summary>
            public string Message { get; set; }

            /// <summary>
            /// Specifies a more detailed error description.
            /// </summary>
            public FaultData Fault { get; set; }

            /// <summary>
            /// Shape of the "fault" member of a gateway error body; only Faultstring is read here.
            /// </summary>
            public class FaultData
            {
                public string Faultstring { get; set; }

                public FaultDetail Detail { get; set; }

                public class FaultDetail
                {
                    public string ErrorCode { get; set; }
                }
            }
        }
        #endregion
    }
}
