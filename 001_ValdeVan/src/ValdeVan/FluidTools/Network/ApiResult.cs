using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace ValdeVan.FluidTools.Network
{
    /// <summary>
    /// Represents the result of an API call.
    /// </summary>
    /// <typeparam name="T">the expected data type</typeparam>
    public class ApiResult<T>
    {
        /// <summary>
        /// Gets or sets a value indicating wether the API call was succesful or not.
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Gets or sets the expected data model of this API call.
        /// </summary>
        public T Data { get; set; }

        /// <summary>
        /// Gets or sets the calling URL.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets an error message, if any occurred during the call.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the HTML content of the error response, if any.
        /// </summary>
        public string ErrorResponseHtml { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiResult{T}"/> class.
        /// </summary>
        private ApiResult()
        {
        }

        /// <summary>
        /// Creates a new <see cref="ApiResult{T}"/> instance based on the given response model as success result.
        /// </summary>
        /// <param name="response">The response model.</param>
        /// <returns>new APIResult instance</returns>
        public static ApiResult<T> CreateSuccessResult(T response)
        {
            return new ApiResult<T>
            {
                IsSuccess = true,
                Data = response
            };
        }

        /// <summary>
        /// Creates a new <see cref="ApiResult{T}"/> instance based on the given error as errored result.
        /// </summary>
        /// <param name="serverResponse">The error throw by the server.</param>
        /// <returns>new APIResult instance</returns>
        public static async Task<ApiResult<T>> CreateErrorResult(HttpResponseMessage serverResponse)
        {
            // All three start empty rather than null, so a failure part-way through still yields a
            // result whose fields are safe to concatenate or display.
            var url = string.Empty;
            var errorMessage = string.Empty;
            var errorHtmlResponse = string.Empty;

            // Any exception while reading the response is swallowed, and whatever was gathered up
            // to that point is returned; for example, a null RequestMessage leaves every field
            // empty.
            try
            {
                url = serverResponse.RequestMessage.RequestUri.ToString();
                // The numeric status comes first, so a 404 with reason "Not Found" gives the
                // message "404 Not Found".
                errorMessage = ((int)serverResponse.StatusCode).ToString();

                if (!string.IsNullOrWhiteSpace(serverResponse.ReasonPhrase))
                {
                    errorMessage += " " + serverResponse.ReasonPhrase;
                }

                if (string.Equals(serverResponse.Content.Headers?.ContentType?.MediaType, "application/json", StringComparison.OrdinalIgnoreCase))
                {
                    // A JSON body appends its extracted message on a new line after the status
                    // text and may also supply HTML taken from inside the JSON.
                    var (extractedMessage, extractedHtml) = ExtractErrorMessageFrom(await serverResponse.Content.ReadAsStringAsync().ConfigureAwait(false));
                    errorMessage += "\n" + extractedMessage;
                    errorHtmlResponse = extractedHtml;
                }

                // This runs after the JSON branch and compares against a different media type, so
                // at most one of the two branches ever sets the HTML.
                if (string.Equals(serverResponse.Content.Headers?.ContentType?.MediaType, "text/html", StringComparison.OrdinalIgnoreCase))
                {
                    errorHtmlResponse = await serverResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
            }

            return new ApiResult<T>
            {
                IsSuccess = false,
                Url = url,
                ErrorMessage = errorMessage,
                ErrorResponseHtml = errorHtmlResponse
            };
        }

        /// <summary>
        /// Error result built from caller-supplied values, used where no HttpResponseMessage is
        /// available.
        /// </summary>
        public static ApiResult<T> CreateErrorResult(string message, string html, string url)
        {
            return new ApiResult<T>
            {
                IsSuccess = false,
                Url = url,
                ErrorMessage = message,
                ErrorResponseHtml = html,
            };
        }

        public static ApiResult<T> CreateErrorResult(string message, string url)
        {
            return CreateErrorResult(message, html: null, url: url);
        }

        public static ApiResult<T> CreateErrorResult(string message)
        {
            return CreateErrorResult(message, html: null, url: null);
        }

        /// <summary>
        /// Extract the error message from Apigee if possible.
        /// </summary>
        /// <returns>The extracted  fault string.</returns>
        private static (string errorMessage, string html) ExtractErrorMessageFrom(string jsonContent)
        {
            // The checks below run in a fixed order: fault string, an HTML page carried in
            // Message, ErrorMessage, then plain Message.
            var json = new JavaScriptSerializer();

            try
            {
                var result = json.Deserialize<ApigeeErrorResponse>(jsonContent);

                if (result != null && result.Fault != null)
                {
                    return ("Apigee-Gateway-Error: " + result.Fault.Faultstring, null);
                }
                else if (!string.IsNullOrWhiteSpace(result.Message) && result.Message.StartsWith("<!doctype html>"))
                {
                    return ("Apigee-Gateway-Error: " + result.Code, result.Message);
                }
                else if (!string.IsNullOrWhiteSpace(result.ErrorMessage))
                {
                    return (result.ErrorMessage, null);
                }
                else if (!string.IsNullOrWhiteSpace(result.Message))
                {
                    return ("Apigee-Gateway-Error: " + result.Code + " " + result.Message, null);
                }
            }
            catch (Exception) { }

            // Reached when nothing matched or parsing failed; the raw body becomes the message so
            // that the information is not lost.
            return (jsonContent, null);
        }

        /// <summary>
        /// Shape for JavaScriptSerializer; property names are matched against the JSON keys.
        /// </summary>
        public class ApigeeErrorResponse
        {
            public string Code { get; set; }
            public string Message { get; set; }
            public FaultData Fault { get; set; }
            public string ErrorMessage { get; set; }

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
    }
}
