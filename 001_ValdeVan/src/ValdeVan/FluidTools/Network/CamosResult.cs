namespace ValdeVan.FluidTools.Network
{
    /// <summary>
    /// Immutable holder for the part number and the two ident codes.
    /// </summary>
    public class CamosResult
    {
        /// <summary>
        /// Gets the  part number.
        /// </summary>
        public string PartNumber { get; }

        /// <summary>
        /// Gets the ident code 1.
        /// </summary>
        public string IdentCode1 { get; }

        /// <summary>
        /// Gets the ident code 2.
        /// </summary>
        public string IdentCode2 { get; }

        public CamosResult(string partNumber, string identCode1, string identCode2)
        {
            PartNumber = partNumber;
            IdentCode1 = identCode1;
            IdentCode2 = identCode2;
        }
    }
}
