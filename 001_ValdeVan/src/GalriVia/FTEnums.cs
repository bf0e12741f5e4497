namespace GalriVia
{

    /// <summary>
    /// Where a designation text sits around its object (compass directions); stored by name.
    /// </summary>
    public enum DesignationPos { Default, N, NE, E, SE, S, SW, W, NW }

    /// <summary>
    /// Horizontal and vertical adjustment of a drawn text.
    /// </summary>
    public enum ADJUSTMENTTYPE { ADJ_NONE, ADJ_LEFT, ADJ_SMART_LEFT, ADJ_CENTER, ADJ_RIGHT, ADJ_TOP, ADJ_BASELINE, ADJ_BOTTOM }
}
