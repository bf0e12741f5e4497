namespace GalriVia
{
    /// <summary>
    /// How the drawing grid is painted (FTConvert.GetLDataType reads it from the option text).
    /// </summary>
    public enum LDataType
    {
        Line,
        Dot,
        Point,
        Cross
    }
}
