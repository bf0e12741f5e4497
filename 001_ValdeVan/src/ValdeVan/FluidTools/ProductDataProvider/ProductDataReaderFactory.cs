/*
 * Creates product data readers. The shopping cart reader is built once from a configuration
 * attribute whose name depends on staging or production. That value is split into token settings
 * and gateway settings, the gateway service is initialised, and a reader with a persistent token
 * cache is returned inside an ApiResult. Only successful results are cached in a static field, so
 * a failed setup is retried on the next call. The remaining methods construct basket readers
 * directly; the test variant swaps in a mock web access.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ValdeVan.FluidTools.Network;

namespace ValdeVan.FluidTools.ProductDataProvider
{
    public abstract class ProductDataReaderFactory
    {
        /// <summary>
        /// Shared for the process lifetime; once set, useStaging on later calls has no effect.
        /// </summary>
        private static ApiResult<FoXShoppingCartReader> shoppingCartReaderRes;

        public static async Task<ApiResult<FoXShoppingCartReader>> GetFoXShoppingCartReader(bool useStaging = false, CancellationToken cancellationToken = default)
        {
            try
            {
                if (shoppingCartReaderRes == null)
                {
                    ApiResult<FoXShoppingCartReader> res = await SetupFoXShoppingCartReader(useStaging ? "FoxOccGatewayTest" : "FoxOccGatewayProd", cancellationToken).ConfigureAwait(false);

                    // Failed results are returned without being cached.
                    if (!res.IsSuccess)
                        return res;

                    shoppingCartReaderRes = res;
                }

                return shoppingCartReaderRes;
            }
            catch (Exception e)
            {
                // Exceptions are turned into error results instead of propagating.
                return ApiResult<FoXShoppingCartReader>.CreateErrorResult("Internal error in GetFoXShoppingCartReader: " + e.Message);
            }
        }

        [Obsolete("This reader targets the old Zallevia online shop (pre 2022), which no longer exists.")]
        public static IShoppingBasketReader CreateOnlineShoppingBasketReader(string authenticationToken)
        {
            return new OnlineShoppingBasketReader(authenticationToken);
        }

        public static IShoppingBasketReader CreateOnlineShoppingBasketTestReader(string authenticationToken)
        {
            var reader = CreateOnlineShoppingBasketReader(authenticationToken);

            // The pattern check guards the web access swap in case the factory returns another
            // reader type.
            if (reader is OnlineShoppingBasketReader onlineReader)
            {
                onlineReader.webAccess = new MockOnlineShopWebAccess();
            }

            return reader;
        }

        [Obsolete("We no longer support the old offline catalog due to security concerns. See #1485")]
        public static IProductDataReader CreateOfflineShoppingBasketReader()
        {
            return new OfflineShoppingBasketReader();
        }

        /// <summary>The offline basket reader with its search fields (the cart dialog's offline source).</summary>
        public static OfflineShoppingBasketReader CreateOfflineBasketReader()
        {
            return new OfflineShoppingBasketReader();
        }

        private static async Task<ApiResult<FoXShoppingCartReader>> SetupFoXShoppingCartReader(string attributeName, CancellationToken cancellationToken)
        {
            try
            {
                ApiResult<string> tokenResult = await AttributeValueService.GetAttributeValue(attributeName, cancellationToken).ConfigureAwait(false);

                if (!tokenResult.IsSuccess)
                    return ApiResult<FoXShoppingCartReader>.CreateErrorResult(tokenResult.ErrorMessage);

                // Expects five '|'-separated parts: token URL, client ID, comma-separated scopes,
                // gateway URL and gateway API token. Fewer parts throw, and the catch below turns
                // that into an error result.
                string[] split = tokenResult.Data.Split('|');
                Uri tokenUrl = new Uri(split[0]);
                string clientId = split[1];
                string[] scopes = split[2].Split(',');
                Uri occGatewayUrl = new Uri(split[3]);
                string occGatewayApiToken = split[4];

                if (!OccGatewayService.Initialize(occGatewayUrl, occGatewayApiToken))
                    return null;

                FoXShoppingCartReader reader = new FoXShoppingCartReader(tokenUrl, clientId, scopes);
                if (reader != null)
                {
                    // The token cache is set up before the reader is handed out as a success.
                    await reader.SetupPersistentTokenCache().ConfigureAwait(false);
                }
                return ApiResult<FoXShoppingCartReader>.CreateSuccessResult(reader);
            }
            catch (Exception e)
            {
                return ApiResult<FoXShoppingCartReader>.CreateErrorResult("Internal error in SetupFoXShoppingCartReader: " + e.Message);
            }
        }
    }
}
