/*
 * Exposes an endpoint value together with its BoundaryPointKindEnum tag, and is covariant in T.
 */
namespace MelraVex.MathLib.Common
{
    public interface IBoundaryPoint<out T>
    {
        T Value { get; }
        BoundaryPointKindEnum Kind { get; }
    }
}
