/*
 * Data holder for a named product list with its creation metadata, product entries and status.
 */
using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.ProductDataProvider
{
    public class ProductList
    {
        /// <summary>
        /// The numeric values 0 to 2 are fixed explicitly.
        /// </summary>
        public enum StatusCodes
        {
            Saved = 0, 
            Approval = 1,
            Checked = 2
        }
        public string ID { get; set; }
        public string Name { get; set; }
        public DateTime DateTime { get; set; }
        public string Creator { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Starts as an empty list, so entries can be added without a null check.
        /// </summary>
        public List<ProductData> Products { get; set; } = new List<ProductData>();
        public StatusCodes StatusCode { get; set; }
        public string StatusText { get; set; }
    }
}
