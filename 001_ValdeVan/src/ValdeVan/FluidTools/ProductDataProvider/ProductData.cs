/*
 * Plain data holder for one product entry: manufacturer and part identifiers, description, symbol,
 * product link, quantity and sales unit.
 */
using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.ProductDataProvider
{
    public class ProductData
    {
        public string Manufacturer { get; set; }

        public string PartNumber { get; set; }

        public string Type { get; set; }

        public string Description { get; set; }

        public string ArticleNumber { get; set; }

        public string IdentCode1 { get; set; }

        public string IdentCode2 { get; set; }

        public string SymbolName { get; set; }

        public string ProductUrl { get; set; }

        /// <summary>
        /// A double, so fractional quantities can be stored.
        /// </summary>
        public double Quantity { get; set; }

        public string SalesUnit { get; set; }


        private Dictionary<string, string> AdditionalData { get; set; }
    }
}
