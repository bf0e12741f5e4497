namespace CreateCircFile
{
    /// <summary>
    /// Line style of a drawn primitive of a .circ file (written as "solid", "dash", "dot" or "dashdot").
    /// </summary>
    public enum CircLineStyle
    {
        Solid,
        solid = Solid,
        Dash,
        Dot,
        DashDot
    }
}
