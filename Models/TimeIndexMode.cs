/*
 * Two-value enum, Centered and ForwardFromStart, with no behavior of its own.
 */
namespace MelleTra.Models
{
    public enum TimeIndexMode
    {
        Centered,
        ForwardFromStart
    }
}
