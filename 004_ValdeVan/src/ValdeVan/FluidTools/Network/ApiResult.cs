using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace ValdeVan.FluidTools.Network
{
	/// <summary>
	/// Outcome of a web call: Data on success, or ErrorMessage, Url and ErrorResponseHtml on
	/// failure.
	/// </summary>
	public	class	ApiResult<T>
	{
		public bool IsSuccess { get; set; }

		public T Data { get; set; }

		public string Url { get; set; }

		#region Error Properties
		public string ErrorMessage { get; set; }

		public string ErrorResponseHtml { get; set; }
		#endregion

		/// <summary>
		/// Private so results are only built through the factory methods.
		/// </summary>
		private ApiResult()
		{
		}

		public static ApiResult<T> CreateSuccessResult(T response)
		{
			return new ApiResult<T>
			{
				IsSuccess = true,
				Data = response
			};
		}

		/// <summary>
		/// Builds a failure result from an HTTP response, e.g. a 502 with a JSON fault gives "502
		/// Bad Gateway\nApigee-Gateway-Error: &lt;faultstring&gt;".
		/// </summary>
		public static async Task<ApiResult<T>> CreateErrorResult(HttpResponseMessage serverResponse)
		{
			var url = string.Empty;
			var errorMessage = string.Empty;
			var errorHtmlResponse = string.Empty;

			try
			{
				// Any exception below is swallowed, so fields already set are kept and the rest
				// stay empty.
				url = serverResponse.RequestMessage.RequestUri.ToString();

				errorMessage = $"{(int)serverResponse.StatusCode}";

				if (!string.IsNullOrWhiteSpace(serverResponse.ReasonPhrase))
				{
					errorMessage += $" {serverResponse.ReasonPhrase}";
				}

				// MediaType excludes parameters such as charset, and the compare ignores case.
				if (string.Equals(serverResponse.Content.Headers?.ContentType?.MediaType, "application/json", StringComparison.OrdinalIgnoreCase))
				{
					var (jsonErrMsg, jsonErrHtml) = ExtractErrorMessageFrom(await serverResponse.Content.ReadAsStringAsync().ConfigureAwait(false));

					errorMessage += "\n" + jsonErrMsg;
					errorHtmlResponse = jsonErrHtml;
				}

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

		public static ApiResult<T> CreateErrorResult(string message, string html, string url)
		{
			return new ApiResult<T>
			{
				IsSuccess = false,
				Url = url,
				ErrorMessage = message,
				ErrorResponseHtml = html
			};
		}

		public static ApiResult<T> CreateErrorResult(string message, string url)
		{
			return CreateErrorResult(message, null, url);
		}

		public static ApiResult<T> CreateErrorResult(string message)
		{
			return CreateErrorResult(message, null, null);
		}

		//Situation 1: An APIGEE error message - situation: 502 error gateway
		//{
		//	"fault": {
		//		"faultstring": "Unterminated string. Expected delimiter double-quote character (\"), [char 'n'], line 0",
		//	  "detail": {
		//			"errorcode": "steps.setvariable.ExecutionFailed"
		//		}
		//	}
		//}
		//
		//Situation 2: An APIGEE 301 REDIRECT - message body in HTML format - dispaly html to the user
		//{
		//	"code": "RedirectError",
		//	"message": "<!doctype html>\n<html lang=\"en\">the remaining contents were omitted</html>\n"
		//}
		//
		//Situation 3: A user error message replecated from Vistool.Additional.Web format {generate api error results}
		//{
		//	"ErrorMessage": "No product information found",
		//	"ProductNumber": "1/2",
		//	"SizeVariant": "RUNDZYL",
		//	"Output": "CAD",
		//	"Editor": null,
		//	"SLASizeVariant": false,
		//	"LicenseType": "Free",
		//	"FileType": "dwg",
		//	"FileSizeKB": 0.0,
		//	"GeneratedFileFullName": "C:\\WINDOWS\\TEMP\\vistool-temp-files\\fe5e4c03-5c70-45ba-8ab8-36e359386aa6_1_2-RUNDZYL-zeichnung.dwg",
		//	"GenerationTime": -19930.0,
		//	"Message": "No product information found",
		//	"Type": 8,
		//  "Code": "NoProductInformationException"
		//}
		private static(string, string) ExtractErrorMessageFrom(string jsonContent)
		{
			try
			{
				var deserializer = new JavaScriptSerializer();

				// Fault is checked first, so a body with both a fault and a message reports the
				// fault.
				ApigeeErrorResponse response = deserializer.Deserialize<ApigeeErrorResponse>(jsonContent);

				//Situation 1: An APIGEE error message - situation: 502 error gateway
				if (response != null && response.Fault != null)
				{
					return ("Apigee-Gateway-Error: " + response.Fault.Faultstring, null);
				}

				//Situation 2: An APIGEE 301 REDIRECT - message body in HTML format - dispaly html to the user
				if (!string.IsNullOrWhiteSpace(response.Message) && response.Message.StartsWith("<!doctype html>"))
				{
					// Reached only when Message starts with "<!doctype html>" exactly; the match
					// is case-sensitive, so other casings fall to the last branch.
					return ("Apigee-Gateway-Error: " + response.Code, response.Message);
				}

				//Situation 3: A user error message replecated from Vistool.Additional.Web format
				if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
				{
					return (response.ErrorMessage, null);
				}

				if (!string.IsNullOrWhiteSpace(response.Message))
				{
					return ("Apigee-Gateway-Error: " + response.Code + " " + response.Message, null);
				}
			}
			catch (Exception)
			{
			}

			// The raw JSON becomes the message when nothing matched or deserialization failed.
			return (jsonContent, null);
		}

		#region ApiErrorResponse Classes
		/// <summary>
		/// Union of the fields of the three response shapes described above; fields absent from a
		/// response stay null.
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
		#endregion
	}
}
