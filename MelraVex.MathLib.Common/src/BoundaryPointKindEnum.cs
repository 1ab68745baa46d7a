/*
 * Byte-sized tags that say whether an interval endpoint is open, closed, negative infinity or
 * positive infinity.
 */
namespace MelraVex.MathLib.Common
{
    public enum BoundaryPointKindEnum : byte
    {
        Open,
        Closed,
        NegativeInfinity,
        PositiveInfinity
    }
}
