namespace GalriVia
{
    /// <summary>Program settings values shared by the options and the frame editor.</summary>
    public static class ProgSettings
    {
        /// <summary>
        /// The region of the drawing standards and units, as the option RegionAndUnits stores it
        /// (0 metric, 1 imperial).
        /// </summary>
        public enum UnitSystem
        {
            Metric = 0,
            Imperial = 1,
        }
    }
}
