/*
 * Four-value enum, Horizontal, Vertical, DiagonalDown and DiagonalUp, with no behavior attached
 * here.
 */
namespace MelleTra.Tools
{
    public enum LineMode
    {
        Horizontal,
        Vertical,
        DiagonalDown,
        DiagonalUp
    }
}
