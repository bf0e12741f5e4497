/*
 * Horizontal and vertical alignment options; their zero values are Left and Top.
 */
namespace LantaLix
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }

    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom
    }
}
