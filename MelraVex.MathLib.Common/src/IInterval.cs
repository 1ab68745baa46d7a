/*
 * A read-only pair of Begin and End values, covariant in T.
 */
namespace MelraVex.MathLib.Common
{
    public interface IInterval<out T>
    {
        T Begin { get; }
        T End { get; }
    }
}
