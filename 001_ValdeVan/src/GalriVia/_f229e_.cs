namespace GalriVia
{
    /// <summary>
    /// How the drawing grid is painted (FTConvert.GetLDataType reads it from the option text).
    /// </summary>
    public enum _f229e_
    {
        Line,
        Dot,
        Point,
        Cross
    }
}
