/*
 * Builds the result objects for API calls on top of the base ApiResult<T>. The constructor is
 * private, so every instance comes from a factory. CreateSuccessResult stores the data with
 * ErrorCode.None. The async overload lets the base class read the HTTP response and then copies
 * its fields across. The other overloads set the fields directly, and the shorter ones forward
 * nulls to the five-argument version.
 */
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Reflection.Emit;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using VellaZo.EvviVan.Misc;

namespace CmApi
{
    public class CmApiResult<T> : VellaZo.EvviVan.Network.ApiResult<T>
    {
        public ErrorCode ErrorCode { get; set; }
        /// <summary>
        /// Starts as the empty string, but the shorter CreateErrorResult overloads pass null, so on
        /// their results it is null.
        /// </summary>
        public string TicketId { get; set; } = "";

        /// <summary>
        /// Private, so the static factories are the only way to get an instance.
        /// </summary>
        private CmApiResult()
        {

        }

        public static CmApiResult<T> CreateSuccessResult(T response)
        {
            return new CmApiResult<T>
            {
                ErrorCode = ErrorCode.None,
                IsSuccess = true,
                Data = response
            };
        }

        public static async Task<CmApiResult<T>> CreateErrorResult(HttpResponseMessage serverResponse)
        {
            // Only IsSuccess, Url, ErrorMessage and ErrorResponseHtml are copied from the base
            // result. ErrorCode keeps its default enum value and TicketId stays the empty string.
            var result = await VellaZo.EvviVan.Network.ApiResult<T>.CreateErrorResult(serverResponse);

            return new CmApiResult<T>
            {
                IsSuccess = result.IsSuccess,
                Url = result.Url,
                ErrorMessage = result.ErrorMessage,
                ErrorResponseHtml = result.ErrorResponseHtml
            };
        }

        public static CmApiResult<T> CreateErrorResult(ErrorCode errorCode, string message, string html, string url, string ticketId)
        {
            return new CmApiResult<T>
            {
                IsSuccess = false,
                Url = url,
                ErrorCode = errorCode,
                ErrorMessage = message,
                ErrorResponseHtml = html,
                TicketId = ticketId
            };
        }

        public static CmApiResult<T> CreateErrorResult(ErrorCode errorCode, string message, string url)
        {
            // Html and ticket id become null.
            return CreateErrorResult(errorCode, message, null, url, null);
        }

        public static CmApiResult<T> CreateErrorResult(ErrorCode errorCode, string message)
        {
            return CreateErrorResult(errorCode, message, null, null, null);
        }

        public static CmApiResult<T> CreateErrorResult(ErrorCode errorCode)
        {
            return CreateErrorResult(errorCode, null, null, null, null);
        }
    }
}
